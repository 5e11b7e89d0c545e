/*
 * Plays spoken help clips in German, Dutch or English, depending on Sprache, and only while
 * SprachHilfe is 0. A request made while a clip is playing with unterbrechen true is held in
 * nSound. SoundCheck, polled every second after a 5-second delay from StartTutorial, plays the
 * held clip once the source is free. Only one request is held at a time, so a newer one replaces
 * an older one.
 */
using UnityEngine;

public class PR_Tutorial : MonoBehaviour {
	// PR_Tutorial
	public AudioSource Sound;
	int nSound;
	public AudioClip[] SoundDE = new AudioClip[4];
	public AudioClip[] SoundEN = new AudioClip[4];
	public AudioClip[] SoundNL = new AudioClip[4];
	private bool gespielt = true;

	PR_Optionen pr_Optionen;

	void Awake() {
		nSound = -1;
		pr_Optionen = (PR_Optionen) GameObject.Find ("GUI_Token").GetComponent ("PR_Optionen");
	}

	public void StartTutorial () {
		Sound = GameObject.Find ("Tutorial").GetComponent <AudioSource> ();
		InvokeRepeating("SoundCheck",5, 1.0f);
	}

	void SoundCheck () {
		// -1 means no clip is waiting.
		if (nSound < 0) { return; }
		if (pr_Optionen.SprachHilfe == 0 && Sound.isPlaying == false) {				
			if (pr_Optionen.Sprache == 0) { 
				Sound.clip = SoundDE[nSound]; 
			} else if (pr_Optionen.Sprache == 2) {
				Sound.clip = SoundNL [nSound]; 
			} else { 
				Sound.clip = SoundEN [nSound]; 			
			}
			// Cleared before Play so the held clip plays just once.
			nSound = -1;
			Sound.Play ();
		}
	}

	public void Spielen (int welcher, bool unterbrechen = true) {
		if (pr_Optionen.SprachHilfe == 0) {				
			if (unterbrechen == false && Sound.isPlaying == true) {
				return;
			}
			// A true unterbrechen does not stop the current clip; it queues welcher for SoundCheck
			// instead.
			if (unterbrechen == true && Sound.isPlaying == true) {
				nSound = welcher;
				return;
			}
			// Sprache 0 selects German and 2 selects Dutch; any other value, including 1, falls
			// back to English.
			if (pr_Optionen.Sprache == 0) { 
				Sound.clip = SoundDE[welcher]; 
			} else if (pr_Optionen.Sprache == 2) {
				Sound.clip = SoundNL [welcher]; 
			} else { 
				Sound.clip = SoundEN [welcher]; 			
			}
			Sound.Play ();
		}
	}

	//-----------------
}
