/*
 * Boots the game for tests and drives it with simulated input. Starten copies the resources into a
 * fresh temp folder, points the static Engine at it, registers the scenes, loads splash and runs
 * for 1. The other helpers then find objects by name, click buttons taken from the entries last
 * drawn (Engine.Gezeichnet), tap world objects through the main camera and search drawn text.
 * Starten must run before any other helper.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Startet das Programm wie example/: Szenen registrieren, splash laden, Bilder laufen lassen.
// Ressourcen und PlayerPrefs liegen in einem eigenen Ordner je Test.
public static class Spielstart
{
    /// <summary>
    /// Kept between calls, so Starten(false) restarts on the same resources and prefs file.
    /// </summary>
    public static string Ordner;

    public static void Starten(bool neu = true, int Breite = 720, int Hoehe = 1280)
    {
        // With neu false, an earlier call must have set Ordner, or Path.Combine throws on null.
        if (neu)
        {
            Ordner = Path.Combine(Path.GetTempPath(), "spieltest_" + Guid.NewGuid().ToString("N"));
            Kopieren(Program.Ressourcen_Suchen(), Path.Combine(Ordner, "Resources"));
        }
        Engine.Reset();
        Engine.Seed = 7;
        Engine.Hosts.Clear();
        Engine.ResourcesPath = Path.Combine(Ordner, "Resources");
        Engine.PrefsPath = Path.Combine(Ordner, "prefs.txt");
        Engine.SetScreen(Breite, Hoehe);
        // Written after PrefsPath is set, so it lands in this run's prefs file; a restart with neu
        // false leaves the stored prefs as they are.
        if (neu) PlayerPrefs.SetInt("9", 1);
        Szene.Registrieren();
        Engine.LoadScene("splash");
        Engine.Run(1);
    }

    private static void Kopieren(string Von, string Nach)
    {
        Directory.CreateDirectory(Nach);
        foreach (string Datei in Directory.GetFiles(Von)) File.Copy(Datei, Path.Combine(Nach, Path.GetFileName(Datei)));
        foreach (string Unter in Directory.GetDirectories(Von)) Kopieren(Unter, Path.Combine(Nach, Path.GetFileName(Unter)));
    }

    public static T Komponente<T>(string Objekt) where T : Component
    {
        return GameObject.Find(Objekt).GetComponent<T>();
    }

    // Knopf mit diesem Text im letzten Bild anklicken
    public static void Knopf(string Text)
    {
        foreach (GuiEintrag Eintrag in Engine.Gezeichnet)
        {
            if (Eintrag.Art == "Button" && Eintrag.Text == Text)
            {
                // Clicks the centre of the rect, e.g. x 100 and width 200 give 200, then runs two
                // frames before returning.
                Engine.Click(Eintrag.Rect.x + Eintrag.Rect.width / 2, Eintrag.Rect.y + Eintrag.Rect.height / 2);
                Engine.Frame();
                Engine.Frame();
                return;
            }
        }
        throw new Exception("kein Knopf " + Text);
    }

    public static PR_Logic_Spiel Spiel { get { return Komponente<PR_Logic_Spiel>("Logic_Token"); } }
    public static PR_Logic_Stein Stein { get { return Komponente<PR_Logic_Stein>("Logic_Token"); } }
    public static PR_Menu_GUI Menu { get { return Komponente<PR_Menu_GUI>("GUI_Token"); } }

    // Modus und Schwierigkeit im Menue waehlen
    public static void Modus_Starten(string Modus, string Stufe = "Easy")
    {
        Knopf(Modus);
        Knopf(Stufe);
        Engine.Run(0.5f);
    }

    public static void Tippen(string Name)
    {
        Vector3 Punkt = Camera.main.WorldToScreenPoint(GameObject.Find(Name).transform.position);
        // Screen points count y from the bottom, while the click counts from the top like the GUI
        // rects: height 1280 and y 300 give 980.
        Engine.Click(Punkt.x, Screen.height - Punkt.y);
        Engine.Frame();
        Engine.Run(1);
    }

    public static bool Gezeigt(string Text)
    {
        foreach (GuiEintrag Eintrag in Engine.Gezeichnet)
            if (Eintrag.Text != null && Eintrag.Text.Contains(Text)) return true;
        return false;
    }
}
