/*
 * Fills a cage with crabs and drops or removes them as fish hits add up. Start clears the global
 * crab-lost flag and scatters sixteen crabs over four cage quadrants, keeping them in
 * crabsToDissolve. Each time the summed impact passes the threshold, one crab falls from below the
 * cage, the score is cut, and three cage crabs may be destroyed.
 */
using UnityEngine;
using System.Collections;

public class UW_CrabController : MonoBehaviour {

	/// <summary>
	/// Offsets from the controller's position that bound the cage: three y levels and three x
	/// positions split it into four quadrants.
	/// </summary>
	private const float		cageTop = 0.7f;
	private const float		cageCenter = -0.3f;
	private const float		cageBottom = -1.4f;

	private const float		cageLeft = -1.3f;
	private const float		cageMiddle = 0f;
	private const float		cageRight = 1.3f;

	private float			fishesImpact;
	public GameObject[]		crabsWithoutScript;
	public GameObject[]		crabsWithScript;

	/// <summary>
	/// Cage crabs that dissolveCrab may pick; each one is also a child of this object.
	/// </summary>
	private ArrayList		crabsToDissolve;

	public Transform		fallingCrabsHolders;

	/// <summary>
	/// Impact total that triggers a drop; any excess carries over to the next one.
	/// </summary>
	private float			impactThreshold = 300f;

	void	Start () {
		CentralVariables.isCrabLost = false;
		initCrabsInCage();
	}

	public void		initCrabsInCage(){
		crabsToDissolve = new ArrayList();
		// left quadrant

		for(int i=0; i<3; i++){
			float posx = base.transform.position.x + Random.Range(cageLeft, cageMiddle);
			float posy = base.transform.position.y + Random.Range(cageTop, cageCenter);
			float angle = Random.Range(-30f, 30f);
			int 	index = selectCrabIndex();

			GameObject crabObj = Instantiate(crabsWithoutScript[index], new Vector3(posx, posy, 0.1f), Quaternion.Euler(0f, 0f, angle)) as GameObject;
			crabObj.transform.parent = base.transform;
			crabObj.transform.localScale = new Vector3(1f, 1f, 1f);

			crabsToDissolve.Add(crabObj);
		}

		for(int i=0; i<3; i++){
			float posx = base.transform.position.x + Random.Range(cageMiddle, cageRight);
			float posy = base.transform.position.y + Random.Range(cageTop, cageCenter);
			float angle = Random.Range(-30f, 30f);
			int 	index = selectCrabIndex();

			GameObject crabObj = Instantiate(crabsWithoutScript[index], new Vector3(posx, posy, 0.1f), Quaternion.Euler(0f, 0f, angle)) as GameObject;
			crabObj.transform.parent = base.transform;
			crabObj.transform.localScale = new Vector3(1f, 1f, 1f);

			crabsToDissolve.Add(crabObj);
		}

		for(int i=0; i<5; i++){
			float posx = base.transform.position.x + Random.Range(cageLeft, cageMiddle);
			float posy = base.transform.position.y + Random.Range(cageCenter, cageBottom);
			float angle = Random.Range(-30f, 30f);
			int 	index = selectCrabIndex();

			GameObject crabObj = Instantiate(crabsWithoutScript[index], new Vector3(posx, posy, 0.1f), Quaternion.Euler(0f, 0f, angle)) as GameObject;
			crabObj.transform.parent = base.transform;
			crabObj.transform.localScale = new Vector3(1f, 1f, 1f);

			crabsToDissolve.Add(crabObj);
		}

		for(int i=0; i<5; i++){
			float posx = base.transform.position.x + Random.Range(cageMiddle, cageRight);
			float posy = base.transform.position.y + Random.Range(cageCenter, cageBottom);
			float angle = Random.Range(-30f, 30f);
			int 	index = selectCrabIndex();

			GameObject crabObj = Instantiate(crabsWithoutScript[index], new Vector3(posx, posy, 0.1f), Quaternion.Euler(0f, 0f, angle)) as GameObject;
			crabObj.transform.parent = base.transform;
			crabObj.transform.localScale = new Vector3(1f, 1f, 1f);

			crabsToDissolve.Add(crabObj);
		}
	}

	public void
	addImpact(float impactValue){
		if(CentralVariables.isGamePause){
			return;
		}

		fishesImpact += impactValue;

		GameObject.FindGameObjectWithTag("gameplaySoundManager").GetComponent<GamplaySoundsScript>().playCreakSound();

		// Example: a total of 290 plus an impact of 15 gives 305, so one crab drops and 5 carries
		// over. decreaseScore gets 300 / 100 = 3, and a non-zero result removes three cage crabs.
		if(fishesImpact > impactThreshold){
			fishesImpact -= impactThreshold;
			dropCrab();
			int changeFadingCrabs = GameObject.FindGameObjectWithTag("GameController").GetComponent<ScoreScript>().decreaseScore((int)(impactThreshold/100));
			if(changeFadingCrabs != 0){
				dissolveCrab();
				dissolveCrab();
				dissolveCrab();
			}
		}
	}

	private void
	dissolveCrab(){
		// The int overload of Random.Range excludes its upper bound. The crab leaves the list
		// before it is destroyed, so it cannot be picked again.
		int index = Random.Range(0, crabsToDissolve.Count);
		GameObject crabObj = crabsToDissolve[index] as GameObject;
		crabsToDissolve.Remove(crabObj);
		Destroy(crabObj);
	}

	private void
	dropCrab(){
		CentralVariables.isCrabLost = true;
		float posx = base.transform.position.x + Random.Range(cageLeft, cageRight);
		float posy = base.transform.position.y - 1.5f;
		float angle = Random.Range(-30f, 30f);

		int 	index = selectCrabIndex();

		GameObject crabObj = Instantiate(crabsWithScript[index], new Vector3(posx, posy, 0.1f), Quaternion.Euler(0f, 0f, angle)) as GameObject;
		// Falling crabs get a random gravity scale of 0.5 to 1.5 and half size, and live under
		// fallingCrabsHolders instead of the cage.
		crabObj.rigidbody2D.gravityScale = Random.Range(0.5f, 1.5f);

		crabObj.transform.parent = fallingCrabsHolders;
		float scale = 0.5f;
		crabObj.transform.localScale = new Vector3(scale, scale, 1f);
	}

	private int
	selectCrabIndex(){

		int index = 0;

		// Levels 0 to 6 pick prefab 0, 1 or 2 at random, 7 to 13 use 3, and 14 up to below
		// CentralConstants.totalLevels use 4; any other level, negatives included, gets 0. Both
		// prefab arrays must cover these indexes.
		if(CentralVariables.currentLevel>=0 && CentralVariables.currentLevel<7)
			index = Random.Range(0,3);
		else if(CentralVariables.currentLevel>=7 && CentralVariables.currentLevel<14)
			index = 3;
		else if(CentralVariables.currentLevel>=14 && CentralVariables.currentLevel<CentralConstants.totalLevels)
			index = 4;

		return index;
	}
}
