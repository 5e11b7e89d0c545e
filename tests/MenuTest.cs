/*
 * Checks the menu flow: entering and leaving a game, the highscore entry after game over, options
 * that survive a restart, and the notice about the copy shown on start.
 */
using UnityEngine;
using Xunit;

public class MenuTest
{
    [Fact]
    public void Classic_startet_auf_Screen_99_und_Escape_fuehrt_ins_Menue()
    {
        Spielstart.Starten();
        Spielstart.Modus_Starten("Classic");
        // Screen 99 is the menu state while a game runs; Escape goes back to screen 1.
        Assert.Equal(99, Spielstart.Menu.Menu_Screen_ID);
        Assert.True(Spielstart.Spiel.InGame);
        Assert.Equal("Classic", Spielstart.Spiel.Modus);
        Assert.NotNull(GameObject.FindWithTag("Aktueller_Stein"));

        Engine.Key(KeyCode.Escape);
        Engine.Run(0.2f);
        Assert.Equal(1, Spielstart.Menu.Menu_Screen_ID);
        Assert.False(Spielstart.Spiel.InGame);
        Assert.True(Spielstart.Gezeigt("Level editor"));
    }

    [Fact]
    public void Platzierte_Punktzahl_nimmt_den_Namen_und_steht_nach_Neustart_in_der_Highscore()
    {
        Spielstart.Starten();
        Spielstart.Modus_Starten("Classic");
        Spielstart.Spiel.Punkte = 20500;
        // With one credit left, a tap on Feld[1:1] ends the game in phase 8. The 20500 points earn
        // a highscore entry.
        Spielstart.Spiel.Credit = 1;
        Spielstart.Tippen("Feld[1:1]");
        Assert.Equal(8, Spielstart.Spiel.Spielphase);
        Assert.True(Spielstart.Gezeigt("Game over"));

        // The typed "Anna!" is stored as "Anna", so the exclamation mark does not become part of
        // the name.
        Engine.Type("Anna!");
        Engine.Frame();
        Spielstart.Knopf("OK");
        Spielstart.Knopf("Menu");
        Assert.Equal(1, Spielstart.Menu.Menu_Screen_ID);
        Assert.Equal("Anna", Spielstart.Komponente<PR_Optionen>("GUI_Token").Name);

        Spielstart.Starten(false);
        Spielstart.Knopf("Highscore");
        Spielstart.Knopf("Clear");
        Assert.True(Spielstart.Gezeigt("Anna"));
        // Points are shown with a dot between thousands: 20500 appears as 20.500.
        Assert.True(Spielstart.Gezeigt("20.500"));
        Spielstart.Knopf("Close");
        Assert.Equal(1, Spielstart.Menu.Menu_Screen_ID);
    }

    [Fact]
    public void Optionen_schalten_weiter_werden_gespeichert_und_gelten_nach_Neustart()
    {
        Spielstart.Starten();
        Engine.Run(1);
        Assert.True(Spielstart.Komponente<AudioSource>("Musik").isPlaying);
        Spielstart.Knopf("Options");
        // Language: English switches the labels to Dutch. The Dutch music and vibration buttons
        // then turn both off, and all three settings must hold after Starten(false).
        Spielstart.Knopf("Language: English");
        Spielstart.Knopf("Muziek: aan");
        Spielstart.Knopf("Trillen: aan");
        Assert.False(Spielstart.Komponente<AudioSource>("Musik").isPlaying);
        Assert.True(Spielstart.Gezeigt("Trillen: uit"));
        Spielstart.Knopf("Terug");

        Spielstart.Starten(false);
        Engine.Run(1);
        Assert.True(Spielstart.Gezeigt("Opties"));
        Assert.False(Spielstart.Komponente<AudioSource>("Musik").isPlaying);
        Assert.Equal(0, Spielstart.Komponente<PR_Optionen>("GUI_Token").Vibration);
    }

    [Fact]
    public void Menue_zeigt_den_Hinweis_wenn_die_Kopie_nicht_das_Original_ist()
    {
        Spielstart.Starten();
        // On the test start, the menu flags the copy as not original and shows the notice in
        // English.
        Assert.True(Spielstart.Menu.keinOriginal);
        Assert.True(Spielstart.Gezeigt("This copy is not the original one from the store."));
    }
}
