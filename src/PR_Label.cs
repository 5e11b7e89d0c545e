/*
 * Draws GUI text with a style from Stil, which PR_Button and IWTextfeld also use for font size,
 * colour, alignment and word wrap.
 */
using UnityEngine;

// Textfeld der Oberflaeche
public class PR_Label
{
    public string m_Text = string.Empty;
    public Rect m_Groesse;
    public int m_Fontgr = 3;
    public int m_Farbe;
    public int m_Alligment;
    public bool m_gestrecht = true;

    // Ausrichtungen nach m_Alligment
    public static readonly TextAnchor[] Ausrichtung = { TextAnchor.MiddleCenter, TextAnchor.MiddleLeft, TextAnchor.MiddleLeft, TextAnchor.MiddleRight, TextAnchor.UpperLeft, TextAnchor.UpperCenter, TextAnchor.LowerCenter };

    public PR_Label(bool Editierbar)
    {
    }

    // Stil fuer Schriftgroesse, Farbe und Ausrichtung setzen
    public static GUIStyle Stil(GUIStyle Stil, int Fontgr, int Farbe, int Alligment, bool gestrecht)
    {
        // Font size grows by 4 per step: 0 gives 8 and the default 3 gives 20. Colour 1 is white,
        // and any other value is black.
        Stil.fontSize = 8 + 4 * Fontgr;
        Stil.normal.textColor = Farbe == 1 ? Color.white : Color.black;
        // Out-of-range values are clamped, so -2 gives MiddleCenter and 9 gives LowerCenter.
        // Indices 1 and 2 both align middle left.
        Stil.alignment = Ausrichtung[Mathf.Clamp(Alligment, 0, Ausrichtung.Length - 1)];
        Stil.wordWrap = gestrecht;
        return Stil;
    }

    public void Paint()
    {
        GUI.Label(m_Groesse, m_Text, Stil(GUI.skin.label, m_Fontgr, m_Farbe, m_Alligment, m_gestrecht));
    }
}
