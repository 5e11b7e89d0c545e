/*
 * Holds the fonts, textures and materials the GUI draws with, all assigned in the inspector.
 * Groessen_Unterschied sets the scale factor GU by comparing the current screen with a 480×800
 * reference layout, and picks a matching font size FG. Other GUI code can multiply positions and
 * sizes by GU. The values reflect Screen at the time of the call, so they go stale if the
 * resolution changes afterwards.
 */
using UnityEngine;

public class PR_GUI_Token : MonoBehaviour {

	// PR_GUI_Token #####
	public Font font5;		public Font font6;		public Font font7;		public Font font8;		public Font font9;		public Font font10;
	public Font font11;		 public Font font12;	 public Font font13;	 public Font font14;	 public Font font15;		 public Font font16;
	public Font font17;		 public Font font18;	 public Font font19;	 public Font font20;	 public Font font32;		 public Font font40;	 public Font font24;

    public Texture2D Screen_BG; 	public Texture2D Fenster; 		public Texture2D ProgressBar; 	public Texture2D Stern_Gelb; 	public Texture2D Stern_Grau; 		public Texture2D[] Grafik_Stein = new Texture2D[145];
    public Texture2D ButtonBG; 		public Texture2D ButtonBG_h; 		public Texture2D ButtonBG_sel_BG; 		public Texture2D ButtonBG_sel_BG_h;
    public Texture2D SButtonBG; 	public Texture2D SButtonBG_h; 		public Texture2D SButtonBG_sel_BG; 		public Texture2D SButtonBG_sel_BG_h;
    public Texture2D SFeldL; 	 public Texture2D SFeldL_h; 	public Texture2D SFeldR; 	 public Texture2D SFeldR_h; 	public Texture2D SFeldM; 	 public Texture2D SFeldM_h;
    public Texture2D Passage_Icon; 
    public Texture2D Clear_Icon; 		public Texture2D Clear_Icon_h; 		public Texture2D[] Ziffer_Rot = new Texture2D[10]; 		public Texture2D[] Ziffer_Blau = new Texture2D[10];
    public Texture2D[] Ziffer_Gelb = new Texture2D[10]; 		public Texture2D[] Ziffer_Gruen = new Texture2D[10];
    public float GU; 		public float GU_b; 		public float GU_h; 		public int FG; 		public float GGO;
    public Texture2D[] Icon = new Texture2D[10];
    public Texture2D PunkteIcon; 
    public Texture2D LebenIcon; 
    public Texture2D Stein_Symbole_Set;
    public Texture2D Stein_Special_Set;
    public Texture2D blank;
    public Texture2D hoch;			public Texture2D hoch_h;	public Texture2D runter;		public Texture2D runter_h;			public Texture2D IWTextfield;			public Texture2D IWTextfield_h;			public Texture2D IWTextfield_f;
    public Texture2D HButton; 		public Texture2D HButton_h;
    public Material[] Stein_Marerial = new Material[2];
    public Texture2D[] Hintergrund = new Texture2D[2];
    public Texture2D Anleitung1;
    public Texture2D Anleitung2;

    public float Standard_Breite = 480;		public float Standard_Hoehe = 800;

	/// <summary>
	/// Each of these arrays allocates a 1248×624 grid of Color when the component is created.
	/// </summary>
	private Color[,] Symbole_Pixel = new Color[1248, 624];
	private Color[,] Special_Pixel = new Color[1248, 624];

	/// <summary>
	/// Takes the smaller of the width and height ratios so the reference layout fits on both axes.
	/// For example, a 720×1600 screen gives 1.5 and 2.0, so GU is 1.5. Only GU_b or GU_h is written
	/// on a given call; the other keeps its earlier value. With the default height, GGO is 800 /
	/// 100 * 10 = 80.
	/// </summary>
	public void Groessen_Unterschied () {
		GGO = Standard_Hoehe / 100 * 10;
		float gub = Screen.width / Standard_Breite;
		float guh = Screen.height / Standard_Hoehe;
		if (gub < guh) {
			GU = gub;
			GU_b = gub;
		} else {
			GU = guh;
			GU_h = guh;
		}
		
		// die Fontgröße in Korrelation zu den GU_werten setzen, weil es sonst noch Überlauf-Fehler bei den Textfeldern gibt !!!
		if (GU <= 1) {
			// For GU 0.5 this gives FG 6, for 0.8 it gives 8, and for 1.6 or more it gives 10.
			// Between 1 and 1.6, FG keeps its previous or serialized value.
			FG = 8;
			if (GU <= 0.6f) {
				FG = 6;
			}
		} else if (GU >= 1.6f) {
			FG = 10;
		}
	}

	//-----------------
}
