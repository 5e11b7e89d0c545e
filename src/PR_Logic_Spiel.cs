/*
 * Runs one round of a board game on a 12 by 8 grid of cells. Columns 1 to 12 and rows 1 to 8 are
 * indexed minus one into the stone arrays. Start must run first, because it fetches every
 * collaborating component. After that, Update drives Zeit each frame while InGame is set.
 * Maus_Position has to be called before Steuerung, since Steuerung reads the hit object and cell
 * coordinates it stores. Most outcomes are written into Spielphase, which the timers, clicks,
 * credit check and level check all set.
 */
using System;
using UnityEngine;

public class PR_Logic_Spiel : MonoBehaviour
{
	//----------------->

	// Scripte:
	private PR_Logic_Stein Logic_Stein;
	private PR_Logic_Speichern Logic_Speichern;
	public PR_Logic_Level Logic_Level;
	
	// Logischer Variabeln:
	public bool InGame;
	public bool Level_Test;
	
	// Modus:
	public string Modus;
	public int Modus_ID;
	
	// Statistiken:
	public int Punkte;
	public float Anfangszeit;
	public float Verbrauchtezeit;
	/// <summary>
	/// An absolute Time.time deadline rather than a span, so the remaining time is Restzeit minus
	/// Time.time.
	/// </summary>
	public float Restzeit;
	/// <summary>
	/// Time.time of the last Zeit call, used to push both deadlines forward while Spielphase is
	/// above 1.
	/// </summary>
	public float Pausezeit;
    /// <summary>
    /// Absolute deadline for placing a stone in phase 1.
    /// </summary>
    public float Anlegzeit;
    /// <summary>
    /// Kept between 0 and 99 by Credit_Pruefen.
    /// </summary>
    public int Credit;
	public int Rest_Steine;
	public int Reihen_Zaehler;
	
	// Werten:
	public int Stein_Wert_ID;
	public int Level_Wert_ID;
	public int Schwierigkeitsstufe;
	public int Bonus_Punkte;
    public int Spielphase;
    public int Anleg_Zeitlimit;
	
	// Steuerung:
	public int Spielzug;
	public int Maus_x;
	public int Maus_z;
	
	// Colliders:
	private GameObject Maus_Hit;

    // Menu + Markerung:
    public PR_Menu_GUI Menu_GUI;
    public bool OnMarker;
	private bool Time_Out;
    /// <summary>
    /// The single field currently highlighted by a first click; it is hidden again once its
    /// Spawnzeit passes.
    /// </summary>
    private PR_Feld Markiertes_Feld;

    // Effekt/Tutorial/Schwierigkeit:
    public PR_FX pr_FX;
    public PR_Tutorial pr_Tutorial;
    public bool Zeit_Fehler;
    public bool ZeitwurdeGaladen;
    public bool Warnung_gesp;
    private PR_InGame_GUI inGameGUI;
    public PR_Optionen pr_Optionen;
	
	//<-----------------



	//----------------->
	
	// Start:
	private void  Start ()
	{
        // Warnung zuruecksetzen:
        Warnung_gesp = false;
        
        // Getten:
        Menu_GUI = (PR_Menu_GUI)GameObject.Find("GUI_Token").GetComponent("PR_Menu_GUI");
        Logic_Level = (PR_Logic_Level)GameObject.Find("Logic_Token").GetComponent("PR_Logic_Level");
        Logic_Stein = (PR_Logic_Stein)gameObject.GetComponent("PR_Logic_Stein");
		Logic_Level = (PR_Logic_Level)gameObject.GetComponent("PR_Logic_Level");
		Logic_Speichern = (PR_Logic_Speichern)gameObject.GetComponent("PR_Logic_Speichern");
        pr_FX = (PR_FX)GetComponent("PR_FX");
        pr_Tutorial = (PR_Tutorial)GetComponent("PR_Tutorial");
        // Effects and tutorial are started only after their references are fetched above.
        pr_FX.StartFX();
        pr_Tutorial.StartTutorial();
        // inGameGUI comes from the GUI_Token object and is what S_Version_Sperre writes its popup
        // value to.
        inGameGUI=(PR_InGame_GUI)Menu_GUI.GetComponent("PR_InGame_GUI");
        pr_Optionen=(PR_Optionen)Menu_GUI.gameObject.GetComponent("PR_Optionen");
    }

    //<-----------------

    //----------------->
	
	// Update:
	private void  Update ()
	{    
		// Pausezeit is not refreshed while InGame is false, so on return in a phase above 1 the
		// whole gap is added to both deadlines.
		if (InGame)
		{
			Zeit ();
		}
	}
	
	//<-----------------

	
	
	//----------------->

