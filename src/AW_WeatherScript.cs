/*
 * Sets up the level's weather once at Start: it spawns a rain or snow prefab and, on stormy
 * levels, starts a self-repeating thunder loop five seconds later. Each strike creates a lightning
 * object, plays the thunder sound and flashes the camera's Bloom effect twice with short random on
 * and off times. The bloom is not switched on while underwater. The steps are chained through
 * Invoke by method name, so the strings must match the method names exactly.
 */
using UnityEngine;

public class AW_WeatherScript : MonoBehaviour {

	public GameObject Rain_26_light;
	public GameObject Rain_26_medium;
	public GameObject Rain_26_heavy;
	
	public GameObject Rain_45_light;
	public GameObject Rain_45_medium;
	public GameObject Rain_45_heavy;

	public GameObject Rain_90_light;
	public GameObject Rain_90_medium;
	public GameObject Rain_90_heavy;

	public GameObject snow_light;
	public GameObject snow_medium;
	public GameObject snow_heavy;

	public GameObject gameCamera;

	public GameObject thunder_lightening;
	GameObject thunder_light;

	private float minBloomTime = 0.1f;
	private float maxBloomTime = 0.12f;

	private float minBloomDelay = 0.12f;
	private float maxBloomDelay = 0.18f;

	void Start () {
		setWeather ();
	}
	
	public void setWeather(){
		// Name of the loop method to start; null means the level has no thunder.
		string thunder = null;

		switch (CentralVariables.currentLevel) {
		// Levels 0, 1 and any level outside 0-29 get neither precipitation nor thunder.
		case 0:
			break;
		case 1:
			break;
		case 2:
			Instantiate(Rain_90_light);
			break;
		case 3:
			Instantiate(Rain_26_light);
			break;
		case 4:
			Instantiate(Rain_45_light);

			thunder = "loopThunder_01";
			break;
		case 5:
			Instantiate(Rain_90_medium);
			break;
		case 6:
			Instantiate(Rain_26_medium);

			thunder = "loopThunder_01";
			break;
		case 7:
			Instantiate(Rain_45_medium);
			
			thunder = "loopThunder_02";
			break;
		case 8:
			Instantiate(Rain_90_heavy);
			
			thunder = "loopThunder_02";

			break;
		case 9:
			Instantiate(Rain_26_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 10:
			Instantiate(Rain_45_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 11:
			Instantiate(snow_light);
			break;
		case 12:
			Instantiate(snow_light);
			break;
		case 13:
			Instantiate(Rain_45_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 14:
			Instantiate(snow_medium);
			break;
		case 15:
			Instantiate(snow_medium);
			
			thunder = "loopThunder_01";
			break;
		case 16:
			Instantiate(Rain_90_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 17:
			Instantiate(snow_heavy);
			break;
		case 18:
			Instantiate(snow_heavy);
			break;
		case 19:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_02";
			break;
		case 20:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 21:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 22:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 23:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 24:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 25:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 26:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 27:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 28:
			Instantiate(snow_heavy);
			
			thunder = "loopThunder_03";
			break;
		case 29:
			Instantiate(snow_heavy);

			thunder = "loopThunder_03";
			break;
		default:
			break;
		}

		if (thunder != null) {
			Invoke(thunder, 5);
		}
	}

	/// <summary>
	/// Loops 01, 02 and 03 re-invoke themselves every 8, 6 and 4 seconds, so a higher number means
	/// more frequent strikes.
	/// </summary>
	void loopThunder_01(){
		addThunder ();
		
		Invoke ("loopThunder_01", 8.0f);
	}

	void loopThunder_02(){
		addThunder ();
		
		Invoke ("loopThunder_02", 6.0f);
	}

	void loopThunder_03(){
		addThunder ();
		
		Invoke ("loopThunder_03", 4.0f);
	}
	
	void addThunder(){
		// Only the latest instance is kept in the field. Removal comes after 3 seconds and strikes
		// are at least 4 seconds apart, so the previous instance is destroyed before the next one
		// is made.
		thunder_light = Instantiate(thunder_lightening) as GameObject;
		thunder_light.transform.position = new Vector3(0.0f, 0.0f, -18.0f);

		Invoke ("removeThunder", 3.0f);

		// Bloom is switched on only above water, but the later steps switch it off either way.
		if (!CentralVariables.isUnderWater) {

			gameCamera.GetComponent<Bloom> ().enabled = true;
		}

		// Flash sequence: on for 0.1-0.12 s, off for 0.12-0.18 s, on again for 0.1-0.12 s, then
		// off.
		float bloomTime = Random.Range(minBloomTime, maxBloomTime);

		Invoke ("removeBloom_01", bloomTime);
		
		GameObject.FindGameObjectWithTag ("gameplaySoundManager").GetComponent <GamplaySoundsScript> ().playThunderSound();
	}

	void removeBloom_01(){
		gameCamera.GetComponent<Bloom> ().enabled = false;

		float bloomDelay = Random.Range(minBloomDelay, maxBloomDelay);

		Invoke ("addBloom_02", bloomDelay);
	}

	void addBloom_02(){
		if (!CentralVariables.isUnderWater) {
			
			gameCamera.GetComponent<Bloom> ().enabled = true;
		}
		
		float bloomTime = Random.Range(minBloomTime, maxBloomTime);

		Invoke ("removeBloom_02", bloomTime);
	}
	
	void removeBloom_02(){
		gameCamera.GetComponent<Bloom> ().enabled = false;
	}

	void removeThunder(){
		Destroy (thunder_light);
	}
}
