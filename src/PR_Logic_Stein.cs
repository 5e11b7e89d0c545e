/*
 * Keeps the 12 x 8 board as stone IDs (-1 for empty), a parallel grid of level-stone marks, and a
 * grid of the stone objects. Decides where a stone may lie and what it scores. Stones are drawn
 * from a pool of the 72 normal IDs and are placed with or without rules. Special stones remove a
 * stone over several frames in Update, and full rows and columns are animated away through
 * repeated calls. Fields are addressed 1-based and shifted to 0-based only for array access.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spielbrett 12 x 8 (Felder 1-basiert) und Steinregeln. Steine 1 bis 72: sechs Farben mal sechs
/// Symbole, jeder zweimal; 74 ist der Startstein, der zu jedem Nachbarn passt; 73, 75 und 76 sind
/// Sondersteine, die einen Stein entfernen.
/// </summary>
public class PR_Logic_Stein : MonoBehaviour
{
    public int[,] Stein_Index = new int[12, 8];
    public int[,] Start_Steine_Index = new int[12, 8];
    public int[] Stein_Pool = new int[72];
    public GameObject Stein_Vorlage;
    public float Ziel_Hoehe = 0.2f;

    private GameObject[,] Steine = new GameObject[12, 8];
    private List<PR_Stein> Reihe_Steine = new List<PR_Stein>();
    private bool Reihe_Laeuft;
    private List<PR_Stein> Sterbende = new List<PR_Stein>();

    void Awake()
    {
        for (int x = 0; x < 12; x++)
            for (int z = 0; z < 8; z++)
                Stein_Index[x, z] = -1;
    }

    // Sondersteine entfernen ihren Stein Bild fuer Bild
    void Update()
    {
        int i = 0;
        // A stone stays listed while AnimiertKill returns false. Once it returns true, or the
        // stone is already gone, it is destroyed and dropped without advancing i.
        while (i < Sterbende.Count)
        {
            PR_Stein Stein = Sterbende[i];
            if (Stein != null && !Stein.AnimiertKill()) i++;
            else
            {
                if (Stein != null) Destroy(Stein.gameObject);
                Sterbende.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Colour changes every 6 IDs and symbol every ID, and both repeat after 36. IDs 14 and 50 both
    /// have colour 2 and symbol 1, while 15 shares colour 2 but has symbol 2.
    /// </summary>
    private static int Farbe(int ID) { return (ID - 1) % 36 / 6; }
    private static int Symbol(int ID) { return (ID - 1) % 6; }

    private static bool Passen(int ID, int Nachbar)
    {
        return ID == 74 || Nachbar == 74 || Farbe(ID) == Farbe(Nachbar) || Symbol(ID) == Symbol(Nachbar);
    }

    // Anzahl passender Nachbarn, 0 wenn der Stein hier nicht liegen darf
    private int Passende_Nachbarn(int x, int z, int ID)
    {
        // A stone needs an empty field, at least one occupied neighbour, and a match with every
        // occupied neighbour. Sides off the board don't count, and one mismatch gives 0 even if
        // other neighbours fit.
        if (Stein_Index[x - 1, z - 1] != -1) return 0;
        int[,] Richtung = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };
        int Anzahl = 0;
        for (int r = 0; r < 4; r++)
        {
            int nx = x + Richtung[r, 0], nz = z + Richtung[r, 1];
            if (nx < 1 || nx > 12 || nz < 1 || nz > 8 || Stein_Index[nx - 1, nz - 1] == -1) continue;
            if (!Passen(ID, Stein_Index[nx - 1, nz - 1])) return 0;
            Anzahl++;
        }
        return Anzahl;
    }

    private GameObject Stein_Erzeugen(int ID, Vector3 Position)
    {
        GameObject Stein = (GameObject)Instantiate(Stein_Vorlage, Position, Quaternion.identity);
        Stein.SetActive(true);
        PR_Stein pr_Stein = (PR_Stein)Stein.GetComponent("PR_Stein");
        pr_Stein.ID = ID;
        pr_Stein.Ziel_Hoehe = Ziel_Hoehe;
        return Stein;
    }

    public void Zuruecksetzen(int x, int z)
    {
        Stein_Index[x - 1, z - 1] = -1;
        Start_Steine_Index[x - 1, z - 1] = 0;
        if (Steine[x - 1, z - 1] != null) Destroy(Steine[x - 1, z - 1]);
        Steine[x - 1, z - 1] = null;
    }

    // Stein ohne Regel setzen (Startstein, Levelsteine)
    public void Geziehlt_Stein_Setzen(int x, int z, int ID)
    {
        // Clearing first destroys any stone already there and resets its level mark. Callers that
        // want a level stone set Start_Steine_Index to 1 afterwards.
        Zuruecksetzen(x, z);
        Vector3 Feld = GameObject.Find("Feld[" + x + ":" + z + "]").transform.position;
        GameObject Stein = Stein_Erzeugen(ID, new Vector3(Feld.x, Ziel_Hoehe, Feld.z));
        ((PR_Stein)Stein.GetComponent("PR_Stein")).Legen(x, z);
        Stein_Index[x - 1, z - 1] = ID;
        Steine[x - 1, z - 1] = Stein;
    }

    // Pool mit den normalen Steinen fuellen, die nicht auf dem Brett liegen
    public void Stein_Pool_Fuellen()
    {
        for (int i = 0; i < 72; i++) Stein_Pool[i] = 1;
        foreach (int ID in Stein_Index)
            if (ID >= 1 && ID <= 72) Stein_Pool[ID - 1] = 0;
    }

    // Naechsten Stein ziehen (Vorgabe 0: zufaellig aus dem Pool, ab und zu ein Sonderstein)
    public int Naechster_Stein(int Vorgabe)
    {
        int ID = Vorgabe;
        if (ID == 0)
        {
            List<int> Pool = new List<int>();
            for (int i = 0; i < 72; i++)
                if (Stein_Pool[i] == 1) Pool.Add(i + 1);
            // Random.Range with ints excludes its upper bound, so about one draw in 20 is a
            // special stone. An empty pool always gives one.
            if (Pool.Count == 0 || Random.Range(0, 20) == 0)
            {
                int[] Sondersteine = { 73, 75, 76 };
                ID = Sondersteine[Random.Range(0, 3)];
            }
            else ID = Pool[Random.Range(0, Pool.Count)];
        }

        // The previous current stone is destroyed. The new one is created over
        // Aktueller_Steinbereich at Ziel_Hoehe and tagged so other methods can find it with
        // FindWithTag.
        GameObject Alt = GameObject.FindWithTag("Aktueller_Stein");
        if (Alt != null) Destroy(Alt);
        Transform Bereich = GameObject.Find("Aktueller_Steinbereich").transform;
        GameObject Stein = Stein_Erzeugen(ID, new Vector3(Bereich.position.x, Ziel_Hoehe, Bereich.position.z));
        Stein.name = "Aktueller_Stein";
        Stein.tag = "Aktueller_Stein";
        // Anlegefrist gilt je Stein
        PR_Logic_Spiel Logic_Spiel = (PR_Logic_Spiel)GetComponent("PR_Logic_Spiel");
        Logic_Spiel.Anlegzeit = Time.time + Logic_Spiel.Anleg_Zeitlimit;
        return ID;
    }

    // Punkte fuers Anlegen, 0 wenn nicht erlaubt
    public int Stein_Setzen(int x, int z, int ID)
    {
        int Anzahl = Passende_Nachbarn(x, z, ID);
        if (Anzahl == 0) return 0;
        Stein_Index[x - 1, z - 1] = ID;
        Steine[x - 1, z - 1] = GameObject.FindWithTag("Aktueller_Stein");
        // The score grows with matching neighbours: 1 gives 10, 2 give 30, 3 give 60 and 4 give
        // 100. The current stone's object becomes the board object for the field.
        return 10 * Anzahl * (Anzahl + 1) / 2;
    }

    public bool Stein_Entfernen_Sonderstein(int x, int z)
    {
        if (Stein_Index[x - 1, z - 1] == -1 || Steine[x - 1, z - 1] == null) return false;
        PR_Stein Ziel = (PR_Stein)Steine[x - 1, z - 1].GetComponent("PR_Stein");
        PR_Stein Sonderstein = (PR_Stein)GameObject.FindWithTag("Aktueller_Stein").GetComponent("PR_Stein");
        // 73 laesst den Stein schrumpfen, 75 und 76 verbrennen ihn
        Ziel.AuflEffekt = Sonderstein.ID == 73 ? 1 : Sonderstein.ID - 73;
        Sterbende.Add(Ziel);
        Steine[x - 1, z - 1] = null;
        Zuruecksetzen(x, z);
        Sonderstein.Kill();
        return true;
    }

    // true, wenn der Stein irgendwo haette liegen koennen
    public bool Stein_Weggeben(int ID)
    {
        for (int x = 1; x <= 12; x++)
            for (int z = 1; z <= 8; z++)
                if (Passende_Nachbarn(x, z, ID) > 0) return true;
        return false;
    }

    public int Stein_Pool_Pruefen()
    {
        int Anzahl = 0;
        // The pool entries set here are 0 or 1, so the sum counts the normal stones still
        // available.
        foreach (int Frei in Stein_Pool) Anzahl += Frei;
        return Anzahl;
    }

    private bool Zeile_Voll(int z)
    {
        for (int x = 1; x <= 12; x++) if (Stein_Index[x - 1, z - 1] == -1) return false;
        return true;
    }

    private bool Spalte_Voll(int x)
    {
        for (int z = 1; z <= 8; z++) if (Stein_Index[x - 1, z - 1] == -1) return false;
        return true;
    }

    // Reihe: Zeile z plus 100 mal Spalte x, jeweils nur wenn voll
    public bool Stein_Reihe_Ueberpruefung(int x, int z, out int Reihe)
    {
        // Placing at 3,5 with row 5 and column 3 both full gives 305. Only row 5 full gives 5,
        // only column 3 gives 300, and neither gives 0. z never exceeds 8, so the two parts cannot
        // mix.
        Reihe = (Zeile_Voll(z) ? z : 0) + (Spalte_Voll(x) ? 100 * x : 0);
        return Reihe != 0;
    }

    // Felder der Reihe (Zeile Reihe % 100, Spalte Reihe / 100)
    private List<int[]> Reihe_Felder(int Reihe)
    {
        List<int[]> Felder = new List<int[]>();
        int z = Reihe % 100, x = Reihe / 100;
        for (int i = 1; i <= 12 && z > 0; i++) Felder.Add(new int[] { i, z });
        for (int k = 1; k <= 8 && x > 0; k++)
            if (k != z) Felder.Add(new int[] { x, k });
        return Felder;
    }

    public bool Stein_Reihe_Drehen(int x, int z)
    {
        int Reihe;
        Stein_Reihe_Ueberpruefung(x, z, out Reihe);
        bool Fertig = true;
        foreach (int[] Feld in Reihe_Felder(Reihe))
        {
            GameObject Objekt = Steine[Feld[0] - 1, Feld[1] - 1];
            if (Objekt == null) continue;
            PR_Stein Stein = (PR_Stein)Objekt.GetComponent("PR_Stein");
            // Drehen is called only once Vorheben reports true, so each stone rises before it
            // turns. The result is true only when every stone in the line has done both.
            if (!Stein.Vorheben() || !Stein.Drehen(true)) Fertig = false;
        }
        return Fertig;
    }

    public int Stein_Reihe_Punkte(int Reihe)
    {
        List<int[]> Felder = Reihe_Felder(Reihe);
        // Stones are collected on the first call only. Later calls, while Reihe_Laeuft is set,
        // just advance their kill animations.
        if (!Reihe_Laeuft)
        {
            Reihe_Laeuft = true;
            foreach (int[] Feld in Felder)
            {
                GameObject Objekt = Steine[Feld[0] - 1, Feld[1] - 1];
                if (Objekt != null) Reihe_Steine.Add((PR_Stein)Objekt.GetComponent("PR_Stein"));
            }
        }
        int i = 0;
        while (i < Reihe_Steine.Count)
        {
            if (Reihe_Steine[i].AnimiertKill()) Reihe_Steine.RemoveAt(i);
            else i++;
        }
        // Returns 0 while any stone is still animating. When all have finished, the fields are
        // cleared and each scores 10, so Reihe 305 gives 190, a full row 120 and a full column 80.
        if (Reihe_Steine.Count > 0) return 0;

        Reihe_Laeuft = false;
        foreach (int[] Feld in Felder) Zuruecksetzen(Feld[0], Feld[1]);
        ((PR_Logic_Spiel)GetComponent("PR_Logic_Spiel")).Reihen_Zaehler++;
        return 10 * Felder.Count;
    }
}
