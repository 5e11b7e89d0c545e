/*
 * Checks the music change, graphics quality by screen size, the hare's run and the camera framing.
 * Each test runs the game on the engine stub for given times and screen sizes.
 */
using UnityEngine;
using Xunit;

public class GrafikTest
{
    [Fact]
    public void Musik_spielt_nach_dem_Ende_eines_Stuecks_ein_anderes()
    {
        Spielstart.Starten();
        AudioSource Musik = Spielstart.Komponente<AudioSource>("Musik");
        Engine.Run(1);
        Assert.True(Musik.isPlaying);
        string Erstes = Musik.clip.name;
        // Running past the clip's length plus three seconds must leave music playing with a
        // different clip.
        Engine.Run(Musik.clip.length + 3);
        Assert.True(Musik.isPlaying);
        Assert.NotEqual(Erstes, Musik.clip.name);
    }

    [Fact]
    public void Kleiner_unbekannter_Bildschirm_spart_Tiere_ein_grosser_nicht()
    {
        string Betriebssystem = SystemInfo.operatingSystem;
        // The system name is set only around the start and restored at once, so the small-screen
        // choice is made while Starten runs.
        SystemInfo.operatingSystem = "iOS 9.3";
        Spielstart.Starten(true, 480, 800);
        SystemInfo.operatingSystem = Betriebssystem;
        Assert.Null(GameObject.Find("Tiere"));
        Assert.Null(GameObject.Find("LaufPunkte"));
        // At 480x800 the animals and their path points are left out and quality is 2; at 720x1280
        // they exist and quality is 0.
        Assert.Equal(2, Spielstart.Komponente<PR_Optionen>("GUI_Token").Grafikquali);

        Spielstart.Starten(true, 720, 1280);
        Assert.NotNull(GameObject.Find("Tiere"));
        Assert.Equal(0, Spielstart.Komponente<PR_Optionen>("GUI_Token").Grafikquali);
    }

    [Fact]
    public void Hase_bleibt_am_Ziel_verborgen_stehen()
    {
        Spielstart.Starten();
        // Background 5 is set before the hare is looked up. Lauf starts its run, 45 seconds bring
        // it to its goal, and two more must find it hidden and not moving.
        Spielstart.Komponente<PR_Optionen>("GUI_Token").Hintergrund = 5;
        Engine.Run(1);
        PR_Hase Hase = Spielstart.Komponente<PR_Hase>("Hase");
        Hase.Lauf();
        Engine.Run(45);
        Vector3 Ziel = Hase.transform.position;
        Engine.Run(2);
        Assert.False(Hase.GetComponent<Renderer>().enabled);
        Assert.Equal(Ziel, Hase.transform.position);
    }

    [Fact]
    public void Kamera_zeigt_das_Brett_im_Hoch_und_Querformat_und_Tipps_treffen_die_Felder()
    {
        Spielstart.Starten();
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        foreach (int[] Format in new[] { new[] { 720, 1280 }, new[] { 480, 800 }, new[] { 1280, 720 } })
        {
            Engine.SetScreen(Format[0], Format[1]);
            Engine.Run(0.2f);
            // Ganz zu sehen und ueber der Punkteleiste (unten 5 %)
            foreach (string Name in new[] { "Feld[1:1]", "Feld[12:8]", "Aktueller_Steinbereich", "AktionButton" })
            {
                Transform Teil = GameObject.Find(Name).transform;
                // Position plus and minus half the local scale gives two opposite corners, with
                // the local scale taken as the part's size.
                foreach (Vector3 Ecke in new[] { Teil.position + Teil.localScale / 2, Teil.position - Teil.localScale / 2 })
                {
                    Vector3 Punkt = Camera.main.WorldToScreenPoint(Ecke);
                    Assert.InRange(Punkt.x, 0, Format[0]);
                    // The lower bound keeps every corner above the bottom 5 percent taken by the
                    // score bar.
                    Assert.InRange(Punkt.y, Format[1] * 0.05f, Format[1]);
                }
            }
            Vector3 Ziel = Camera.main.WorldToScreenPoint(GameObject.Find("Feld[7:3]").transform.position);
            // WorldToScreenPoint counts y from the bottom, while this click takes y from the top,
            // hence the flip. The tap must hit field 7:3.
            Engine.Click(Ziel.x, Format[1] - Ziel.y);
            Engine.Frame();
            Spiel.Maus_Position();
            Assert.Equal(7, Spiel.Maus_x);
            Assert.Equal(3, Spiel.Maus_z);
        }
    }
}