	// Feld leeren:
	public void  Feld_Leeren ()
	{
		for (int i=1; i<=12; i++)
		{
			for (int k=1; k<=8; k++)
			{
				Logic_Stein.Zuruecksetzen (i, k);
			}
		}
	}

    // Speichern:
    public void Speichern() 
    {
        // The description and the save state are both keyed by mode and difficulty.
        Logic_Speichern.Spielstand_Beschreibung(Modus, Schwierigkeitsstufe);
        Logic_Speichern.Spielstand_Speichern(Modus, Schwierigkeitsstufe);
    }

    // Credit Pruefung:
    public void Credit_Pruefen()
    {
        // Example: 3 credits minus the 5 taken on a time-out gives -2, which is clamped to 0 and
        // then clears this mode's save, sets phase 8 and plays effect 7.
        if (Credit <= 0)
        {
            Credit = 0;
            Logic_Speichern.Speicher_Leeren(Modus, Schwierigkeitsstufe);
            Spielphase = 8;
            pr_FX.FXSpielen(7, true);
        }
        else if ( Credit >= 99 )
        {
            Credit = 99;
        }
    }

	// Maus position:
	public void  Maus_Position ()
	{
        // Everything is reset on each call, so a miss leaves 0/0, which Steuerung reads as no
        // cell.
        OnMarker = false;

		// Ray:
		RaycastHit Hit;
		Ray Strahl = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		Maus_Hit = null;
		Maus_x = 0;
        Maus_z = 0;

		// Ray abschiesen:
		if (Physics.Raycast (Strahl, out Hit, 800))
		{
			Maus_Hit = Hit.transform.gameObject;

			if (Maus_Hit.GetComponent ("PR_Feld"))
			{
				PR_Feld Feld_Variabeln = (PR_Feld)Maus_Hit.GetComponent ("PR_Feld");
                Maus_x = Feld_Variabeln.Position_X;
				Maus_z = Feld_Variabeln.Position_Z;
                OnMarker = Feld_Variabeln.Markiert;
			}

			// The stone test runs after the field test, so stone coordinates win if both
			// components are present, while OnMarker keeps the field's value.
			if (Maus_Hit.GetComponent ("PR_Stein"))
			{
				PR_Stein Stein_Variabeln = (PR_Stein)Maus_Hit.GetComponent ("PR_Stein");
				Maus_x = Stein_Variabeln.Position_X;
				Maus_z = Stein_Variabeln.Position_Z;
			}
		}
	}
	
	// Steuerung:
	public void  Steuerung ()
	{
        // Reacts only to a click on a real cell, because 0 is never a valid coordinate.
        if (Maus_x != 0 && Maus_z != 0 && Input.GetMouseButtonDown(0))
        {
            // The click is taken at once if the cell is already marked, Doppelklick is 0, or a
            // stone was hit. Otherwise the first click only marks the field, and a second click
            // within 2.5 seconds confirms it.
            if (OnMarker || Menu_GUI.pr_Optionen.Doppelklick==0 || Maus_Hit.GetComponent("PR_Stein"))
            {

                if (Markiertes_Feld != null)
                {
                    Markiertes_Feld.GetComponent<Renderer>().enabled = false;
                    Markiertes_Feld.Markiert = false;
                }
				// A value of -1 in Stein_Index is an empty cell, and an empty cell gives phase 2
				// unless the current stone value is 73, 75 or 76.
				if(Logic_Stein.Stein_Index[Maus_x-1, Maus_z-1] == -1)
                {
                    if (Stein_Wert_ID != 73 && Stein_Wert_ID != 75 && Stein_Wert_ID != 76)
                        Spielphase = 2;
                }
                // Those three stone values always give phase 3, whatever the cell holds.
                if(Stein_Wert_ID == 73 || Stein_Wert_ID == 75 || Stein_Wert_ID == 76)
                    Spielphase = 3;
            }
            else if(Maus_Hit.GetComponent("PR_Feld"))
            {
                if (Markiertes_Feld != null)
                {
                    Markiertes_Feld.GetComponent<Renderer>().enabled = false;
                    Markiertes_Feld.Markiert = false;
                }
                Markiertes_Feld = (PR_Feld)Maus_Hit.GetComponent("PR_Feld");
                Markiertes_Feld.GetComponent<Renderer>().enabled = true;
                Markiertes_Feld.Markiert = true;
                // Zeit hides the mark once this time has passed.
                Markiertes_Feld.Spawnzeit = Time.time + 2.5f;
            }
        }
        else
        {
            // Because of this return, Escape is handled only while the ray hits something.
            if (Maus_Hit == null) { return; }

            // Exit Button:
            if ((Maus_Hit.name == "AktionButton" && Input.GetMouseButtonDown(0)) || Input.GetKeyDown(KeyCode.Escape))
            {
                Menu_GUI.zum_Menu(1);
                Menu_GUI.Letzter_Modus(true);
                Warnung_gesp = false;
                ZeitwurdeGaladen = false;
            }

            // Stein Killen:
            if ((Maus_Hit.name=="Aktueller_Stein" || Maus_Hit.name == "Aktueller_Steinbereich") && Input.GetMouseButtonDown(0)){
                    // Relies on exactly one object tagged Aktueller_Stein. Clearing Zeit_Fehler
                    // separates this manual discard from the timeout in Zeit, which sets the same
                    // phase 4 but with the flag set.
                    PR_Stein aktuellerStein = (PR_Stein)GameObject.FindWithTag("Aktueller_Stein").GetComponent("PR_Stein");
                    aktuellerStein.Kill();
                    Zeit_Fehler = false;
                    Spielphase = 4;
            }
        }
	}

