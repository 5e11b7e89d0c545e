/*
 * Holds the level list read from a text file. Turns one level line into stones on the board, turns
 * the board back into a line, and reorders lines. The time set by decoding is what Level_Zeit
 * returns and what encoding writes back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Levels des Clear-Modus, einer je Zeile: "Zeit:x,z,ID;x,z,ID;..." (Zeit in Sekunden, dann die
/// Steine auf dem Brett). Level_Anzahl zaehlt auch den leeren Teil nach dem letzten Zeilenumbruch.
/// </summary>
public class PR_Logic_Level : MonoBehaviour
{
    public string[] Level = new string[0];
    public int Level_Anzahl;
    public string Level_Datei;
    public bool Verschieben;
    public int Verschieben_ID = -1;

    private int Zeit = 120;

    public void Level_Lesen(string Name)
    {
        Level_Datei = Application.dataPath + "/Resources/Level/" + Name + ".txt";
        // Carriage returns are dropped, so files with Windows line ends split into the same
        // entries.
        Level = new TextDatei().ReadFile(Level_Datei).Replace("\r", string.Empty).Split('\n');
        Level_Anzahl = Level.Length;
    }

    public void Decodierung_Level(string Code)
    {
        PR_Logic_Stein Logic_Stein = (PR_Logic_Stein)GetComponent("PR_Logic_Stein");
        string[] Teile = (Code ?? string.Empty).Split(':');
        // An empty time part falls back to 120. For example, "90:3,2,17;4,2,5" sets 90 seconds and
        // puts stone 17 on field 3,2 and stone 5 on field 4,2, both marked as level stones. Text
        // without ':' sets only the time.
        Zeit = int.Parse(Teile[0] == string.Empty ? "120" : Teile[0]);
        if (Teile.Length < 2) return;
        foreach (string Stein in Teile[1].Split(';'))
        {
            if (Stein == string.Empty) continue;
            string[] Wert = Stein.Split(',');
            int x = int.Parse(Wert[0]), z = int.Parse(Wert[1]);
            Logic_Stein.Geziehlt_Stein_Setzen(x, z, int.Parse(Wert[2]));
            Logic_Stein.Start_Steine_Index[x - 1, z - 1] = 1;
        }
    }

    public int Level_Zeit()
    {
        return Zeit;
    }

    // Brett als Level id speichern; die Liste endet immer mit dem leeren Teil
    public void Encodierung_Level(int id)
    {
        PR_Logic_Stein Logic_Stein = (PR_Logic_Stein)GetComponent("PR_Logic_Stein");
        List<string> Steine = new List<string>();
        for (int x = 1; x <= 12; x++)
            for (int z = 1; z <= 8; z++)
                if (Logic_Stein.Stein_Index[x - 1, z - 1] != -1)
                    Steine.Add(x + "," + z + "," + Logic_Stein.Stein_Index[x - 1, z - 1]);
        // Padding to id + 2 entries leaves at least one entry after id. With three entries and id
        // 3, the list grows to five: entry 3 gets the board and entry 4 stays empty.
        List<string> Liste = new List<string>(Level);
        while (Liste.Count < id + 2) Liste.Add(string.Empty);
        Liste[id] = Zeit + ":" + string.Join(";", Steine.ToArray());
        Level = Liste.ToArray();
        Level_Anzahl = Level.Length;
    }

    public void Level_Verschieben(int Von, int Nach)
    {
        List<string> Liste = new List<string>(Level);
        string Code = Liste[Von];
        Liste.RemoveAt(Von);
        // The target is capped at the last index after removal, so a level never lands after the
        // final entry. With five entries, moving 1 to 4 places it at index 3.
        Liste.Insert(Mathf.Min(Nach, Liste.Count - 1), Code);
        Level = Liste.ToArray();
    }
}
