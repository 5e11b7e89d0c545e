/*
 * Draws a left or right arrow and reports whether an invisible repeat button over it is held, at
 * most once per m_KlickIntervall seconds. The constructor takes the arrow textures from the
 * Werbung component on the WerbeBox object, so that object must exist when it runs.
 */
using UnityEngine;

public class WerbeScroll
{
    public Rect m_Groesse;
    public bool m_links;
    public bool m_gestrecht;
    public bool m_Repeat;
    public float m_KlickIntervall;
    float m_Klicktime;
    Werbung werbung;

    public WerbeScroll()
    {
        m_Repeat = true;
        m_KlickIntervall = 0.6f;

        m_links = false;
        m_gestrecht = false;

        GameObject werbeObj = GameObject.Find("WerbeBox");
        werbung = (Werbung)werbeObj.GetComponent("Werbung");
    }

    public bool Paint()
    {
        // This changes the shared GUI.skin button style, which affects every later button drawn
        // with that skin.
        Configuration();
        if (m_links)
            GUI.DrawTexture(m_Groesse, werbung.Pfeillinks);
        else
            GUI.DrawTexture(m_Groesse, werbung.Pfeilrechts);

        Texture2D bg = null;

        if (m_Repeat)
        {
            // The button is true on every frame while held, and the time check throttles it. With
            // 0.6, a press held for 1.5 seconds returns true at about 0, 0.6 and 1.2 seconds. When
            // m_Repeat is false, the method always returns false.
            if (GUI.RepeatButton(m_Groesse, bg))
            {
                if (Time.realtimeSinceStartup > m_Klicktime)
                {
                    m_Klicktime = Time.realtimeSinceStartup + m_KlickIntervall;
                    return true;
                }
            }
        }
        return false;
    }

    void Configuration()
    {
        Color C;

        C.r = 0.2f;
        C.b = 0.2f;
        C.g = 0.2f;
        C.a = 1.0f;
        GUI.skin.button.normal.background = null;
        GUI.skin.button.normal.textColor = C;

        GUI.skin.button.hover.background = null;
        GUI.skin.button.hover.textColor = Color.white;

        C.r = 0.4f;
        C.b = 0.4f;
        C.g = 0.4f;
        C.a = 1.0f;
        GUI.skin.button.active.background = null;
        GUI.skin.button.active.textColor = C;
    }
}
