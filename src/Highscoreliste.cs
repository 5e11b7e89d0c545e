/*
 * Keeps a fixed-size highscore table of HighscoreEintrag slots, fills it from PlayerPrefs or from
 * a raw text block held in m_Rohtext, and draws it with Unity's immediate-mode GUI. LadeHighscore
 * and SpeichereHighscore dispatch on m_Typ. ListenPosition sorts the table and finds the rank a
 * score would reach, and WertEintragen inserts a score at an index by shifting lower entries down.
 * m_funktioniert is shared state: while it is false, sorting, inserting, saving and painting
 * return early. Paint draws through GUI calls, so it has to run inside OnGUI each frame; it lays
 * out a title, column captions, a window of rows, scroll arrows and a button whose click it
 * reports.
 */
using UnityEngine;
using System;

public class Highscoreliste
{
	public HighscoreEintrag[] Element; // Array mit Highscoreeinträgen
	public int m_AnzeigeAnzahl; // Anzahl der Sätze, die gezeigt werden sollen
	public int m_AnzeigeStart; //Ab welchem Satz mit anzeigen beginnen soll
	public Rect m_Groesse; // Zeige Liste nur in diesem Bereich
	/// <summary>
	/// Defaults to 0 as an int field; any value other than 0 or 1 makes loading, saving and
	/// resetting do nothing.
	/// </summary>
	public int m_Typ; // 0 = lokal von PlayerPrefs, 1 = vom Inet 
	public bool mitScroll; // mit rauf runter scrollen
	public string m_Name; // interner Name der Liste
	public bool m_kleinistgut; // Ordnung der Liste
	public bool m_funktioniert; //Liste vollständig innitialisiert
	public string m_Rohtext; // Speichert die unformatierte Antwort vom Inet
	public int m_InetID; // Highscore-Liste ID im Inet
	public PR_Label Ueber; // Überdschrift
	public string m_Uebertext; //Überschriftstext;
	public string m_UText1; // Textfelder der Überschrift
	public string m_UText2;
	public string m_UText3;
	public string m_UText4;
	private PR_GUI_Token guiToken; // Zugriff auf GUI Ressourcen
	private PR_Button zButton;
	private PR_BildButton hoch;
	private PR_BildButton runter;
	private PR_Sprache pr_Sprache;
	
	//Konstruktor
	public Highscoreliste(bool klein = false)
	{
		// The scene object must be named exactly "GUI_Token"; its PR_Sprache component supplies
		// every heading and button text used in Paint.
		guiToken = (PR_GUI_Token)GameObject.Find("GUI_Token").GetComponent("PR_GUI_Token");
		pr_Sprache = (PR_Sprache)guiToken.GetComponent("PR_Sprache");
		
		m_funktioniert = true; // default ist true, wird bei Fehler beim Kontakt mit Inet auf false gesetzt
		m_Rohtext = string.Empty;		
		m_kleinistgut = false;
		m_Name = "HS";
		m_InetID = 1;
		
		// The length is fixed here, and every loop in the class runs over Element.Length, so a
		// small list always has 20 slots and a normal one 100.
		if(klein)
		{
			Element = new HighscoreEintrag[20];
		}
		else
		{
			Element = new HighscoreEintrag[100];
		}
		
		for(int eZaehler = 0; eZaehler < Element.Length; eZaehler++)
		{
			Element[eZaehler] = new HighscoreEintrag();
			Element[eZaehler].m_ID = eZaehler;
			// Every slot starts as a real object with score -1 and its array index as m_ID, so
			// later loops can read any slot without a null check.
			Element[eZaehler].m_Score = -1;
		}
		mitScroll = true;
		Ueber = new PR_Label(false);
		zButton = new PR_Button(false);
		hoch = new PR_BildButton();
		hoch.m_Bild = guiToken.hoch;
		hoch.m_Bild_h = guiToken.hoch_h;
		runter = new PR_BildButton();
		runter.m_Bild = guiToken.runter;
		runter.m_Bild_h = guiToken.runter_h;
	}
	
