/*
 * StarteBrant shows Feuer and sets Brennzeit just past the current time; EndeBrant hides it and
 * sets Brennzeit to 0.
 */
using UnityEngine;

// Lagerfeuer fuer brennende Steine
public class ScaleF : MonoBehaviour
{
    public float Brennzeit;
    public GameObject Feuer;

    public void StarteBrant()
    {
        Brennzeit = Time.time + 0.001f;
        Feuer.SetActive(true);
    }

    public void EndeBrant()
    {
        Brennzeit = 0;
        Feuer.SetActive(false);
    }
}