	// Zeit:
	private void  Zeit ()
	{
        // Kalkulation:
		if (Spielphase > 1 && Pausezeit != 0) 
		{
			// Example: remaining time is 49.98 s at the last frame; 0.02 s later in phase 2 the
			// deadline also moves 0.02 s, so the countdown stands still.
			Restzeit += Time.time - Pausezeit;
			Anlegzeit += Time.time - Pausezeit;
		}
		
		Pausezeit = Time.time;
		Verbrauchtezeit = Time.time - Anfangszeit;
        S_Version_Sperre(Verbrauchtezeit);

        // Anlegzeit Coutdown:
        if (Anlegzeit <= Time.time && Schwierigkeitsstufe != 0 && Spielphase == 1)
        {
            Zeit_Fehler=true;
            Spielphase = 4;
        }
        // On difficulty 0 the deadline is pushed ahead every frame, so it never expires.
        if(Schwierigkeitsstufe==0)
        {
            Anlegzeit = Anleg_Zeitlimit + Time.time;
        }

        // Gewinnzeit Coutdown:
		if (Restzeit - Time.time < 0 && Spielphase>0 && Modus=="Clear") 
		{
            // Time_Out latches, so 5 credits are taken only once per expiry. It is cleared by the
            // final else once the remaining time is positive and outside the 20 to 21 second
            // window.
            if (!ZeitwurdeGaladen && !Time_Out)
            {
                Credit -= 5; // 5 von 10
                pr_Tutorial.Spielen(1, true);
                pr_FX.FXSpielen(3, true);
                Credit_Pruefen();
                Time_Out = true;
            }
		}
        else if (Restzeit - Time.time < 21 && Restzeit - Time.time > 20 && Modus == "Clear")
        {
            // The 20 to 21 second warning plays once per round, since Warnung_gesp is only cleared
            // by Start and the exit path.
            if (!Time_Out && Spielphase != 7 && Spielphase != 8 && Spielphase != 9 && !Warnung_gesp)
            {
                pr_Tutorial.Spielen(2, true);
                Warnung_gesp = true;
            }
                
        }
		else if(Time_Out){ Time_Out = false; }

        // Mark Timer:
        if (Markiertes_Feld != null && Markiertes_Feld.Spawnzeit < Time.time)
        {
            Markiertes_Feld.GetComponent<Renderer>().enabled = false;
            Markiertes_Feld.Markiert = false;
        }
	}


    // Zeitlimit Sperre:
    private void S_Version_Sperre(float Verbrauchtezeit)
    {
        // Nothing is checked once a round has ended in phase 7, 8 or 9.
        if (Time_Out && Modus != "Clear")
            return;
        if (Spielphase == 7 || Spielphase == 8 || Spielphase == 9)
            return;

        if (Verbrauchtezeit > 0 || PR_Logic_Speichern.VZeit>0)
        {
            // With Premium 2, Continue and Classic are limited, and Clear falls to the branch
            // below.
            if (PR_Settings.Premium == 2 && Modus != "Clear")
            {
                if (Modus == "Continue")
                {
                    if (Verbrauchtezeit > PR_Settings.Timelimit && Spielphase != 8)
                    {
                        Verbrauchtezeit = 0;
                        Credit = 0;
                        Spielphase = 8;
                        inGameGUI.S_Version_Pop = 2;
                        return;
                    }
                }
                if (Modus == "Classic")
                {
                    if (Verbrauchtezeit > PR_Settings.Timelimit && Spielphase != 8)
                    {
                        Verbrauchtezeit = 0;
                        Credit = 0;
                        Spielphase = 8;
                        inGameGUI.S_Version_Pop = 2;
                        return;
                    }
                }
            }
            else if (Modus == "Clear" || PR_Settings.Premium == 2)
            {
                // Passing PR_Settings.Timelimit seconds ends the game: credits go to 0, phase 8 is
                // set, and S_Version_Pop becomes 2.
                if (Verbrauchtezeit > PR_Settings.Timelimit && Spielphase != 8)
                {
                    Verbrauchtezeit = 0;
                    Credit = 0;
                    Spielphase = 8;
                    inGameGUI.S_Version_Pop = 2;
                    return;
                }
            }
        }
    }

