/*
 * Runs a hare through a fixed sequence of phases driven by Update. Lauf puts the hare at a random
 * start waypoint at y 0.1, faces it toward PausePunkt and sets Phase 0. In phases 1 to 3 the hare
 * hops to the pause point and waits 3 or 8 seconds. In phases 4 to 7 it turns toward the paired
 * target over 4 seconds and hops there. Whenever animations are off or the Christmas version runs,
 * the hare is hidden and the phases do not advance.
 */
using UnityEngine;


public class PR_Hase : MonoBehaviour {

    public GameObject       Hase;
    public GameObject[]     Ziele = new GameObject[4];

    private GameObject      StartPunkt;
    private GameObject      ZielObjekt;

    private Transform       myTransform;

    public GameObject       PausePunkt;

    /// <summary>
    /// Current step of the state machine in Update; 8 is the resting state after arrival.
    /// </summary>
    public int              Phase;

    private GameObject      Drehung;

    public Animator         animator;
    private float           AnimaT;

    private PR_Optionen     pr_Optionen;


    // Use this for initialization
    void Start()
    {
        pr_Optionen = (PR_Optionen)GameObject.Find("GUI_Token").GetComponent("PR_Optionen");

        Phase = 0;
        myTransform = this.transform;
        // A helper scene object used only to compute the rotation toward the target in phase 4.
        Drehung = new GameObject("HaseDrehung");
    }




    // Methode zur Lauferstellung des Hasen
    public void Lauf()
    {
        int StartID = Random.Range(0, Ziele.Length);
        int ZeitID = Random.Range(0, 10);        

        StartPunkt = Ziele[StartID];
        // Start, target and pause point are all pushed to y 0.1 so the hare moves level on the
        // ground.
        StartPunkt.transform.position = new Vector3(StartPunkt.transform.position.x, 0.1f, StartPunkt.transform.position.z);
        Phase = 1;

        int ZielID = 0;
        switch (StartID)
        {
            case 0: ZielID = 1; break;
            case 1: ZielID = 0; break;
            case 2: ZielID = 3; break;
            case 3: ZielID = 2; break;
        }
        ZielObjekt = Ziele[ZielID];
        ZielObjekt.transform.position = new Vector3(ZielObjekt.transform.position.x, 0.1f, ZielObjekt.transform.position.z);

        PausePunkt.transform.position = new Vector3(PausePunkt.transform.position.x, 0.1f, PausePunkt.transform.position.z);

        transform.position = StartPunkt.transform.position;
        transform.LookAt(PausePunkt.transform);        
        // Phase 0 makes the next Update show the hare and switch to hopping.
        Phase = 0;
    }

    void Update()
    {        
        if (pr_Optionen.Animationen == 0 || PR_Settings.VersArt == PR_Settings.Art.Weihnachten)
        {
            if (Hase.GetComponent<Renderer>().enabled) Hase.GetComponent<Renderer>().enabled = false;
            return;
        }

        // Skipping phase 8 keeps the hare hidden after it has arrived.
        if (!Hase.GetComponent<Renderer>().enabled && Phase != 8) Hase.GetComponent<Renderer>().enabled = true;

        switch (Phase)
        {
            case 0: Hase.GetComponent<Renderer>().enabled = true; Phase = 1; break;
            case 1:
                    animator.SetBool("hopp", true);
                    myTransform.Translate(new Vector3(0, 0, Time.deltaTime * 1f));

                    if (Vector3.Distance(myTransform.position, PausePunkt.transform.position)  <  0.5) Phase = 2;
                    break;
            case 2:
                    animator.SetBool("hopp", false);
                    // Random.Range(0, 100) gives 0 to 99; 51 to 99 (49 of 100) wait 3 seconds, the
                    // rest wait 8.
                    if (Random.Range(0, 100) > 50) AnimaT = Time.time + 3;
                    else AnimaT = Time.time + 8;
                    Phase = 3;
                    break;
            case 3:
                    if (AnimaT > Time.time) break;
                    Phase = 4;
                    break;
            case 4:
                    Drehung.transform.position = transform.position;
                    // Drehung stands at the hare's position and looks at the target, so its
                    // rotation is the heading the hare must reach.
                    Drehung.transform.LookAt(ZielObjekt.transform);
                    AnimaT = Time.time + 4;
                    Phase = 5;
                    break;
            case 5:
                    // With t = deltaTime × 2, each frame closes part of the remaining angle, about
                    // 3% at 60 fps; phase 5 always lasts 4 seconds, however close the turn is.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Drehung.transform.rotation, Time.deltaTime * 2);
                    if (AnimaT > Time.time) break;
                    Phase = 6;
                    break;
            case 6:
                    animator.SetBool("hopp", true);
                    Phase = 7;
                    break;
            case 7:
                    myTransform.Translate(new Vector3(0, 0, Time.deltaTime * 1f));
                    // On arrival the hare hides and rests in phase 8 until Lauf is called again.
                    if (Vector3.Distance(myTransform.position, ZielObjekt.transform.position) < 0.5) { Hase.GetComponent<Renderer>().enabled = false; Phase = 8; }
                    break;
        }
    }
}
