/*
 * Drives one board stone, and each animation method returns true once its motion is finished, so
 * the caller can repeat it every frame until then. Legen stores the grid position and names the
 * stone "Stein[x:z]". Plazieren uses that name to find the child "Bewegung" and moves the stone
 * along a bent path to the field "Feld[x:z]". Vorheben lifts the stone and Drehen spins it one
 * full turn. AnimiertKill plays the removal effect chosen by AuflEffekt: fly away, shrink, or burn
 * through the shared fire object.
 */
using UnityEngine;



// Klasse für GameObjekt- Stein
public class PR_Stein : MonoBehaviour {

    public int          Position_X;
    public int          Position_Z;
    public int          ID;
    public float        Ziel_Hoehe;
    public Vector3      Start_Pos;
    /// <summary>
    /// Vector3.zero marks that no target has been worked out yet; Plazieren fills it on its first
    /// call.
    /// </summary>
    public Vector3      Ziel_Pos = Vector3.zero;
    /// <summary>
    /// One_Fame uses this to reset Drehung only the first time it is called.
    /// </summary>
    public bool         OneFame = true;
    

    private Vector3     Mitte_Pos;      // Wird nur zur Animation der Läufereigenschaft benötigt
    private int         Rotation_Winkel; 

    public  int         Drehung;
    public  Vector3     Stein_Position;
    private float       Position_Vorheben;
    private Vector3     Stein_Rotation;

    private bool        Neue_Drehung;
    
    // Feuereffekt
    public  int         AuflEffekt;
    /// <summary>
    /// Stays null when no Camp_Fire object exists; Effekt then shrinks instead of burning.
    /// </summary>
    private ScaleF      scaleF;



    // Use this for initialization
    void Start () {

        Rotation();
        Start_Pos = transform.position;
        GameObject Effekt = GameObject.Find("Camp_Fire");
        if (Effekt != null) scaleF = (ScaleF)Effekt.GetComponent("ScaleF");
    }



    // Stein wird je nach Lage in der Liste zugewiesen 
    public void Legen(int x, int z)
    {
        // Position des Steins speichern und Position vorheben berechnen
        Stein_Position = transform.position;
        Stein_Rotation = transform.eulerAngles;

        // Lift height is the stone's height plus half its x scale; e.g. y 0.2 and scale 0.5 give
        // 0.45.
        Position_Vorheben = Stein_Position.y + transform.localScale.x / 2;

        Position_X = x;
        Position_Z = z;

        // Plazieren finds the child by this name, so Legen must run before Plazieren.
        name = "Stein[" + x + ":" + z + "]";
        tag = "Stein[" + x + ":" + z + "]";
    }



    // Position für ausgewählte Ziel_Position anpassen
    public bool Plazieren(int x, int z)
    {         
        GameObject pParent = GameObject.Find(name + "/Bewegung");

        float Speed = 5f;
        float Hoehe = 2;

        // Target and midpoint are worked out once; later calls reuse them while Ziel_Pos stays
        // non-zero.
        if (Ziel_Pos == Vector3.zero)
        {            
            GameObject Ziel = GameObject.Find("Feld[" + x + ":" + z + "]");
            Ziel_Pos.x = Ziel.transform.position.x;
            Ziel_Pos.y = Ziel_Hoehe;
            Ziel_Pos.z = Ziel.transform.position.z;

            // Setze Mittelpunkt
            float Pos_X = transform.position.x - Ziel_Pos.x;
            float Pos_Y = transform.position.y - Ziel_Pos.y;
            float Pos_Z = transform.position.z - Ziel_Pos.z;

            transform.position = transform.position + new Vector3(0, 0.5f, 0);
            // Midpoint lies halfway in x and z at height 2; e.g. stone x 3 and target x 1 give
            // Pos_X 2 and midpoint x 2.
            Mitte_Pos = new Vector3(Ziel_Pos.x + Pos_X / 2, Hoehe, Ziel_Pos.z + Pos_Z / 2);
        }


        // The child steers toward the raised midpoint until the stone passes it in x, then toward
        // the target, which gives the arc.
        if (transform.position.x >= Mitte_Pos.x) pParent.transform.LookAt(Mitte_Pos);
        else pParent.transform.LookAt(Ziel_Pos);

        pParent.transform.Translate(Vector3.forward * Time.deltaTime * Speed);
        // Height is taken from the child's local position, while x and z come from its world
        // position.
        transform.position = new Vector3(pParent.transform.position.x, pParent.transform.localPosition.y, pParent.transform.position.z);

        // The move ends once x reaches the target's x, so it expects the stone to travel toward
        // smaller x; it then snaps exactly onto the target.
        if (transform.position.x <= Ziel_Pos.x)
        {
            transform.position = Ziel_Pos;
            return true;
        }
        return false;
}




    // Zur Leveränderung, beim Rückmarschieren werden durch die Drehung 2* gedreht 
    public void One_Fame()
    {
        if (OneFame)
        {
            Drehung = 0;
            OneFame = false;
        }                
    }


    // Stein in die ausgewählte Drehung bewegen
    public bool Vorheben()
    {
        int Hoch = 3;

        // Überprüfe wie weit der Stein vor dem Ziel ist und bewege
        if (transform.position.y < Position_Vorheben)
        {
            // Rises 3 units per second in local space until the lift height is reached.
            transform.Translate(new Vector3(0, Time.deltaTime * Hoch, 0));
            return false;
        }
        else
        {
            // Records the resting point at exactly the lift height, whatever the last step
            // overshot.
            Stein_Position = new Vector3(transform.position.x, Position_Vorheben, transform.position.z);
            return true;
        }
        
    }



