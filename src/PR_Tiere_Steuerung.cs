/*
 * Starts one ambient animal animation each time the scheduled time passes, then schedules the next
 * one. The Easter version runs only the hare. Otherwise background 1 picks a fish, background 0
 * picks a butterfly or the tiger, and every other background except 4 picks the butterfly. On
 * background 4 nAnimTime is not moved forward, so the check runs again every frame.
 */
using UnityEngine;


public class PR_Tiere_Steuerung : MonoBehaviour {

    public PR_Tiger             Tiger;
    public PR_Butterfly         Schmetterling;
    public PR_Hase              Hase;

    public PR_Optionen          pr_Optionen;

    public PR_Fish[]            Fische = new PR_Fish[2];


    /// <summary>
    /// The first animation starts after one second of play time.
    /// </summary>
    private float               nAnimTime = 1f;
	


	void Update () {

        if (Time.time > nAnimTime) StarteAnimation();
    }


    // Methode zum starten der Animationen
    private void StarteAnimation()
    {
        int Zufallszahl = Random.Range(0, 100);
        // Teilung splits 0 to 99 evenly among the fish; with two fish it is 50, so 0 to 49 picks
        // Fische[0] and 50 to 99 picks Fische[1].
        int Teilung = 100 / Fische.Length;

        if (PR_Settings.VersArt == PR_Settings.Art.Ostern)
        {
            Hase.Lauf();
            // Random.Range with ints excludes the upper bound, so the next hare run comes 70 to
            // 129 seconds later.
            nAnimTime = Time.time + 70 + Random.Range(0, 60);
        }
        else
        {
            if (pr_Optionen.Hintergrund == 1)
            {
                if (Zufallszahl < Teilung) { Fische[0].Flug(); nAnimTime = Time.time + 20 + Random.Range(0, 20); }
                else if (Zufallszahl < Teilung * 2) { Fische[1].Flug(); nAnimTime = Time.time + 20 + Random.Range(0, 20); }
                else if (Zufallszahl < Teilung * 3) { Fische[2].Flug(); nAnimTime = Time.time + 20 + Random.Range(0, 20); }
                else if (Zufallszahl < Teilung * 4) { Fische[4].Flug(); nAnimTime = Time.time + 20 + Random.Range(0, 20); }
                else { Fische[3].Flug(); nAnimTime = Time.time + 20 + Random.Range(0, 20); }
            }
            else if (pr_Optionen.Hintergrund == 0)
            {
                // Values 0 to 79 (80%) pick the butterfly; the remaining 20% pick the tiger, which
                // waits longer before the next animation.
                if (Zufallszahl < 80)
                {
                    Schmetterling.Flug();
                    nAnimTime = Time.time + 15 + Random.Range(0, 20);
                }
                else
                {
                    Tiger.Lauf();
                    nAnimTime = Time.time + 40 + Random.Range(0, 20);
                }
            }
            else if (pr_Optionen.Hintergrund != 4)
            {
                Schmetterling.Flug();
                nAnimTime = Time.time + 10 + Random.Range(0, 20);
            }
        }
    }
}
