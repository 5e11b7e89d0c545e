/*
 * Draws the in-game overlay from OnGUI: a countdown near fixed elapsed-time marks, a popup with
 * two buttons, and result screens for the game's phases 7, 8 and 9, plus the editor's top bar.
 * OnGUI sets everything up on its first call and draws only while the menu screen ID is 99. Phase
 * 8 ends in GameOver and phase 9 in Sieg, each first passing through HighscorePruefung, which asks
 * for a name and enters local and online scores once per result. Nullstellen resets the per-result
 * flags whenever a screen is left, so the next result is checked again.
 */
using UnityEngine;

public class PR_InGame_GUI : MonoBehaviour
{
	private PR_Logic_Spiel Logic_Spiel;

	private PR_GUI_Token GUI_Token;

	private PR_Menu_GUI Menu_GUI;

	/// <summary>
	/// Set after the first OnGUI call so that InGame_Start runs once.
	/// </summary>
	private bool Token;

	private PR_Label ZS_Label;

	private PR_Label ZS_ULabel;

	private PR_Button ZS_Button;

	private PR_Button Menu_Button;

	private PR_Button Continue_Button;

	private PR_Button Neustart_Button;

	public string Spielername;

	public bool H_eingetragen;

	public bool H_eingetragenInet;

	/// <summary>
	/// 1-based list positions from ListenPosition; 0 is treated as no placement.
	/// </summary>
	private int HPosition;

	private int HPositionInet;

	private bool H_geprueft;

	private bool Warte_auf_Highscore_Namen;

	private IWTextfeld H_Name_Eingabe;

	/// <summary>
	/// Selects the popup drawn by PaintSPop: -1 shows none, and 1 and 2 pick its body text. While
	/// it is above 0, OnGUI draws nothing else.
	/// </summary>
	public int S_Version_Pop;

	private PR_Label[] tLabel = new PR_Label[2];

	private PR_Button SVER_Button1;

	private PR_Button SVER_Button2;

	/// <summary>
	/// Cached by PMatrix so that a call with recalc false reuses the last scale.
	/// </summary>
	private float height_ratio;

	private float width_ratio;

	private void InGame_Start()
	{
		S_Version_Pop = -1;
		PR_Main main = (PR_Main)GameObject.Find("_Main").GetComponent("PR_Main");
		Logic_Spiel = (PR_Logic_Spiel)main.Logic_Token.GetComponent("PR_Logic_Spiel");
		GUI_Token = (PR_GUI_Token)main.GUI_Token.GetComponent("PR_GUI_Token");
		Menu_GUI = (PR_Menu_GUI)main.GUI_Token.GetComponent("PR_Menu_GUI");
		ZS_Label = new PR_Label(Editierbar: false);
		ZS_ULabel = new PR_Label(Editierbar: false);
		ZS_Button = new PR_Button(Editierbar: false);
		Menu_Button = new PR_Button(Editierbar: false);
		Continue_Button = new PR_Button(Editierbar: false);
		Neustart_Button = new PR_Button(Editierbar: false);
		SVER_Button1 = new PR_Button(Editierbar: false);
		SVER_Button2 = new PR_Button(Editierbar: false);
		Warte_auf_Highscore_Namen = false;
		H_eingetragen = false;
		H_eingetragenInet = false;
		H_geprueft = false;
		HPosition = 0;
		HPositionInet = 0;
		H_Name_Eingabe = new IWTextfeld();
		// The name is copied from the options one second later rather than here.
		Invoke("PrefSpielername", 1f);
		for (int i = 0; i < tLabel.Length; i++)
		{
			tLabel[i] = new PR_Label(Editierbar: false);
			tLabel[i].m_Fontgr = 5;
			tLabel[i].m_Farbe = 0;
		}
		tLabel[0].m_Alligment = 5;
		tLabel[1].m_Fontgr = 8;
		tLabel[1].m_Alligment = 6;
	}

	private void GUIGr()
	{
		int fontgroesse = Menu_GUI.GetFontgroesse();
		ZS_Label.m_Fontgr = fontgroesse;
		ZS_Label.m_Alligment = 5;
		ZS_Label.m_Farbe = 1;
		ZS_Button.m_Fontgr = fontgroesse;
		ZS_ULabel.m_Fontgr = fontgroesse + 1;
		// Clamps the sub-label size: a base size of 6 gives 7, which becomes 6 again.
		if (ZS_ULabel.m_Fontgr == 7)
		{
			ZS_ULabel.m_Fontgr = 6;
		}
		ZS_ULabel.m_Alligment = 5;
		ZS_ULabel.m_Farbe = 1;
		Continue_Button.m_Fontgr = fontgroesse;
		Neustart_Button.m_Fontgr = fontgroesse;
	}

	private void OnGUI()
	{
		if (!Token)
		{
			InGame_Start();
			Token = true;
		}
		// Any other screen ID leaves the game GUI undrawn, but setup above still happens on the
		// first frame.
		if (Menu_GUI.Menu_Screen_ID != 99)
		{
			return;
		}
		GUIGr();
		if (S_Version_Pop > 0)
		{
			PaintSPop();
			return;
		}
		// Time is frozen again on every frame of these phases, so a button that sets timeScale to
		// 1 only holds once the phase has changed.
		if (Logic_Spiel.Spielphase == 7 || Logic_Spiel.Spielphase == 8 || Logic_Spiel.Spielphase == 9)
		{
			Time.timeScale = 0f;
			Uebergang_Screen_Paint();
		}
		if (Logic_Spiel.Modus == "Editor")
		{
			Editor_Top();
		}
		PaintTimePop();
	}

