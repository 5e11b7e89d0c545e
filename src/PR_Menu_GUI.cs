/*
 * Draws the main menu with Unity's immediate-mode OnGUI, switching on Menu_Screen_ID, and starts
 * games or the editor by writing shared fields of the components on the Logic_Token object. Start
 * collects those components once, and the menu, Modus_Starten and the highscore screen all read
 * and change the same Logic_Spiel fields (Modus_ID, Schwierigkeitsstufe, Level_Test). A game
 * starts in two steps: screen 1 picks a mode and loads its save descriptions, then screen 2 picks
 * a difficulty and calls Modus_Starten. Modus_Starten enables the classic game loop and moves to
 * screen 99, where only the score bar is drawn. Update checks the online lists every frame and
 * turns the one-frame request 98 into a level test or the editor.
 */
using UnityEngine;

/// <summary>
/// Hauptmenue auf GUI_Token. Screens: 1 Menue, 2 Schwierigkeit waehlen, 3 Highscore, 4 Optionen,
/// 5 Spieleliste (Werbung), 98 Editor bzw. Level-Test, 99 im Spiel (dann zeichnet PR_InGame_GUI).
/// </summary>
public class PR_Menu_GUI : MonoBehaviour
{
    public PR_Optionen pr_Optionen;
    public PR_Sprache pr_Sprache;
    public Highscoreelement highscoreelement;
    public PR_Logic_Speichern Logic_Speichern;
    public bool Istonline;
    public bool keinOriginal;
    /// <summary>
    /// Screen drawn by OnGUI; 98 never lasts past one Update, because both branches there end with
    /// zum_Menu(99).
    /// </summary>
    public int Menu_Screen_ID = 1;

    /// <summary>
    /// The index is the mode id: Logic_Spiel.Modus_ID, Gewaehlter_Modus and the text offset 1 + i
    /// all count in this order, so every mode id used here must be 0 to 2.
    /// </summary>
    private static readonly string[] Modi = { "Clear", "Classic", "Continue" };
    private PR_Logic_Spiel Logic_Spiel;
    private PR_Logic_Level Logic_Level;
    private PR_Classic_Gamelogic Spielschleife;
    private PR_Editor_Gamelogic Editor;
    private PR_Label Label = new PR_Label(false);
    private PR_Button Knopf = new PR_Button(false);
    /// <summary>
    /// Mode picked on screen 1, kept for the caption and the start call on screen 2.
    /// </summary>
    private int Gewaehlter_Modus;
    private Werbung werbung;
    private WerbeScroll Pfeil_Links;
    private WerbeScroll Pfeil_Rechts;
    private PR_BildButton Banner = new PR_BildButton();
    /// <summary>
    /// Index into werbung.spielebanner; it keeps its value between visits to the game list.
    /// </summary>
    private int Banner_Nr;

    void Start()
    {
        // These components must sit on this object, and the scene must contain objects named
        // Logic_Token, Editor and WerbeBox; GameObject.Find gives null otherwise and the
        // GetComponent call on it throws.
        pr_Optionen = (PR_Optionen)GetComponent("PR_Optionen");
        pr_Sprache = (PR_Sprache)GetComponent("PR_Sprache");
        highscoreelement = (Highscoreelement)GetComponent("Highscoreelement");
        GameObject Logic_Token = GameObject.Find("Logic_Token");
        Logic_Spiel = (PR_Logic_Spiel)Logic_Token.GetComponent("PR_Logic_Spiel");
        Logic_Level = (PR_Logic_Level)Logic_Token.GetComponent("PR_Logic_Level");
        Logic_Speichern = (PR_Logic_Speichern)Logic_Token.GetComponent("PR_Logic_Speichern");
        Spielschleife = (PR_Classic_Gamelogic)Logic_Token.GetComponent("PR_Classic_Gamelogic");
        Editor = (PR_Editor_Gamelogic)GameObject.Find("Editor").GetComponent("PR_Editor_Gamelogic");

        pr_Sprache.StartSprache();
        FindObjectOfType<PR_Musik>().StarteSound(PR_Settings.VersArt == PR_Settings.Art.Weihnachten);
        werbung = (Werbung)GameObject.Find("WerbeBox").GetComponent("Werbung");
        // The coroutine is started on the Werbung component, so it runs under that object, not
        // this one.
        werbung.StartCoroutine(werbung.StartWerbung());
        Pfeil_Links = new WerbeScroll();
        Pfeil_Links.m_links = true;
        Pfeil_Rechts = new WerbeScroll();
        FindObjectOfType<Performance>().MobileEinsparungen();
    }