	public void LadeHighscore()
	{
		// For type 1, m_Rohtext must already hold the text before this call; otherwise every line
		// split is short and the slots stay unchanged.
		switch(m_Typ)
		{
		case 0:
			FuelleListevonPlayerPrefs();
			break;
		case 1:
			if(m_funktioniert)
			{
				GetWertevonInetText();
			}
			break;
		}
	}
	
	/// <summary>
	/// Each line is expected as "name|score|date"; a line with fewer than three fields, such as the
	/// empty one after a trailing newline, is skipped and leaves its slot as it was.
	/// </summary>
	public void GetWertevonInetText()
	{
		// Zwischenspeicher
		// Zerlege Text in Sätzen
		string[] Zeilenarray = m_Rohtext.Split("\n"[0]);
		
		// Bei welchem Eintrag fängt die innere Schleife an?
		int Anfang = Element.Length;
		
		// Falscher Rückruf, sind zu wenig Elemente vorhanden, stop bei length des Rückrufs
		if(Zeilenarray.Length < Anfang)
		{
			// Anfang becomes the smaller of slot count and line count: 100 slots and a 12-line
			// text fill at most slots 0 to 11, and the rest keep their old values.
			Anfang = Zeilenarray.Length;
		}
		
		for(int eZaehler = 0; eZaehler < Anfang; eZaehler++)
		{
			string[] tWerte = Zeilenarray[eZaehler].Split("|"[0]);
			if (tWerte.Length < 3) continue;
			// int.Parse throws on a non-numeric score field, which stops the loop with earlier
			// slots already written; fields after the third are ignored.
			Element[eZaehler].m_Score = int.Parse(tWerte[1]);
			Element[eZaehler].m_Name = tWerte[0];
			Element[eZaehler].m_Datum = tWerte[2];
		}
	}
	
	public void FuelleListevonPlayerPrefs()
	{
		// The defaults rise by 100 per slot: slot 0 gets 100, slot 1 gets 200 and slot 99 gets
		// 10000, so an empty store gives ascending scores in slot order.
		int startPunkte = 100; // Punkte des ersten Highscoreeintrag
		int anPunkte = 100; // Abstand in Punkten eines Highscoreeintrag zum Nächsten

		//Listeneinträge auslesen
		for(int eZaehler = 0; eZaehler < Element.Length; eZaehler++)
		{
			// The Ostern variant inserts "T" and "30" into each key, so with the default name slot
			// 5 is read from "HS_ST305" instead of "HS_S5" and the two tables never mix.
			if (PR_Settings.VersArt == PR_Settings.Art.Ostern)	
			{
				Element[eZaehler].m_Score = PlayerPrefs.GetInt(m_Name + "_ST30" + eZaehler.ToString(), startPunkte + (eZaehler*anPunkte));	
				Element[eZaehler].m_Name = PlayerPrefs.GetString(m_Name + "_NT30" + eZaehler.ToString(), "brivania games");
				// A missing date defaults to today's date in d.M.yyyy form, the same format that
				// WertEintragen writes.
				Element[eZaehler].m_Datum = PlayerPrefs.GetString(m_Name + "_DT30" + eZaehler.ToString(), DateTime.Now.Date.ToString("d.M.yyyy"));				
			}
			else
			{
				Element[eZaehler].m_Score = PlayerPrefs.GetInt(m_Name + "_S" + eZaehler.ToString(), startPunkte + (eZaehler*anPunkte));	
				Element[eZaehler].m_Name = PlayerPrefs.GetString(m_Name + "_N" + eZaehler.ToString(), "brivania games");
				Element[eZaehler].m_Datum = PlayerPrefs.GetString(m_Name + "_D" + eZaehler.ToString(), DateTime.Now.Date.ToString("d.M.yyyy"));				
			}
		}
	}
	
