using UnityEngine;

// Richtet die Kamera so aus, dass das ganze Spielbrett (seine Ecken tragen PR_Ecke) zu sehen ist
public class PR_Toggle_Camera : MonoBehaviour
{
    public GameObject Main_Camera;

    public void Camera_Ausrichten()
    {
        float minX = float.MaxValue, maxX = float.MinValue, minZ = float.MaxValue, maxZ = float.MinValue;
        foreach (PR_Ecke Ecke in FindObjectsOfType<PR_Ecke>())
        {
            Vector3 Position = Ecke.transform.position;
            minX = Mathf.Min(minX, Position.x); maxX = Mathf.Max(maxX, Position.x);
            minZ = Mathf.Min(minZ, Position.z); maxZ = Mathf.Max(maxZ, Position.z);
        }
        Camera Kamera = Main_Camera.GetComponent<Camera>();
        bool Hochformat = Screen.height > Screen.width;
        // Im Hochformat laeuft die lange Seite (x) von unten nach oben
        float Breite = Hochformat ? maxZ - minZ : maxX - minX;
        float Hoehe = Hochformat ? maxX - minX : maxZ - minZ;
        float Seitenverhaeltnis = (float)Screen.width / Screen.height;
        Main_Camera.transform.position = new Vector3((minX + maxX) / 2, Main_Camera.transform.position.y, (minZ + maxZ) / 2);
        Main_Camera.transform.eulerAngles = new Vector3(90, Hochformat ? 270 : 0, 0);
        Kamera.orthographicSize = Mathf.Max(Hoehe / 2, Breite / 2 / Seitenverhaeltnis) * 1.1f;
    }
}
