/*
 * Shows a start screen, then loads the PR_Game scene. Awake caps the frame rate at 40 and starts
 * the language through sprache, so OnGUI can show translated texts. Start creates three labels and
 * schedules the load after 0.2 seconds, retrying every 0.5 seconds if loading throws. OnGUI stacks
 * a title, a logo, a text line and a second logo from the top, with a compact layout on screens
 * 340 pixels high or less.
 */
using UnityEngine;

public class splash : MonoBehaviour
{
    public Texture2D logo;
    public Texture2D logonetmin;

    public Font font5;
    public Font font6;
    public Font font7;
    public Font font8;
    public Font font9;
    public Font font10;
    public Font font11;
    public Font font12;
    public Font font13;
    public Font font14;
    public Font font15;
    public Font font16;
    public Font font17;
    public Font font18;
    public Font font19;
    public Font font20;
    public Font font32;
    public Font font40;
    public Font font24;

    public PR_Sprache sprache;

    PR_Label[] MenueLabels = new PR_Label[3];

    void Awake()
    {
        try
        {
            Application.targetFrameRate = 40;
            sprache.StartSprache();
        }
        catch
        {
        }
    }

    void Start()
    {
        for (int i = 0; i < 3; i++)
        {
            MenueLabels[i] = new PR_Label(true);
            MenueLabels[i].m_Fontgr = GetFontgroesse();
            // All three labels start with alignment 5. OnGUI sets labels 0 and 2 to 0 each frame,
            // while label 1 keeps 5.
            MenueLabels[i].m_Alligment = 5;
        }

        Invoke("StarteSpiel", 0.2f);
    }

    void StarteSpiel()
    {
        try
        {
            Application.LoadLevel("PR_Game");
        }
        catch
        {
            Invoke("StarteSpiel", 0.5f);
            return;
        }
    }

    void OnGUI()
    {
        int y = 0;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // y is first the height of the title area. A 720-pixel screen gives 210, so the logo
        // starts at 220 and the next text at 430.
        y = (Screen.height / 2) - 150;
        if (Screen.height <= 340)
            y = 40;

        MenueLabels[2].m_Groesse = new Rect(Screen.width / 2 - 150, 5, 300, y);
        MenueLabels[2].m_Text = sprache.Text(117);
        MenueLabels[2].m_Alligment = 0;
        MenueLabels[2].m_Fontgr = GetFontgroesse() + 1;
        MenueLabels[2].Paint();

        y = y + 10;

        GUI.DrawTexture(new Rect((Screen.width / 2) - 100, y, 200, 200), logo);

        y += 210;
        // Screens up to 340 pixels high show the fixed line here and skip label 1 at the bottom,
        // so that line appears only once.
        if (Screen.height > 340)
            MenueLabels[0].m_Text = sprache.Text(118);
        else
            MenueLabels[0].m_Text = "copyright by brivania e.K.";
        MenueLabels[0].m_Groesse = new Rect(Screen.width / 2 - 150, y, 300, 30);
        MenueLabels[0].m_Alligment = 0;
        MenueLabels[0].m_Fontgr = GetFontgroesse();
        // Screens that are small in either direction get one size step larger.
        if ((Screen.height < 340) || (Screen.width < 340))
            MenueLabels[0].m_Fontgr++;
        MenueLabels[0].Paint();

        y += 30;
        MenueLabels[1].m_Fontgr = GetFontgroesse();
        if (Screen.height < 340)
        {
            GUI.DrawTexture(new Rect((Screen.width / 2) - 100, y, 200, 30), logonetmin);
        }
        else
        {
            GUI.DrawTexture(new Rect((Screen.width / 2) - 120, y, 240, 40), logonetmin);
        }

        y = Screen.height - 50;
        MenueLabels[1].m_Text = "copyright by brivania e.K.";
        MenueLabels[1].m_Groesse = new Rect(Screen.width / 2 - 150, y, 300, 30);
        if (Screen.height > 340)
            MenueLabels[1].Paint();
    }

    /// <summary>
    /// Picks a size step from the shorter side, with equal sides using portrait thresholds. Up to
    /// 320 pixels gives 2; up to 640 in landscape or 480 in portrait gives 3; anything larger gives
    /// 4. For example, 1280 by 720 gives 4 and 480 by 800 gives 3.
    /// </summary>
    public int GetFontgroesse()
    {
        int AnzahlFont = 0;
        int sizeH = Screen.width;
        int sizeV = Screen.height;

        if (sizeH > sizeV)
        {
            if (sizeV <= 320) AnzahlFont = 2;
            else if (sizeV <= 480) AnzahlFont = 3;
            else if (sizeV <= 600) AnzahlFont = 3;
            else if (sizeV <= 640) AnzahlFont = 3;
            else if (sizeV <= 720) AnzahlFont = 4;
            else if (sizeV <= 768) AnzahlFont = 4;
            else if (sizeV <= 825) AnzahlFont = 4;
            else if (sizeV <= 960) AnzahlFont = 4;
            else AnzahlFont = 4;
        }
        else
        {
            if (sizeH <= 320) AnzahlFont = 2;
            else if (sizeH <= 480) AnzahlFont = 3;
            else if (sizeH <= 600) AnzahlFont = 4;
            else if (sizeH <= 720) AnzahlFont = 4;
            else if (sizeH <= 800) AnzahlFont = 4;
            else if (sizeH <= 854) AnzahlFont = 4;
            else if (sizeH <= 1024) AnzahlFont = 4;
            else if (sizeH > 1024) AnzahlFont = 4;
        }
        return AnzahlFont;
    }
}