    void Update()
    {
        // Online counts only when list 8, the highest track number, exists and each list has
        // m_funktioniert set and a nonempty m_Rohtext; the loop stops at the first list that
        // fails.
        Istonline = highscoreelement.inet[8] != null;
        for (int i = 0; Istonline && i < highscoreelement.inet.Length; i++)
            Istonline = highscoreelement.inet[i].m_funktioniert && highscoreelement.inet[i].m_Rohtext != string.Empty;
        // Other screens need nothing per frame.
        if (Menu_Screen_ID != 98) return;
        // Level-Test: der Editor-Level wird im Clear-Modus gespielt, danach kommt der Editor zurueck
        if (Logic_Spiel.Level_Test)
        {
            // Modus_Starten keeps this Level_Wert_ID because Level_Test is set, so the encoded
            // editor level is the one played.
            Logic_Level.Encodierung_Level(Logic_Spiel.Level_Wert_ID);
            Modus_Starten(0, 0);
        }
        else Editor_Starten(Logic_Spiel.Level_Wert_ID);
    }

    public void zum_Menu(int ID)
    {
        Menu_Screen_ID = ID;
    }

    /// <summary>
    /// Disabling the loop and clearing InGame also hides the score bar on screen 99, which itself
    /// stays selected; Time.timeScale goes back to 1 whatever the game left.
    /// </summary>
    public void Letzter_Modus(bool Gespeichert = false)
    {
        Spielschleife.enabled = false;
        Logic_Spiel.InGame = false;
        Time.timeScale = 1f;
        if (Gespeichert) PlayerPrefs.Save();
    }

    /// <summary>
    /// Example: Classic on stufe 1 sets Modus "Classic", Modus_ID 1, Schwierigkeitsstufe 1, then
    /// calls Spielstand_Laden("Classic", 1).
    /// </summary>
    private void Modus_Starten(int Modus_ID, int Stufe)
    {
        Time.timeScale = 1f;
        Logic_Spiel.Modus = Modi[Modus_ID];
        Logic_Spiel.Modus_ID = Modus_ID;
        Logic_Spiel.Schwierigkeitsstufe = Stufe;
        Logic_Spiel.Punkte = 0;
        Logic_Spiel.Spielphase = 0;
        // In a level test the editor's level id is kept and no savegame is loaded; otherwise level
        // 0 is set first and the savegame for mode and stufe may replace it.
        if (!Logic_Spiel.Level_Test)
        {
            Logic_Spiel.Level_Wert_ID = 0;
            Logic_Speichern.Spielstand_Laden(Logic_Spiel.Modus, Stufe);
        }
        // InGame is set before the switch to 99, so OnGUI draws the score bar in the same frame.
        Logic_Spiel.InGame = true;
        Spielschleife.enabled = true;
        zum_Menu(99);
    }

    /// <summary>
    /// Unlike Modus_Starten, this neither enables the classic game loop nor sets InGame, so screen
    /// 99 shows the score bar only if InGame is already true.
    /// </summary>
    private void Editor_Starten(int ID)
    {
        Time.timeScale = 1f;
        Logic_Spiel.Modus = "Editor";
        Logic_Spiel.Spielphase = 0;
        Logic_Spiel.Level_Wert_ID = ID;
        Editor.Level_Laden(ID);
        zum_Menu(99);
    }

    /// <summary>
    /// Rows sit in tenths of the screen height from 20 %: row Zeile starts at 0.2 + 0.1 * Zeile and
    /// is 0.08 high, so on an 800-pixel screen row 3 spans 400 to 464 and row -1 starts at 80.
    /// Callers treat the Paint result as a click.
    /// </summary>
    private bool Knopf_Zeichnen(int Zeile, string Text)
    {
        Knopf.m_Groesse = new Rect(Screen.width * 0.2f, Screen.height * (0.2f + 0.1f * Zeile), Screen.width * 0.6f, Screen.height * 0.08f);
        Knopf.m_Text = Text;
        Knopf.m_Fontgr = GetFontgroesse();
        return Knopf.Paint();
    }

