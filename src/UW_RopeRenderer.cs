/*
 * Draws a rope as a LineRenderer through this object's children whose names begin with joint, and
 * moves the vertices to them every frame. The width follows the selected rope tier. breakRope
 * stops the rope controller, removes the breaking point's joint and starts a texture-frame
 * animation played in LateUpdate. Once no children remain, the object destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class UW_RopeRenderer : MonoBehaviour {

	LineRenderer ropeRend;

	public Material ropeMaterial;
	public float width;
	
	List<Transform> patches;
	Transform tr;
	
	bool isAnimating= false;
	int frameIndex=0;
	float changeTime=0;
	public Texture[] ropeTextures;
	public GameObject breakingPoint;
	// Use this for initialization
	void Start () {
		if(CentralVariables.selectedRope==1){
			width = 0.25f;
		}else if(CentralVariables.selectedRope==2){
			width = 0.36f;
		}else if(CentralVariables.selectedRope==3){
			width = 0.5f;
		}
		tr = transform;

		if (patches == null) {
			patches = new List<Transform>();
			foreach(Transform child in tr) {
				// Substring(0,5) throws for a child name shorter than five characters.
				if(child.name.Substring(0,5).Equals("joint")) {
					patches.Add(child);		
				}
			}
		}
		// Adds a LineRenderer with one vertex per joint only when none exists; otherwise the
		// existing one is reused.
		if(patches.Count > 0 && !GetComponent<LineRenderer>()){
			ropeRend = gameObject.AddComponent<LineRenderer>();			
			ropeRend.SetVertexCount(patches.Count);
			ropeRend.material = ropeMaterial;
		}else{
			ropeRend = GetComponent<LineRenderer>();
		}
		if(ropeRend){
				
			// A width still 0, from a tier outside 1 to 3, falls back to the first joint's
			// renderer width.
			if(width <= 0.0f)
			{
				width = patches[0].renderer.bounds.size.x;
			}
			
			ropeRend.SetWidth(width,width);
			
		}
		
	}
	// Update is called once per frame
	void Update () {
		if(tr.childCount< 1){
			Destroy(gameObject);
		}
		else if (patches != null && patches.Count > 0) {
		 for(int i = 0; i < patches.Count; i++)
			{
				ropeRend.SetPosition(i,patches[i].position);
			}
		}
	}
	
	public void breakRope() {
		isAnimating = true;
		gameObject.GetComponent<UW_RopeController>().stopRope();
		Destroy(breakingPoint.GetComponent<ConfigurableJoint>());
	}
    void LateUpdate()
    {
        if (isAnimating) {
			// At deltaTime times 10, the frame changes roughly every 0.1 seconds. Past the last
			// texture, the animation stops.
			changeTime = changeTime+Time.deltaTime*10;
			if(changeTime>= 1){
				frameIndex++;
				if(frameIndex<ropeTextures.Length){
					gameObject.renderer.material.mainTexture = ropeTextures[frameIndex];
				}else{
					isAnimating = false;
				}
				changeTime = 0;
			}
		}
    }
}
