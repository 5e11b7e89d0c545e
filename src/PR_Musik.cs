/*
 * Fills SoundArray with music clips from Resources, choosing the set by PR_Settings.VersArt and
 * the we flag, then polls every 3 seconds. Each time the source falls silent, the poll starts a
 * randomly picked clip that differs from the last one. StarteSound must run before polling is
 * useful. It starts polling by itself only when the Musik option is 0, and StopSounds halts both
 * playback and polling. The ladenfertig flag makes a poll skip while the array is being rebuilt.
 */
using UnityEngine;

public class PR_Musik : MonoBehaviour {
	// PR_Musik
	AudioClip akt_clip;
	int akt_clip_array_nr;
	
	AudioClip[] SoundArray;
	int AnzahlSounds;

	public AudioSource asource;
	public bool ladenfertig = false;

	PR_Optionen pr_Optionen;

	void Awake() {
		pr_Optionen = (PR_Optionen) GameObject.Find ("GUI_Token").GetComponent ("PR_Optionen");
	}

	/// <summary>
	/// The Ostern version takes precedence over we; without either, the five-clip set is used.
	/// ladenfertig stays false until every slot is filled.
	/// </summary>
	public void StarteSound (bool we = false) {
		ladenfertig = false;
		akt_clip_array_nr = 0;
		if (PR_Settings.VersArt == PR_Settings.Art.Ostern) {
			AnzahlSounds = 4;			SoundArray = new AudioClip[AnzahlSounds];
			ladenfertig = false;
			SoundArray [0] = (AudioClip)Resources.Load ("sound/9");
			SoundArray [1] = (AudioClip)Resources.Load ("sound/10");
			SoundArray [2] = (AudioClip)Resources.Load ("sound/11");
			SoundArray [3] = (AudioClip)Resources.Load ("sound/12");
		}else if(we == true){
			AnzahlSounds = 4;			SoundArray = new AudioClip[AnzahlSounds];
			ladenfertig = false;
			SoundArray [0] = (AudioClip)Resources.Load ("sound/FroehlicheWeih");
			SoundArray [1] = (AudioClip)Resources.Load ("sound/ohdu");
			SoundArray [2] = (AudioClip)Resources.Load ("sound/StilleNacht");
			SoundArray [3] = (AudioClip)Resources.Load ("sound/Tannenbaum");
		}else{
			AnzahlSounds = 5;			SoundArray = new AudioClip[AnzahlSounds];
			ladenfertig = false;
			SoundArray [0] = (AudioClip)Resources.Load ("sound/jammin_reggae_m");
			SoundArray [1] = (AudioClip)Resources.Load ("sound/lounge_funk_m");
			SoundArray [2] = (AudioClip)Resources.Load ("sound/thefrenchquarter_m");
			SoundArray [3] = (AudioClip)Resources.Load ("sound/tribal_blues_m");
			SoundArray [4] = (AudioClip)Resources.Load ("sound/R1");
		}
		ladenfertig = true;
		if (pr_Optionen.Musik == 0) { StarteSounds ();		 }
	}

	public void StarteSounds () {
		InvokeRepeating ("SoundSpiel", 0.0f, 3.0f);
	}

	public void StopSounds () {
		if(asource.isPlaying == true){
			asource.Stop ();
		}
		// CancelInvoke with no arguments cancels every pending Invoke on this component, not only
		// SoundSpiel.
		CancelInvoke ();
	}

	/// <summary>
	/// Redraws up to four times to avoid repeating the current index, so a repeat is still
	/// possible. With four clips that happens with probability (1/4)^5 = 1/1024. With a single clip
	/// it always returns that clip.
	/// </summary>
	private AudioClip GetNewClip () {
		int neu = Random.Range (0, AnzahlSounds);
		if (neu == akt_clip_array_nr) { neu = Random.Range (0, AnzahlSounds); }
		if (neu == akt_clip_array_nr) { neu = Random.Range (0, AnzahlSounds); }
		if (neu == akt_clip_array_nr) { neu = Random.Range (0, AnzahlSounds); }
		if (neu == akt_clip_array_nr) { neu = Random.Range (0, AnzahlSounds); }
		akt_clip_array_nr = neu;
		return SoundArray [neu];
	}

	private void SoundSpiel () {
		if (ladenfertig == false) {
			return;
		}
		if (pr_Optionen.Musik == 1) {
			return;
		}
		// A null akt_clip marks the first play. Setting the index to -1 lets any drawn index pass
		// without a redraw.
		if (akt_clip == null) {
			akt_clip_array_nr = -1;
			akt_clip = GetNewClip ();
			asource.clip = akt_clip;
			asource.Play ();
		} else if (asource.isPlaying == false) {
			akt_clip = GetNewClip ();
			asource.clip = akt_clip;
			asource.Play ();
		}
	}

	//-----------------
}
