/*
 * Tests the level editor: choosing a level by clicking, placing and removing stones, and saving
 * into Resources/Level/Clear.txt under Spielstart.Ordner. They also test-play a level from the
 * editor and check the return to it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EditorTest
{
    [Fact]
    public void Neuer_Level_wird_editiert_gespeichert_und_nach_Neustart_gelesen()
    {
        Spielstart.Starten();
        Spielstart.Knopf("Level editor");
        Assert.Equal("Editor", Spielstart.Spiel.Modus);
        Assert.NotNull(GameObject.Find("Stein[3:4]"));
        PR_Editor_Gamelogic Editor = Spielstart.Komponente<PR_Editor_Gamelogic>("Editor");
        // Each click at (200, 50) followed by a frame moves the editor on by one level. Three give
        // level 3, which has no stone at 3:4.
        for (int i = 0; i < 3; i++)
        {
            Engine.Click(200, 50);
            Engine.Frame();
        }
        Assert.Equal(3, Spielstart.Spiel.Level_Wert_ID);
        Assert.Null(GameObject.Find("Stein[3:4]"));
        Spielstart.Knopf("Edit");
        Assert.True(Editor.Editieren);
        Spielstart.Tippen("Feld[2:2]");
        Spielstart.Tippen("Feld[3:2]");
        Spielstart.Tippen("Feld[3:3]");
        Spielstart.Tippen("Feld[4:4]");
        // Tapping the stone just placed on 4:4 removes it again. The saved line therefore holds
        // only the stones at 2:2, 3:2 and 3:3.
        Spielstart.Tippen("Stein[4:4]");
        Spielstart.Knopf("Speichern");

        string[] Zeilen = File.ReadAllText(Path.Combine(Spielstart.Ordner, "Resources", "Level", "Clear.txt")).Split('\n');
        Assert.Equal(5, Zeilen.Length);
        Assert.Matches(@"^120:2,2,\d+;3,2,\d+;3,3,\d+$", Zeilen[3]);

        Spielstart.Starten(false);
        // After the restart, the level list read back has five levels.
        Assert.Equal(5, Spielstart.Komponente<PR_Logic_Level>("Logic_Token").Level_Anzahl);
    }

    [Fact]
    public void Nach_geschafftem_Level_Test_zeigt_der_Editor_keine_Endbox()
    {
        Spielstart.Starten();
        Spielstart.Knopf("Level editor");
        Spielstart.Knopf("Edit");
        // Spielen test-plays the edited level in Clear mode. Clearing it returns to the editor at
        // level 0, with no completion box and with time scale 1.
        Spielstart.Knopf("Spielen");
        Engine.Run(0.5f);
        Assert.Equal("Clear", Spielstart.Spiel.Modus);
        foreach (int x in new[] { 1, 2, 7, 8, 9, 10, 11 }) Spielstart.Stein.Geziehlt_Stein_Setzen(x, 4, 74);
        Spielstart.Spiel.Stein_Wert_ID = Spielstart.Stein.Naechster_Stein(5);
        Spielstart.Tippen("Feld[12:4]");
        Engine.Run(2);

        Assert.Equal("Editor", Spielstart.Spiel.Modus);
        Assert.False(Spielstart.Gezeigt("completed"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Spielstart.Spiel.Level_Wert_ID);
    }

    [Fact]
    public void Level_Test_des_letzten_Levels_fuehrt_ueber_Menu_zurueck_in_den_Editor()
    {
        Spielstart.Starten();
        Spielstart.Knopf("Level editor");
        for (int i = 0; i < 3; i++)
        {
            Engine.Click(200, 50);
            Engine.Frame();
        }
        Spielstart.Knopf("Edit");
        Spielstart.Tippen("Feld[2:4]");
        Spielstart.Knopf("Speichern");
        Spielstart.Knopf("Spielen");
        Engine.Run(0.5f);
        for (int x = 1; x < 12; x++) if (x != 2) Spielstart.Stein.Geziehlt_Stein_Setzen(x, 4, 74);
        Spielstart.Spiel.Stein_Wert_ID = Spielstart.Stein.Naechster_Stein(5);
        Spielstart.Tippen("Feld[12:4]");
        Engine.Run(2);
        // Clearing the tested level 3 ends in phase 9, not the phase 7 seen in ClearTest. OK and
        // Menu then lead back to the editor on level 3 with Level_Test off.
        Assert.Equal(9, Spielstart.Spiel.Spielphase);

        Spielstart.Knopf("OK");
        Spielstart.Knopf("Menu");
        Assert.Equal("Editor", Spielstart.Spiel.Modus);
        Assert.Equal(3, Spielstart.Spiel.Level_Wert_ID);
        Assert.False(Spielstart.Spiel.Level_Test);
        Assert.Equal(1f, Time.timeScale);
        Spielstart.Knopf("Edit");
    }
}