    // Anfangs Spielsteine:
	public void  Anfangs_Spielstein ()
	{
        // The board is cleared first, so the level or the single random stone lands on an empty
        // grid.
        Feld_Leeren();
		if(Modus=="Clear")
		{
			Logic_Level.Decodierung_Level (Logic_Level.Level [Level_Wert_ID]);
			// The deadline is the level's time counted from now.
			Restzeit = Logic_Level.Level_Zeit () + Time.time;
		} 
		else
		{
            // Random.Range with ints excludes its maximum, so the stone of value 74 lands at
            // column 6 or 7 and row 4 or 5, near the centre.
            Logic_Stein.Geziehlt_Stein_Setzen(UnityEngine.Random.Range(6, 8), UnityEngine.Random.Range(4, 6), 74);
		}
	}
	
	// Zuruecksetzen:
	public void  Zuruecksetzen ()
	{
        Anlege_Zeit();
        Credit = Anfangs_Credit();
		Reihen_Zaehler = 0;
		Anfangszeit = Time.time;
        Anlegzeit = Time.time + Anleg_Zeitlimit;
		// Restzeit stays 0 until Anfangs_Spielstein sets a Clear deadline.
		Restzeit = 0;
		Spielzug = 0;
		Rest_Steine = 0;
	}
	
	// Reststein Ueberpruefung:
	public bool  Reststein_Ueberpruefung ()
	{
		Rest_Steine = 0;
		for(int i = 1; i<=12; i++)
		{
			for(int k = 1; k<=8; k++)
			{
				// Counts cells still marked 1 in Start_Steine_Index, and returns true only when
				// none are left.
				if (Logic_Stein.Start_Steine_Index[i-1, k-1] == 1)
				{
					Rest_Steine += 1;
				}
			}
		}
		if (Rest_Steine != 0)
		{
			return false;
		}
		else
		{
			return true;
		}
	}


    // Leere bzw. begruendetes Feld Ueberpruefung:
    public bool LeerFeld_Ueberpruefung()
    {
        int Leere_Reihe = 0;
        for (int i = 1; i <= 12; i++)
        {
            for (int j = 1; j <= 8; j++)
            {
                // Despite its name, Leere_Reihe counts occupied cells, so the method is true only
                // when every cell is -1.
                if (Logic_Stein.Stein_Index[i - 1, j - 1] != -1)
                {
                    Leere_Reihe += 1;
                }
            }
        }
        if (Leere_Reihe != 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    // Gewinner Punkte:
	public void  Gewinner_Punkte ()
	{
		if (Restzeit - Time.time > 0)
		{
			// Ten points per remaining second. Example: 12.6 s rounds to 13 and gives 130.
			Bonus_Punkte = 10 * Mathf.RoundToInt (Restzeit - Time.time);
		}
		else
		{
			Bonus_Punkte = 0;
		}
	}

    // Anfangs_Credit:
    public int Anfangs_Credit() 
    {
        switch(Schwierigkeitsstufe)
        {
            // Easier difficulties start with more credit: 0 gives 30, 1 gives 25, 2 gives 20, and
            // any other value gives 10.
            case 0:
                return 30;
            case 1:
            return 25;
            case 2:
            return 20;
            default:
                return 10;
        }
    }

    // Anlege_Zeit:
    public void Anlege_Zeit()
    {
        // Only levels 1 (12 s) and 2 (6 s) set a limit, and any other value keeps the previous
        // one.
        switch (Schwierigkeitsstufe)
        {
            case 1:
                Anleg_Zeitlimit = 12;
            break;

            case 2:
                Anleg_Zeitlimit = 6;
            break;
        }
    }

    // Level Pruefung:
    public void Level_Pruefen()
    {
        // Example: with Level_Anzahl 10, Level_Wert_ID 8 gives phase 9, while lower IDs give phase
        // 7. Both play effect 6.
        if (Logic_Level.Level_Anzahl == Level_Wert_ID+2)
        {
            Spielphase = 9;
            pr_FX.FXSpielen(6, true);
        }
        else
        {
            Spielphase = 7;
            pr_FX.FXSpielen(6, true);
        }
    }


    //<-----------------
}
