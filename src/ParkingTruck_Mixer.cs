/*
 * Runs the mixer-truck stage of level 2. While the truck's trigger overlaps the object named
 * "Parking Spot", each physics step adds to a slider and keeps a dumping sound playing. When the
 * slider reaches 100, the code records "Level2Part1" in PlayerPrefs and opens the level-complete
 * dialogue two seconds later. level2_Part2 is called from outside and starts the second leg by
 * activating the final spot. Reaching "Parking Spot Final" freezes the truck, switches to the pump
 * camera and moves the truck to "Spawn Here". The shared donewithFilling flag stops the stay and
 * exit handlers from touching the first spot once filling is over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ParkingTruck_Mixer : MonoBehaviour {
	public Material green;
	public Material red;
	public GameObject MixerTruck;
	public GameObject concreteMixture;
	public GameObject concreteMixerSlider;
	public GameObject parkingSpot;
	public GameObject destinationHelper;
	public GameObject concreteSolution_Slider;
	public GameObject pumperMachineryCamera;
	public GameObject mixerPumpButton;
	public GameObject mixerBelt;
	public GameObject parkingSpotFinal;

	public Gameplay_Script_Handler gsh;
	public EVP.VehicleStandardInput vsi;

	public bool donewithFilling;
	public bool fillingState;
	public bool once;

	public AudioSource concreteThrowingSound;

	void Start () {
		vsi = GetComponent<EVP.VehicleStandardInput> ();
		concreteThrowingSound = GameObject.Find ("Dumper Dumping Sound").GetComponent<AudioSource>();
	}

	void FixedUpdate(){
		if (fillingState){
			// The slider gains 0.15 per physics step. At the default 0.02 s step that is 7.5 per
			// second, so going from 0 to 100 takes about 13.3 s of parking.
			concreteMixerSlider.GetComponent<Slider>().value += 0.15f;
			if (!concreteThrowingSound.isPlaying) {
				concreteThrowingSound.Play ();
			}
		}

		// The exact test for 100 only passes if the slider's maxValue is 100, because Slider
		// clamps the value to maxValue. donewithFilling lets the completion coroutine start only
		// once.
		if (fillingState && (concreteMixerSlider.GetComponent<Slider> ().value == 100) && (!donewithFilling)){
			donewithFilling = true;
			fillingState = false;
			PlayerPrefs.SetString ("Level2Part1", "done");
			StartCoroutine (delayed_levelComplete ());
		}
	}

	IEnumerator delayed_levelComplete(){
		gsh.hide_all_game_play_buttons ();
		yield return new WaitForSeconds (2.0f);
		gsh.level_complete_dailoug ();
	}

	public void level2_Part2(){
		// Setting this flag makes OnTriggerStay and OnTriggerExit ignore "Parking Spot", so the
		// fill cannot restart.
		donewithFilling = true;
		MixerTruck.GetComponent<Animator> ().enabled = true;
		gsh.secondaryDailoug ("将混凝土倾倒在施工现场。");
		destinationHelper.SetActive (true);
		concreteSolution_Slider.SetActive (true);
		parkingSpotFinal.SetActive (true);
		parkingSpot.SetActive (false);
		gsh.show_all_game_play_buttons ();
	}
	
	void OnTriggerEnter(Collider col){

		// The helper is hidden 1.5 s after contact instead of right away.
		if (col.transform.root.tag.Equals ("Destination_Helper")) {
			StartCoroutine (delayed_TurnOff (col.transform.gameObject));
		}
		if (col.transform.name.Equals ("Parking Spot Final")) {
			col.transform.GetChild (0).gameObject.SetActive (false);
			pumperMachineryCamera.SetActive (true);
			gsh.turn_off_all_cameras ();
			// Making the body kinematic stops physics from moving the truck before it is
			// teleported below.
			GetComponent<Rigidbody> ().isKinematic = true;
			gsh.hide_all_game_play_buttons ();
			mixerPumpButton.SetActive (true);
			mixerBelt.GetComponent<Animator>().enabled = true;

			MixerTruck.transform.root.position = GameObject.Find ("Spawn Here").transform.position;
			MixerTruck.transform.root.eulerAngles = GameObject.Find ("Spawn Here").transform.eulerAngles;
			PlayerPrefs.SetString ("Level2Tasks", "done");
		}
	}

	IEnumerator delayed_TurnOff(GameObject helper){
		yield return new WaitForSeconds (1.5f);
		helper.SetActive (false);
	}

	void OnTriggerStay(Collider col){
		
		// This runs on every physics step of overlap and reapplies the green material and the
		// filling state each time.
		if ((col.transform.name.Equals ("Parking Spot")) && (!donewithFilling)) {
			col.transform.gameObject.GetComponent<MeshRenderer> ().material = green;
			col.transform.GetChild (0).gameObject.SetActive (false);
			concreteMixture.SetActive (true);
			concreteMixerSlider.SetActive (true);
			fillingState = true;
		}
		
	}

	void OnTriggerExit(Collider col){
		
		// Leaving hides the slider but keeps its value, so the fill picks up where it stopped when
		// the truck parks again.
		if ((col.transform.name.Equals ("Parking Spot")) && (!donewithFilling)) {
			col.transform.gameObject.GetComponent<MeshRenderer> ().material = red;
			col.transform.GetChild (0).gameObject.SetActive (true);
			concreteMixture.SetActive (false);
			concreteMixerSlider.SetActive (false);
			fillingState = false;
		}

	}

	public void displaySecondary_Objective(string text){
		gsh.secondaryDailoug (text);
	}

	/// <summary>
	/// Releases every held drive input so the vehicle does not keep acting on a button that was
	/// down.
	/// </summary>
	public void turnOff_MovemenetControls(){
		vsi.accelerator_up ();
		vsi.reverse_up ();
		vsi.brake_up ();
		vsi.leftTurn_up ();
		vsi.rightTurn_up ();
	}
}
