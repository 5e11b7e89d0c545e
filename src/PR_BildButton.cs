/*
 * Draws an optional image under a GUI button and reports presses. It fires once per click, or, in
 * repeat mode, at most every 0.2 seconds while held.
 */
using UnityEngine;

// Bildknopf; mit m_Repeat meldet er sich beim Gedrueckthalten alle KlickIntervall Sekunden
public class PR_BildButton
{
    public Texture2D m_Bild;
    public Texture2D m_Bild_h;
    public Rect m_Groesse;
    public string m_Text = string.Empty;
    public bool m_Repeat;
    const float KlickIntervall = 0.2f;
    float m_Klicktime;

    public bool Paint()
    {
        if (m_Bild != null) GUI.DrawTexture(m_Groesse, m_Bild);
        if (!m_Repeat) return GUI.Button(m_Groesse, m_Text);

        // m_Klicktime starts at 0, so the first held frame fires at once. Later frames are ignored
        // until real time passes the next slot.
        if (GUI.RepeatButton(m_Groesse, m_Text) && Time.realtimeSinceStartup > m_Klicktime)
        {
            m_Klicktime = Time.realtimeSinceStartup + KlickIntervall;
            return true;
        }
        return false;
    }
}