	public void SpeichereHighscore()
	{
		
		if(!m_funktioniert) // beim laden aufgetretende Fehler werden flaggt, Important!
		{
			return;
		}
		
		// Only type 0 writes anything; a type 1 list is never persisted from here.
		switch(m_Typ)
		{
		case 0:
			SpeichereListeinPlayerPrefs();
			break;
		case 1:
			break;
		}
	}
	
	public void SpeichereListeinPlayerPrefs()
	{	
		// The same flag check repeats here, so a direct call also refuses to overwrite stored
		// scores while the flag is false.
		if(!m_funktioniert)
		{
			return;
		}
		
		//Listeneinträge schreiben
		for(int eZaehler = 0; eZaehler < Element.Length; eZaehler++)
		{
			if (PR_Settings.VersArt == PR_Settings.Art.Ostern)	
			{				
				PlayerPrefs.SetInt(m_Name + "_ST30" + eZaehler.ToString(), Element[eZaehler].m_Score);
				PlayerPrefs.SetString(m_Name + "_NT30" + eZaehler.ToString(), Element[eZaehler].m_Name);
				PlayerPrefs.SetString(m_Name + "_DT30" + eZaehler.ToString(), Element[eZaehler].m_Datum);	
			}
			else
			{				
				PlayerPrefs.SetInt(m_Name + "_S" + eZaehler.ToString(), Element[eZaehler].m_Score);
				PlayerPrefs.SetString(m_Name + "_N" + eZaehler.ToString(), Element[eZaehler].m_Name);
				PlayerPrefs.SetString(m_Name + "_D" + eZaehler.ToString(), Element[eZaehler].m_Datum);			
			}
		}
		// One Save after the loop writes all changed keys at once instead of once per entry.
		PlayerPrefs.Save();	
	}
	
	public void ResetHighscore(int Score, string name)
	{
		switch(m_Typ)
		{
		case 0:
			ResetListeinPlayerPrefs(Score, name);
			break;
		case 1:
			break;
		}
	}
	
	public void ResetListeinPlayerPrefs(int Score, string name)
	{
		// Writes straight to PlayerPrefs without touching Element or checking m_funktioniert, so
		// the slots show the new values only after the next FuelleListevonPlayerPrefs. With Score
		// 500, slots 0, 1 and 2 get 500, 600 and 700, each with the given name and today's date.
		int startPunkte = Score; // Punkte des ersten Highscoreeintrag
		int anPunkte = 100; // Abstand in Punkten eines Highscoreeintrag zum Nächsten
		

		//Listeneinträge schreiben
		for(int eZaehler = 0; eZaehler < Element.Length; eZaehler++)
		{
			if (PR_Settings.VersArt == PR_Settings.Art.Ostern)	
			{				
				PlayerPrefs.SetInt(m_Name + "_ST30" + eZaehler.ToString(), startPunkte + (eZaehler*anPunkte));
				PlayerPrefs.SetString(m_Name + "_NT30" + eZaehler.ToString(), name);
				PlayerPrefs.SetString(m_Name + "_DT30" + eZaehler.ToString(), DateTime.Now.Date.ToString("d.M.yyyy"));	
			}
			else
			{			
				PlayerPrefs.SetInt(m_Name + "_S" + eZaehler.ToString(), startPunkte + (eZaehler*anPunkte));	
				PlayerPrefs.SetString(m_Name + "_N" + eZaehler.ToString(), name);
				PlayerPrefs.SetString(m_Name + "_D" + eZaehler.ToString(), DateTime.Now.Date.ToString("d.M.yyyy"));
			}
		}
		PlayerPrefs.Save();	
	}
	
