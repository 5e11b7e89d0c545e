/*
 * Holds the player's options in public fields that other components read and change directly.
 * Awake replaces each field with its stored value, and a field keeps its initializer when its key
 * has never been written. Config_Write stores one changed field and flushes at once.
 */
using UnityEngine;

// Optionen des Spielers; Option n liegt in den PlayerPrefs unter dem Schluessel n+1
public class PR_Optionen : MonoBehaviour
{
    public int Drehung;
    public int Doppelklick;
    public int Vibration = 1;
    public string Name = string.Empty;
    public int Effekte;
    public int Hintergrund;
    public int Animationen = 1;
    public int SprachHilfe;
    public int Sprache = -1;
    public int Musik;
    public int Grafikquali = -1;

    /// <summary>
    /// Awake runs before any Start, so components that read these fields in Start already get the
    /// stored values.
    /// </summary>
    void Awake()
    {
        Drehung = PlayerPrefs.GetInt("1", Drehung);
        Doppelklick = PlayerPrefs.GetInt("2", Doppelklick);
        Vibration = PlayerPrefs.GetInt("3", Vibration);
        // Name is the only option stored as a string.
        Name = PlayerPrefs.GetString("4", Name);
        Effekte = PlayerPrefs.GetInt("5", Effekte);
        Hintergrund = PlayerPrefs.GetInt("6", Hintergrund);
        Animationen = PlayerPrefs.GetInt("7", Animationen);
        SprachHilfe = PlayerPrefs.GetInt("8", SprachHilfe);
        Sprache = PlayerPrefs.GetInt("9", Sprache);
        Musik = PlayerPrefs.GetInt("10", Musik);
        Grafikquali = PlayerPrefs.GetInt("11", Grafikquali);
    }

    /// <summary>
    /// An Option outside 0 to 10 writes nothing, but PlayerPrefs.Save still runs.
    /// </summary>
    public void Config_Write(int Option)
    {
        string Schluessel = (Option + 1).ToString();
        switch (Option)
        {
            case 0: PlayerPrefs.SetInt(Schluessel, Drehung); break;
            case 1: PlayerPrefs.SetInt(Schluessel, Doppelklick); break;
            case 2: PlayerPrefs.SetInt(Schluessel, Vibration); break;
            case 3: PlayerPrefs.SetString(Schluessel, Name); break;
            case 4: PlayerPrefs.SetInt(Schluessel, Effekte); break;
            case 5: PlayerPrefs.SetInt(Schluessel, Hintergrund); break;
            case 6: PlayerPrefs.SetInt(Schluessel, Animationen); break;
            case 7: PlayerPrefs.SetInt(Schluessel, SprachHilfe); break;
            case 8: PlayerPrefs.SetInt(Schluessel, Sprache); break;
            case 9: PlayerPrefs.SetInt(Schluessel, Musik); break;
            case 10: PlayerPrefs.SetInt(Schluessel, Grafikquali); break;
        }
        PlayerPrefs.Save();
    }
}
