/*
 * Lauf places the tiger on a random point, aims it at the paired point and starts it. Update then
 * moves it forward at 1.5 units per second until it is within half a unit of the target. It is
 * drawn only while running and while Animationen is not 0.
 */
using UnityEngine;

// Tiger im Hintergrund: laeuft von einem Punkt in Ziele zum gepaarten Punkt (0-1, 2-3)
public class PR_Tiger : MonoBehaviour
{
    public GameObject Tiger;
    public GameObject[] Ziele = new GameObject[4];

    private GameObject ZielObjekt;
    private bool laeuft;
    private PR_Optionen pr_Optionen;

    void Start()
    {
        pr_Optionen = (PR_Optionen)GameObject.Find("GUI_Token").GetComponent("PR_Optionen");
    }

    public void Lauf()
    {
        int StartID = Random.Range(0, Ziele.Length);
        ZielObjekt = Ziele[StartID ^ 1];
        transform.position = Ziele[StartID].transform.position;
        transform.LookAt(ZielObjekt.transform);
        laeuft = true;
    }

    void Update()
    {
        Renderer Bild = Tiger.GetComponent<Renderer>();
        Bild.enabled = laeuft && pr_Optionen.Animationen != 0;
        if (!Bild.enabled) return;
        transform.Translate(new Vector3(0, 0, Time.deltaTime * 1.5f));
        if (Vector3.Distance(transform.position, ZielObjekt.transform.position) < 0.5) laeuft = false;
    }
}
