/*
 * Holds textures, fonts, prefab references and a few settings that are assigned in the Unity
 * inspector for other components to read. Awake keeps the object alive across scene loads, so
 * these assets and values stay available after the level changes.
 */
using UnityEngine;

class GUIToken : MonoBehaviour
{
    public Texture2D IWButtonBG;
    public Texture2D IWButtonBG_h;
    public Texture2D IWButtonBG_sel_BG;
    public Texture2D IWButtonBG_sel_BG_h;
    public Texture2D DummyRohstoffIcon;
    public Texture2D IWTextfield;
    public Texture2D IWTextfield_h;
    public Texture2D IWTextfield_f;
    public Texture2D IWBox;
    public Texture2D ChatAuf;
    public Texture2D ChatZu;
    public Texture2D ChatEingabe;
    public Texture2D ChatEingabe_h;
    public Texture2D ChatEingabe_a;

    public Font font8;
    public Font font10;
    public Font font12;
    public Font font16;
    public Font font20;
    public Font font32;
    public Font font40;
    public Font font64;
    public Font font14;

    public Texture2D IWTooltipBG;
    public Texture2D IWLadebalkenLadeRahmen;
    public GameObject loadingBox;
    public GameObject highscoreBox;
    public Texture2D IWProgressBar;
    public Texture2D IWProgressBar_Rand;
    public Texture2D IWProgressBar_BG;
    public Texture2D IWLogo;
    public Texture2D Pirate;
    public Texture2D Sun;

    public string playerName;

    public int Einsatzhoehe;
    public int Einsatzart;

    /// <summary>
    /// These lengths are only starting values, because serialized inspector data replaces them.
    /// IWRohstoffIcon starts with no elements, so indexing it before assignment throws.
    /// </summary>
    public Texture2D[] IWIcon = new Texture2D[1];
    public Texture2D[] IWIcon_hover = new Texture2D[1];
    public Texture2D[] IWRohstoffIcon = new Texture2D[0];
    public Texture2D[] IWAvatar = new Texture2D[3];
    public Texture2D[] IWPopUp = new Texture2D[4];
    public Texture2D[] IWLadebalkenLadeBalken = new Texture2D[11];
    public Texture2D[] Ladegrafik = new Texture2D[4];

    public Texture2D blank;

    public Texture2D KlickLabelSel;

    public Texture2D Punkt;
    public Texture2D Punkt_h;

    public string SpielSprache;
    public bool ReMatch;

    /// <summary>
    /// Static, so one value is shared by every instance and the inspector does not serialize it.
    /// </summary>
    public static bool Beschriften;

    /// <summary>
    /// A 1920 by 1080 reference size. These fields are static and not readonly, so a change made
    /// anywhere is seen by every reader.
    /// </summary>
    public static float native_height = 1080.0f;
    public static float native_width = 1920.0f;

    void Awake()
    {
        DontDestroyOnLoad(transform);
    }
}