	/// <summary>
	/// Ranks each entry by counting how many others must come before it, then places entries into a
	/// new array at those ranks; every slot takes part, including those still at score -1.
	/// </summary>
	public void SortiereListe(bool nachklein)
	{
		if(!m_funktioniert)
		{
			return;
		}

		for(int eZaehler = 0; eZaehler < Element.Length; eZaehler++)
		{	
			Element[eZaehler].SortWert = 0;
			
			for(int xZaehler = 0; xZaehler < Element.Length; xZaehler++)
			{				
				if(xZaehler != eZaehler)
				{
					if (nachklein)
					{
						// With nachklein true the rank counts the entries with a lower score, so
						// the smallest score lands at index 0 and the result is ascending; with
						// false it counts higher scores and the result is descending.
						if(Element[eZaehler].m_Score > Element[xZaehler].m_Score)
						{
							Element[eZaehler].SortWert++;		
						}
						else if(Element[eZaehler].m_Score == Element[xZaehler].m_Score && eZaehler < xZaehler)
						{
							// A tie counts only for the earlier index, so equal scores still get
							// distinct ranks: for scores 5 and 5, slot 0 gets rank 1 and slot 1
							// gets rank 0. The ranks form a permutation of 0 to Length-1, and each
							// slot of Kopie is filled exactly once.
							Element[eZaehler].SortWert++;
						}
					}
					else
					{
						if(Element[eZaehler].m_Score < Element[xZaehler].m_Score)
						{
							Element[eZaehler].SortWert++;		
						}
						else if(Element[eZaehler].m_Score == Element[xZaehler].m_Score && eZaehler < xZaehler)
						{
							Element[eZaehler].SortWert++;
						}						
					}
				}
			}
		}
		// Liste umsortieren


		HighscoreEintrag[] Kopie = new HighscoreEintrag[Element.Length];
		
		for(int eZaehler = 0; eZaehler < Element.Length; eZaehler++)
		{	
			Kopie[Element[eZaehler].SortWert] = Element[eZaehler];
		}	
		
		// Element now refers to the new array, while the entry objects are the same ones as
		// before.
		Element = Kopie;
		
	}
	
	public int ListenPosition(int Score, bool kleiner)
	{	
		if(!m_funktioniert)
		{
			return 0;
		}
		
		// Sorting happens in place as a side effect, so the table order changes even when no score
		// is entered afterwards.
		SortiereListe(kleiner);
		// Returns a 1-based rank, or 0 when the score beats no entry. With descending scores 500,
		// 400, 300, kleiner false and Score 450, the loop stops at index 1 and returns 2; a score
		// equal to an entry does not beat it.
		for(int eZaehler = 0; eZaehler < Element.Length; eZaehler++)
		{
			if(kleiner)
			{
				if(Score < Element[eZaehler].m_Score)
				{
					return (eZaehler + 1);
				}
			}
			else
			{
				if(Score > Element[eZaehler].m_Score)
				{
					return (eZaehler + 1);
				}
			}
		}
		return 0;
	}
	
	public bool WertEintragen(int wo, int Score, string Name)
	{
		if(!m_funktioniert)
		{
			return false;
		}
		
		// Sind noch Elemente rauszuschieben ?
		if(wo < Element.Length-1)
		{
			// The shift runs from the second-to-last slot back to wo, so the last entry drops off
			// the table. wo must lie between 0 and Length-1; at Length-1 nothing shifts and the
			// last slot is simply replaced.
			for(int eZaehler = Element.Length-2; eZaehler >= wo; eZaehler--) // beginne hinter dem letzten Element
			{
				Element[eZaehler+1] = Element[eZaehler];
			}
		}
		// After the shift, slots wo and wo+1 refer to the same object, so a fresh entry is created
		// here; writing into the old object would also change the row below.
		Element[wo] = new HighscoreEintrag();
		Element[wo].m_Score = Score;
		Element[wo].m_Name = Name;
		Element[wo].m_Datum = DateTime.Now.Date.ToString("d.M.yyyy");
		return true;
	}
	
