/*
 * Starts loading PlayScene in the background once this object wakes.
 */
using UnityEngine;

public class LoadingSceneScript : MonoBehaviour {

	void Awake () {
		Application.LoadLevelAsync ("PlayScene");
	}
}
