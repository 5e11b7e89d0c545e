/*
 * Keeps nine local and nine online highscore lists and fills the online ones over HTTP with
 * Unity's WWW coroutines. StartHigh creates and loads the local lists, then downloads the text for
 * each online list and only afterwards calls LadeHighscore, one request at a time. REStartHigh
 * repeats the download and load for lists already created. The two upload methods build a query of
 * list id, name and points, pass it through Hilfsfunktionen.Verschl and send it as the data
 * parameter.
 */
using UnityEngine;
using System.Collections;

public class Highscoreelement : MonoBehaviour
{
    public string HListeText;
    public string Web = "http://www.highscores.example/Highscore/TLimit";
    public Highscoreliste[] local = new Highscoreliste[9];
    public Highscoreliste[] inet = new Highscoreliste[9];


    IEnumerator Start()
    {
        // Yielding on StartHigh keeps Start running until all nine downloads have finished.
        yield return StartCoroutine("StartHigh");
    }

    public IEnumerator StartHigh()
    {
        for (int i = 0; i < local.Length; i++)
        {
            local[i] = new Highscoreliste(true);
            local[i].m_Name = "Passage4_" + (i + 1).ToString();
            local[i].m_kleinistgut = false;
            local[i].m_Typ = 0;
            local[i].LadeHighscore();
        }

        for (int i = 0; i < inet.Length; i++)
        {
            inet[i] = new Highscoreliste(false);
            inet[i].m_Name = "Passage4_" + (i + 1).ToString();
            inet[i].m_Typ = 1;
            inet[i].m_kleinistgut = false;
            // Online ids are one-based, so list 0 asks for id 1.
            inet[i].m_InetID = i + 1;
            // Waits until m_Rohtext and m_funktioniert have been set before LadeHighscore runs.
            yield return StartCoroutine(FuelleListevonInetText(inet[i]));
            inet[i].LadeHighscore();
        }
    }

    public IEnumerator REStartHigh()
    {
        // Needs StartHigh to have created the lists first; a null entry throws when its m_InetID
        // is read.
        for (int i = 0; i < inet.Length; i++)
        {
            yield return StartCoroutine(FuelleListevonInetText(inet[i]));
            inet[i].LadeHighscore();
        }
    }

    public IEnumerator FuelleListevonInetText(Highscoreliste dIListe)
    {
        string URL = Web + "/hiscore.php?art=hs_zeigen&id=" + dIListe.m_InetID.ToString();
        WWW www = new WWW(URL);
        yield return www;

        // On failure the list is flagged and m_Rohtext keeps its earlier value. The callers above
        // still call LadeHighscore afterwards.
        if (www.error != null)
        {
            HListeText = "Error: " + www.error;
            Debug.Log(HListeText);
            dIListe.m_funktioniert = false;
            yield break;
        }
        else
        {
            HListeText = Hilfsfunktionen.Entschl(System.Text.Encoding.UTF8.GetString(www.bytes));
        }
        www = null;

        dIListe.m_Rohtext = HListeText;
        dIListe.m_funktioniert = true;

    }

    public IEnumerator RestListevonInetText(Highscoreliste dIListe, string name, int punkte)
    {
        string text = "art=reset_hs&id=" + dIListe.m_InetID.ToString() + "&pseudo=" + name + "&punkte=" + punkte.ToString();
        string URL = Web + "/hiscore.php?data=" + Hilfsfunktionen.Verschl(text);
        WWW www = new WWW(URL);
        yield return www;
    }

    public IEnumerator SpeichereListeinInetText(Highscoreliste dIListe, string name, int punkte)
    {
        string kGut = string.Empty;
        if (dIListe.m_kleinistgut)
            kGut = "true";
        else
            kGut = "false";
        // kleiner carries m_kleinistgut as the text true or false, and user_id is always 1.
        string text = "art=hs_eintrag&id=" + dIListe.m_InetID.ToString() + "&pseudo=" + name + "&punkte=" + punkte.ToString() + "&user_id=1&kleiner=" + kGut;
        string URL = Web + "/hiscore.php?data=" + Hilfsfunktionen.Verschl(text);
        WWW www = new WWW(URL);
        yield return www;
        // Only failure is recorded; a successful request leaves m_funktioniert unchanged.
        if (www.error != null)
        {
            HListeText = "Error: " + www.error;
            Debug.Log(HListeText);
            dIListe.m_funktioniert = false;
        }
    }
}
