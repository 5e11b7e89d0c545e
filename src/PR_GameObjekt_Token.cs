/*
 * Places activated copies of the cross and points templates on board fields. Also calls
 * PR_Stein.Rotation on every board stone and on the current stone.
 */
using UnityEngine;

// Spielbrett und Markierungen (Kreuz, Punkte) auf den Feldern
public class PR_GameObjekt_Token : MonoBehaviour
{
    public GameObject Kreuz_Vorlage;
    public GameObject Punkte_Vorlage;

    // Die Steine an Hoch- oder Querformat anpassen
    public void Spielbrett_Suchen()
    {
        for (int x = 1; x <= 12; x++)
            for (int z = 1; z <= 8; z++)
            {
                // Stones are looked up by the name "Stein[x:z]". Positions without such an object
                // are skipped.
                GameObject Stein = GameObject.Find("Stein[" + x + ":" + z + "]");
                if (Stein != null) ((PR_Stein)Stein.GetComponent("PR_Stein")).Rotation();
            }
        GameObject Aktueller_Stein = GameObject.FindWithTag("Aktueller_Stein");
        if (Aktueller_Stein != null) ((PR_Stein)Aktueller_Stein.GetComponent("PR_Stein")).Rotation();
    }

    private GameObject Auf_Feld_Setzen(GameObject Vorlage, int x, int z)
    {
        Vector3 Feld = GameObject.Find("Feld[" + x + ":" + z + "]").transform.position;
        // Copies float 0.5 above the field's centre and are activated because the templates are
        // kept inactive.
        GameObject Objekt = (GameObject)Instantiate(Vorlage, new Vector3(Feld.x, Feld.y + 0.5f, Feld.z), Quaternion.identity);
        Objekt.SetActive(true);
        return Objekt;
    }

    public void Kreuz_Setzen(int x, int z)
    {
        Auf_Feld_Setzen(Kreuz_Vorlage, x, z);
    }

    public void Punkte_Setzen(int x, int z, string Text)
    {
        Auf_Feld_Setzen(Punkte_Vorlage, x, z).GetComponent<TextMesh>().text = Text;
    }
}
