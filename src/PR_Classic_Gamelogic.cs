/*
 * Runs one game session as a frame-by-frame state machine over Logic_Spiel.Spielphase, handing
 * board work to PR_Logic_Stein and cross and point markers to PR_GameObjekt_Token. A round starts
 * in phase 0, picks a tile in 5 and waits in 1. A placement attempt in 2 either costs a credit and
 * returns to 1, or goes on through setting (14), scoring (15), row check (10), turning (11) and
 * row points (12) to the pool check in 6, which normally leads back to 5 or ends in 9. Phases 3
 * and 4 handle special tiles, and several phases repeat every frame until their call reports
 * completion.
 */
using UnityEngine;

public class PR_Classic_Gamelogic : MonoBehaviour {

	private const string Modus = "Classic";
	
	// Variablen	
	private PR_Stein Stein;
	private PR_Logic_Stein Logic_Stein;
    private PR_GameObjekt_Token GameObjekt_Token;
    private PR_Logic_Spiel Logic_Spiel;
		
	/// <summary>
	/// These two fields carry values between frames: Anleg_Punkte from phase 2 to phase 15, and
	/// Letze_Reihe from phase 10 to phase 12.
	/// </summary>
	private int Letze_Reihe;
	private int Anleg_Punkte;
	/// <summary>
	/// False until the first Update, which then runs Classic_Start once; all component lookups
	/// happen there.
	/// </summary>
	private bool Token;
    /// <summary>
    /// Counts failed placements for the lifetime of this component; only Classic_Start zeroes it,
    /// so a new round in phase 0 keeps the count.
    /// </summary>
    private int Fehler;
    private bool AbfangL;
	
	// Start
	void Classic_Start()
	{
        PR_Main pr_Main = (PR_Main)GameObject.Find ("_Main").GetComponent("PR_Main");
		// PR_Logic Scripte
		Logic_Stein = (PR_Logic_Stein)pr_Main.Logic_Token.GetComponent("PR_Logic_Stein");
		Logic_Spiel = (PR_Logic_Spiel)pr_Main.Logic_Token.GetComponent("PR_Logic_Spiel");
		
        GameObjekt_Token = (PR_GameObjekt_Token)pr_Main.GameObjekt_Token.GetComponent("PR_GameObjekt_Token");
		
        Fehler = 0;
        AbfangL = false;
	}
	
