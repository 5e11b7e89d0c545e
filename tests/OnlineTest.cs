/*
 * Runs a HighscoreServer on a free loopback port and points the game's two host names at it. The
 * tests check online highscores, the games list with banners, score submission with and without
 * the server, and the Verschl/Entschl pair. xUnit builds a new instance, and so a new server, for
 * every test and calls Dispose after it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class OnlineTest : IDisposable
{
    private readonly HighscoreServer.Server Server;

    public OnlineTest()
    {
        // Binding to port 0 lets the system pick a free port. The listener is stopped so the
        // server can take that port.
        TcpListener Frei = new TcpListener(IPAddress.Loopback, 0);
        Frei.Start();
        int Port = ((IPEndPoint)Frei.LocalEndpoint).Port;
        Frei.Stop();
        Server = new HighscoreServer.Server(Port);
        Server.Start();
    }

    public void Dispose()
    {
        Server.Stop();
    }

    private void Verbinden(bool neu = true)
    {
        Spielstart.Starten(neu);
        // Both names map to the local server. Loading splash and running one second lets its
        // replies reach the menu and the ad box.
        Engine.Hosts["www.highscores.example"] = "127.0.0.1:" + Server.Port;
        Engine.Hosts["www.adserver.example"] = "127.0.0.1:" + Server.Port;
        Engine.LoadScene("splash");
        Engine.Run(1);
    }

    /// <summary>
    /// Counts drawn GUI entries whose text equals Text exactly, so "10.000" inside a longer text is
    /// not counted.
    /// </summary>
    private static int Anzahl_gezeigt(string Text)
    {
        int Anzahl = 0;
        foreach (GuiEintrag Eintrag in Engine.Gezeichnet)
            if (Eintrag.Text == Text) Anzahl++;
        return Anzahl;
    }

    [Fact]
    public void Online_Listen_kommen_und_stehen_neben_der_lokalen()
    {
        Verbinden();
        Assert.True(Spielstart.Menu.Istonline);
        Spielstart.Knopf("Highscore");
        Assert.True(Spielstart.Gezeigt("Online highscore"));
        Assert.Equal(1, Anzahl_gezeigt("10.000"));

        // Antwort mit Zeilenumbruch am Ende: die leere letzte Zeile laesst ihren Platz wie er war
        Highscoreliste Liste = Spielstart.Menu.highscoreelement.inet[0];
        string Zweiter = Liste.Element[1].m_Name;
        // A reply ending in a newline splits into one filled line and an empty last one. Only
        // element 0 changes; element 1 keeps its old name.
        Liste.m_Rohtext = "Anna|140|13.12.2026\n";
        Liste.LadeHighscore();
        Assert.Equal("Anna", Liste.Element[0].m_Name);
        Assert.Equal(Zweiter, Liste.Element[1].m_Name);
    }

    [Fact]
    public void Spieleliste_und_Banner_kommen_an()
    {
        Verbinden();
        Werbung werbung = Spielstart.Komponente<Werbung>("WerbeBox");
        Assert.True(werbung.fertig);
        Assert.Equal(2, werbung.TAnzahl);
        Assert.NotNull(werbung.TopWerbung);
        // The server's list gives two games, and the second banner is named spiel2.png.
        Assert.Equal("spiel2.png", werbung.spielebannerName[1]);

        // Die Spieleliste im Menue: Pfeil rechts blaettert, ein Klick auf das Banner oeffnet seinen Link
        Spielstart.Knopf("More games");
        Assert.True(Spielstart.Gezeigt("spiel1.png"));
        System.IO.TextWriter Konsole = Console.Out;
        System.IO.StringWriter Ausgabe = new System.IO.StringWriter();
        Console.SetOut(Ausgabe);
        // A click at 95 percent of the width turns to the next banner, and a click in the middle
        // opens its link. OpenURL prints to the console, which is captured for the assertion.
        foreach (float x in new[] { 0.95f, 0.5f })
        {
            Engine.Click(Screen.width * x, Screen.height * 0.45f);
            Engine.Frame();
        }
        Console.SetOut(Konsole);
        Assert.True(Spielstart.Gezeigt("spiel2.png"));
        Assert.Contains("[OpenURL] http://www.publisher.example/spiel2", Ausgabe.ToString());

        Server.Stop();
        Verbinden(false);
        Spielstart.Knopf("More games");
        // With the server stopped and the game restarted, the games list shows Offline.
        Assert.True(Spielstart.Gezeigt("Offline"));
    }

    [Fact]
    public void Punktzahl_geht_in_die_Online_Liste_und_ohne_Server_in_die_lokale()
    {
        Verbinden();
        Spielstart.Modus_Starten("Classic");
        Spielstart.Spiel.Punkte = 20500;
        Spielstart.Spiel.Credit = 1;
        Spielstart.Tippen("Feld[1:1]");
        // The submitted score takes place 1 online. After a restart, Anna is drawn twice in the
        // Clear highscore.
        Assert.True(Spielstart.Gezeigt("Online highscore, place 1!"));
        Engine.Type("Anna");
        Engine.Frame();
        Spielstart.Knopf("OK");
        Spielstart.Knopf("Menu");

        Verbinden(false);
        Spielstart.Knopf("Highscore");
        Spielstart.Knopf("Clear");
        Assert.Equal(2, Anzahl_gezeigt("Anna"));

        Server.Stop();
        Verbinden(false);
        // Without a server the game is offline and the online list is marked as not working. Ben's
        // 30500 points therefore go to highscoreelement.local[3] at position 0.
        Assert.False(Spielstart.Menu.Istonline);
        Assert.False(Spielstart.Menu.highscoreelement.inet[0].m_funktioniert);
        Spielstart.Modus_Starten("Classic");
        Spielstart.Spiel.Punkte = 30500;
        Spielstart.Spiel.Credit = 1;
        Spielstart.Tippen("Feld[1:1]");
        Engine.Type("Ben");
        Engine.Frame();
        Spielstart.Knopf("OK");
        Assert.Equal("Ben", Spielstart.Menu.highscoreelement.local[3].Element[0].m_Name);
    }

    [Fact]
    public void Verschl_ist_url_tauglich_und_Entschl_kehrt_es_um()
    {
        string Text = "art=hs_eintrag&id=4&pseudo=Jörg ß?&punkte=12345\n~+/=";
        string Verschluesselt = Hilfsfunktionen.Verschl(Text);
        // The output uses only letters, digits, '_' and '-', which need no escaping in a URL.
        // Decoding gives back umlauts, ß, the newline and ~+/= unchanged.
        Assert.Matches("^[A-Za-z0-9_-]+$", Verschluesselt);
        Assert.Equal(Text, Hilfsfunktionen.Entschl(Verschluesselt));
    }
}
