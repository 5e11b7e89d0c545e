/*
 * Tests the tile rules through the harness: placement and points, clearing a full row or column,
 * giving a tile away, special tile 75, the empty pool and the deadline in Medium. Each test
 * restarts the game in a new folder, then starts Classic from the menu or places tiles directly
 * with Geziehlt_Stein_Setzen. Board coordinates are 1-based, x up to 12 and z up to 8, while
 * Stein_Index is 0-based: field 5:5 is Stein_Index[4, 4].
 */
using UnityEngine;
using Xunit;

public class SteinTest
{
    private static PR_Logic_Stein Classic_Starten(string Stufe = "Easy")
    {
        Spielstart.Starten();
        Spielstart.Modus_Starten("Classic", Stufe);
        return Spielstart.Stein;
    }

    // Classic auf leerem Brett mit Stein 1 (Farbe 0, Symbol 0) auf Feld 5:5
    private static PR_Logic_Stein Brett_mit_einem_Stein()
    {
        PR_Logic_Stein Stein = Classic_Starten();
        Spielstart.Spiel.Feld_Leeren();
        Stein.Geziehlt_Stein_Setzen(5, 5, 1);
        return Stein;
    }

    private static int[] Startstein(PR_Logic_Stein Stein)
    {
        for (int x = 1; x <= 12; x++)
            for (int z = 1; z <= 8; z++)
                if (Stein.Stein_Index[x - 1, z - 1] == 74) return new[] { x, z };
        return null;
    }

    [Fact]
    public void Zug_legt_passenden_Stein_und_kreuzt_falsches_Feld()
    {
        PR_Logic_Stein Stein = Classic_Starten();
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        int[] Start = Startstein(Stein);
        int ID = Spiel.Stein_Wert_ID;
        // The checks below index Stein_Pool by ID, so a tile above 72 is first tapped away and the
        // ID read again.
        if (ID > 72) { Spielstart.Tippen("Aktueller_Stein"); ID = Spiel.Stein_Wert_ID; }
        int Credit = Spiel.Credit;

        // Taps the field left of the start tile: start 6:4 taps Feld[5:4], which is Stein_Index[4,
        // 3]. This needs the start tile outside column 1.
        Spielstart.Tippen("Feld[" + (Start[0] - 1) + ":" + Start[1] + "]");
        Assert.Equal(ID, Stein.Stein_Index[Start[0] - 2, Start[1] - 1]);
        Assert.NotNull(GameObject.Find("Stein[" + (Start[0] - 1) + ":" + Start[1] + "]"));
        // One neighbour gives 10 points, the tile's pool entry drops to 0, and a fitting move
        // costs no credit.
        Assert.Equal(10, Spiel.Punkte);
        Assert.Equal(0, Stein.Stein_Pool[ID - 1]);
        Assert.Equal(Credit, Spiel.Credit);

        Spiel.Stein_Wert_ID = Stein.Naechster_Stein(1);
        Engine.Click(0, 0);
        // Tile 1 on field 1:1 does not fit, so it costs one credit and leaves -1 at Stein_Index[0,
        // 0].
        Spielstart.Tippen("Feld[1:1]");
        Assert.Equal(Credit - 1, Spiel.Credit);
        Assert.Equal(-1, Stein.Stein_Index[0, 0]);
    }

    [Fact]
    public void Anlegeregel_Farbe_oder_Symbol_und_Punkte_je_Nachbar()
    {
        PR_Logic_Stein Stein = Brett_mit_einem_Stein();
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        Stein.Geziehlt_Stein_Setzen(7, 5, 8);   // Farbe 1, Symbol 1
        // Stein_Setzen returns the points, or 0 when refused; a refused call places nothing, so
        // 6:5 is still free for tile 7.
        Assert.Equal(0, Stein.Stein_Setzen(1, 1, 2));   // ohne Nachbarn
        Assert.Equal(0, Stein.Stein_Setzen(5, 5, 2));   // besetzt
        Assert.Equal(0, Stein.Stein_Setzen(5, 6, 9));   // Farbe 1, Symbol 2 passt nicht zu 1
        Assert.Equal(0, Stein.Stein_Setzen(6, 5, 3));   // passt zu 1, nicht zu 8
        Assert.Equal(30, Stein.Stein_Setzen(6, 5, 7));  // Farbe 1 wie 8, Symbol 0 wie 1
        Assert.Equal(10, Stein.Stein_Setzen(5, 4, 31)); // Symbol 0 wie 1
        Assert.Equal(10, Stein.Stein_Setzen(7, 6, 74));   // der Startstein passt zu allem
    }

