/*
 * Swims a fish in a straight line between two paired waypoints (0↔1, 2↔3), one end at height 4 and
 * the other at 0.3. Flug chooses the route, places the fish at the start and turns it toward the
 * target. When pSchwimm is set, Flug also sets the roll angle. Update then moves the fish forward
 * at Speed while fliegt is set. It hides the fish on arrival, or as soon as animations are off or
 * the background is not 1.
 */
using UnityEngine;


public class PR_Fish : MonoBehaviour {

    public GameObject             Fisch;

    public GameObject[]           Ziele = new GameObject[4];


    private GameObject            StartPunkt;
    private GameObject            ZielObjekt;

    private bool                  fliegt;
    private Transform             myTransform;
    
    private PR_Optionen           pr_Optionen;

    public bool                   pSchwimm;
    /// <summary>
    /// Units per second along the fish's local forward axis.
    /// </summary>
    public float                  Speed = 1.5f;




    // Use this for initialization
    void Start()
    {
        pr_Optionen = (PR_Optionen)GameObject.Find("GUI_Token").GetComponent("PR_Optionen");

        fliegt = false;
        myTransform = this.transform;
    }


    // Methode zur Schwimmerstellung des Fisches
    public void Flug()
    {
        int StartID = Random.Range(0, Ziele.Length);
        // Hoehe 4 to 9 gives a high start and low end; 0 to 3 gives the reverse.
        int Hoehe = Random.Range(0, 10);

        // The chosen waypoint's own height is changed below and stays that way after the swim.
        StartPunkt = Ziele[StartID];

        if (Hoehe >= 4) StartPunkt.transform.position = new Vector3(StartPunkt.transform.position.x, 4f, StartPunkt.transform.position.z);
        else StartPunkt.transform.position = new Vector3(StartPunkt.transform.position.x, 0.3f, StartPunkt.transform.position.z);

        int ZielID = 0;        
        if (pSchwimm)
        {
            if (StartID == 1) ZielID = 0;
            else if (StartID == 0) ZielID = 1;
            else if (StartID == 2) ZielID = 3;
            else if (StartID == 3) ZielID = 2;
        }
        else
        {           
            switch (StartID)
            {
                case 0: ZielID = 1; break;
                case 1: ZielID = 0; break;
                case 2: ZielID = 3; break;
                case 3: ZielID = 2; break;
            }
        }
        ZielObjekt = Ziele[ZielID];

        if (Hoehe < 4) ZielObjekt.transform.position = new Vector3(ZielObjekt.transform.position.x, 4f, ZielObjekt.transform.position.z);
        else ZielObjekt.transform.position = new Vector3(ZielObjekt.transform.position.x, 0.3f, ZielObjekt.transform.position.z);

        transform.position = StartPunkt.transform.position;
        transform.LookAt(ZielObjekt.transform);

        // Sonderzuweisung für Fisch aufgrund vertauschten Achse im Model
        if (pSchwimm)
        {
            // After LookAt, only the roll is replaced: 90 when the target lies at smaller z than
            // the fish, otherwise 270. The x and y Euler angles from LookAt are kept.
            Vector3 neueRotation;
            if (ZielObjekt.transform.position.z < transform.position.z) neueRotation = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 90f);
            else neueRotation = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 270f);
            transform.eulerAngles = neueRotation;
        }

        fliegt = true;
    }


    void Update()
    {
        if (fliegt)
        {
            // Unlike the butterfly, the fish is shown only while the background is 1.
            if (pr_Optionen.Animationen == 0 || pr_Optionen.Hintergrund != 1)
            {
                fliegt = false;
                if (Fisch.GetComponent<Renderer>().enabled) Fisch.GetComponent<Renderer>().enabled = false;
                return;
            }

            // Setze Fisch wieder sichtbar falls Einstellung dazu gegeben ist
            if (!Fisch.GetComponent<Renderer>().enabled) Fisch.GetComponent<Renderer>().enabled = true;

            myTransform.Translate(new Vector3(0, 0, Time.deltaTime * Speed));
            // Within 0.5 units of the target, the swim stops and the fish is hidden.
            if (Vector3.Distance(myTransform.position, ZielObjekt.transform.position) < 0.5)
            {
                fliegt = false;
                if (Fisch.GetComponent<Renderer>().enabled) Fisch.GetComponent<Renderer>().enabled = false;
            }
        }
    }

}
