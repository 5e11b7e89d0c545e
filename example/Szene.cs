/*
 * Builds the "splash" and "PR_Game" scenes in code and registers their builders with the engine.
 * Every GameObject is created inactive through Objekt, so components can be added and their fields
 * wired before any Awake runs. Spiel_Bauen then activates everything except the templates at its
 * end. Images and sounds are empty 1 x 1 textures and clips named by index. Many names given here
 * are the ones other classes look up with GameObject.Find, so renaming an object breaks those
 * lookups.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Der Teil der Engine, den sonst die Szenen-Dateien tragen: baut die Szenen "splash" und "PR_Game"
/// mit allen Objekten, die der Code sucht, verdrahtet ihre Felder und nimmt leere Platzhalter fuer
/// Bilder, Schriften und Toene.
/// </summary>
public static class Szene
{
    public static void Registrieren()
    {
        Engine.RegisterScene("splash", Splash_Bauen);
        Engine.RegisterScene("PR_Game", Spiel_Bauen);
    }

    /// <summary>
    /// The position is set after parenting, so it is a world position even for a child.
    /// </summary>
    private static GameObject Objekt(string Name, Vector3 Position, Vector3 Groesse, GameObject Eltern = null)
    {
        GameObject Neu = new GameObject(Name);
        Neu.SetActive(false);
        if (Eltern != null) Neu.transform.SetParent(Eltern.transform);
        Neu.transform.position = Position;
        Neu.transform.localScale = Groesse;
        return Neu;
    }

    private static GameObject Objekt(string Name, GameObject Eltern = null)
    {
        return Objekt(Name, Vector3.zero, Vector3.one, Eltern);
    }

    private static Texture2D Bild(string Name)
    {
        Texture2D Leer = new Texture2D(1, 1);
        Leer.name = Name;
        return Leer;
    }

    private static AudioClip[] Toene(string Name, int Anzahl)
    {
        AudioClip[] Liste = new AudioClip[Anzahl];
        // Clips are named Name plus index: Toene("FX", 3) gives FX0, FX1 and FX2.
        for (int i = 0; i < Anzahl; i++) Liste[i] = new AudioClip(Name + i, 1f);
        return Liste;
    }

    private static PR_Sprache Sprache_Anlegen(GameObject Ziel, PR_Optionen Optionen)
    {
        PR_Sprache Sprache = Ziel.AddComponent<PR_Sprache>();
        Sprache.pr_Optionen = Optionen;
        // Each language file is loaded from the Resources folder under "Sprache/". The cast yields
        // null when no asset is found.
        Sprache.Sp_Deutsch = (TextAsset)Resources.Load("Sprache/Deutsch");
        Sprache.Sp_Englisch = (TextAsset)Resources.Load("Sprache/Englisch");
        Sprache.Sp_Nederlands = (TextAsset)Resources.Load("Sprache/Nederlands");
        Sprache.Sp_Indonesia = (TextAsset)Resources.Load("Sprache/Indonesia");
        Sprache.Sp_Franz = (TextAsset)Resources.Load("Sprache/Franz");
        Sprache.Sp_Italien = (TextAsset)Resources.Load("Sprache/Italien");
        Sprache.Sp_Spanisch = (TextAsset)Resources.Load("Sprache/Spanisch");
        return Sprache;
    }

    private static void Splash_Bauen()
    {
        GameObject Start = Objekt("Splash");
        // Options, language and splash share one object, and splash receives its PR_Sprache
        // directly.
        PR_Optionen Optionen = Start.AddComponent<PR_Optionen>();
        splash Splash = Start.AddComponent<splash>();
        Splash.sprache = Sprache_Anlegen(Start, Optionen);
        Splash.logo = Bild("logo");
        Splash.logonetmin = Bild("logonetmin");
        // The object is activated only after wiring, so splash already has sprache and both logos
        // when it wakes.
        Start.SetActive(true);
    }

    private static void Spiel_Bauen()
    {
        GameObject Kamera = Objekt("Main_Camera", new Vector3(0, 20, 0), Vector3.one);
        // The MainCamera tag makes this camera Camera.main, which Program's "tap" command uses to
        // project objects to the screen. Placed at y 20 and turned 90 degrees about x, it looks
        // straight down on the board.
        Kamera.tag = "MainCamera";
        Kamera.transform.eulerAngles = new Vector3(90, 0, 0);
        Kamera.AddComponent<Camera>().orthographic = true;

        // GUI_Token: Optionen, Sprache, Menue, Spiel-Oberflaeche, Highscores
        GameObject GUI_Token = Objekt("GUI_Token");
        PR_Optionen Optionen = GUI_Token.AddComponent<PR_Optionen>();
        PR_GUI_Token GUI_T = GUI_Token.AddComponent<PR_GUI_Token>();
        // Every public Texture2D field of PR_GUI_Token gets a texture named after the field, for
        // example ButtonBG and SButtonBG_h, which PR_Button uses. Icon is a Texture2D array, so
        // the type test skips it and it is filled separately.
        foreach (System.Reflection.FieldInfo Feld in typeof(PR_GUI_Token).GetFields())
        {
            if (Feld.FieldType == typeof(Texture2D)) Feld.SetValue(GUI_T, Bild(Feld.Name));
        }
        GUI_T.Icon = new Texture2D[13];
        for (int i = 0; i < GUI_T.Icon.Length; i++) GUI_T.Icon[i] = Bild("Icon" + i);
        Sprache_Anlegen(GUI_Token, Optionen);
        GUI_Token.AddComponent<Highscoreelement>();
        GUI_Token.AddComponent<PR_Menu_GUI>();
        GUI_Token.AddComponent<PR_InGame_GUI>();

        // Spiellogik
        GameObject Logic_Token = Objekt("Logic_Token");
        Logic_Token.AddComponent<PR_Logic_Spiel>();
        PR_Logic_Stein Logic_Stein = Logic_Token.AddComponent<PR_Logic_Stein>();
        Logic_Token.AddComponent<PR_Logic_Level>();
        Logic_Token.AddComponent<PR_Logic_Speichern>();
        Logic_Token.AddComponent<PR_FX>().Sounds = Toene("FX", 8);
        PR_Tutorial Tutorial = Logic_Token.AddComponent<PR_Tutorial>();
        Tutorial.SoundDE = Toene("Hinweis_DE", 7);
        Tutorial.SoundEN = Toene("Hinweis_EN", 7);
        Tutorial.SoundNL = Toene("Hinweis_NL", 7);
        Logic_Token.AddComponent<PR_Classic_Gamelogic>().enabled = false;

        // Vorlagen (inaktiv): Stein mit Kind "Bewegung", Kreuz, Punkte
        GameObject Stein = Objekt("Stein", Vector3.zero, new Vector3(0.9f, 0.2f, 0.9f));
        Stein.AddComponent<PR_Stein>();
        Stein.AddComponent<BoxCollider>();
        Stein.AddComponent<MeshRenderer>();
        Objekt("Bewegung", Stein);
        // PR_Logic_Stein.Stein_Erzeugen copies this template for every stone and activates each
        // copy. The template itself stays inactive.
        Logic_Stein.Stein_Vorlage = Stein;
        GameObject Kreuz = Objekt("Kreuz");
        Kreuz.AddComponent<PR_Kreuz>();
        Kreuz.AddComponent<MeshRenderer>();
        GameObject Punkte = Objekt("Punkte");
        Punkte.AddComponent<PR_Punkte>();
        Punkte.AddComponent<TextMesh>();

        GameObject GameObjekt_Token = Objekt("GameObjekt_Token");
        PR_GameObjekt_Token GameObjekt_T = GameObjekt_Token.AddComponent<PR_GameObjekt_Token>();
        GameObjekt_T.Kreuz_Vorlage = Kreuz;
        GameObjekt_T.Punkte_Vorlage = Punkte;

        // Spielbrett: 12 x 8 Felder, Ecken, Bereich des aktuellen Steins, Menueknopf, Boden
        for (int x = 1; x <= 12; x++)
        {
            for (int z = 1; z <= 8; z++)
            {
                // Fields are named "Feld[x:z]", with x from 1 to 12 and z from 1 to 8.
                // PR_Logic_Stein and PR_GameObjekt_Token find them by these names. The board is
                // centred on the origin, one unit per field: x 1 lies at -5.5 and x 12 at 5.5, z 1
                // at -3.5 and z 8 at 3.5.
                GameObject Feld = Objekt("Feld[" + x + ":" + z + "]", new Vector3(x - 6.5f, 0, z - 4.5f), new Vector3(0.95f, 0.1f, 0.95f));
                PR_Feld pr_Feld = Feld.AddComponent<PR_Feld>();
                pr_Feld.Position_X = x;
                pr_Feld.Position_Z = z;
                Feld.AddComponent<MeshRenderer>().enabled = false;
                Feld.AddComponent<BoxCollider>();
            }
        }
        // The four corners sit one unit beyond the outer fields, at x plus or minus 6.5 and z plus
        // or minus 4.5.
        foreach (Vector3 Ecke in new Vector3[] { new Vector3(-6.5f, 0, -4.5f), new Vector3(6.5f, 0, -4.5f), new Vector3(-6.5f, 0, 4.5f), new Vector3(6.5f, 0, 4.5f) })
        {
            Objekt("Ecke", Ecke, Vector3.one).AddComponent<PR_Ecke>();
        }
        // PR_Logic_Stein.Naechster_Stein places each new current stone at this area's x and z,
        // beside the board at x 8.
        Objekt("Aktueller_Steinbereich", new Vector3(8, 0, 0), new Vector3(1.2f, 0.1f, 1.2f)).AddComponent<BoxCollider>();
        Objekt("AktionButton", new Vector3(8, 0, -3.5f), new Vector3(1, 0.1f, 1)).AddComponent<BoxCollider>();
        Objekt("Boden", new Vector3(0, -1, 0), new Vector3(100, 0.1f, 100)).AddComponent<BoxCollider>();

        GameObject Main = Objekt("_Main");
        PR_Toggle_Camera Toggle_Camera = Main.AddComponent<PR_Toggle_Camera>();
        Toggle_Camera.Main_Camera = Kamera;
        PR_Main pr_Main = Main.AddComponent<PR_Main>();
        pr_Main.Main_Camera = Kamera;
        pr_Main.Logic_Token = Logic_Token;
        pr_Main.GUI_Token = GUI_Token;
        pr_Main.GameObjekt_Token = GameObjekt_Token;
        pr_Main.pr_Optionen = Optionen;
        pr_Main.GameObjekt_T = GameObjekt_T;
        pr_Main.Toggle_Camera = Toggle_Camera;
        pr_Main.GUI_T = GUI_T;

        Objekt("Editor").AddComponent<PR_Editor_Gamelogic>();
        Objekt("FX").AddComponent<AudioSource>();
        Objekt("Tutorial").AddComponent<AudioSource>();
        GameObject Musik = Objekt("Musik");
        Musik.AddComponent<PR_Musik>().asource = Musik.AddComponent<AudioSource>();
        GameObject Camp_Fire = Objekt("Camp_Fire");
        // Feuer is a child of Camp_Fire referenced by ScaleF. The final activation loop skips it
        // by name, so it stays inactive.
        Camp_Fire.AddComponent<ScaleF>().Feuer = Objekt("Feuer", Camp_Fire);
        GameObject WerbeBox = Objekt("WerbeBox");
        Werbung werbung = WerbeBox.AddComponent<Werbung>();
        werbung.Pfeillinks = Bild("Pfeillinks");
        werbung.Pfeilrechts = Bild("Pfeilrechts");
        Objekt("Performance").AddComponent<Performance>();

        Tiere_Bauen(Optionen);

        // Wie beim Laden einer Szene: erst verdrahten, dann aktivieren (Awake); die Vorlagen bleiben aus
        GUI_Token.SetActive(true);
        // GUI_Token is activated ahead of all others because Awake methods such as
        // PR_Logic_Speichern's look it up with GameObject.Find, which finds only active objects. A
        // copy of the object list is walked, so objects added during activation do not change the
        // enumeration.
        foreach (GameObject Neu in new System.Collections.Generic.List<GameObject>(Engine.Objekte()))
        {
            // Bewegung is switched on here too, but it stays inactive in the hierarchy because its
            // parent, the Stein template, stays off.
            bool Vorlage = Neu == Stein || Neu == Kreuz || Neu == Punkte || Neu.name == "Feuer";
            if (!Vorlage) Neu.SetActive(true);
        }
    }

    // Tiere im Hintergrund mit ihren Laufpunkten
    private static void Tiere_Bauen(PR_Optionen Optionen)
    {
        // Each animal gets four waypoints, at x plus or minus 10 and z plus or minus 7, grouped
        // under LaufPunkte and named Name_0 to Name_3. Every animal's renderer starts disabled.
        GameObject LaufPunkte = Objekt("LaufPunkte");
        GameObject Tiere = Objekt("Tiere");
        PR_Tiere_Steuerung Steuerung = Tiere.AddComponent<PR_Tiere_Steuerung>();
        Steuerung.pr_Optionen = Optionen;

        Func<string, GameObject[]> Punkte = Name => new GameObject[]
        {
            Objekt(Name + "_0", new Vector3(-10, 0, -7), Vector3.one, LaufPunkte), Objekt(Name + "_1", new Vector3(10, 0, 7), Vector3.one, LaufPunkte),
            Objekt(Name + "_2", new Vector3(-10, 0, 7), Vector3.one, LaufPunkte), Objekt(Name + "_3", new Vector3(10, 0, -7), Vector3.one, LaufPunkte)
        };
        Func<string, GameObject> Tier = Name =>
        {
            GameObject Neu = Objekt(Name, Tiere);
            Neu.AddComponent<MeshRenderer>().enabled = false;
            return Neu;
        };

        GameObject Schmetterling = Tier("Schmetterling");
        Steuerung.Schmetterling = Schmetterling.AddComponent<PR_Butterfly>();
        Steuerung.Schmetterling.Schmetterling = Schmetterling;
        Steuerung.Schmetterling.Ziele = Punkte("Schmetterling");
        Steuerung.Schmetterling.Arten = new Material[] { new Material(), new Material(), new Material() };

        GameObject Tiger = Tier("Tiger");
        Steuerung.Tiger = Tiger.AddComponent<PR_Tiger>();
        Steuerung.Tiger.Tiger = Tiger;
        Steuerung.Tiger.Ziele = Punkte("Tiger");

        GameObject Hase = Tier("Hase");
        Steuerung.Hase = Hase.AddComponent<PR_Hase>();
        Steuerung.Hase.Hase = Hase;
        Steuerung.Hase.Ziele = Punkte("Hase");
        // Hase also gets a pause point at the origin, an Animator, and a PR_HaseHide that shares
        // the scene's options.
        Steuerung.Hase.PausePunkt = Objekt("Hase_Pause", LaufPunkte);
        Steuerung.Hase.animator = Hase.AddComponent<Animator>();
        Hase.AddComponent<PR_HaseHide>().pr_Optionen = Optionen;

        Steuerung.Fische = new PR_Fish[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject Fisch = Tier("Fisch" + i);
            Steuerung.Fische[i] = Fisch.AddComponent<PR_Fish>();
            Steuerung.Fische[i].Fisch = Fisch;
            Steuerung.Fische[i].Ziele = Punkte("Fisch" + i);
            // pSchwimm is true for fish 0, 2 and 4 and false for fish 1 and 3.
            Steuerung.Fische[i].pSchwimm = i % 2 == 0;
        }
    }
}
