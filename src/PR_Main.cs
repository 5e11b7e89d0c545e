using UnityEngine;
using Prime31;


/// <summary>
/// Sets up the scene once: ad banner, review prompt, level load and fitting the layout to the
/// screen; refits whenever the resolution changes.
/// </summary>
public class PR_Main : MonoBehaviour
{
    /// <summary>
    /// Stays false until the first Update has loaded the level; setting it true in the Inspector
    /// skips that first load.
    /// </summary>
    public bool Start;
    public GameObject Main_Camera;
    public GameObject Logic_Token;
    public GameObject GUI_Token;
    public GameObject GameObjekt_Token;

    public PR_Optionen pr_Optionen;
    public PR_GameObjekt_Token GameObjekt_T;
    public PR_Toggle_Camera Toggle_Camera;
    public PR_GUI_Token GUI_T;

    private string Modell;
    /// <summary>
    /// Last seen resolution, compared each frame in Update to detect a rotation or a change of
    /// resolution.
    /// </summary>
    private int Screen_Width;
    private int Screen_Height;        


    // Use this for initialization
	void Awake()
    {
        Screen_Width = Screen.width;
        Screen_Height = Screen.height;
        // Screens with 1080 pixels or more on either side get the larger font setting 4.
        if (Screen.width >= 1080 || Screen.height >= 1080)
        {
            PR_Settings.FontVergr = 4;
        }
        // A value of -1 keeps the display from dimming while the game runs.
        Screen.sleepTimeout = -1;
        
        // Banner creation errors are swallowed so that the review prompt and model lookup below
        // still run.
        try
        {
            if (PR_Settings.Premium == 2)
            {
                // Banner zur Premiumversion mit Werbefinanzierung hinzufuegen                
                MachBanner(true);
            }
        }
        catch
        {
            // Banner konnte nicht angezeigt werden, daher Fehler abfangen
        }
        
        
        Modell = SystemInfo.deviceModel;

        // A delay of 0 still runs Bewertung through Invoke, after Awake has finished rather than
        // inside it.
        Invoke("Bewertung", 0f);
    }


    private void Bewertung()
    {
        // Text je nach Sprache zuweisen
        string Header = "Bitte die App bewerten";
        string Message = "Du spielst unser Spiel ja nun schon eine Weile. Wir würden uns sehr über eine positive Bewertung von dir freuen. Klicke hierzu auf 'Yes, Rate it'.";
        
        // Abfrage ob Deutsch(0) oder nicht Deutsch(-1)
        int Sprache = PlayerPrefs.GetInt("9", -1);
        // Any stored value other than 0, including the default -1 when nothing is saved, selects
        // the English text.
        if (Sprache != 0)
        {
            Header = "Please review app";
            Message = "You are playing our game for a while now. We would appreciate to get a positive review from you.'";
        }
        

        if (PR_Settings.VersArt == PR_Settings.Art.Ostern)
        {
            // The Ostern build always passes false as the last argument, whatever
            // PR_Settings.Amazon holds.
            EtceteraAndroid.askForReview(30 * 2, 2, 3, Header, Message, false);
        }
        else
        {
            // Einstellungen fürs Bewertungsfenster je nach Spieleversion setzen
            if (PR_Settings.Premium == 0)
            {
                // Init delay of 1 Tag nach Install, #starts, #days since last prompt
                EtceteraAndroid.askForReview(1, 0, 0, Header, Message, PR_Settings.Amazon);
            }
            else if (PR_Settings.Premium == 1)
            {
                // Init delay of 30*2 ist 2 Monate(60 Tage) nach Install, #starts, #days since last prompt
                EtceteraAndroid.askForReview(30 * 2, 2, 3, Header, Message, PR_Settings.Amazon);
            }
            else
            {
                // Init delay of 80 Tage nach Install, #starts, #days since last prompt
                EtceteraAndroid.askForReview(80, 3, 4, Header, Message, PR_Settings.Amazon);
            }            
        }
    }
 
    
    /// <summary>
    /// With neu true, a smart banner is created first and then a second banner is created by the
    /// size check below.
    /// </summary>
    private void MachBanner(bool neu=false)
    {
        // neuen Banner erstellen
        if (neu) AdMobAndroid.createBanner("ca-app-pub-0000000000000000/0000000000", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);

        // If either side is 480 pixels or less the fixed 320x50 phone banner is used, otherwise a
        // smart banner.
        if (Screen.width <= 480 || Screen.height <= 480)
        {
            AdMobAndroid.createBanner("ca-app-pub-0000000000000000/0000000000", AdMobAndroidAd.phone_320x50, AdMobAdPlacement.BottomCenter);
        }
        else
        {
            AdMobAndroid.createBanner("ca-app-pub-0000000000000000/0000000000", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
        }
    }
 


    void OnGUI()
    {
        // Korrektur der Amazon Witterungseinflüsse beim Drehen
        if (PR_Settings.AmazonSonderDreh)
        {           
            // The rotation correction runs only while Drehung is below 3.
            if (pr_Optionen.Drehung >= 3)
            {
                return;
            }
            else
            {
                KindleCorrection();
            }
        }
    }



    // Update is called once per frame
    void Update()
    {               
        if (!Start)
        {            
            Level_Laden();
            Anpassen();           
            Start = true;
            // Fits the layout a second time after 1.5 seconds, in addition to the immediate call
            // above.
            Invoke("Anpassen", 1.5f);
        }

        // Each resolution change refits the layout and, in edition 2, creates the banner again.
        if (Screen_Width != Screen.width || Screen_Height != Screen.height)
        {           
            Anpassen();            
            Screen_Width = Screen.width;
            Screen_Height = Screen.height;

            // Auflösungswechsel beim Amazon Kindle, daher (Banner nach Drehung neu bilden)
            if (PR_Settings.Premium == 2) MachBanner(false);
        }
    }



    /// <summary>
    /// Mirrors the two landscape orientations and keeps the portrait ones; it acts only when
    /// Drehung is 0.
    /// </summary>
    private void KindleCorrection()
    {
        if (PR_Settings.AmazonSonderDreh)
        {
            if (pr_Optionen.Drehung == 0)
            {
                if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
                {
                    Screen.orientation = ScreenOrientation.LandscapeRight; //4
                }
                else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
                {
                    Screen.orientation = ScreenOrientation.LandscapeLeft; //3                                            
                }
                else if (Input.deviceOrientation == DeviceOrientation.Portrait)
                {
                    Screen.orientation = ScreenOrientation.Portrait; //1
                }
                else if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
                {
                    Screen.orientation = ScreenOrientation.PortraitUpsideDown; //2    
                }
            }
        }
    }



    // Grafiken werden an die Bildschrimauflösung angepasst
    private void Anpassen()
    {
        // The board is fitted first, then the GUI sizes, then the cameras.
        Spielbrett_Anpassen();
        Grafik_Anpassen();
        Camera_Anpassen();
    }

  

    // Kameras ausrichten
    private void Camera_Anpassen()
    {
        Toggle_Camera.Camera_Ausrichten();
    }




    // Level-laden
    private void Level_Laden()
    {
        PR_Logic_Level logicLevel = (PR_Logic_Level)Logic_Token.GetComponent("PR_Logic_Level");
        logicLevel.Level_Lesen("Clear");
    }




    // Grafiken werden an die Bildschrimauflösung angepasst
    private void Grafik_Anpassen()
    {
        GUI_T.Groessen_Unterschied();        
    }



    // Spielbrett wird an die Bildschrimauflösung angepasst
    private void Spielbrett_Anpassen()
    {
        GameObjekt_T.Spielbrett_Suchen();
    }
}
