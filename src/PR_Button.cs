/*
 * Draws a text button whose backgrounds come from the PR_GUI_Token on GUI_Token. That object is
 * found again on every Paint.
 */
using UnityEngine;

// Textknopf der Oberflaeche; Paint gibt true, wenn er gedrueckt wurde
public class PR_Button
{
    public string m_Text = string.Empty;
    public Rect m_Groesse;
    public int m_Fontgr = 3;
    public bool m_klein;

    public PR_Button(bool Editierbar)
    {
    }

    public bool Paint()
    {
        PR_GUI_Token GUI_Token = (PR_GUI_Token)GameObject.Find("GUI_Token").GetComponent("PR_GUI_Token");
        // Stil sets properties on the skin's own button style and returns that same object. The
        // backgrounds assigned here therefore stay on GUI.skin.button afterwards.
        GUIStyle Stil = PR_Label.Stil(GUI.skin.button, m_Fontgr, 1, 0, true);
        Stil.normal.background = m_klein ? GUI_Token.SButtonBG : GUI_Token.ButtonBG;
        Stil.active.background = m_klein ? GUI_Token.SButtonBG_h : GUI_Token.ButtonBG_h;
        return GUI.Button(m_Groesse, m_Text, Stil);
    }
}