    // Wird nach Felsigkeit aufgerufen
    public void Kill()
    {         
        Destroy(gameObject);
    }
    public bool AnimiertKill()
    {        
        if (Effekt(AuflEffekt))
        { 
            return true;
        }
        return false;
    }


    // Stein an den Spielbrett- Winkel anpassen
    public void Rotation()
    {
        // Rotation für den Bildschirm setzen
        if (ID > 0  &&  ID < 73)
        {
            // Steine 2 -> 72
            Rotation_Winkel = 270;
        }
        else
        {
            // Steine 74 -> 160         
            if (Screen.width > Screen.height) Rotation_Winkel = 90;
            else Rotation_Winkel = 0;
        }
        transform.eulerAngles = new Vector3(0, Rotation_Winkel, 0);

        // Kept so Drehen can restore this exact angle after a spin.
        Stein_Rotation = transform.eulerAngles;
    }


    // Stein Drehen
    public bool Drehen(bool Richtung)
    {
        int Anzahl = 1;
        // Anzahl is one full turn; at 3300 degrees per second, a turn takes about 0.11 seconds.
        int Drehtempo = 3300;

        // Stones with ID above 72 spin about local z in portrait; all other cases spin about local
        // x.
        if (ID > 72  &&  Screen.width <= Screen.height)
        {
            if (Drehung >= Anzahl)
            {            
                transform.eulerAngles = Stein_Rotation;
                return true;
            }

            transform.Rotate(Vector3.forward * Time.deltaTime * Drehtempo);

            // Passing 300 degrees or less arms Neue_Drehung; the next frame above 300 counts one
            // turn, and the flag stops double counting.
            if (transform.eulerAngles.z <= 300) Neue_Drehung = true;
            else if (transform.eulerAngles.z >= 300  ||  transform.eulerAngles.z < 50)
            {
                if (Neue_Drehung)
                {
                    Neue_Drehung = false;
                    Drehung += 1;
                }
            }
        }
        else
        {
            if (Drehung >= Anzahl)
            {
                transform.eulerAngles = Stein_Rotation;
                return true;
            }

            transform.Rotate(Vector3.right * Time.deltaTime * Drehtempo);

            // In this branch a turn is counted when x falls back below 180 after having been at
            // 180 or more.
            if (transform.eulerAngles.x >= 180) Neue_Drehung = true;
            if (transform.eulerAngles.x < 180)
            {
                if (transform.eulerAngles.x >= 0  &&  Neue_Drehung)
                {                               
                    Neue_Drehung = false;
                    Drehung += 1;
                }
            }
        }
        return false;
    }


    // ID des effekts abfragen
    public bool Effekt(int Eff)
    {
        // 0 flies away, 1 shrinks, 2 and 3 burn when the fire object exists and shrink otherwise;
        // any other value returns false.
        switch (Eff)
        {
            case 0: return Verschwinden();
            case 1: return Ausloesen();
            case 2:
            case 3: if (scaleF == null) return Ausloesen(); else return Brennen();
            default: return false;
        }
    }


    // Stein wird z.B. deaktiviert
    public bool Ausloesen()
    {
        float Schrumpftempo = 7.5f;

        if (transform.localScale.x > 0  &&  transform.localScale.z > 0  &&  transform.localScale.y > 0)
        {
            // Only x and z shrink, at 7.5 per second; scale 1 takes about 0.13 seconds.
            transform.localScale -= new Vector3(Time.deltaTime* Schrumpftempo, 0, Time.deltaTime * Schrumpftempo);
            return false;
        }
        return true;
    }


    public bool Brennen()
    {
        float Schrumpftempo = 7.5f;

        // A burn time of 0 means the fire is not running yet, so it is started and moved onto this
        // stone.
        if (scaleF.Brennzeit == 0)
        {
            scaleF.StarteBrant();
            scaleF.Feuer.transform.position = transform.position;
        }

        if (scaleF.Brennzeit > 0)
        {
            if (transform.localScale.x > 0 && transform.localScale.z > 0 && transform.localScale.y > 0)
            {
                transform.localScale -= new Vector3(Time.deltaTime * Schrumpftempo, 0, Time.deltaTime * Schrumpftempo);
                return false;
            }
            else
            {
                // Once the stone has shrunk away, the fire is stopped before completion is
                // reported.
                scaleF.EndeBrant();
                return true;
            }
        }
        return false;
    }
   


    // Stein fliegt weg
    public bool Verschwinden()
    {
        int Flugkraft = 100;

        // Each of 0, 90 and 270 gets its own diagonal at 100 units per second; any other angle
        // does not move.
        switch(Rotation_Winkel)
        {
            case 0: transform.Translate(new Vector3(Time.deltaTime * Flugkraft, 0, Time.deltaTime * Flugkraft)); break;
            case 90: transform.Translate(new Vector3(-Time.deltaTime * Flugkraft, 0, Time.deltaTime * Flugkraft)); break;
            case 270: transform.Translate(new Vector3(Time.deltaTime * Flugkraft, 0, -Time.deltaTime * Flugkraft)); break;
        }
        Stein_Position = transform.position;

        // Finished once the local position is past x 4 and z 8.
        if (transform.localPosition.x > 4 && transform.localPosition.z > 8) return true;
        else return false;
    }
}
