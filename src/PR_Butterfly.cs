/*
 * Moves a butterfly in a straight line between two paired waypoints and gives it a random material
 * each time. Flug picks a random start among Ziele and pairs it with its partner (0↔1, 2↔3). It
 * lifts one end to height 4 and the other to 0.3, places the object at the start and turns it
 * toward the target. Update then moves it forward each frame while fliegt is set. The renderer is
 * hidden on arrival, or at once when the options or the Easter version turn the animation off.
 */
using UnityEngine;


public class PR_Butterfly : MonoBehaviour {

    public GameObject             Schmetterling;

    public GameObject[]           Ziele = new GameObject[4];
    public Material[]             Arten = new Material[3];


    private GameObject            StartPunkt;
    private GameObject            ZielObjekt;

    private bool                  fliegt;
    private Transform             myTransform;

    private PR_Optionen           pr_Optionen;
   
     


    // Use this for initialization
    void Start () {

        // Looked up by object name once in Start; Update reads it every flying frame, so Start
        // must have run first.
        pr_Optionen = (PR_Optionen)GameObject.Find("GUI_Token").GetComponent("PR_Optionen");

        fliegt = false;
        myTransform = this.transform;

        int Art = Random.Range(0, Arten.Length);

        Schmetterling.GetComponent<Renderer>().material = Arten[Art];
    }

    public void Flug()
    {
        int StartID = Random.Range(0, Ziele.Length);
        int Art = Random.Range(0, Arten.Length);

        // Hoehe is 0 to 9: values 4 to 9 (six of ten) start high and end low, 0 to 3 start low and
        // end high; e.g. Hoehe 6 gives start y 4 and target y 0.3.
        int Hoehe = Random.Range(0, 10);
        Schmetterling.GetComponent<Renderer>().material = Arten[Art];
                
        StartPunkt = Ziele[StartID];
        // This moves the shared waypoint object itself, so it keeps this height until a later Flug
        // changes it.
        if (Hoehe >= 4) StartPunkt.transform.position = new Vector3(StartPunkt.transform.position.x, 4f, StartPunkt.transform.position.z);
        else StartPunkt.transform.position = new Vector3(StartPunkt.transform.position.x, 0.3f, StartPunkt.transform.position.z);

        int ZielID = 0;
        switch (StartID)
        {
            case 0: ZielID = 1; break;
            case 1: ZielID = 0; break;
            case 2: ZielID = 3; break;
            case 3: ZielID = 2; break;
        }        
        ZielObjekt = Ziele[ZielID];

        if (Hoehe < 4) ZielObjekt.transform.position = new Vector3(ZielObjekt.transform.position.x, 4f, ZielObjekt.transform.position.z);
        else ZielObjekt.transform.position = new Vector3(ZielObjekt.transform.position.x, 0.3f, ZielObjekt.transform.position.z);

        transform.position = StartPunkt.transform.position;
        // Facing the target lets Update move along local forward only.
        transform.LookAt(ZielObjekt.transform);        
        fliegt = true;
    }


    void Update()
    {        
        if (fliegt)
        {
            // Each frame this check stops the flight and hides the butterfly if animations are
            // off, the background is 1 or 4, or the Easter version runs.
            if (pr_Optionen.Animationen == 0  ||  pr_Optionen.Hintergrund == 1  ||  pr_Optionen.Hintergrund == 4  ||  PR_Settings.VersArt == PR_Settings.Art.Ostern)
            {                
                fliegt = false;
                if (Schmetterling.GetComponent<Renderer>().enabled) Schmetterling.GetComponent<Renderer>().enabled = false;
                return;
            }
            
            if (!Schmetterling.GetComponent<Renderer>().enabled) Schmetterling.GetComponent<Renderer>().enabled = true;

            // Translate works in local space, so this moves 2 units per second toward the target.
            myTransform.Translate(new Vector3(0, 0, Time.deltaTime * 2f));
            // Arrival within 0.5 units ends the flight and hides the butterfly until the next
            // Flug.
            if (Vector3.Distance(myTransform.position, ZielObjekt.transform.position) < 0.5)
            {
                fliegt = false;
                if (Schmetterling.GetComponent<Renderer>().enabled) Schmetterling.GetComponent<Renderer>().enabled = false;
            }
        }
    }
}
