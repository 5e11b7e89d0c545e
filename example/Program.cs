/*
 * Drives the engine from a console. Main sets up paths and a 720 x 1280 screen, registers the
 * scenes built in Szene, loads "splash" and runs one frame. It then passes each input line to
 * Befehl until input ends or Befehl returns false. Befehl turns one command into engine calls
 * followed by frames, so the result is drawn, or prints what the GUI drew or which objects are
 * active.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Der Start: macht den Teil der Engine (Szenen bauen, Bilder laufen lassen, Eingaben uebergeben,
/// zeigen, was die Oberflaeche gezeichnet hat) und liest Befehle, einen je Zeile.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.ReadSettingsFromEnvironment();
        // Values read from the environment take priority. Only a missing path falls back to the
        // searched resource folder, or to a prefs file in the temp directory.
        if (Engine.ResourcesPath == null) Engine.ResourcesPath = Ressourcen_Suchen();
        if (Engine.PrefsPath == null) Engine.PrefsPath = Path.Combine(Path.GetTempPath(), "spiel_prefs.txt");
        Engine.SetScreen(720, 1280);
        Szene.Registrieren();
        Engine.LoadScene("splash");
        Engine.Frame();
        Console.WriteLine("Szene splash geladen. Befehle: wait S, click X Y, tap NAME, key NAME, type TEXT, show, objects, size W H, quit");

        string Zeile;
        while ((Zeile = Console.ReadLine()) != null)
        {
            if (!Befehl(Zeile.Trim())) break;
        }
    }

    // src/Resources vom Programm aus nach oben suchen
    public static string Ressourcen_Suchen()
    {
        // Walks from the program's base directory up through its parents until one contains
        // src/Resources. If none does, the relative path "Resources" is returned.
        DirectoryInfo Ordner = new DirectoryInfo(AppContext.BaseDirectory);
        while (Ordner != null && !Directory.Exists(Path.Combine(Ordner.FullName, "src", "Resources"))) Ordner = Ordner.Parent;
        return Ordner == null ? "Resources" : Path.Combine(Ordner.FullName, "src", "Resources");
    }

    public static bool Befehl(string Zeile)
    {
        // Only the first space separates the command word, so "type hello world" keeps "hello
        // world" whole as Rest. Zahlen splits Rest again for the two-number commands "click" and
        // "size".
        string[] Teil = Zeile.Split(new[] { ' ' }, 2);
        string Rest = Teil.Length > 1 ? Teil[1] : string.Empty;
        string[] Zahlen = Rest.Split(' ');
        // Any parse or engine error, such as a missing number or an unknown key name, is printed
        // and the loop goes on. Only "quit" ends it.
        try
        {
            switch (Teil[0])
            {
                case "": break;
                case "wait": Engine.Run(float.Parse(Rest, CultureInfo.InvariantCulture)); break;
                case "click":
                    Engine.Click(float.Parse(Zahlen[0], CultureInfo.InvariantCulture), float.Parse(Zahlen[1], CultureInfo.InvariantCulture));
                    Engine.Frame();
                    break;
                case "tap":
                    GameObject Ziel = GameObject.Find(Rest);
                    if (Ziel == null) { Console.WriteLine("kein Objekt " + Rest); break; }
                    // WorldToScreenPoint counts y from the bottom of the screen, and Click is
                    // passed Screen.height minus that value, which is y counted from the top.
                    Vector3 Punkt = Camera.main.WorldToScreenPoint(Ziel.transform.position);
                    Engine.Click(Punkt.x, Screen.height - Punkt.y);
                    Engine.Frame();
                    break;
                case "key":
                    // Key names are matched against KeyCode ignoring case, so "key return" and
                    // "key Return" give the same key.
                    Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), Rest, true));
                    Engine.Frame();
                    Engine.Frame();
                    break;
                case "type": Engine.Type(Rest); Engine.Frame(); break;
                case "show":
                    foreach (GuiEintrag Eintrag in Engine.Gezeichnet)
                    {
                        Rect R = Eintrag.Rect;
                        // Rects print rounded to whole numbers, and line breaks in the text become
                        // " / ", so each drawn element stays on one output line.
                        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} [{1:0} {2:0} {3:0} {4:0}] {5}", Eintrag.Art, R.x, R.y, R.width, R.height, (Eintrag.Text ?? string.Empty).Replace("\n", " / ")));
                    }
                    break;
                case "objects":
                    foreach (GameObject Objekt in Engine.Objekte())
                    {
                        if (!Objekt.activeInHierarchy) continue;
                        Vector3 P = Objekt.transform.position;
                        Renderer Bild = Objekt.GetComponent<Renderer>();
                        AudioSource Ton = Objekt.GetComponent<AudioSource>();
                        PR_Stein Stein = Objekt.GetComponent<PR_Stein>();
                        TextMesh Text = Objekt.GetComponent<TextMesh>();
                        // The suffix lists, where present, the stone ID, the TextMesh text, a
                        // disabled renderer, and the clip name of a playing AudioSource.
                        string Zustand = (Stein != null ? " ID " + Stein.ID : string.Empty) + (Text != null ? " Text " + Text.text : string.Empty) + (Bild != null && !Bild.enabled ? " verborgen" : string.Empty) + (Ton != null && Ton.isPlaying ? " spielt " + Ton.clip.name : string.Empty);
                        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}, {3:0.00}){4}", Objekt.name, P.x, P.y, P.z, Zustand));
                    }
                    break;
                case "size": Engine.SetScreen(int.Parse(Zahlen[0]), int.Parse(Zahlen[1])); Engine.Frame(); break;
                // PlayerPrefs are saved before returning false, which ends the read loop in Main.
                case "quit": PlayerPrefs.Save(); return false;
                default: Console.WriteLine("unbekannter Befehl: " + Teil[0]); break;
            }
        }
        catch (Exception Fehler)
        {
            Console.WriteLine("Fehler: " + Fehler.Message);
        }
        return true;
    }
}
