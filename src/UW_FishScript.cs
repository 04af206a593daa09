/*
 * Moves one fish across the screen, counts the pulses that hit it and keeps a health bar above it.
 * After tapsToTurn hits it reverses, speeds up and asks its parent UW_FishController for a
 * replacement; isOut limits each fish to one replacement, whether it turns, goes through
 * setOutTrue or leaves the range.
 */
using UnityEngine;

public class UW_FishScript : MonoBehaviour {

	private float moveSpeed;
	private float fishScale = 0.8f;
	private float moveRange = 13.0f;
	public float fishSpeed = 2f;
	public bool moveRight = true;
	public bool isOut = false;

	private int tapCount = 0;

	public int 		tapsToTurn = 1;
	public int 		impactValue = 1;

	public AudioClip	creatureSound;

	public GameObject	healthBar;
	public Sprite		TwoPoints;
	public Sprite		OnePoint;

	private Camera		gameCamera;

	void	Start () {
		// The spawn distance from the controller sets the range; the fish is destroyed once it
		// gets 2 units beyond that on either side.
		moveRange = Mathf.Abs(base.transform.localPosition.x);
		
		if(creatureSound != null){
			GameObject.FindGameObjectWithTag("gameplaySoundManager").GetComponent<GamplaySoundsScript>().playCreatureSound(creatureSound);
		}
		gameCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;

		addHealthBar();
	}

	void	LateUpdate () {
		if(CentralVariables.isGamePause){
			return;
		}
		if(moveRight){
			// Translate moves along the fish's own tilted x axis, so the spawn angle gives a
			// sloped path; the sign of the x scale flips the sprite for each direction.
			base.transform.Translate(new Vector3( moveSpeed * Time.deltaTime, 0f, 0f));
			base.transform.localScale = new Vector3(-fishScale, fishScale, 1f);
		}
		else{
			base.transform.Translate(new Vector3( -moveSpeed * Time.deltaTime, 0f, 0f));
			base.transform.localScale = new Vector3(fishScale, fishScale, 1f);
		}

		updateHealthBar();

		if(base.transform.localPosition.x > moveRange+2 || base.transform.localPosition.x < -moveRange-2){
			destroySelf();
		}
	}

	public void
	setSpeed(){
		moveSpeed = Random.Range(fishSpeed-0.02f, fishSpeed+0.02f);
	}

	public void
	fishTapped(){
		tapCount++;

		// Example with tapsToTurn 2: the first hit only counts, the second turns the fish. Later
		// hits raise tapCount but change nothing else.
		if(tapCount % tapsToTurn ==0 && isOut == false){
			isOut = true;
			base.transform.parent.gameObject.GetComponent<UW_FishController>().addFish();
			fishSpeed += 1.5f;
			setSpeed();
			moveRight = !moveRight;

			GameObject.FindGameObjectWithTag("gameplaySoundManager").GetComponent<GamplaySoundsScript>().playfishTappedSound();
		}
	}

	public void
	setOutTrue(){
		Invoke ("setOutPrivate", 0.5f);
	}

	private void
	setOutPrivate(){
		if(isOut == false){
			isOut = true;
			base.transform.parent.gameObject.GetComponent<UW_FishController>().addFish();
		}
	}

	public void
	destroySelf(){
		if(isOut == false){
			base.transform.parent.gameObject.GetComponent<UW_FishController>().addFish();
		}
		Destroy(healthBar);
		Destroy(gameObject);
	}

	private void
	addHealthBar(){
		// Replaces the prefab reference with the new instance under the tagged panel, so
		// destroySelf removes the instance.
		healthBar = Instantiate(healthBar, new Vector3(0, -100f, 0f), Quaternion.Euler(0,0,0)) as GameObject;
		healthBar.transform.SetParent(GameObject.FindGameObjectWithTag("FishHealthPanel").transform);
		healthBar.transform.localPosition = new Vector3(0, -100f, 0f); 
		healthBar.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	private void
	updateHealthBar(){
		Vector3 position = gameCamera.WorldToScreenPoint(transform.position);
		position.y = position.y + 40f;
		healthBar.transform.position = position;

		// Two or one taps left pick a sprite and zero hides the bar; other counts leave the sprite
		// as it is.
		int tapsLeft = tapsToTurn - tapCount;

		if(tapsLeft == 2){
			healthBar.GetComponent<UnityEngine.UI.Image>().sprite = TwoPoints;
		} else if(tapsLeft == 1){
			healthBar.GetComponent<UnityEngine.UI.Image>().sprite = OnePoint;
		} else if(tapsLeft == 0){
			healthBar.SetActive(false);
		}
	}
}
