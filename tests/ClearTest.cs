/*
 * Drives the Clear mode end to end through Spielstart, which starts the game on the engine stub,
 * taps fields and presses buttons, while Engine.Run advances game time. Each test begins with
 * Spielstart.Starten(). Where a test later calls Starten(false), it expects saved play, points and
 * level data to survive that restart.
 */
using UnityEngine;
using Xunit;

public class ClearTest
{
    /// <summary>
    /// Sums Start_Steine_Index. The tests read the sum as the level stones still on the board: 4
    /// when level 1 starts, 0 once it is cleared, and 6 at the start of level 2.
    /// </summary>
    private static int Levelsteine()
    {
        int Anzahl = 0;
        foreach (int Wert in Spielstart.Stein.Start_Steine_Index) Anzahl += Wert;
        return Anzahl;
    }

    [Fact]
    public void Passage_raeumt_Level_1_Bonus_und_Continue_startet_Level_2()
    {
        Spielstart.Starten();
        Spielstart.Modus_Starten("Clear");
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        PR_Logic_Stein Stein = Spielstart.Stein;
        Assert.Equal(4, Levelsteine());
        // Restzeit is a point on the Time.time clock, so the difference is the time left; level 1
        // starts with roughly 85 to 90 seconds.
        Assert.InRange(Spiel.Restzeit - Time.time, 85, 90);

        // Value 74 goes into row 4 at columns 1, 2 and 7 to 11. The stone from Naechster_Stein(5)
        // is then tapped into column 12. Two seconds later the level must be cleared, with phase
        // 7, a bonus above 800 and the completion text.
        foreach (int x in new[] { 1, 2, 7, 8, 9, 10, 11 }) Stein.Geziehlt_Stein_Setzen(x, 4, 74);
        Spiel.Stein_Wert_ID = Stein.Naechster_Stein(5);
        Spielstart.Tippen("Feld[12:4]");
        Engine.Run(2);
        Assert.Equal(7, Spiel.Spielphase);
        Assert.Equal(0, Levelsteine());
        Assert.True(Spiel.Bonus_Punkte > 800);
        Assert.True(Spielstart.Gezeigt("Level 1 completed!"));
        int Punkte = Spiel.Punkte;

        // Continue moves to level 1 (counted from 0) and adds the bonus to the points exactly
        // once.
        Spielstart.Knopf("Continue");
        Engine.Run(0.5f);
        Assert.Equal(1, Spiel.Level_Wert_ID);
        Assert.Equal(6, Levelsteine());
        Assert.Equal(Punkte + Spiel.Bonus_Punkte, Spiel.Punkte);
    }

    [Fact]
    public void Zeitablauf_kostet_5_Credits()
    {
        Spielstart.Starten();
        Spielstart.Modus_Starten("Clear");
        int Credit = Spielstart.Spiel.Credit;
        // Time runs out one second from now; after two seconds the credit must have dropped by 5.
        Spielstart.Spiel.Restzeit = Time.time + 1;
        Engine.Run(2);
        Assert.Equal(Credit - 5, Spielstart.Spiel.Credit);
    }

    [Fact]
    public void Escape_und_Clear_auf_derselben_Stufe_holt_Brett_Punkte_und_Credit_zurueck()
    {
        Spielstart.Starten();
        Spielstart.Modus_Starten("Clear", "Medium");
        PR_Logic_Spiel Spiel = Spielstart.Spiel;
        Spielstart.Stein.Geziehlt_Stein_Setzen(9, 1, 40);
        Spiel.Punkte = 1234;
        Spiel.Credit = 17;
        Engine.Run(0.2f);
        // A copy of the board as it stands before Escape, compared with the board after resuming.
        int[,] Brett = (int[,])Spielstart.Stein.Stein_Index.Clone();

        Engine.Key(KeyCode.Escape);
        Engine.Run(0.2f);
        // The restart keeps saved state, and the Clear menu offers the saved Medium game with its
        // level and points.
        Spielstart.Starten(false);
        Spielstart.Knopf("Clear");
        Assert.True(Spielstart.Gezeigt("Medium: Level: 1 / 1234"));
        Spielstart.Knopf("Medium");
        Engine.Run(0.5f);
        Assert.Equal(Brett, Spielstart.Stein.Stein_Index);
        Assert.Equal(4, Levelsteine());
        Assert.Equal(1234, Spielstart.Spiel.Punkte);
        Assert.Equal(17, Spielstart.Spiel.Credit);

        // Die zurueckgeholte Levelzeit kostet beim Ablauf wie jede andere 5 Credits
        Spielstart.Spiel.Restzeit = Time.time + 1;
        Engine.Run(2);
        Assert.Equal(12, Spielstart.Spiel.Credit);
    }

    [Fact]
    public void Level_Code_wird_gelesen_geschrieben_und_verschoben()
    {
        Spielstart.Starten();
        PR_Logic_Level Level = Spielstart.Komponente<PR_Logic_Level>("Logic_Token");
        Spielstart.Spiel.Feld_Leeren();
        Level.Decodierung_Level("60:1,1,5;12,8,70");
        Assert.Equal(60, Level.Level_Zeit());
        // Field 12,8 of the code lands at Stein_Index[11, 7], so code coordinates count from 1 and
        // the array from 0. The code's two stones give a sum of 2, and its time is 60.
        Assert.Equal(70, Spielstart.Stein.Stein_Index[11, 7]);
        Assert.Equal(2, Levelsteine());

        // Writing the decoded board back as level 5 reproduces the same code and grows the list to
        // 7 entries, with entry 6 empty.
        Level.Encodierung_Level(5);
        Assert.Equal("60:1,1,5;12,8,70", Level.Level[5]);
        Assert.Equal(7, Level.Level_Anzahl);
        Assert.Equal(string.Empty, Level.Level[6]);

        string Erster = Level.Level[0];
        // Moving entry 0 to position 2 keeps the count: the former first code is now at 2, and
        // entry 6 stays empty.
        Level.Level_Verschieben(0, 2);
        Assert.Equal(Erster, Level.Level[2]);
        Assert.Equal(string.Empty, Level.Level[6]);
    }
}
