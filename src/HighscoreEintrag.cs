/*
 * Holds one highscore row and draws it as four labels side by side with Unity's immediate-mode
 * GUI. The given width is split into twenty units, so the rank, name, date and score columns keep
 * fixed proportions at any size. PaintUeberschrift uses the same layout, so headers line up with
 * rows drawn by Paint.
 */
using UnityEngine;

public class HighscoreEintrag
{
    public int m_ID;
    public string m_Name;
    public int m_Score;
    public string m_Datum;
    public int SortWert;
    /// <summary>
    /// Five labels are created, but both paint methods use only indexes 0 to 3.
    /// </summary>
    public PR_Label[] Spalte = new PR_Label[5];

    public HighscoreEintrag()
    {
        m_ID = 0;
        m_Name = "WWWWWWWWWWWW";
        m_Score = 0;
        m_Datum = "07.06.1974";
        for (int i = 0; i < Spalte.Length; i++)
        {
            Spalte[i] = new PR_Label(false);
            Spalte[i].m_Fontgr = 2;
            Spalte[i].m_gestrecht = false;
        }
    }

    public void Paint(Rect Position, int nr)
    {
        // Columns take 2, 8, 5 and 6 units, starting at units 0, 2, 10 and 14. With width 400 each
        // unit is 20, so rank spans 0 to 40, name 40 to 200 and score 280 to 400.
        float breite = Position.width / 20f;
        Spalte[0].m_Text = nr.ToString() + ".";
        Spalte[0].m_Alligment = 2;
        Spalte[0].m_Groesse = new Rect(Position.xMin, Position.yMin, breite * 2, Position.height);
        Spalte[0].Paint();

        Spalte[1].m_Text = m_Name;
        Spalte[1].m_Alligment = 2;
        Spalte[1].m_Groesse = new Rect(Position.xMin + breite * 2, Position.yMin, breite * 8, Position.height);
        Spalte[1].Paint();

        string s = m_Score.ToString();
        s = Hilfsfunktionen.FormatGTZ(s, 0, false);

        Spalte[2].m_Text = m_Datum;
        Spalte[2].m_Alligment = 2;
        Spalte[2].m_Groesse = new Rect(Position.xMin + breite * 10, Position.yMin, breite * 5, Position.height);
        Spalte[2].Paint();

        Spalte[3].m_Text = s;
        Spalte[3].m_Alligment = 0;
        Spalte[3].m_Groesse = new Rect(Position.xMin + breite * 14, Position.yMin, breite * 6, Position.height);
        Spalte[3].Paint();

    }

    public void PaintUeberschrift(Rect Position, string Text1, string Text2, string Text3, string Text4)
    {
        float breite = Position.width / 20f;
        Spalte[0].m_Text = Text1;
        Spalte[0].m_Alligment = 2;
        Spalte[0].m_Groesse = new Rect(Position.xMin, Position.yMin, breite * 2, Position.height);
        Spalte[0].Paint();

        Spalte[1].m_Text = Text2;
        Spalte[1].m_Alligment = 2;
        Spalte[1].m_Groesse = new Rect(Position.xMin + breite * 2, Position.yMin, breite * 8, Position.height);
        Spalte[1].Paint();


        // Text4 goes in the date column and Text3 in the score column, matching the order Paint
        // uses.
        Spalte[2].m_Text = Text4;
        Spalte[2].m_Alligment = 2;
        Spalte[2].m_Groesse = new Rect(Position.xMin + breite * 10, Position.yMin, breite * 5, Position.height);
        Spalte[2].Paint();

        Spalte[3].m_Text = Text3;
        Spalte[3].m_Alligment = 0;
        Spalte[3].m_Groesse = new Rect(Position.xMin + breite * 14, Position.yMin, breite * 6, Position.height);
        Spalte[3].Paint();

    }
}