	public void SetzeFontGr(int dFont)
	{
		// Every entry needs at least five Spalte columns; PaintUeberschrift later takes the title
		// font from slot 0's first column.
		for(int eZaehler = 0; eZaehler < Element.Length; eZaehler++)
		{
			Element[eZaehler].Spalte[0].m_Fontgr = dFont;
			Element[eZaehler].Spalte[1].m_Fontgr = dFont;
			Element[eZaehler].Spalte[2].m_Fontgr = dFont;
			Element[eZaehler].Spalte[3].m_Fontgr = dFont;
			Element[eZaehler].Spalte[4].m_Fontgr = dFont;
		}
	}
	
	public bool Paint()
	{
		// Heading and button texts are read again from PR_Sprache on every call, before the flag
		// check.
		m_UText1 = pr_Sprache.Text(11);
		m_UText2 = pr_Sprache.Text(12);
		m_UText3 = pr_Sprache.Text(13);
		m_UText4 = pr_Sprache.Text(14);
		zButton.m_Text = pr_Sprache.Text(7);
		
		if(!m_funktioniert)
		{
			return false;
		}
	
		
		// The height is split into m_AnzeigeAnzahl + 4 rows: row 0 for the title, row 1 for the
		// captions, the entries from row 2, and the buttons at row m_AnzeigeAnzahl + 2. A height
		// of 400 with 6 visible entries gives ystep 40, entries from 80 to 280 below yMin and
		// buttons at 320.
		float ystep = m_Groesse.height / (m_AnzeigeAnzahl+4);
		
		Rect hintergrund = m_Groesse;
		// The background reaches a quarter row below m_Groesse.
		hintergrund.yMax += ystep / 4;
		GUI.DrawTexture(hintergrund, guiToken.blank);
		
		PaintUeberschrift();
		
		int AnzeigeID = 0;
		
		// AnzeigeID counts only the rows actually drawn, so the first visible entry is always on
		// row 2 whatever m_AnzeigeStart is. Indexes past the array are skipped, and the rank shown
		// is the 1-based slot index.
		for(int eZaehler = m_AnzeigeStart; eZaehler < m_AnzeigeStart + m_AnzeigeAnzahl; eZaehler++)
		{
			
			if(eZaehler < Element.Length)
			{
				
				Element[eZaehler].Paint( new Rect(
				                                   (m_Groesse.xMin + 5),
												   (m_Groesse.yMin + ((AnzeigeID + 2) * ystep)),
				                                   m_Groesse.width,
				                                   ystep),
									eZaehler + 1);
				AnzeigeID++;
			}
		}
		
		zButton.m_Fontgr = 3;
		
		// Bei kleiner Auflösung Schrift größer skalieren
		if(Screen.height <= 320)
		{
			// The button height depends on screen size: 50 at a height of 320 or less, 90 when
			// either side exceeds 1500, and 65 otherwise. It is half the list width and centered.
			zButton.m_Groesse = new Rect(
										m_Groesse.xMin + (m_Groesse.width / 4),
										m_Groesse.yMin + ((m_AnzeigeAnzahl + 2) * ystep) - 2,
										(m_Groesse.width / 2),
										50 );
		}
		else if(Screen.height > 1500 || Screen.width > 1500)
		{
			zButton.m_Groesse = new Rect(
										m_Groesse.xMin + (m_Groesse.width / 4),
										m_Groesse.yMin + ((m_AnzeigeAnzahl + 2) * ystep) - 2,
										(m_Groesse.width / 2),
										90 );
		}		
		else
		{
			zButton.m_Groesse = new Rect(
										m_Groesse.xMin + (m_Groesse.width / 4),
										m_Groesse.yMin + ((m_AnzeigeAnzahl + 2) * ystep) - 2,
										(m_Groesse.width / 2),
										65 );
		}
		
		zButton.m_Text = pr_Sprache.Text(7);		

		if(mitScroll)
		{
			if(Screen.height <= 320) // Bei kleiner Auflösung Symbole automatisch skalieren
			{
				// The arrows use the same thresholds with sizes 50×45, 100×90 and 70×60; hoch sits
				// at the left edge and runter is right-aligned.
				hoch.m_Groesse = new Rect(m_Groesse.xMin, (m_Groesse.yMin + ((m_AnzeigeAnzahl + 2) * ystep) + 1), 50, 45);
				runter.m_Groesse = new Rect(m_Groesse.xMax - 50, (m_Groesse.yMin + ((m_AnzeigeAnzahl + 2) * ystep) + 1), 50, 45);
			}
			else if((Screen.height > 1500) || (Screen.width > 1500))
			{
				hoch.m_Groesse = new Rect(m_Groesse.xMin, (m_Groesse.yMin + ((m_AnzeigeAnzahl + 2) * ystep) + 1), 100, 90);
				runter.m_Groesse = new Rect(m_Groesse.xMax - 100, (m_Groesse.yMin + ((m_AnzeigeAnzahl + 2) * ystep) + 1), 100, 90);
			}
			else
			{
				hoch.m_Groesse = new Rect(m_Groesse.xMin, (m_Groesse.yMin + ((m_AnzeigeAnzahl + 2) * ystep) + 1), 70, 60);
				runter.m_Groesse = new Rect(m_Groesse.xMax - 70, (m_Groesse.yMin + ((m_AnzeigeAnzahl + 2) * ystep) + 1), 70, 60);
			}
			hoch.m_Repeat = true;
			runter.m_Repeat = true;
			
			if(hoch.Paint())
			{
				// Scrolling is clamped between 0 and Element.Length - m_AnzeigeAnzahl, so the last
				// window ends at the final slot; 20 slots with 6 rows stop at start 14.
				if(m_AnzeigeStart > 0)
				{
					m_AnzeigeStart--;
				}
			}
			if(runter.Paint())
			{
				if(m_AnzeigeStart < Element.Length - m_AnzeigeAnzahl)
				{
					m_AnzeigeStart++;
				}
			}
		}
		
		// True only in the frame in which the button reports a click, so callers have to call
		// Paint every frame.
		if(zButton.Paint())
		{
			return true;
		}
		
		return false;
	}
	
