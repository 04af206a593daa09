/*
 * Plays four background audio sources and one extra source for short effects, each gated by the
 * global playMusic or playSounds flag in CentralVariables. Awake stops any source whose flag is
 * off. Start then loads the above-water clip set and plays it. Other scripts call
 * switchToUnderWaterSound or switchToAboveWaterSound to put a new clip on all four sources and
 * restart them. LateUpdate copies the global pause flag onto the mute state of sources 2 to 4 and
 * the creature source, while source 1 keeps playing. Every effect method checks playSounds and
 * uses PlayOneShot, so effects overlap and do not replace the background clip on that source.
 */
using UnityEngine;

public class GamplaySoundsScript : MonoBehaviour {
	
	//  1: ambient, 2: underwater or above water sounds, 3 : rain, 4: wind
	public AudioSource SoundSource01;
	public AudioSource SoundSource02;
	public AudioSource SoundSource03;
	public AudioSource SoundSource04;
	
	public AudioClip aboveWaterSound01;
	public AudioClip aboveWaterSound02;
	public AudioClip aboveWaterSound03;
	public AudioClip aboveWaterSound04;
	
	public AudioClip underWaterSound01;
	public AudioClip underWaterSound02;
	public AudioClip underWaterSound03;
	public AudioClip underWaterSound04;
	
	public AudioClip thunderSound_01; 
	public AudioClip thunderSound_02; 
	
	public AudioClip successSound;
	public AudioClip failSound;
	public AudioClip ropeThrowSound;
	
	public AudioClip pulseSound;
	
	public AudioClip gameSuccessSound;
	
	public AudioClip fishTappedSound;
	
	public AudioClip fishCreak_01;
	public AudioClip fishCreak_02;
	
	public AudioSource CreaturesSoundSource;
	
	private bool rainSoundEnabled;
	private bool windSoundEnabled;
	
	
	/// <summary>
	/// Stops the sources whose flag is off; playSounds checks the same flags before calling Play,
	/// so those sources stay silent later too.
	/// </summary>
	void Awake(){
		if (!CentralVariables.playMusic){
			SoundSource01.Stop();
		}
		
		if (!CentralVariables.playSounds){
			SoundSource02.Stop();
			SoundSource03.Stop();
			SoundSource04.Stop();
		}
	}
	
	// Use this for initialization
	void Start () {
		switchToAboveWaterSound();
	}
	
	/// <summary>
	/// Only SoundSource02.mute is read, as a marker for the whole group, so the mute flags change
	/// once when the pause flag changes rather than every frame; SoundSource01 is never muted here,
	/// so music continues during a pause.
	/// </summary>
	void LateUpdate(){
		if (CentralVariables.isGamePause && !SoundSource02.mute){
			SoundSource02.mute = true;
			SoundSource03.mute = true;
			SoundSource04.mute = true;
			CreaturesSoundSource.mute = true;
		} else if (!CentralVariables.isGamePause && SoundSource02.mute){
			SoundSource02.mute = false;
			SoundSource03.mute = false;
			SoundSource04.mute = false;
			CreaturesSoundSource.mute = false;
		}
	}
	
	/// <summary>
	/// Changing a clip and then calling Play restarts each source from the start of its new clip;
	/// unlike the above-water switch, this one does not call setRainAndWind.
	/// </summary>
	public void switchToUnderWaterSound(){
		SoundSource01.clip = underWaterSound01;
		SoundSource02.clip = underWaterSound02;
		SoundSource03.clip = underWaterSound03;
		SoundSource04.clip = underWaterSound04;
		
		playSounds();
	}
	
	public void switchToAboveWaterSound(){
		SoundSource01.clip = aboveWaterSound01;
		SoundSource02.clip = aboveWaterSound02;
		SoundSource03.clip = aboveWaterSound03;
		SoundSource04.clip = aboveWaterSound04;
		
		playSounds();
		setRainAndWind();
		
	}
	
	/// <summary>
	/// Music on source 1 keeps going. The creature source stays muted until a pause and resume
	/// passes through LateUpdate, whose unmute branch is the only code here that clears it.
	/// </summary>
	public void stopSounds(){
		SoundSource02.Stop();
		SoundSource03.Stop();
		SoundSource04.Stop();
		CreaturesSoundSource.mute = true;
	}
	
	private void playSounds(){		
		if (CentralVariables.playMusic){
			SoundSource01.Play();
		}
		
		if (CentralVariables.playSounds){
			SoundSource02.Play();
			SoundSource03.Play();
			SoundSource04.Play();
		}
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so r is 0 or 1 and each thunder clip
	/// has an equal chance; both play at full volume.
	/// </summary>
	public void playThunderSound(){
		if (CentralVariables.playSounds){
			int r = Random.Range(0, 2);
			
			if (r == 0){
				CreaturesSoundSource.GetComponent<AudioSource>().PlayOneShot(thunderSound_01,1);
			} else {
				CreaturesSoundSource.GetComponent<AudioSource>().PlayOneShot(thunderSound_02,1);
			}
		}
	}
	
	public void playSuccessSound(){
		if (CentralVariables.playSounds){		
			CreaturesSoundSource.PlayOneShot(successSound);
		}
	}
	
	public void playFailSound(){
		if (CentralVariables.playSounds){		
			CreaturesSoundSource.PlayOneShot(failSound);
		}
	}
	
	public void playRopeThrowSound(){
		if (CentralVariables.playSounds){		
			CreaturesSoundSource.PlayOneShot(ropeThrowSound);
		}
	}
	
	/// <summary>
	/// Plays at half volume.
	/// </summary>
	public void playPulseSound(){
		if (CentralVariables.playSounds){
			CreaturesSoundSource.PlayOneShot(pulseSound,0.5f);
		}
	}
	
	/// <summary>
	/// Plays on the music source, so this sound is not muted during a pause, but it is still gated
	/// by playSounds rather than playMusic.
	/// </summary>
	public void playGameSuccessSound(){
		if (CentralVariables.playSounds){
			SoundSource01.PlayOneShot(gameSuccessSound);
		}
	}
	
	public void playfishTappedSound(){
		if (CentralVariables.playSounds){		
			CreaturesSoundSource.PlayOneShot(fishTappedSound);
		}
	}
	
	public void playCreakSound(){
		if (CentralVariables.playSounds){
			int r = Random.Range(0, 2);
			
			if (r == 0){
				CreaturesSoundSource.PlayOneShot(fishCreak_01,1);
			} else {
				CreaturesSoundSource.PlayOneShot(fishCreak_02,1);
			}
		}
	}
	
	/// <summary>
	/// The caller supplies the clip; it plays at half volume on the creature source.
	/// </summary>
	public void playCreatureSound(AudioClip creatureSound){
		if (CentralVariables.playSounds){
			CreaturesSoundSource.GetComponent<AudioSource>().PlayOneShot(creatureSound,0.5f);
		}
	}
	
	/// <summary>
	/// Returns early when sounds are off, so sources 3 and 4 keep whatever state Awake and
	/// playSounds left them in.
	/// </summary>
	private void setRainAndWind(){
		
		if (!CentralVariables.playSounds){
			return;
		}
		
		// Both flags are true when they are tested below, so as written sources 3 and 4 keep
		// playing after playSounds starts them.
		rainSoundEnabled = true;
		windSoundEnabled = true;
		
		if (!rainSoundEnabled){
			SoundSource03.Stop();
		}
		
		if (!windSoundEnabled){
			SoundSource04.Stop();
		}
		
	}
}