    /// <summary>
    /// Full-width title at 5 % height, one font step above the buttons.
    /// </summary>
    private void Ueberschrift(string Text)
    {
        Label.m_Groesse = new Rect(0, Screen.height * 0.05f, Screen.width, Screen.height * 0.1f);
        Label.m_Text = Text;
        Label.m_Fontgr = GetFontgroesse() + 1;
        Label.Paint();
    }

    /// <summary>
    /// Unity calls OnGUI several times per frame, so each case draws and reacts to clicks in the
    /// same pass; ids without a case, such as 98, draw nothing.
    /// </summary>
    void OnGUI()
    {
        switch (Menu_Screen_ID)
        {
            case 1:
                Ueberschrift(pr_Sprache.Text(0));
                for (int i = 0; i < 3; i++)
                {
                    if (Knopf_Zeichnen(i, pr_Sprache.Text(1 + i)))
                    {
                        Gewaehlter_Modus = i;
                        // Loaded here, before screen 2 reads Speicherstand_Beschreibung by stufe.
                        Logic_Speichern.Beschreibung_Laden(Modi[i]);
                        zum_Menu(2);
                    }
                }
                if (Knopf_Zeichnen(3, pr_Sprache.Text(4))) zum_Menu(3);
                // The editor opens level 0 directly from the menu.
                if (Knopf_Zeichnen(4, pr_Sprache.Text(5))) Editor_Starten(0);
                if (Knopf_Zeichnen(5, pr_Sprache.Text(17))) zum_Menu(4);
                if (Knopf_Zeichnen(6, pr_Sprache.Text(18))) zum_Menu(5);
                // Performance setzt keinOriginal, wenn die Echtheitspruefung verneint
                if (keinOriginal)
                {
                    Label.m_Groesse = new Rect(0, Screen.height * 0.9f, Screen.width, Screen.height * 0.05f);
                    Label.m_Text = pr_Sprache.Text(19);
                    Label.m_Fontgr = GetFontgroesse() - 1;
                    Label.Paint();
                }
                break;
            case 2:
                Ueberschrift(pr_Sprache.Text(1 + Gewaehlter_Modus) + " - " + pr_Sprache.Text(6));
                // Stufe 0 to 2 also indexes Speicherstand_Beschreibung and the text ids 70 to 72.
                for (int Stufe = 0; Stufe < 3; Stufe++)
                {
                    if (Knopf_Zeichnen(Stufe, pr_Sprache.Text(70 + Stufe)))
                    {
                        // Cleared so that Modus_Starten loads the savegame instead of keeping an
                        // editor level.
                        Logic_Spiel.Level_Test = false;
                        Modus_Starten(Gewaehlter_Modus, Stufe);
                    }
                    // The caption starts at 0.28 + 0.1 * Stufe, right where its button ends (0.2 +
                    // 0.1 * Stufe + 0.08).
                    Label.m_Groesse = new Rect(Screen.width * 0.2f, Screen.height * (0.28f + 0.1f * Stufe), Screen.width * 0.6f, Screen.height * 0.02f);
                    Label.m_Text = Logic_Speichern.Speicherstand_Beschreibung[Stufe];
                    Label.m_Fontgr = GetFontgroesse() - 1;
                    Label.Paint();
                }
                if (Knopf_Zeichnen(4, pr_Sprache.Text(15)) || Input.GetKeyDown(KeyCode.Escape)) zum_Menu(1);
                break;
            case 3:
                Highscore_Zeichnen();
                break;
            case 4:
                Optionen_Zeichnen();
                break;
            case 5:
                Spieleliste_Zeichnen();
                break;
            case 99:
                if (Logic_Spiel.InGame) Anzeige_Zeichnen();
                break;
        }
    }