	private void PaintUeberschrift()
	{
		if(!m_funktioniert)
		{
			return;
		}
		
		// Computes its own step from m_AnzeigeAnzahl + 2 rows, which is 50 in the Paint example,
		// not 40.
		float ystep = m_Groesse.height / (m_AnzeigeAnzahl+2);
		
		Ueber.m_Text = m_Uebertext;
		// The title font is the size of slot 0's first column, one step larger on PC.
		Ueber.m_Fontgr = Element[0].Spalte[0].m_Fontgr;
		if(PR_Settings.PC) 
		{
			Ueber.m_Fontgr++;
		}
		Ueber.m_Alligment = 0;
		Ueber.m_Groesse = new Rect(m_Groesse.xMin, m_Groesse.yMin, m_Groesse.width, ystep);
		Ueber.Paint();
		
		
		// The column captions are drawn through slot 0's entry, using the four texts fetched in
		// Paint.
		Element[0].PaintUeberschrift( new Rect(
			                                 (m_Groesse.xMin + 5),
			                                 (m_Groesse.yMin + ystep),
			                                 m_Groesse.width,
			                                 ystep),
									m_UText1, m_UText2, m_UText3, m_UText4);
		
	}
	
	// Zufällige Liste
	public void ZufallsListe()
	{
		for(int eZaehler = 0; eZaehler < Element.Length; eZaehler++)
		{				
			Element[eZaehler].m_ID = eZaehler;
			// Unity's integer Random.Range excludes its upper bound, so scores fall from 110 to
			// 119. Names and dates are built from the slot index, and nothing is written to
			// PlayerPrefs.
			Element[eZaehler].m_Score = UnityEngine.Random.Range(110, 120);
			Element[eZaehler].m_Name = eZaehler.ToString() + " Spieler";
			Element[eZaehler].m_Datum = eZaehler.ToString() + "." + eZaehler.ToString() + ".2012";
		}
	}
}
