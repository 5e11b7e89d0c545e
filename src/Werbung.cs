/*
 * Downloads a list of banner names and links, then the banner images one by one, using Unity's WWW
 * coroutines. StartWerbung picks the list address from PR_Settings and splits the reply into a top
 * entry and name and link pairs. It then runs LadeWerbung, which chooses a folder by the language
 * id and fills TopWerbung and spielebanner. The object survives scene loads, and fertig stops the
 * images from being fetched a second time.
 */
using UnityEngine;
using System.Collections;

public class Werbung : MonoBehaviour
{
    public Texture2D TopWerbung;
    public string TopWerbungLink = "http://www.publisher.example";
    public string TopWerbungName; 
    private int AnzahlWerb;
    public Texture2D[] spielebanner = new Texture2D[50];
    public string[] spielebannerName = new string[50];
    public string[] spielebannerLink = new string[50];
    public string WebText;
    public bool Fehler;
    public bool fertig;
    public float TAnzahl;

    public Texture2D Pfeillinks;
    public Texture2D Pfeilrechts;
    string URL;

    public PR_Sprache sprache;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // Needs an object named GUI_Token that carries a PR_Sprache component, whose Sprach_ID
        // LadeWerbung reads.
        sprache = (PR_Sprache)GameObject.Find("GUI_Token").GetComponent("PR_Sprache");
    }

    public IEnumerator StartWerbung()
    {
        string WerbeURL = string.Empty;
        // Amazon is checked before SlideMe. For a Premium value other than 0, 1 or 2, WerbeURL
        // stays empty and the request is still made.
        if (PR_Settings.Premium == 0)
        {
            if (PR_Settings.Amazon)
                WerbeURL = "http://www.adserver.example/HandySpiele/Passage4/werbungP_amz.php?os=android";
            else if (PR_Settings.SlideMe)
                WerbeURL = "http://www.adserver.example/HandySpiele/Passage4/werbungP_sme.php?os=android";
            else
                WerbeURL = "http://www.adserver.example/HandySpiele/Passage4/werbungP.php?os=android";
        }
        else if ((PR_Settings.Premium == 1) || (PR_Settings.Premium == 2))
        {
            if (PR_Settings.Amazon)
                WerbeURL = "http://www.adserver.example/HandySpiele/Passage4/werbung_amz.php?os=android";
            else if (PR_Settings.SlideMe)
                WerbeURL = "http://www.adserver.example/HandySpiele/Passage4/werbung_sme.php?os=android";
            else
                WerbeURL = "http://www.adserver.example/HandySpiele/Passage4/werbung.php?os=android";
        }
        WWW www = new WWW(WerbeURL);
        yield return www;
        if (www.error != null)
        {
            WebText = "Error: " + www.error;
            Fehler = true;
            yield break;
        }
        else
        {
            WebText = System.Text.Encoding.UTF8.GetString(www.bytes);
            Fehler = false;
        }
        www = null;

        // The reply is read as top name, top link, then pairs: a;b;c;d;e;f gives top a with link
        // b, and banners c with d and e with f.
        string[] Werbung = WebText.Split(";"[0]);

        // A reply with fewer than two fields stops here without loading any images.
        if (Werbung.Length < 2)
            yield break;

        TopWerbungName = Werbung[0];
        TopWerbungLink = Werbung[1];

        int i = 0;
        string[] Werbungrest = new string[100];
        // Copies at most 100 fields after the first two; unused slots stay null.
        for (int j = 2; j < Werbung.Length && i < Werbungrest.Length; j++)
        {
            Werbungrest[i] = Werbung[j];
            i++;
        }

        i = 0;
        // Steps two fields at a time and takes at most 50 pairs. Pairs whose name is empty or null
        // are skipped, so stored banners have no gaps. With an odd field count, the last name gets
        // a null link.
        for (int j = 0; j + 1 < Werbungrest.Length && i < spielebannerName.Length && i < spielebannerLink.Length && i < spielebanner.Length; j += 2)
        {
            if ((Werbungrest[j] != string.Empty) && (Werbungrest[j] != null))
            {
                spielebannerName[i] = Werbungrest[j];
                spielebannerLink[i] = Werbungrest[j + 1];
                i++;
            }
        }
        AnzahlWerb = i;
        yield return StartCoroutine(LadeWerbung());
    }

    public IEnumerator LadeWerbung()
    {
        if (fertig)
            yield break;
        // Counts finished banner downloads, failed or not, and can be read while this coroutine
        // runs.
        TAnzahl = 0;
        if (sprache.Sprach_ID == 0)
            URL = "http://www.adserver.example/HandySpiele/Banner/de/";
        else if (sprache.Sprach_ID == 2)
            URL = "http://www.adserver.example/HandySpiele/Banner/nl/";
        else if (sprache.Sprach_ID == 3)
            URL = "http://www.adserver.example/HandySpiele/Banner/id/";
        else if (sprache.Sprach_ID == 4)
            URL = "http://www.adserver.example/HandySpiele/Banner/fr/";
        else if (sprache.Sprach_ID == 5)
            URL = "http://www.adserver.example/HandySpiele/Banner/it/";
        else
            URL = "http://www.adserver.example/HandySpiele/Banner/en/";

        yield return StartCoroutine(BildLaden(URL, TopWerbungName, -1));

        for (int i = 0; i < AnzahlWerb; i++)
        {
            yield return StartCoroutine(BildLaden(URL, spielebannerName[i], i));
            TAnzahl++;
        }

        fertig = true;
    }

    private IEnumerator BildLaden(string wo, string was, int nummer)
    {
        string URL = wo + was;
        WWW www = new WWW(URL);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            // Index -1 selects TopWerbung. A failed download is only logged and keeps the previous
            // texture.
            if (nummer < 0)
            {
                TopWerbung = www.texture;
            }
            else
            {
                spielebanner[nummer] = www.texture;
            }
        }
        www = null;
    }
}