	// Update
	void Update () {
		
		if(!Token)
		{
			Classic_Start();
			Token = true;
		}
		
		switch(Logic_Spiel.Spielphase)
		{
		case 0: // Spielanfang - Spiel aufbereiten
                AbfangL = false;
				// Resets the session, places a starting tile and fills the pool, then hands over
				// to phase 5 to pick the first tile.
				Logic_Spiel.Zuruecksetzen();
				Logic_Spiel.Anfangs_Spielstein();
				Logic_Stein.Stein_Pool_Fuellen();
				Logic_Spiel.Spielphase = 5; // Aktuellen Stein bestimmen
			break;
		case 1: // Warten
                AbfangL = false;
				Logic_Spiel.Speichern();
				Logic_Spiel.Maus_Position();
				Logic_Spiel.Steuerung();
			break;
		case 2: // Maus auf Feld oder Stein

				// The return value is the points for this placement, and 0 means the spot was
				// rejected.
				Anleg_Punkte = Logic_Stein.Stein_Setzen(Logic_Spiel.Maus_x, Logic_Spiel.Maus_z, Logic_Spiel.Stein_Wert_ID);			
				
				if(Anleg_Punkte != 0)
				{
                    // A tile ID from 1 to 72 clears pool index ID - 1 and lowers Rest_Steine;
                    // higher IDs touch neither.
                    if (Logic_Spiel.Stein_Wert_ID <= 72) // normaler Stein ohne Sonderfunktion
					{
						Logic_Stein.Stein_Pool[Logic_Spiel.Stein_Wert_ID - 1] = 0;
						Logic_Spiel.Rest_Steine--;
					}
						
					Logic_Spiel.Spielphase = 14; // Stein setzen
                    Logic_Spiel.pr_FX.FXSpielen(0, false);

				}
				else
				{
                    
                    if (Logic_Spiel.pr_Optionen.Vibration == 1)
                        Handheld.Vibrate();
					GameObjekt_Token.Kreuz_Setzen( Logic_Spiel.Maus_x,  Logic_Spiel.Maus_z);
					
					// A rejected placement costs one credit, and Credit_Pruefen runs after the
					// decrement.
					Logic_Spiel.Credit--;
					Logic_Spiel.Spielphase = 1;
                    Logic_Spiel.pr_FX.FXSpielen(2, false);
					Logic_Spiel.Credit_Pruefen();

                    // Fehler is tested before it is incremented, so the first failure plays
                    // tutorial 5 and the fourth, seventh, tenth and so on play tutorial 6.
                    if (Fehler % 3 == 0 && Fehler > 0)
                        Logic_Spiel.pr_Tutorial.Spielen(6, false);
                    else
                        Logic_Spiel.pr_Tutorial.Spielen(5, false);

                    Fehler++;
				}
			break;
		case 3: // Sonderstein verbrauchen
				if(Logic_Stein.Stein_Entfernen_Sonderstein(Logic_Spiel.Maus_x,Logic_Spiel.Maus_z))
				{
					Logic_Spiel.Spielphase = 5;
				}
				else
				{
					Logic_Spiel.Spielphase = 1;
				}
			break;
		case 4: // Sonderstein weggeben
				bool Gefunden = false;
				
                // Tiles 73, 75 and 76 count as found without calling Stein_Weggeben; any other ID
                // is found only if Stein_Weggeben returns true. Only a found tile costs 3 credits,
                // and the phase moves to 5 either way.
                if (Logic_Spiel.Stein_Wert_ID != 73 &&
                    Logic_Spiel.Stein_Wert_ID != 75 &&
                    Logic_Spiel.Stein_Wert_ID != 76)
					Gefunden = Logic_Stein.Stein_Weggeben(Logic_Spiel.Stein_Wert_ID);
				else
					Gefunden = true;
				
				if(Gefunden)
				{
					Logic_Spiel.Credit -= 3;

                    if (Logic_Spiel.Zeit_Fehler)
                    {
                        Logic_Spiel.pr_FX.FXSpielen(4, true);
                        Logic_Spiel.pr_Tutorial.Spielen(4, true);
                    }
                    else
                    {
                        Logic_Spiel.pr_FX.FXSpielen(2, false);
                        Logic_Spiel.pr_Tutorial.Spielen(4, false);
                    }


                        if (Logic_Spiel.pr_Optionen.Vibration == 1)
                        Handheld.Vibrate();

				}	


				Logic_Spiel.Spielphase = 5;
				Logic_Spiel.Credit_Pruefen();
			break;
		case 5: // Nächster Stein

				// Nächsten Aktiven Stein auslesen
				Logic_Spiel.Stein_Wert_ID =  Logic_Stein.Naechster_Stein(0);	
						// Verhindere Endlosschleife durch offensichtliche Checks
                        if(AbfangL == false)
                              {
                                AbfangL = true;
                                Invoke("Leeres_Feld_Abfang",0.3f);
                              }
				
				Logic_Spiel.Spielphase = 1;
				
			break;
		case 6: // Restliche Steine zählen
				// Clear: Level geschafft, wenn kein Levelstein mehr liegt
				if(Logic_Spiel.Modus == "Clear" && Logic_Spiel.Reststein_Ueberpruefung())
				{
					Logic_Spiel.Gewinner_Punkte();
					Logic_Spiel.Level_Pruefen();
					break;
				}
				Logic_Spiel.Rest_Steine = Logic_Stein.Stein_Pool_Pruefen();
				// Clear und Continue fuellen den leeren Pool wieder auf
				if(Logic_Spiel.Rest_Steine == 0 && Logic_Spiel.Modus != "Classic")
				{
					Logic_Stein.Stein_Pool_Fuellen();
					Logic_Spiel.Rest_Steine = Logic_Stein.Stein_Pool_Pruefen();
				}
				
				if(Logic_Spiel.Rest_Steine == 0)
				{
					Logic_Spiel.Spielphase = 9; // Spielende-Box aktivieren->punkt9
                    Logic_Spiel.pr_FX.FXSpielen(6, true); // Spielende-Box
				}
				else
				{
					Logic_Spiel.Spielphase = 5; // Nächsten Stein bestimmen
				}				
			break;
		case 7: // Spielende-Box
			break;
		case 8: // on sound off
			break;
		case 9: // Wait for Quit
			break;
		case 10: // Prüfen auf Reihenfüllung
				// Letze_Reihe is filled through out here and read by phase 12.
				if(Logic_Stein.Stein_Reihe_Ueberpruefung(Logic_Spiel.Maus_x, Logic_Spiel.Maus_z, out Letze_Reihe))
				{
					Logic_Spiel.Spielphase = 11; // Drehen
                    Logic_Spiel.pr_FX.FXSpielen(1, true); // Satz gemacht
				}
				else
				{
					Logic_Spiel.Spielphase = 6; // Gameover Prüfung
				}				
			break;
		case 11: // Drehen
				// Phase 11 repeats each frame until turning reports that it is finished.
				if(Logic_Stein.Stein_Reihe_Drehen(Logic_Spiel.Maus_x, Logic_Spiel.Maus_z))
				{
					Logic_Spiel.Spielphase = 12; // Punktabwicklung
				}
			break;
		case 12: // Punktabwicklung
				int Reihenpunkte = Logic_Stein.Stein_Reihe_Punkte(Letze_Reihe);			
				
				// While the row yields 0 points the phase stays 12 and the call repeats in the
				// next frame.
				if(Reihenpunkte != 0)
				{
					Logic_Spiel.Punkte += Reihenpunkte;
					GameObjekt_Token.Punkte_Setzen(Logic_Spiel.Maus_x, Logic_Spiel.Maus_z, Reihenpunkte.ToString());
					Logic_Spiel.Spielphase = 6; // Gameover Prüfung
				}
			break;
	
		case 14: // Stein setzen
				
				// Looks up the tile tagged "Aktueller_Stein" every frame until Plazieren reports
				// it in place, then lays it and moves on.
				Stein = (PR_Stein)GameObject.FindWithTag("Aktueller_Stein").GetComponent("PR_Stein");
				
				if(Stein.Plazieren(Logic_Spiel.Maus_x, Logic_Spiel.Maus_z))
				{
					Stein.Legen(Logic_Spiel.Maus_x, Logic_Spiel.Maus_z);
					Logic_Spiel.Spielphase = 15;				
				}
				
			break;
		case 15: // Punkte für setzen des Steins erhalten
				
				string Punktetext = Anleg_Punkte.ToString();
                
            // A speed bonus applies only above difficulty 0 while Anlegzeit is still ahead: ten
            // points per remaining second, rounded, then halved with integer division on
            // difficulty 1. With 2.34 s left the bonus is 23, or 11 on difficulty 1, and the
            // marker reads, for example, "20+11".
            if(Logic_Spiel.Schwierigkeitsstufe > 0 && Logic_Spiel.Anlegzeit > Time.time )
                    {
                        int SchnellPunkte = (int) Mathf.Round(10 * (Logic_Spiel.Anlegzeit - Time.time));
                        if(Logic_Spiel.Schwierigkeitsstufe == 1)
                            SchnellPunkte /= 2;
                                
						
                        Logic_Spiel.Punkte += Anleg_Punkte + SchnellPunkte; 
                        GameObjekt_Token.Punkte_Setzen(Logic_Spiel.Maus_x, Logic_Spiel.Maus_z, Punktetext + "+" + SchnellPunkte);
                    }
					else
                    {
						Logic_Spiel.Punkte += Anleg_Punkte;
						GameObjekt_Token.Punkte_Setzen(Logic_Spiel.Maus_x, Logic_Spiel.Maus_z, Punktetext);
                    }
                Logic_Spiel.Spielphase = 10;
			break;
		}
		
	}   
    
    /// <summary>
    /// Called by name through Invoke from phase 5; when LeerFeld_Ueberpruefung returns true, a
    /// starting tile is placed again.
    /// </summary>
    private void Leeres_Feld_Abfang()
        {
                        if(Logic_Spiel.LeerFeld_Ueberpruefung()) 
                            Logic_Spiel.Anfangs_Spielstein();
        }
}
