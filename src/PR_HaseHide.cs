using UnityEngine;


public class PR_HaseHide : MonoBehaviour {

    // muss hier zugewiesen werden, da main GameObject später gefunden wird, als es benötigt wird.
    public PR_Optionen     pr_Optionen;


    void Start()
    {
        // Checks visibility every 0.5 seconds from the first second on; it is active only on
        // background 5.
        InvokeRepeating("UpdateVisibility", 1f, 0.5f);
    }

    private void UpdateVisibility()
    {
        if (pr_Optionen.Hintergrund == 5)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
