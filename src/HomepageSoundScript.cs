/*
 * Keeps the home page music source's mute state in step with the global playMusic flag: Awake sets
 * it before the first frame, and LateUpdate checks it again each frame so a change to the setting
 * takes effect at once.
 */
using UnityEngine;

public class HomepageSoundScript : MonoBehaviour {

	public AudioSource mainAudioSource;
	
	
	// Use this for initialization
	void Awake () {
	
		if (CentralVariables.playMusic == false){
			if (mainAudioSource.mute == false){
				mainAudioSource.mute = true;
			}
		}
	}
	
	void LateUpdate(){
	
		if (CentralVariables.playMusic == true){
			if (mainAudioSource.mute == true){
				mainAudioSource.mute = false;
			}
		} else if (mainAudioSource.mute == false){
				mainAudioSource.mute = true;
		}
	
	}
	
}
