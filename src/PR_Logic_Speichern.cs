/*
 * Saves and restores a game per mode and difficulty as one '|'-separated string in PlayerPrefs. It
 * also keeps one description per difficulty (0 to 2), stored encoded under one key per mode.
 * Spielstand_Laden rebuilds the board through PR_Logic_Stein and resets PR_Logic_Spiel's timers
 * relative to Time.time. Saved times are therefore durations, not timestamps.
 */
using System;
using UnityEngine;

/// <summary>
/// Speichert das laufende Spiel je Modus und Schwierigkeit in den PlayerPrefs: Brett, Levelsteine,
/// Pool, aktueller Stein, Punkte, Credit, Level und verbrauchte Zeit.
/// </summary>
public class PR_Logic_Speichern : MonoBehaviour
{
    public string[] Speicherstand_Beschreibung = new string[3] { string.Empty, string.Empty, string.Empty };
    public static float VZeit;

    private PR_Logic_Spiel Logic_Spiel;
    private PR_Logic_Stein Logic_Stein;
    private PR_Sprache Sprache;

    // Einmal holen: Speichern laeuft in jedem Bild, in dem das Spiel wartet
    void Awake()
    {
        Logic_Spiel = (PR_Logic_Spiel)GetComponent("PR_Logic_Spiel");
        Logic_Stein = (PR_Logic_Stein)GetComponent("PR_Logic_Stein");
        Sprache = (PR_Sprache)GameObject.Find("GUI_Token").GetComponent("PR_Sprache");
    }

    private static string Schluessel(string Modus, int Stufe) { return "Spielstand_" + Modus + "_" + Stufe; }

    private static string Liste(int[,] Feld)
    {
        string[] Werte = new string[Feld.Length];
        int i = 0;
        // foreach walks a 2D array with the last index fastest, so cell x,z lands at position
        // (x-1)*8 + z-1. Spielstand_Laden inverts this with i / 8 and i % 8.
        foreach (int Wert in Feld) Werte[i++] = Wert.ToString();
        return string.Join(",", Werte);
    }

    public void Spielstand_Speichern(string Modus, int Stufe)
    {
        PR_Logic_Spiel Spiel = Logic_Spiel;
        PR_Logic_Stein Stein = Logic_Stein;
        // The nine parts, in order, are: board, level marks, pool, current stone, points, credit,
        // level, elapsed seconds, and remaining seconds (clamped at 0). Spielstand_Laden reads
        // them by these positions.
        PlayerPrefs.SetString(Schluessel(Modus, Stufe), string.Join("|", new string[] {
            Liste(Stein.Stein_Index), Liste(Stein.Start_Steine_Index), string.Join(",", Stein.Stein_Pool),
            Spiel.Stein_Wert_ID.ToString(), Spiel.Punkte.ToString(), Spiel.Credit.ToString(), Spiel.Level_Wert_ID.ToString(),
            ((int)Spiel.Verbrauchtezeit).ToString(), ((int)Mathf.Max(0, Spiel.Restzeit - Time.time)).ToString() }));
    }

    // Beschreibung "Stufe: Level: n / Punkte" wie PR_InGame_GUI.zumMenu sie schreibt
    public void Spielstand_Beschreibung(string Modus, int Stufe)
    {
        // The level number is shown counting from 1. The labels are PR_Sprache entries 70 plus
        // Stufe and 77.
        Speicherstand_Beschreibung[Stufe] = Sprache.Text(70 + Stufe) + ": " + Sprache.Text(77) + ": " + (Logic_Spiel.Level_Wert_ID + 1) + " / " + Logic_Spiel.Punkte;
        Beschreibung_Schreiben(Modus);
    }

    private void Beschreibung_Schreiben(string Modus)
    {
        // The three descriptions are joined with '~' and encoded with Verschl. When nothing is
        // stored, Beschreibung_Laden yields three empty strings.
        PlayerPrefs.SetString("Highscore_Beschreibung_" + Modus, Hilfsfunktionen.Verschl(Speicherstand_Beschreibung[0] + "~" + Speicherstand_Beschreibung[1] + "~" + Speicherstand_Beschreibung[2]));
    }

    public void Beschreibung_Laden(string Modus)
    {
        string Text = PlayerPrefs.GetString("Highscore_Beschreibung_" + Modus, string.Empty);
        Speicherstand_Beschreibung = (Text == string.Empty ? "~~" : Hilfsfunktionen.Entschl(Text)).Split('~');
    }

    public void Speicher_Leeren(string Modus, int Stufe)
    {
        PlayerPrefs.DeleteKey(Schluessel(Modus, Stufe));
        // The stored descriptions are reloaded first, so clearing one slot keeps the other two as
        // saved.
        Beschreibung_Laden(Modus);
        Speicherstand_Beschreibung[Stufe] = string.Empty;
        Beschreibung_Schreiben(Modus);
        PlayerPrefs.Save();
    }

    // Gespeichertes Spiel zurueckholen; false, wenn keins da ist
    public bool Spielstand_Laden(string Modus, int Stufe)
    {
        string Text = PlayerPrefs.GetString(Schluessel(Modus, Stufe), string.Empty);
        if (Text == string.Empty) return false;
        string[] Teil = Text.Split('|');
        int[] Brett = Array.ConvertAll(Teil[0].Split(','), int.Parse);
        int[] Levelsteine = Array.ConvertAll(Teil[1].Split(','), int.Parse);
        PR_Logic_Spiel Spiel = Logic_Spiel;
        PR_Logic_Stein Stein = Logic_Stein;

        Spiel.Feld_Leeren();
        for (int i = 0; i < Brett.Length; i++)
        {
            // Positions 0 to 7 are x 1 with z 1 to 8, and position 8 is x 2, z 1.
            int x = i / 8 + 1, z = i % 8 + 1;
            if (Brett[i] != -1) Stein.Geziehlt_Stein_Setzen(x, z, Brett[i]);
            // Level marks are restored for every cell after Geziehlt_Stein_Setzen, which resets
            // the mark of the field it fills.
            Stein.Start_Steine_Index[x - 1, z - 1] = Levelsteine[i];
        }
        Stein.Stein_Pool = Array.ConvertAll(Teil[2].Split(','), int.Parse);
        Spiel.Punkte = int.Parse(Teil[4]);
        Spiel.Credit = int.Parse(Teil[5]);
        Spiel.Level_Wert_ID = int.Parse(Teil[6]);
        VZeit = int.Parse(Teil[7]);
        Spiel.Anlege_Zeit();
        // Elapsed time continues from the saved value: 95 saved seconds set Anfangszeit to
        // Time.time minus 95.
        Spiel.Anfangszeit = Time.time - VZeit;
        Spiel.Anlegzeit = Time.time + Spiel.Anleg_Zeitlimit;
        Spiel.Restzeit = Time.time + int.Parse(Teil[8]);
        Spiel.Pausezeit = 0;
        // Passing the saved ID recreates that current stone in its area. A saved 0 would draw one
        // at random.
        Spiel.Stein_Wert_ID = Stein.Naechster_Stein(int.Parse(Teil[3]));
        // Nur eine schon abgelaufene Levelzeit wird nicht noch einmal bestraft
        Spiel.ZeitwurdeGaladen = int.Parse(Teil[8]) == 0;
        Spiel.Spielphase = 1;
        return true;
    }
}