    // Ein Knopf je Option mit Name und Wert; ein Klick schaltet weiter und speichert (Option n unter n+1)
    private void Optionen_Zeichnen()
    {
        // Row -1 puts the language above the switches; the id runs 0 to 6 and wraps from 6 back to
        // 0.
        if (Knopf_Zeichnen(-1, pr_Sprache.Text(20) + ": " + pr_Sprache.Text(31))) pr_Sprache.Sprache_Aendern((pr_Sprache.Sprach_ID + 1) % 7);
        // Musik is on at 0 (An is 0): when the click makes it 0 the sounds start, otherwise they
        // stop; option 9 is stored under key "10".
        if (Schalter(0, 21, ref pr_Optionen.Musik, 0, 9))
        {
            if (pr_Optionen.Musik == 0) FindObjectOfType<PR_Musik>().StarteSounds();
            else FindObjectOfType<PR_Musik>().StopSounds();
        }
        Schalter(1, 22, ref pr_Optionen.Effekte, 0, 4);
        Schalter(2, 23, ref pr_Optionen.SprachHilfe, 0, 7);
        Schalter(3, 24, ref pr_Optionen.Vibration, 1, 2);
        Schalter(4, 25, ref pr_Optionen.Doppelklick, 1, 1);
        // An -1 makes Hintergrund show its value plus one instead of on/off text.
        Schalter(5, 26, ref pr_Optionen.Hintergrund, -1, 5);
        Schalter(6, 27, ref pr_Optionen.Animationen, 1, 6);
        if (Knopf_Zeichnen(7, pr_Sprache.Text(15)) || Input.GetKeyDown(KeyCode.Escape)) zum_Menu(1);
    }

    // Wert 0 oder 1; An ist der Wert fuer "an", bei -1 steht die Nummer (Hintergrund 1 oder 2)
    private bool Schalter(int Zeile, int Text_ID, ref int Wert, int An, int Option)
    {
        // Wert = 1 - Wert maps 0 to 1 and 1 to 0, and the new value is written at once; true is
        // returned only in the click pass, so callers can react.
        string Anzeige = An < 0 ? (Wert + 1).ToString() : pr_Sprache.Text(Wert == An ? 28 : 29);
        if (!Knopf_Zeichnen(Zeile, pr_Sprache.Text(Text_ID) + ": " + Anzeige)) return false;
        Wert = 1 - Wert;
        pr_Optionen.Config_Write(Option);
        return true;
    }

    // Oben die Top-Werbung, darunter ein Spielebanner zwischen den Pfeilen; ein Klick oeffnet den Link
    private void Spieleliste_Zeichnen()
    {
        if (werbung.Fehler) Ueberschrift(pr_Sprache.Text(16));
        else
        {
            // One Banner button is reused: its image and rectangle are set again before each
            // Paint, first for the top ad, then for the selected game.
            Banner.m_Bild = werbung.TopWerbung;
            Banner.m_Groesse = new Rect(Screen.width * 0.1f, Screen.height * 0.05f, Screen.width * 0.8f, Screen.height * 0.2f);
            if (Banner.Paint()) Application.OpenURL(werbung.TopWerbungLink);
            Pfeil_Links.m_Groesse = new Rect(0, Screen.height * 0.35f, Screen.width * 0.1f, Screen.height * 0.2f);
            // The arrows keep Banner_Nr within 0 to TAnzahl - 1; the check below also skips the
            // game banner when TAnzahl is 0.
            if (Pfeil_Links.Paint() && Banner_Nr > 0) Banner_Nr--;
            Pfeil_Rechts.m_Groesse = new Rect(Screen.width * 0.9f, Screen.height * 0.35f, Screen.width * 0.1f, Screen.height * 0.2f);
            if (Pfeil_Rechts.Paint() && Banner_Nr + 1 < werbung.TAnzahl) Banner_Nr++;
            if (Banner_Nr < werbung.TAnzahl)
            {
                Banner.m_Bild = werbung.spielebanner[Banner_Nr];
                Banner.m_Groesse = new Rect(Screen.width * 0.1f, Screen.height * 0.35f, Screen.width * 0.8f, Screen.height * 0.2f);
                if (Banner.Paint()) Application.OpenURL(werbung.spielebannerLink[Banner_Nr]);
            }
        }
        if (Knopf_Zeichnen(7, pr_Sprache.Text(15)) || Input.GetKeyDown(KeyCode.Escape)) zum_Menu(1);
    }