    [Fact]
    public void Passage_in_Zeile_oder_Spalte_dreht_raeumt_und_zaehlt()
    {
        PR_Logic_Stein Stein = Classic_Starten();
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        Spiel.Feld_Leeren();
        int Reihe;
        // Row 3 is filled across all 12 columns but column 4 only up to row 7, so only the row is
        // full.
        for (int x = 1; x <= 12; x++) Stein.Geziehlt_Stein_Setzen(x, 3, 74);
        for (int z = 1; z <= 7; z++) Stein.Geziehlt_Stein_Setzen(4, z, 74);
        Assert.True(Stein.Stein_Reihe_Ueberpruefung(5, 3, out Reihe));
        Assert.Equal(3, Reihe);
        Assert.False(Stein.Stein_Reihe_Ueberpruefung(4, 5, out Reihe));
        Stein.Geziehlt_Stein_Setzen(4, 8, 74);
        Assert.True(Stein.Stein_Reihe_Ueberpruefung(4, 3, out Reihe));
        // With 4:8 set, both lines through 4:3 are full; 403 holds column 4 and row 3 as 4*100+3,
        // while a lone row gives just 3.
        Assert.Equal(403, Reihe);

        Spiel.Maus_x = 4; Spiel.Maus_z = 3;
        Spiel.Spielphase = 10;
        Engine.Run(3);
        Assert.Equal(1, Spiel.Reihen_Zaehler);
        // The row has 12 fields and the column 8, sharing 4:3, so 19 tiles at 10 points give 190,
        // counted as one clearing.
        Assert.Equal(190, Spiel.Punkte);
        Assert.Equal(-1, Stein.Stein_Index[0, 2]);
        Assert.Equal(-1, Stein.Stein_Index[3, 7]);
        Assert.Null(GameObject.Find("Stein[1:3]"));
    }

    [Fact]
    public void Weggeben_kostet_3_Credits_nur_wenn_der_Stein_gepasst_haette()
    {
        PR_Logic_Stein Stein = Brett_mit_einem_Stein();
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        // Stein_Weggeben is true for tile 2, which would fit next to tile 1, and false for tile 8;
        // only the true case costs 3 credits when the current tile is tapped.
        Assert.True(Stein.Stein_Weggeben(2));
        Assert.False(Stein.Stein_Weggeben(8));

        int Credit = Spiel.Credit;
        Spiel.Stein_Wert_ID = Stein.Naechster_Stein(8);
        Spielstart.Tippen("Aktueller_Stein");
        Assert.Equal(Credit, Spiel.Credit);
        Spiel.Stein_Wert_ID = Stein.Naechster_Stein(2);
        Spielstart.Tippen("Aktueller_Stein");
        Assert.Equal(Credit - 3, Spiel.Credit);
    }

    [Fact]
    public void Sonderstein_entfernt_einen_Stein_und_nur_auf_besetztem_Feld()
    {
        PR_Logic_Stein Stein = Brett_mit_einem_Stein();
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        // Marks 5:5 as a start field, so the removal must also clear that mark.
        Stein.Start_Steine_Index[4, 4] = 1;
        Spiel.Stein_Wert_ID = Stein.Naechster_Stein(75);
        // On an empty field tile 75 does nothing and stays current.
        Spielstart.Tippen("Feld[2:2]");
        Assert.Equal(75, Spiel.Stein_Wert_ID);
        Spielstart.Tippen("Stein[5:5]");
        Assert.Equal(-1, Stein.Stein_Index[4, 4]);
        Assert.Equal(0, Stein.Start_Steine_Index[4, 4]);
        Assert.Null(GameObject.Find("Stein[5:5]"));
        Assert.NotEqual(75, GameObject.FindWithTag("Aktueller_Stein").GetComponent<PR_Stein>().ID);
    }

    [Fact]
    public void Leerer_Pool_Sieg_in_Classic_aufgefuellt_in_Continue()
    {
        Classic_Starten();
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        // Emptying the pool and setting phase 6 for one frame ends Classic in phase 9, whose Menu
        // button returns to screen 1 with time scale 1.
        System.Array.Clear(Spielstart.Stein.Stein_Pool, 0, 72);
        Spiel.Spielphase = 6;
        Engine.Frame();
        Assert.Equal(9, Spiel.Spielphase);
        Spielstart.Knopf("Menu");
        Assert.Equal(1, Spielstart.Menu.Menu_Screen_ID);
        Assert.Equal(1f, Time.timeScale);

        Spielstart.Starten();
        Spielstart.Modus_Starten("Continue");
        // The same in Continue refills the pool above 60 instead of ending.
        System.Array.Clear(Spielstart.Stein.Stein_Pool, 0, 72);
        Spielstart.Spiel.Spielphase = 6;
        Engine.Frame();
        Assert.NotEqual(9, Spielstart.Spiel.Spielphase);
        Assert.True(Spielstart.Stein.Stein_Pool_Pruefen() > 60);
    }

    [Fact]
    public void Stufe_1_Anlegefrist_laeuft_ab_und_Schnelligkeit_bringt_Bonus()
    {
        PR_Logic_Stein Stein = Classic_Starten("Medium");
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        int[] Start = Startstein(Stein);
        Spiel.Stein_Wert_ID = Stein.Naechster_Stein(3);
        // The deadline lies 4 ahead; placing next to the start tile in time adds a bonus of 15 to
        // 20 to the 10 points.
        Spiel.Anlegzeit = Time.time + 4;
        Spielstart.Tippen("Feld[" + (Start[0] - 1) + ":" + Start[1] + "]");
        Assert.InRange(Spiel.Punkte, 10 + 15, 10 + 20);

        Spiel.Stein_Wert_ID = Stein.Naechster_Stein(8);
        int Credit = Spiel.Credit;
        // Tile 8 stays unplaced while running 13 passes the deadline, which sets Zeit_Fehler and
        // costs 3 credits.
        Engine.Run(13);
        Assert.True(Spiel.Zeit_Fehler);
        Assert.Equal(Credit - 3, Spiel.Credit);
    }
}
