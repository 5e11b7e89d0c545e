using UnityEngine;

// Richtet die Kamera so aus, dass das ganze Spielbrett (seine Ecken tragen PR_Ecke), der Bereich des
// aktuellen Steins und der Ausgang ueber der Punkteleiste zu sehen sind
public class PR_Toggle_Camera : MonoBehaviour
{
    public GameObject Main_Camera;
    private float minX, maxX, minZ, maxZ;

    private void Einschliessen(Vector3 Mitte, Vector3 Groesse)
    {
        minX = Mathf.Min(minX, Mitte.x - Groesse.x / 2); maxX = Mathf.Max(maxX, Mitte.x + Groesse.x / 2);
        minZ = Mathf.Min(minZ, Mitte.z - Groesse.z / 2); maxZ = Mathf.Max(maxZ, Mitte.z + Groesse.z / 2);
    }

    public void Camera_Ausrichten()
    {
        minX = minZ = float.MaxValue; maxX = maxZ = float.MinValue;
        foreach (PR_Ecke Ecke in FindObjectsOfType<PR_Ecke>()) Einschliessen(Ecke.transform.position, Vector3.zero);
        foreach (string Name in new string[] { "Aktueller_Steinbereich", "AktionButton" })
        {
            Transform Teil = GameObject.Find(Name).transform;
            Einschliessen(Teil.position, Teil.localScale);
        }
        Camera Kamera = Main_Camera.GetComponent<Camera>();
        bool Hochformat = Screen.height > Screen.width;
        // Im Hochformat laeuft die lange Seite (x) von oben nach unten
        float Breite = Hochformat ? maxZ - minZ : maxX - minX;
        float Hoehe = Hochformat ? maxX - minX : maxZ - minZ;
        float Seitenverhaeltnis = (float)Screen.width / Screen.height;
        // Die Punkteleiste (PR_Menu_GUI) belegt unten 5 % des Bildschirms: das Bild ruecken wir darueber
        Kamera.orthographicSize = Mathf.Max(Hoehe / 2 / 0.95f, Breite / 2 / Seitenverhaeltnis) * 1.1f;
        float Versatz = Kamera.orthographicSize * 0.05f;
        Main_Camera.transform.position = new Vector3((minX + maxX) / 2 + (Hochformat ? Versatz : 0), Main_Camera.transform.position.y, (minZ + maxZ) / 2 - (Hochformat ? 0 : Versatz));
        Main_Camera.transform.eulerAngles = new Vector3(90, Hochformat ? 270 : 0, 0);
    }
}
