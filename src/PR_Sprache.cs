/*
 * Chooses the interface language and loads its strings from one of seven text assets. StartSprache
 * reads a saved choice from PlayerPrefs key 9. When there is none, it detects the device language,
 * sets an id and a SprachHilfe value, and saves them through pr_Optionen. Sprache_Laden maps a
 * language name to its asset and fills Sprache_Text, which Text returns by numeric id.
 * Sprache_Aendern switches language later. Ids 0 to 6 map in the same order everywhere, and any
 * unknown name loads the English asset.
 */
using UnityEngine;

public class PR_Sprache : MonoBehaviour
{
    public int Sprach_ID;
    public TextAsset Sp_Deutsch;
    public TextAsset Sp_Englisch;
    public TextAsset Sp_Indonesia;
    public TextAsset Sp_Nederlands;
    public TextAsset Sp_Franz;
    public TextAsset Sp_Italien;
    public TextAsset Sp_Spanisch;
    public PR_Optionen pr_Optionen;

    /// <summary>
    /// Holds at most 150 entries, so a file with more lines before END throws while loading.
    /// </summary>
    string[] Sprache_Text = new string[150];


    public void StartSprache()
    {
        string sprache = string.Empty;

        // -1 is returned when the key was never written and triggers detection. A value from 0 to
        // 6 loads that language directly. Any other value matches no case, so sprache stays empty,
        // the English file loads and Sprach_ID keeps its previous value.
        int gesSprache = PlayerPrefs.GetInt("9", -1);
        try
        {
            switch (gesSprache)
            {
                case -1:
                    using (AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale"))
                    {
                        using (AndroidJavaObject locale = localeClass.CallStatic<AndroidJavaObject>("getDefault"))
                        {
                            sprache = locale.Call<string>("getDisplayLanguage");
                        }
                    }
                    // Only these two locale names are kept as they are. Otherwise a matching Unity
                    // systemLanguage replaces the name; if none matches, the locale text stays and
                    // still selects a language below when it equals one of the names, else
                    // English.
                    if ((sprache != "Deutsch") && (sprache != "Bahasa Indonesia"))
                    {
                        if (Application.systemLanguage == SystemLanguage.German)
                        {
                            sprache = "Deutsch";
                        }
                        if (Application.systemLanguage == SystemLanguage.Dutch)
                        {
                            sprache = "Nederlands";
                        }
                        if (Application.systemLanguage == SystemLanguage.Indonesian)
                        {
                            sprache = "Bahasa Indonesia";
                        }
                        if (Application.systemLanguage == SystemLanguage.French)
                        {
                            sprache = "Français";
                        }
                        if (Application.systemLanguage == SystemLanguage.Italian)
                        {
                            sprache = "Italiano";
                        }
                        if (Application.systemLanguage == SystemLanguage.Spanish)
                        {
                            sprache = "Español";
                        }
                    }
                    if (sprache == "Deutsch")
                    {
                        Sprach_ID = 0;
                        // SprachHilfe is 0 only for German, Dutch and English when a screen side
                        // is at least 1200 pixels. For example, 1280 by 800 gives 0 and 1024 by
                        // 768 gives 1, and the other languages always get 1.
                        if ((Screen.width >= 1200) || (Screen.height >= 1200))
                        {
                            pr_Optionen.SprachHilfe = 0;
                        }
                        else
                        {
                            pr_Optionen.SprachHilfe = 1;
                        }
                    }
                    else if (sprache == "Nederlands")
                    {
                        Sprach_ID = 2;
                        if ((Screen.width >= 1200) || (Screen.height >= 1200))
                        {
                            pr_Optionen.SprachHilfe = 0;
                        }
                        else
                        {
                            pr_Optionen.SprachHilfe = 1;
                        }
                    }
                    else if (sprache == "Bahasa Indonesia")
                    {
                        Sprach_ID = 3;
                        pr_Optionen.SprachHilfe = 1;
                    }
                    else if (sprache == "Français")
                    {
                        Sprach_ID = 4;
                        pr_Optionen.SprachHilfe = 1;
                    }
                    else if (sprache == "Italiano")
                    {
                        Sprach_ID = 5;
                        pr_Optionen.SprachHilfe = 1;
                    }
                    else if (sprache == "Español")
                    {
                        Sprach_ID = 6;
                        pr_Optionen.SprachHilfe = 1;
                    }
                    else
                    {
                        sprache = "English";
                        Sprach_ID = 1;
                        if ((Screen.width >= 1200) || (Screen.height >= 1200))
                        {
                            pr_Optionen.SprachHilfe = 0;
                        }
                        else
                        {
                            pr_Optionen.SprachHilfe = 1;
                        }
                    }
                    // Only this first-run path writes entries 7 and 8; the numbered cases below
                    // just load what was saved.
                    pr_Optionen.Sprache = Sprach_ID;
                    pr_Optionen.Config_Write(7);
                    pr_Optionen.Config_Write(8);
                    break;

                case 0:
                    sprache = "Deutsch";
                    Sprach_ID = 0;
                    break;

                case 1:
                    sprache = "English";
                    Sprach_ID = 1;
                    break;

                case 2:
                    sprache = "Nederlands";
                    Sprach_ID = 2;
                    break;

                case 3:
                    sprache = "Bahasa Indonesia";
                    Sprach_ID = 3;
                    break;

                case 4:
                    sprache = "Français";
                    Sprach_ID = 4;
                    break;

                case 5:
                    sprache = "Italiano";
                    Sprach_ID = 5;
                    break;

                case 6:
                    sprache = "Español";
                    Sprach_ID = 6;
                    break;
            }
            Sprache_Laden(sprache);
        }
        catch
        {
            // Any exception in detection, saving or loading ends here and loads the German file.
            // Sprach_ID and the options keep whatever was set before the throw.
            Sprache_Laden("Deutsch");
        }
    }

    public void Sprache_Laden(string Sprache)
    {
        int i = 0;
        TextAsset sprachdatei;
        if (Sprache == "Deutsch")
        {
            sprachdatei = Sp_Deutsch;
        }
        else if (Sprache == "Nederlands")
        {
            sprachdatei = Sp_Nederlands;
        }
        else if (Sprache == "Bahasa Indonesia")
        {
            sprachdatei = Sp_Indonesia;
        }
        else if (Sprache == "Français")
        {
            sprachdatei = Sp_Franz;
        }
        else if (Sprache == "Italiano")
        {
            sprachdatei = Sp_Italien;
        }
        else if (Sprache == "Español")
        {
            sprachdatei = Sp_Spanisch;
        }
        else
        {
            sprachdatei = Sp_Englisch;
        }
        // Split on \n only, so the file needs a line that is exactly END; otherwise reading runs
        // past the array and throws.
        string[] SpracheZeilen = sprachdatei.text.Split('\n');
        while (SpracheZeilen[i] != "END")
        {
            SpracheZeilen[i] = SpracheZeilen[i].Replace("/n", "\n");

            string[] Satz = SpracheZeilen[i].Split(';');
            // Only the text between the first and second semicolon is kept, and the part before it
            // is ignored. A line's position is therefore its id: the fourth line becomes Text(3).
            // A line without a semicolon throws.
            Sprache_Text[i] = Satz[1];
            i++;
        }
    }

    public string Text(int ID)
    {
        // Entries past the current file's END keep text from an earlier load, or null if none was
        // loaded. Ids outside 0 to 149 throw.
        return Sprache_Text[ID];
    }

    public void Sprache_Aendern(int ID)
    {
        // An id outside 0 to 6 leaves this space, which loads English while Sprach_ID and the
        // saved option still take that id.
        string sprache = " ";
        Sprach_ID = ID;
        switch (Sprach_ID)
        {
            case 0:
                sprache = "Deutsch";
                break;

            case 1:
                sprache = "English";
                break;

            case 2:
                sprache = "Nederlands";
                break;

            case 3:
                sprache = "Bahasa Indonesia";
                break;

            case 4:
                sprache = "Français";
                break;

            case 5:
                sprache = "Italiano";
                break;

            case 6:
                sprache = "Español";
                break;
        }
        Sprache_Laden(sprache);
        pr_Optionen.Sprache = Sprach_ID;
        // Only entry 8 is written here, and SprachHilfe is left unchanged.
        pr_Optionen.Config_Write(8);
    }
}
