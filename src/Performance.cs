using UnityEngine;

// Hardware funktion des Geräteherstellers 

public class Performance : MonoBehaviour
{	
	public string dasGeraet;
	public int GenEinsparung;
	
	private PR_Optionen pr_Optionen;
	public int nWert;
	
	private bool Pruefaus;
	
	void Awake()
	{
		Pruefaus = false;
		pr_Optionen = (PR_Optionen)GameObject.Find("GUI_Token").GetComponent("PR_Optionen");
	}	
	
	// Use this for initialization
	void Start ()
	{			
		GenEinsparung = -1; // Dezimal stellen welche aus der Grafikförderung kommen, bzw dort gespeichert wird
		
		GameObject.DontDestroyOnLoad(gameObject);

		// Ist das Programm von Cylanor ?
		if(!istOriginal() && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
		{
			PR_Menu_GUI menu_GUI = (PR_Menu_GUI)GameObject.Find("GUI_Token").GetComponent("PR_Menu_GUI");
			menu_GUI.keinOriginal = true;
			
		}
	
	}
	
	/// <summary>
	/// Returns false only when the platform offers a genuine check and it fails; everywhere else
	/// the copy counts as genuine.
	/// </summary>
	bool istOriginal()
	{
		// Stimmt Liste mit anderem Titel überein, dan wurde in der Konstruktion der Titel geändert aber nicht Amazon erkannt
		if(PR_Settings.Amazon) 		
		{
			return true;
		}
		
		if(Pruefaus)
		{
			return true;
		}
		
			
		if(Application.genuineCheckAvailable)
		{	
			if(Application.genuine == false)
			{
				return false;
			}
			
			return true;		
		}	
		return true;
	}	
	
	
	/// <summary>
	/// Returns the graphics saving level: 0 means full graphics, 2 means the heaviest saving.
	/// </summary>
	public int GetGenerationEinsparung()
	{
		string sBetriebssystem = SystemInfo.operatingSystem;
		
		// The first 12 characters are enough to tell "Android OS 1" and "Android OS 2"; a shorter
		// OS string is taken whole.
		string sBS = sBetriebssystem.Substring(0, Mathf.Min(12, sBetriebssystem.Length));
		
		string sModell = SystemInfo.deviceModel;
		dasGeraet = sModell;
	
		// Einsortieren der Geräte, wenn nicht in der Liste, dann grafik voll anzeigen		
		if(sModell == "Amazon KFTT")
		{
			dasGeraet = "*Amazon KFTT";
			GenEinsparung = 0;
			return GenEinsparung;
		}
		
		if(sModell == "Amazon KFAPWA" 
				|| sModell == "Amazon KFAPWI"
				|| sModell == "Amazon KFTHWA"
				|| sModell == "Amazon KFTHWI"
				|| sModell == "Amazon KFSOWI") 
		{
			dasGeraet = "*Amazon KF 3rd Gen.";
			GenEinsparung = 0;
			return GenEinsparung;
		}
		if(sModell == "asus Nexus 7") 
		{
			dasGeraet = "*asus Nexus 7";
			GenEinsparung = 0;
			return GenEinsparung;
		}		
		if(sModell == "samsung GT-I9300")
		{
			dasGeraet = "*samsung GT-I9300";
			GenEinsparung = 0;
			return GenEinsparung;
		}
		if(sModell == "samsung GT-I9100")
		{
			dasGeraet = "*samsung GT-I9100";
			GenEinsparung = 0;
			return GenEinsparung;
		}	
		if(sModell == "samsung GT-S5830")
		{
			dasGeraet = "*samsung GT-S5830";
			GenEinsparung = 2;
			return GenEinsparung;
		}	
		if(sModell == "HTC HTC Wildfire S A510e")
		{
			dasGeraet = "*HTC HTC Wildfire S A510e";
			GenEinsparung = 2;
			return GenEinsparung;
		}	
		
		if(sModell == "samsung GT-I8190")
		{
			dasGeraet = "*samsung GT-I819";
			GenEinsparung = 0;
			return GenEinsparung;
		}
		if(sBS == "Android OS 2" || sBS == "Android OS 1")
		{
			dasGeraet = "*Android OS 1+2";
			GenEinsparung = 2;
			return GenEinsparung;
		}		
		// Unknown devices with a large screen get full graphics; all other unknown devices fall
		// through to level 2.
		if(Screen.width > 1000 || Screen.height > 1000)
		{
			dasGeraet = "*gr. Aufl.";
			GenEinsparung = 0; // Kein Optimierender Wert ( weder mehr noch weniger )
			return GenEinsparung;
		}		
		// Wenn wir hier sind, dan ist das Gerät oder das Betriebssystem unbekannt
		// dann beginnen wir bei der optimalen Baustufe
		// Das Spiel ist aber spürbar Langsamer als ohne Graphik
		return 2;
	}
	
	public void MobileEinsparungen()
	{
		GameObject Tier1;
		GameObject Bodenlichter;
		int effizienz = pr_Optionen.Grafikquali;
		
		// A negative stored quality means nothing has been chosen yet; the detected level is
		// stored so detection runs only once.
		if(effizienz < 0) // Noch kein Wert gespeichert, erster start des Programms,
		{
			effizienz = GetGenerationEinsparung();
			
			pr_Optionen.Grafikquali = effizienz;
			pr_Optionen.Config_Write(10);
		}
		
		nWert = effizienz;
		
		
		switch(effizienz)
		{
		case 0: // Keine Einsparungen ( jüngere Hardware )
            break;
        // Levels 1 and 2 both remove the animal and ground light objects; the objects are
        // destroyed, so a later level change cannot bring them back in this scene.
        case 1:
        case 2:
            Tier1 = GameObject.Find("Tiere");
            if (Tier1 != null)
            {
                Destroy(Tier1);
            }

            Bodenlichter = GameObject.Find("LaufPunkte");
            if (Bodenlichter != null)
            {
                Destroy(Bodenlichter);
            }
			break;
		}
	}
}
