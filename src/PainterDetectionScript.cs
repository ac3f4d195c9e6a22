/*
 * A road patch that reacts when an object whose root is tagged "Road Painter" enters its trigger.
 * It shows the matching paint indicator, hides its own mesh and reveals a painted child, then
 * turns off its collider after half a second. Two patches, picked by name, also reveal the parking
 * spot or start the level-complete sequence through the shared gameplay handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PainterDetectionScript : MonoBehaviour {

	public bool paintColor_Yellow;
	public bool paintColor_White;

	public GameObject paintColor_Y;
	public GameObject paintColor_W;

	public GameObject paintedPatch;
	public GameObject levelCompleteCamera;
	public GameObject parkingSpot;

	public Gameplay_Script_Handler gsh;

	// Use this for initialization
	void Start () {

		if (paintColor_White) {
			// If both flags are set, the yellow check below runs second and wins, so child 0 is
			// used.
			paintedPatch = this.gameObject.transform.GetChild (1).gameObject;
		} 

		if (paintColor_Yellow) {
			paintedPatch = this.gameObject.transform.GetChild (0).gameObject;
		}
			
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col){

		if (col.transform.root.tag == "Road Painter") {
			// The yellow indicator shows only for yellow without white. Every other combination,
			// including neither flag, shows white.
			if (paintColor_Yellow && !paintColor_White) {
				paintColor_Y.SetActive (true);
				paintColor_W.SetActive (false);
			} else {
				paintColor_Y.SetActive (false);
				paintColor_W.SetActive (true);
			}
				
			StartCoroutine (delayed_Road_Painted ());
		} 

		if (col.transform.root.tag == "Road Painter" && transform.name == "Road Painter Hint (22)" && transform.parent.name == "Part 1 (21)") {
			parkingSpot.SetActive (true);
		}

		if (col.transform.root.tag == "Road Painter" && transform.name == "Parking Spot Final") {
			StartCoroutine (delayed_levelComplete ());
		}

	}

	IEnumerator delayed_levelComplete(){
		levelCompleteCamera.SetActive (true);
		gsh.hide_all_game_play_buttons ();
		yield return new WaitForSeconds (2.0f);
		gsh.level_complete_dailoug ();

	}

	IEnumerator delayed_Road_Painted(){
		this.gameObject.GetComponent<MeshRenderer> ().enabled = false;
		paintedPatch.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		this.gameObject.GetComponent<BoxCollider> ().enabled = false;

	}

	void OnTriggerExit(Collider col){
		if (col.transform.root.tag == "Road Painter" && transform.name == "Road Painter Hint (22)") {
			paintColor_W.SetActive (false);
			paintColor_Y.SetActive (false);
		}
	}
}