	public void PMatrix(bool recalc = true)
	{
		// In portrait the long reference side maps to the screen height. For a 1080×1920 screen,
		// height_ratio is 1920/native_width and width_ratio is 1080/native_height, so rects in
		// reference units fill the screen.
		float referenzLang = GUIToken.native_width;
		float referenzKurz = GUIToken.native_height;
		if (recalc)
		{
			if (Screen.height > Screen.width)
			{
				height_ratio = Screen.height / referenzLang;
				width_ratio = Screen.width / referenzKurz;
			}
			else
			{
				height_ratio = Screen.height / referenzKurz;
				width_ratio = Screen.width / referenzLang;
			}
		}
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(width_ratio, height_ratio, 1f));
	}

	private void PaintTimePop()
	{
		if ((float)Screen.height < (float)Screen.width)
		{
			// These rects are in reference units, because PMatrix is applied before the labels are
			// drawn.
			tLabel[0].m_Groesse = new Rect(800f, 410f, 320f, 140f);
			tLabel[1].m_Groesse = new Rect(830f, 390f, 260f, 140f);
		}
		else
		{
			tLabel[0].m_Groesse = new Rect(380f, 830f, 320f, 140f);
			tLabel[1].m_Groesse = new Rect(410f, 810f, 260f, 140f);
		}
		PMatrix();
		// Offsets in seconds of elapsed time. Each one opens a five-second window in which the
		// countdown is shown.
		int[] warnzeiten = new int[10] { 0, 60, 300, 600, 900, 1200, 1500, 1740, 1790, 1795 };
		float restzeit = PR_Settings.Timelimit - Logic_Spiel.Verbrauchtezeit;
		int minuten = (int)restzeit / 60;
		int sekunden = (int)restzeit % 60;
		for (int i = 0; i < warnzeiten.Length; i++)
		{
			// The window is true when elapsed time lies between w and w+5. With a Timelimit of 600
			// and 302 s used, restzeit is 298, which falls in [295, 300] for w = 300.
			if (restzeit >= PR_Settings.Timelimit - (float)warnzeiten[i] - 5f && restzeit <= PR_Settings.Timelimit - (float)warnzeiten[i])
			{
				PaintCountdown(minuten, sekunden);
			}
		}
	}

	private void PaintCountdown(int minuten, int sekunden)
	{
		// Nothing is drawn while time is paused or slowed, which includes the result screens that
		// set timeScale to 0.
		if (!(Time.timeScale <= 0.9f))
		{
			tLabel[0].m_Text = Menu_GUI.pr_Sprache.Text(146);
			GUI.DrawTexture(tLabel[0].m_Groesse, GUI_Token.blank);
			// With 125 s left, minuten is 2 and sekunden is 5, so the text is "2:5". At one minute
			// or less, only the seconds are shown, in a larger font.
			if (minuten > 1)
			{
				tLabel[0].Paint();
				tLabel[1].m_Text = minuten.ToString("0") + ":" + sekunden;
			}
			else if (sekunden >= 0)
			{
				tLabel[0].Paint();
				tLabel[1].m_Fontgr = 8;
				tLabel[1].m_Text = sekunden.ToString();
			}
			tLabel[1].Paint();
		}
	}

	private void PaintSPop()
	{
		int breite = 0;
		int hoehe = 0;
		int versatz = 0;
		// Base box size and vertical offset come from the menu GUI. They are widened by 1.3 in
		// landscape or by 1.2 on narrow portrait screens, then heightened by 4 on landscape
		// screens up to 1024 px wide and by 3 otherwise.
		Menu_GUI.GetAufloesungMase(ref breite, ref hoehe, ref versatz);
		if ((float)Screen.width > (float)Screen.height)
		{
			breite = (int)((float)breite * 1.3f);
		}
		else if (Screen.width < 500)
		{
			breite = (int)((float)breite * 1.2f);
		}
		if (Screen.width > Screen.height && Screen.width <= 1024)
		{
			hoehe *= 4;
		}
		else
		{
			hoehe *= 3;
		}
		float abstand = 25f * GUI_Token.GU;
		// Two buttons share the width with one gap on each side and one between. With breite 600
		// and abstand 25, each is 262.5 wide, spanning center−275 to center−12.5 and center+12.5
		// to center+275.
		float buttonBreite = ((float)breite - 3f * abstand) / 2f;
		ZS_Label.m_Groesse = new Rect(Screen.width / 2 - breite / 2, Screen.height / 2 - (float)hoehe / 2.15f + hoehe / 10, breite, hoehe * 4);
		ZS_ULabel.m_Groesse = new Rect(Screen.width / 2 - breite / 2, Screen.height / 2 - (float)hoehe / 2.15f + hoehe / 20, breite, hoehe);
		// This overrides the vertical extent set just above, so the body label takes the title's
		// band shifted by versatz.
		ZS_Label.m_Groesse.yMin = ZS_ULabel.m_Groesse.yMin + (float)versatz;
		ZS_Label.m_Groesse.yMax = ZS_ULabel.m_Groesse.yMax + (float)versatz;
		SVER_Button1.m_Groesse = new Rect((float)(Screen.width / 2 - breite / 2) + abstand, Screen.height / 2 + (float)hoehe / 1.7f, buttonBreite, (float)hoehe / 4f);
		SVER_Button1.m_klein = true;
		SVER_Button2.m_Groesse = new Rect(Screen.width / 2 + abstand / 2f, Screen.height / 2 + (float)hoehe / 1.7f, buttonBreite, (float)hoehe / 4f);
		SVER_Button2.m_klein = true;
		Continue_Button.m_klein = true;
		// The background is 1.3 times the box width, centered, and starts hoehe/2 above the screen
		// center.
		GUI.DrawTexture(new Rect(Screen.width / 2 - (float)breite * 1.3f / 2f, Screen.height / 2 - hoehe / 2, (float)breite * 1.3f, (float)hoehe * 1.5f), GUI_Token.Screen_BG);
		switch (S_Version_Pop)
		{
		case 1:
			ZS_ULabel.m_Text = Menu_GUI.pr_Sprache.Text(122);
			ZS_Label.m_Text = Menu_GUI.pr_Sprache.Text(123) + "\n\n" + Menu_GUI.pr_Sprache.Text(124);
			break;
		case 2:
			ZS_ULabel.m_Text = Menu_GUI.pr_Sprache.Text(122);
			ZS_Label.m_Text = Menu_GUI.pr_Sprache.Text(126) + "\n\n" + Menu_GUI.pr_Sprache.Text(124);
			break;
		}
		SVER_Button2.m_Text = Menu_GUI.pr_Sprache.Text(7);
		SVER_Button1.m_Text = Menu_GUI.pr_Sprache.Text(125);
		ZS_ULabel.Paint();
		ZS_Label.Paint();
		string text = "http://www.puzzlegame.example";
		// The first button opens one of two store URIs, chosen by the PR_Settings flag. It does
		// not close the popup.
		if (SVER_Button1.Paint())
		{
			if (PR_Settings.Amazon)
			{
				text = "amzn://apps/android?p=com.example.puzzlegame";
			}
			else
			{
				text = "market://details?id=com.example.puzzlegame";
			}
			Application.OpenURL(text);
		}
		if (SVER_Button2.Paint())
		{
			// Closing the popup returns OnGUI to normal drawing on the next frame.
			S_Version_Pop = -1;
		}
	}

	private void Uebergang_Screen_Paint()
	{
		int breite = 0;
		int hoehe = 0;
		int versatz = 0;
		Menu_GUI.GetAufloesungMase(ref breite, ref hoehe, ref versatz);
		if (Screen.width > Screen.height)
		{
			breite = (int)(breite * 1.3f);
		}
		else if (Screen.width < 500)
		{
			breite = (int)(breite * 1.2f);
		}
		if (Screen.width > Screen.height && Screen.width <= 1024)
		{
			hoehe *= 4;
		}
		else
		{
			hoehe *= 3;
		}
		// The same sizing rules as PaintSPop, but the label height stays at hoehe.
		ZS_Label.m_Groesse = new Rect(Screen.width / 2 - breite / 2, Screen.height / 2 - hoehe / 2.15f + hoehe / 10, breite, hoehe);
		ZS_ULabel.m_Groesse = new Rect(Screen.width / 2 - breite / 2, Screen.height / 2 - hoehe / 2.15f + hoehe / 20, breite, hoehe);
		ZS_Label.m_Groesse.yMin = ZS_ULabel.m_Groesse.yMin;
		ZS_Label.m_Groesse.yMax = ZS_ULabel.m_Groesse.yMax;
		ZS_Button.m_Groesse = new Rect(Screen.width / 2 - breite / 3, Screen.height / 2 + hoehe / 1.7f, breite / 1.5f, hoehe / 4f);
		GUI.DrawTexture(new Rect(Screen.width / 2 - breite * 1.3f / 2f, Screen.height / 2 - hoehe / 2, breite * 1.3f, hoehe * 1.5f), GUI_Token.Screen_BG);
		switch (Logic_Spiel.Spielphase)
		{
		case 7:
			// A level reached from the editor's test play returns straight to screen 98 and skips
			// the bonus screen.
			if (Logic_Spiel.Level_Test)
			{
				Logic_Spiel.Level_Test = false;
				Menu_GUI.zum_Menu(98);
				Menu_GUI.Letzter_Modus();
				break;
			}
			Logic_Spiel.Warnung_gesp = false;
			Logic_Spiel.ZeitwurdeGaladen = false;
			ZS_ULabel.m_Text = Menu_GUI.pr_Sprache.Text(77) + " " + (Logic_Spiel.Level_Wert_ID + 1) + " " + Menu_GUI.pr_Sprache.Text(78);
			ZS_Label.m_Text = Menu_GUI.pr_Sprache.Text(79) + " " + Hilfsfunktionen.FormatGTZ(Logic_Spiel.Bonus_Punkte, 0);
			ZS_Button.m_Text = Menu_GUI.pr_Sprache.Text(30);
			ZS_ULabel.Paint();
			ZS_Label.Paint();
			Time.timeScale = 0f;
			// Continuing adds the bonus to the score, moves to the next level and returns to phase
			// 0, which ends the freeze in OnGUI.
			if (ZS_Button.Paint())
			{
				Logic_Spiel.Spielphase = 0;
				Logic_Spiel.Punkte += Logic_Spiel.Bonus_Punkte;
				Logic_Spiel.Level_Wert_ID++;
				Time.timeScale = 1f;
			}
			break;
		case 8:
			ZS_ULabel.m_Text = Menu_GUI.pr_Sprache.Text(80);
			ZS_Label.m_Text = Menu_GUI.pr_Sprache.Text(81) + " " + Hilfsfunktionen.FormatGTZ(Logic_Spiel.Punkte, 0);
			// If the highscore check throws, the game-over buttons are still drawn, so the player
			// can still leave.
			try
			{
				// HighscorePruefung returns true while it is waiting for a name. The game-over
				// buttons appear only after that.
				if (!HighscorePruefung(breite, hoehe))
				{
					GameOver(breite, hoehe);
				}
			}
			catch
			{
				GameOver(breite, hoehe);
			}
			ZS_ULabel.Paint();
			ZS_Label.Paint();
			break;
		case 9:
			// The body label sits 8 px lower on the win screen, and 12 px higher again in
			// landscape.
			ZS_Label.m_Groesse.yMin = ZS_ULabel.m_Groesse.yMin + 8f;
			ZS_Label.m_Groesse.yMax = ZS_ULabel.m_Groesse.yMax + 8f;
			if (PR_Settings.Premium != 2)
			{
				ZS_ULabel.m_Text = Menu_GUI.pr_Sprache.Text(82);
				ZS_Label.m_Text = Menu_GUI.pr_Sprache.Text(83) + " " + Hilfsfunktionen.FormatGTZ(Logic_Spiel.Punkte, 0);
			}
			else
			{
				ZS_ULabel.m_Text = Menu_GUI.pr_Sprache.Text(121);
				if (Logic_Spiel.Modus == "Clear")
				{
					ZS_Label.m_Text = Menu_GUI.pr_Sprache.Text(120) + " " + Hilfsfunktionen.FormatGTZ(Logic_Spiel.Punkte, 0);
				}
				else
				{
					ZS_Label.m_Text = Menu_GUI.pr_Sprache.Text(127) + " " + Hilfsfunktionen.FormatGTZ(Logic_Spiel.Punkte, 0);
				}
			}
			if (Screen.width > Screen.height)
			{
				ZS_Label.m_Groesse.yMin -= 12f;
				ZS_Label.m_Groesse.yMax -= 12f;
			}
			try
			{
				if (!HighscorePruefung(breite, hoehe))
				{
					Sieg(breite, hoehe);
				}
			}
			catch
			{
				Sieg(breite, hoehe);
			}
			ZS_ULabel.Paint();
			ZS_Label.Paint();
			break;
		}
	}

	private bool HighscorePruefung(float Breite, float Hoehe)
	{
		// Escape leaves to the menu only while the local entry has not been made.
		if (!H_eingetragen && Input.GetKeyDown(KeyCode.Escape))
		{
			zumMenu();
		}
		// Positions are computed once per result. The online position is taken only if that list
		// works; otherwise it is 0.
		if (!H_geprueft)
		{
			HPosition = Menu_GUI.highscoreelement.local[Menu_GUI.GetTrackNr()].ListenPosition(Logic_Spiel.Punkte, false);
			HPositionInet = Menu_GUI.highscoreelement.inet[Menu_GUI.GetTrackNr()].m_funktioniert ? Menu_GUI.highscoreelement.inet[Menu_GUI.GetTrackNr()].ListenPosition(Logic_Spiel.Punkte, false) : 0;
			H_geprueft = true;
			if (HPosition != 0 || HPositionInet != 0)
			{
				Warte_auf_Highscore_Namen = true;
			}
		}
		if (HPosition != 0)
		{
			// The += does not pile up across frames, because the caller assigns ZS_Label.m_Text
			// anew each frame before this call.
			ZS_Label.m_Text += Menu_GUI.pr_Sprache.Text(84) + " " + HPosition + Menu_GUI.pr_Sprache.Text(85);
			// Called every frame, but it writes only after the name has been confirmed, and only
			// once.
			HighScore_eintragen(Logic_Spiel.Punkte);
		}
		else
		{
			H_eingetragen = true;
		}
		// If the online list is unusable or the device is offline, the online entry counts as
		// done, so it cannot block the result screen.
		if (!Menu_GUI.highscoreelement.inet[Menu_GUI.GetTrackNr()].m_funktioniert || !Menu_GUI.Istonline)
		{
			H_eingetragenInet = true;
		}
		else if (HPositionInet != 0)
		{
			ZS_Label.m_Text += Menu_GUI.pr_Sprache.Text(86) + " " + HPositionInet + Menu_GUI.pr_Sprache.Text(85);
			HighScore_eintragen(Logic_Spiel.Punkte, Internet: true);
		}
		else
		{
			H_eingetragenInet = true;
		}
		// Once both entries are done, the method returns false and the caller draws the GameOver
		// or Sieg buttons.
		if (H_eingetragen && H_eingetragenInet)
		{
			Warte_auf_Highscore_Namen = false;
		}
		if (Warte_auf_Highscore_Namen)
		{
			H_Name_Eingabe.m_Groesse = ZS_Label.m_Groesse;
			H_Name_Eingabe.m_Groesse.xMin += ZS_Label.m_Groesse.width / 5f;
			H_Name_Eingabe.m_Groesse.xMax -= ZS_Label.m_Groesse.width / 5f;
			// The field's top is taken from Continue_Button's rect as it stood before this frame's
			// placement below.
			H_Name_Eingabe.m_Groesse.yMin = Continue_Button.m_Groesse.yMin - Hoehe / 5f - 10f;
			H_Name_Eingabe.m_Groesse.yMax = H_Name_Eingabe.m_Groesse.yMin + Hoehe / 8f;
			H_Name_Eingabe.m_MaxZeichen = 12;
			H_Name_Eingabe.m_Fontgr = Menu_GUI.GetFontgroesse();
			H_Name_Eingabe.m_Typ = 1;
			H_Name_Eingabe.m_mitSonderzeichen = false;
			Spielername = H_Name_Eingabe.Paint(Spielername);
			float abstand = 25f * GUI_Token.GU;
			float width = (Breite - 3f * abstand) / 2f;
			Continue_Button.m_Groesse = new Rect(Screen.width / 2 - width / 2f, Screen.height / 2 + Hoehe / 1.7f, width, Hoehe / 4f);
			Continue_Button.m_klein = true;
			Continue_Button.m_Text = Menu_GUI.pr_Sprache.Text(87);
			// Confirming saves the name to the options and ends the wait. The next frame's
			// HighScore_eintragen calls then write the entries.
			if (Continue_Button.Paint())
			{
				SetSpielername(Spielername);
				Warte_auf_Highscore_Namen = false;
			}
			return true;
		}
		return false;
	}

	private void HighScore_eintragen(int T_Score, bool Internet = false)
	{
		// Nothing is written while a name is being typed. Each flag is set before its write, so
		// each list gets a single entry per result.
		if (!Warte_auf_Highscore_Namen)
		{
			if (!Internet)
			{
				if (!H_eingetragen)
				{
					H_eingetragen = true;
					// HPosition is 1-based, so it is converted to an index.
					Menu_GUI.highscoreelement.local[Menu_GUI.GetTrackNr()].WertEintragen(HPosition - 1, T_Score, Spielername);
					Menu_GUI.highscoreelement.local[Menu_GUI.GetTrackNr()].SpeichereHighscore();
				}
			}
			else if (!H_eingetragenInet)
			{
				H_eingetragenInet = true;
				Menu_GUI.highscoreelement.inet[Menu_GUI.GetTrackNr()].WertEintragen(HPositionInet - 1, T_Score, Spielername);
				// The online list is updated in memory first, then uploaded by a coroutine that
				// runs on this MonoBehaviour.
				StartCoroutine(Menu_GUI.highscoreelement.SpeichereListeinInetText(Menu_GUI.highscoreelement.inet[Menu_GUI.GetTrackNr()], Spielername, T_Score));
			}
		}
	}

	private void Nullstellen()
	{
		// Set to true so that a new result waits by default. HighscorePruefung clears it at once
		// when there is no placement.
		Warte_auf_Highscore_Namen = true;
		H_eingetragen = false;
		H_eingetragenInet = false;
		H_geprueft = false;
		Logic_Spiel.Warnung_gesp = false;
		Logic_Spiel.ZeitwurdeGaladen = false;
		S_Version_Pop = -1;
	}

	private void Sieg(float Breite, float Hoehe)
	{
		float abstand = 25f * GUI_Token.GU;
		float width = (Breite - 3f * abstand) / 2f;
		// When Premium is 0 there is one centered menu button. Any other value gives a store
		// button and a menu button side by side.
		if (PR_Settings.Premium == 0)
		{
			Menu_Button.m_Text = Menu_GUI.pr_Sprache.Text(8);
			Menu_Button.m_Groesse = new Rect(Screen.width / 2 - Breite / 3f, Screen.height / 2 + Hoehe / 1.7f, Breite / 1.5f, Hoehe / 4f);
			ZS_ULabel.Paint();
			ZS_Label.Paint();
			// Escape works like the button. Both paths reset the per-result state and clear the
			// save for this mode and difficulty.
			if (Menu_Button.Paint() || Input.GetKeyDown(KeyCode.Escape))
			{
				if (Logic_Spiel.Level_Test)
				{
					Logic_Spiel.Level_Test = false;
					Menu_GUI.zum_Menu(98);
					Menu_GUI.Letzter_Modus();
				}
				else
				{
					Time.timeScale = 1f;
					Menu_GUI.zum_Menu(1);
					Menu_GUI.Letzter_Modus();
				}
				Nullstellen();
				Menu_GUI.Logic_Speichern.Speicher_Leeren(Logic_Spiel.Modus, Logic_Spiel.Schwierigkeitsstufe);
			}
			return;
		}
		SVER_Button1.m_Groesse = new Rect(Screen.width / 2 - Breite / 2f + abstand, Screen.height / 2 + Hoehe / 1.7f, width, Hoehe / 4f);
		SVER_Button1.m_klein = true;
		SVER_Button2.m_Groesse = new Rect(Screen.width / 2 + abstand / 2f, Screen.height / 2 + Hoehe / 1.7f, width, Hoehe / 4f);
		SVER_Button2.m_klein = true;
		SVER_Button2.m_Text = Menu_GUI.pr_Sprache.Text(8);
		SVER_Button1.m_Text = Menu_GUI.pr_Sprache.Text(125);
		string text = "http://www.puzzlegame.example";
		if (SVER_Button1.Paint())
		{
			if (PR_Settings.Amazon)
			{
				text = "amzn://apps/android?p=com.example.puzzlegame";
			}
			else
			{
				text = "market://details?id=com.example.puzzlegame";
			}
			Application.OpenURL(text);
		}
		ZS_ULabel.Paint();
		ZS_Label.Paint();
		if (SVER_Button2.Paint() || Input.GetKeyDown(KeyCode.Escape))
		{
			// The mode is read before Level_Test is cleared, so test play still returns to screen
			// 98.
			Menu_GUI.zum_Menu(Logic_Spiel.Level_Test ? 98 : 1);
			Logic_Spiel.Level_Test = false;
			Menu_GUI.Letzter_Modus();
			Nullstellen();
			Menu_GUI.Logic_Speichern.Speicher_Leeren(Logic_Spiel.Modus, Logic_Spiel.Schwierigkeitsstufe);
		}
	}

	private void GameOver(float Breite, float Hoehe)
	{
		Menu_Button.m_Text = Menu_GUI.pr_Sprache.Text(8);
		if (Logic_Spiel.Modus == "Clear")
		{
			float abstand = 25f * GUI_Token.GU;
			float width = (Breite - 3f * abstand) / 2f;
			Continue_Button.m_Groesse = new Rect(Screen.width / 2 - Breite / 2f + abstand, Screen.height / 2 + Hoehe / 1.7f, width, Hoehe / 4f);
			Continue_Button.m_klein = true;
			// In Clear mode with Premium 0, the game restarts with the starting credit and a zero
			// score. With any other Premium value, the same button opens popup 1 instead.
			if (PR_Settings.Premium == 0)
			{
				Continue_Button.m_Text = Menu_GUI.pr_Sprache.Text(88);
				if (Continue_Button.Paint())
				{
					Logic_Spiel.Credit = Logic_Spiel.Anfangs_Credit();
					Logic_Spiel.Punkte = 0;
					Logic_Spiel.Spielphase = 0;
					Nullstellen();
					Time.timeScale = 1f;
				}
			}
			else
			{
				Continue_Button.m_Text = Menu_GUI.pr_Sprache.Text(88);
				if (Continue_Button.Paint())
				{
					S_Version_Pop = 1;
					// Returning here skips the menu button for this frame; OnGUI then draws only
					// the popup.
					return;
				}
			}
			Menu_Button.m_Groesse = new Rect(Screen.width / 2 + abstand / 2f, Screen.height / 2 + Hoehe / 1.7f, width, Hoehe / 4f);
			Menu_Button.m_klein = true;
		}
		else
		{
			float abstand = 25f * GUI_Token.GU;
			float width = (Breite - 3f * abstand) / 2f;
			Neustart_Button.m_Groesse = new Rect(Screen.width / 2 - Breite / 2f + abstand, Screen.height / 2 + Hoehe / 1.7f, width, Hoehe / 4f);
			Neustart_Button.m_klein = true;
			Neustart_Button.m_Text = Menu_GUI.pr_Sprache.Text(89);
			Menu_Button.m_Groesse = new Rect(Screen.width / 2 + abstand / 2f, Screen.height / 2 + Hoehe / 1.7f, width, Hoehe / 4f);
			Menu_Button.m_klein = true;
			if (Neustart_Button.Paint())
			{
				// Outside Clear mode, a restart resets the start time and the score. Credit is
				// left as it is.
				Logic_Spiel.Anfangszeit = Time.time;
				Logic_Spiel.Punkte = 0;
				Logic_Spiel.Spielphase = 0;
				Nullstellen();
				Time.timeScale = 1f;
			}
		}
		if (Menu_Button.Paint() || Input.GetKeyDown(KeyCode.Escape))
		{
			Logic_Spiel.Anfangszeit = Time.time;
			Time.timeScale = 1f;
			zumMenu();
		}
	}

	private void zumMenu()
	{
		if (Logic_Spiel.Level_Test)
		{
			Logic_Spiel.Level_Test = false;
			Menu_GUI.zum_Menu(98);
			Menu_GUI.Letzter_Modus();
			Nullstellen();
		}
		else
		{
			if (PR_Settings.Premium == 0)
			{
				if (Logic_Spiel.Modus == "Clear")
				{
					string stufenText = string.Empty;
					// Difficulties 0 to 2 get a text, and any other value leaves it empty.
					switch (Logic_Spiel.Schwierigkeitsstufe)
					{
					case 0:
						stufenText = Menu_GUI.pr_Sprache.Text(70);
						break;
					case 1:
						stufenText = Menu_GUI.pr_Sprache.Text(71);
						break;
					case 2:
						stufenText = Menu_GUI.pr_Sprache.Text(72);
						break;
					}
					// Stores a description with the next level number and " / 0" in this
					// difficulty's save slot.
					Menu_GUI.Logic_Speichern.Speicherstand_Beschreibung[Logic_Spiel.Schwierigkeitsstufe] = stufenText + ": " + Menu_GUI.pr_Sprache.Text(77) + ": " + (Logic_Spiel.Level_Wert_ID + 1) + " / 0";
					Logic_Spiel.Credit = Logic_Spiel.Anfangs_Credit();
					Logic_Spiel.Punkte = 0;
					Logic_Spiel.Spielphase = 0;
					Menu_GUI.Logic_Speichern.Spielstand_Speichern(Logic_Spiel.Modus, Logic_Spiel.Schwierigkeitsstufe);
					// All three slot descriptions are joined with "~", passed through Verschl, and
					// saved per mode.
					PlayerPrefs.SetString("Highscore_Beschreibung_" + Logic_Spiel.Modus, Hilfsfunktionen.Verschl(Menu_GUI.Logic_Speichern.Speicherstand_Beschreibung[0] + "~" + Menu_GUI.Logic_Speichern.Speicherstand_Beschreibung[1] + "~" + Menu_GUI.Logic_Speichern.Speicherstand_Beschreibung[2]));
					PlayerPrefs.Save();
					// The switch to the menu is delayed by 0.2 s through Beenden. The return skips
					// the immediate switch below.
					Invoke("Beenden", 0.2f);
					return;
				}
			}
			else
			{
				// When Premium is not 0, progress is reset and the save is cleared. When Premium
				// is 0 outside Clear mode, nothing is reset before the menu opens.
				Logic_Spiel.Level_Wert_ID = 0;
				Logic_Spiel.Punkte = 0;
				Menu_GUI.Logic_Speichern.Speicher_Leeren(Logic_Spiel.Modus, Logic_Spiel.Schwierigkeitsstufe);
			}
			Menu_GUI.zum_Menu(1);
			Menu_GUI.Letzter_Modus();
			Nullstellen();
		}
	}

	private void Beenden()
	{
		S_Version_Pop = -1;
		Menu_GUI.zum_Menu(1);
		Menu_GUI.Letzter_Modus();
		Nullstellen();
	}

	private void Editor_Top()
	{
		// The components are looked up by object name on every GUI call, and the buttons are built
		// afresh each time.
		PR_Editor_Gamelogic editor = (PR_Editor_Gamelogic)GameObject.Find("Editor").GetComponent("PR_Editor_Gamelogic");
		PR_Logic_Level logicLevel = (PR_Logic_Level)GameObject.Find("Logic_Token").GetComponent("PR_Logic_Level");
		PR_Logic_Spiel logicSpiel = (PR_Logic_Spiel)GameObject.Find("Logic_Token").GetComponent("PR_Logic_Spiel");
		// Half the standard width minus half the center button, in pixels. Two half-segment
		// buttons sit on each side of a center button that is GGO·GU wide.
		float segmentBreite = GUI_Token.Standard_Breite / 2f * GUI_Token.GU - GUI_Token.GGO / 2f * GUI_Token.GU;
		PR_BildButton zurueckButton = new PR_BildButton();
		zurueckButton.m_Bild = GUI_Token.Icon[10];
		zurueckButton.m_Groesse = new Rect(Screen.width / 2 - GUI_Token.GGO / 2f * GUI_Token.GU - segmentBreite, 0f, segmentBreite / 2f, GUI_Token.GGO * GUI_Token.GU);
		PR_BildButton weiterButton = new PR_BildButton();
		weiterButton.m_Bild = GUI_Token.Icon[11];
		weiterButton.m_Groesse = new Rect(Screen.width / 2 - GUI_Token.GGO / 2f * GUI_Token.GU - segmentBreite / 2f, 0f, segmentBreite / 2f, GUI_Token.GGO * GUI_Token.GU);
		PR_BildButton editButton = new PR_BildButton();
		editButton.m_Bild = GUI_Token.Icon[12];
		editButton.m_Groesse = new Rect(Screen.width / 2 - GUI_Token.GGO * GUI_Token.GU / 2f, 0f, GUI_Token.GGO * GUI_Token.GU, GUI_Token.GGO * GUI_Token.GU);
		editButton.m_Text = "Edit";
		PR_BildButton verschiebenButton = new PR_BildButton();
		verschiebenButton.m_Bild = GUI_Token.Icon[12];
		verschiebenButton.m_Groesse = new Rect(Screen.width / 2 + GUI_Token.GGO / 2f * GUI_Token.GU, 0f, segmentBreite / 2f, GUI_Token.GGO * GUI_Token.GU);
		verschiebenButton.m_Text = logicLevel.Verschieben ? "M:" + logicLevel.Verschieben_ID : "V: ";
		PR_BildButton backButton = new PR_BildButton();
		backButton.m_Bild = GUI_Token.Icon[12];
		backButton.m_Groesse = new Rect(Screen.width / 2 + GUI_Token.GGO / 2f * GUI_Token.GU + segmentBreite / 2f, 0f, segmentBreite / 2f, GUI_Token.GGO * GUI_Token.GU);
		backButton.m_Text = "Back";
		PR_BildButton spielenButton = new PR_BildButton();
		spielenButton.m_Bild = GUI_Token.Icon[12];
		// The edit-mode buttons reuse the positions of the browse-mode buttons, since only one set
		// is drawn at a time.
		spielenButton.m_Groesse = new Rect(Screen.width / 2 - GUI_Token.GGO / 2f * GUI_Token.GU - segmentBreite, 0f, segmentBreite / 2f, GUI_Token.GGO * GUI_Token.GU);
		spielenButton.m_Text = "Spielen";
		PR_BildButton loeschenButton = new PR_BildButton();
		loeschenButton.m_Bild = GUI_Token.Icon[12];
		loeschenButton.m_Groesse = new Rect(Screen.width / 2 - GUI_Token.GGO / 2f * GUI_Token.GU - segmentBreite / 2f, 0f, segmentBreite / 2f, GUI_Token.GGO * GUI_Token.GU);
		loeschenButton.m_Text = "Loeschen";
		PR_BildButton neuladenButton = new PR_BildButton();
		neuladenButton.m_Bild = GUI_Token.Icon[12];
		neuladenButton.m_Groesse = new Rect(Screen.width / 2 - GUI_Token.GGO * GUI_Token.GU / 2f, 0f, GUI_Token.GGO * GUI_Token.GU, GUI_Token.GGO * GUI_Token.GU);
		neuladenButton.m_Text = "Neuladen";
		PR_BildButton speichernButton = new PR_BildButton();
		speichernButton.m_Bild = GUI_Token.Icon[12];
		speichernButton.m_Groesse = new Rect(Screen.width / 2 + GUI_Token.GGO / 2f * GUI_Token.GU, 0f, segmentBreite / 2f, GUI_Token.GGO * GUI_Token.GU);
		speichernButton.m_Text = "Speichern";
		if (editor.Editieren)
		{
			if (spielenButton.Paint())
			{
				logicSpiel.Level_Test = true;
				editor.Editieren = false;
				Menu_GUI.zum_Menu(98);
				Menu_GUI.Letzter_Modus();
			}
			if (loeschenButton.Paint())
			{
				logicSpiel.Feld_Leeren();
			}
			if (neuladenButton.Paint())
			{
				editor.Level_Laden(logicSpiel.Level_Wert_ID);
			}
			if (speichernButton.Paint())
			{
				// The level is encoded into the level data before the editor saves.
				logicLevel.Encodierung_Level(logicSpiel.Level_Wert_ID);
				editor.Speichern();
			}
			if (backButton.Paint() || Input.GetKeyUp(KeyCode.Escape))
			{
				editor.Editieren = false;
			}
		}
		else
		{
			// Stepping back stops at level 0. Stepping forward has no upper bound here.
			if (zurueckButton.Paint() && logicSpiel.Level_Wert_ID != 0)
			{
				logicSpiel.Level_Wert_ID--;
				editor.Level_Laden(logicSpiel.Level_Wert_ID);
			}
			if (weiterButton.Paint())
			{
				logicSpiel.Level_Wert_ID++;
				editor.Level_Laden(logicSpiel.Level_Wert_ID);
			}
			if (editButton.Paint())
			{
				editor.Editieren = true;
			}
			if (verschiebenButton.Paint())
			{
				// The first press marks the current level as the source. A press on a different
				// level then calls Level_Verschieben(source, current), reloads, clears the mark
				// and saves. A press on the marked level marks it again.
				if (logicLevel.Verschieben && logicSpiel.Level_Wert_ID != logicLevel.Verschieben_ID)
				{
					logicLevel.Level_Verschieben(logicLevel.Verschieben_ID, logicSpiel.Level_Wert_ID);
					editor.Level_Laden(logicSpiel.Level_Wert_ID);
					logicLevel.Verschieben_ID = -1;
					logicLevel.Verschieben = false;
					verschiebenButton.m_Text = "V:";
					editor.Speichern();
				}
				else
				{
					logicLevel.Verschieben_ID = logicSpiel.Level_Wert_ID;
					logicLevel.Verschieben = true;
					verschiebenButton.m_Text = "M:" + logicSpiel.Level_Wert_ID;
				}
			}
			if (backButton.Paint() || Input.GetKeyUp(KeyCode.Escape))
			{
				Menu_GUI.zum_Menu(1);
				Menu_GUI.Letzter_Modus();
				Nullstellen();
			}
		}
	}

	private void PrefSpielername()
	{
		// Called by Invoke one second after InGame_Start.
		Spielername = Menu_GUI.pr_Optionen.Name;
	}

	private void SetSpielername(string name)
	{
		Spielername = name;
		Menu_GUI.pr_Optionen.Name = Spielername;
		// Stores the name in the options and writes the options config, passing 3.
		Menu_GUI.pr_Optionen.Config_Write(3);
	}
}