    // Punkte und Credit waehrend des Spiels
    private void Anzeige_Zeichnen()
    {
        // The bar takes the bottom 5 % of the height (54 pixels at 1080): points icon and text in
        // the left half, credit in the right half.
        PR_GUI_Token GUI_Token = (PR_GUI_Token)GetComponent("PR_GUI_Token");
        float Groesse = Screen.height * 0.05f;
        GUI.DrawTexture(new Rect(0, Screen.height - Groesse, Groesse, Groesse), GUI_Token.PunkteIcon);
        GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height - Groesse, Groesse, Groesse), GUI_Token.LebenIcon);
        Label.m_Fontgr = GetFontgroesse();
        Label.m_Groesse = new Rect(Groesse, Screen.height - Groesse, Screen.width / 2 - Groesse, Groesse);
        Label.m_Text = Hilfsfunktionen.FormatGTZ(Logic_Spiel.Punkte, 0);
        Label.Paint();
        Label.m_Groesse.x = Screen.width / 2 + Groesse;
        // Restzeit is compared with Time.time, so it holds an end time; seconds are truncated and
        // clamped at 0, e.g. Restzeit 100 at Time.time 95.4 shows 4 s.
        Label.m_Text = Logic_Spiel.Credit.ToString();
        // Im Clear-Modus dazu die Restzeit des Levels
        if (Logic_Spiel.Modus == "Clear") Label.m_Text += "   " + Mathf.Max(0, (int)(Logic_Spiel.Restzeit - Time.time)) + " s";
        Label.Paint();
    }

    // Liste von GetTrackNr(), daneben die Online-Liste; Modus und Stufe schalten die Liste weiter
    private void Highscore_Zeichnen()
    {
        // These buttons change Logic_Spiel.Modus_ID and Schwierigkeitsstufe themselves; the shown
        // list follows through GetTrackNr, and the next game start overwrites both.
        Knopf.m_Fontgr = GetFontgroesse();
        Knopf.m_Groesse = new Rect(Screen.width * 0.05f, Screen.height * 0.02f, Screen.width * 0.4f, Screen.height * 0.06f);
        Knopf.m_Text = pr_Sprache.Text(1 + Logic_Spiel.Modus_ID);
        if (Knopf.Paint()) Logic_Spiel.Modus_ID = (Logic_Spiel.Modus_ID + 1) % 3;
        Knopf.m_Groesse.x = Screen.width * 0.55f;
        Knopf.m_Text = pr_Sprache.Text(70 + Logic_Spiel.Schwierigkeitsstufe);
        if (Knopf.Paint()) Logic_Spiel.Schwierigkeitsstufe = (Logic_Spiel.Schwierigkeitsstufe + 1) % 3;

        // Online, each column gets half the width, local at x 0 and online at x Breite.
        float Breite = Istonline ? Screen.width / 2f : Screen.width;
        bool Schliessen = Liste_Zeichnen(highscoreelement.local[GetTrackNr()], 0, Breite, pr_Sprache.Text(10));
        if (Istonline && Liste_Zeichnen(highscoreelement.inet[GetTrackNr()], Breite, Breite, pr_Sprache.Text(9))) Schliessen = true;
        if (Schliessen || Input.GetKeyDown(KeyCode.Escape)) zum_Menu(1);
    }

    /// <summary>
    /// Sorted on every pass by the list's own m_kleinistgut flag; ten rows are shown.
    /// </summary>
    private bool Liste_Zeichnen(Highscoreliste Liste, float x, float Breite, string Ueberschrift)
    {
        Liste.m_Groesse = new Rect(x, Screen.height * 0.1f, Breite, Screen.height * 0.85f);
        Liste.m_AnzeigeAnzahl = 10;
        Liste.m_Uebertext = Ueberschrift;
        Liste.SortiereListe(Liste.m_kleinistgut);
        return Liste.Paint();
    }

    public int GetTrackNr()
    {
        // Modes and stufen are each 0 to 2, giving tracks 0 to 8; e.g. Classic (1) on stufe 2
        // gives 5.
        return Logic_Spiel.Modus_ID * 3 + Logic_Spiel.Schwierigkeitsstufe;
    }

    public int GetFontgroesse()
    {
        // The shorter side picks the size: up to 320 gives 2, up to 480 gives 3, else 4;
        // PR_Settings.FontVergr raises it, e.g. 1080x1920 gives 4.
        int Kurz = Mathf.Min(Screen.width, Screen.height);
        int AnzahlFont = Kurz <= 320 ? 2 : (Kurz <= 480 ? 3 : 4);
        return Mathf.Max(AnzahlFont, PR_Settings.FontVergr);
    }

    // Groessen der Boxen der Endscreens
    public void GetAufloesungMase(ref int breite, ref int hoehe, ref int versatz)
    {
        // Landscape 1920x1080 gives breite 756, hoehe 108, versatz 36; portrait 1080x1920 gives
        // 756, 240, 80.
        breite = (int)(Mathf.Min(Screen.width, Screen.height) * 0.7f);
        hoehe = Screen.height / (Screen.width > Screen.height ? 10 : 8);
        versatz = hoehe / 3;
    }
}
