/*
 * Plays a short effect clip from Sounds, chosen by index, on the AudioSource of the "FX" object,
 * but only while the Effekte option is 0. StartFX has to run before FXSpielen because it assigns
 * Sound, and derzeit remembers the index last played.
 */
using UnityEngine;

public class PR_FX : MonoBehaviour {
	// PR_FX
	public AudioSource Sound;
	int derzeit = -1;
	public AudioClip[] Sounds = new AudioClip[4];

	PR_Optionen pr_Optionen;

	void Awake() {
		derzeit = -1;
		pr_Optionen = (PR_Optionen) GameObject.Find ("GUI_Token").GetComponent ("PR_Optionen");
	}

	public void StartFX () {
		Sound = GameObject.Find ("FX").GetComponent <AudioSource> ();
	}

	public void FXSpielen (int welcher, bool unterbrechen = true) {
		// A non-interrupting request still cuts off the current clip when index 5 was last played,
		// or when index 0 is asked for while 0 is still the current index.
		if (derzeit == 5 && unterbrechen == false) {
			unterbrechen = true;
		}
		if (welcher == 0 && derzeit == 0 && unterbrechen == false) {
			unterbrechen = true;
		}
		if(pr_Optionen.Effekte == 0){			
			if(unterbrechen == false && Sound.isPlaying == true){
				return;
			}
			if(Sound.isPlaying == true){
				Sound.Stop();
			}
			Sound.clip = Sounds [welcher];
			derzeit = welcher;
			Sound.Play ();
		}
	}

	//-----------------
}
