/*
 * Draws a GUI text field limited to m_MaxZeichen characters, styled through PR_Label.Stil, and
 * returns the edited text. A null input is shown as empty.
 */
using UnityEngine;

// Eingabefeld; ohne m_mitSonderzeichen bleiben nur Buchstaben, Ziffern und Leerzeichen
public class IWTextfeld
{
    public Rect m_Groesse;
    public int m_MaxZeichen = 12;
    public int m_Fontgr = 3;
    public int m_Typ;
    public bool m_mitSonderzeichen = true;

    public string Paint(string Text)
    {
        string Eingabe = GUI.TextField(m_Groesse, Text ?? string.Empty, m_MaxZeichen, PR_Label.Stil(GUI.skin.textField, m_Fontgr, 0, 1, false));
        if (m_mitSonderzeichen) return Eingabe;
        string Ergebnis = string.Empty;
        foreach (char Zeichen in Eingabe)
        {
            // Filtering runs on every Paint, so typed or pasted "a-b!" comes back as "ab".
            if (char.IsLetterOrDigit(Zeichen) || Zeichen == ' ') Ergebnis += Zeichen;
        }
        return Ergebnis;
    }
}
