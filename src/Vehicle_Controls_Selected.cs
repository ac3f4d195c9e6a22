/*
 * Drives the special controls of several construction vehicles and a bus from one component, with
 * inspector flags such as using_dumper_truck or using_MixerTruck choosing which parts are live.
 * Start applies a camera preset on the shared VehicleCameraController for each set flag. Update
 * polls the two on-screen joysticks every frame to rotate excavator joints or move the crane, and
 * drains or fills the mixer's concrete. UI buttons call the public toggle methods, which count
 * presses in int fields, act on the first and second press, and reset to zero. Coroutines delay
 * effects, camera switches and the level-complete dialog shown through Gameplay_Script_Handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EVP;
using CnControls;
using UnityEngine.SceneManagement;


public class Vehicle_Controls_Selected : MonoBehaviour {

	public VehicleCameraController vcc;
	public Gameplay_Script_Handler gsh;


	//========================================
	//Joystick
	public SimpleJoystick simpleJoystick_Horizontal;
	public SimpleJoystick simpleJoystick_Vertical;

	//========================================
	//vehicle Camera
	public GameObject dumperTruck_WithAnimatorController;
	public GameObject dumper_Camera;

	public GameObject dust_particle_emitter;
	public GameObject sand_in_dumper;
	public GameObject sand_on_place;
	public GameObject sandFloor_SpawnArea;

	public GameObject tarParticles;	//roadPatcher

	public GameObject dumperButton;
	public Sprite dumper_up;
	public Sprite dumper_down;
	/// <summary>
	/// Press counter shared by both dumper toggles: 1 raises, 2 lowers and resets to 0.
	/// </summary>
	public int dumper_counter;
	public bool using_dumper_truck;
	/// <summary>
	/// Current tipper direction in the road patcher flow, set at once on each press so delayed
	/// steps can compare against it.
	/// </summary>
	public bool tipperUp; //roadPatcher

	//========================================
	//Escavator
	public bool using_escavatorControls;

	public bool escavatorHandDown;
	public bool escavatorHandUp;
	public bool hand_down;
	public bool hand_up;

	public float rotationValue;
	public float rotationValueArm;
	public float clamp_valueForeArm;
	public float clamp_valueArm;

	public GameObject escavatorBody;
	public GameObject escavatorForeArm;
	public GameObject escavatorArm;
	public GameObject escavatorHand;
	public GameObject escavator_escavateCamera;
	public int escavatorCounter;

	public bool using_roadRollerControls;

	//========================================
	//MixerTruck
	public bool using_MixerTruck;
	public bool start_descreasing;
	public bool onceCalled;
	public bool mixerEmpty;

	public bool startFilling_Solution;
	public bool onceComplete;

	public GameObject concreteSolution;
	public GameObject dumpingCamera;
	public GameObject mixerSolutionInTruck_Slider;
	public GameObject mixerTruck;

	public GameObject mixerPumpSolution;
	public GameObject pump_SolutionButton;

	public GameObject mixerBelt;
	public GameObject mixerSendingButton;
	public GameObject mixerSliderSolution;
	public GameObject mixerCamera;
	/// <summary>
	/// Press counters for mixer dumping and pumping; dumping cycles 1, then 2 back to 0.
	/// </summary>
	public int mixerDumpControlState;
	public int mixerPumpControlState;

	/// <summary>
	/// Index into concreteSolutionFilling of the piece currently shrinking; reaching 10 ends
	/// filling, so the array needs at least ten entries.
	/// </summary>
	public int currentSize;
	public DumpingForStation_Mixer dumpingForStation_Mixer;
	public GameObject[] concreteSolutionFilling;

	//============================
	//crane

	public bool using_craneMachinery;
	public GameObject craneCamera;
	public GameObject craneRotatableBody;
	public GameObject rope_Propeller;
	public GameObject crane_handMovement;
	public float rotationValue_Crane;
	public float clamp_valueRope_Propller;

	public float propeller_MovementSpeed;
	public float crane_HandMovementSpeed;

	/// <summary>
	/// Limit flags for the crane rope and hand: set when a limit is reached, they block further
	/// motion in that direction until the stick is pushed the other way, which clears them.
	/// </summary>
	public bool atEndofPropeller_Movement_start;
	public bool atEndofPropeller_Movement_edge;
	public bool atEndofHand_Movement_start;
	public bool atEndofHand_Movement_end;

	//=======================================================
	// pick up bus
	public bool using_pickUpBus;
	public bool busDoorStatus;      //if true open else close
	public GameObject busDoorState_Button;
	public GameObject busAnimatorComponent;
	public GameObject busDoorCamera;
	/// <summary>
	/// Door press counter: 1 opens, 2 closes and resets to 0.
	/// </summary>
	public int busDoorState_Value;
	public Sprite busDoorState_Open;
	public Sprite busDoorState_Close;

	//==============================================
	//roadPainter
	public bool using_RoadPainter;
	//==============================================
	public bool levelComplete_DumpTruck;
	public GameObject levelCompleteCamera;



	// Use this for initialization
	void Start () {

		// The flags are independent, so several set flags apply several presets in order, each
		// starting its own one-second pause.
		if(using_dumper_truck){
			dumper_truk_camera_settings ();
			}
		if(using_escavatorControls){
			escavator_camera_settings ();
		}
		if(using_roadRollerControls){
			road_roller_camera_settings ();
		}

		if (using_MixerTruck) {
			mixerTruck_camera_settings ();
		}

		// The crane has no preset; it only switches on its own camera.
		if (using_craneMachinery) {
			craneCamera.SetActive (true);
		}
		if (using_pickUpBus) {
			pickUpBus_camera_settings ();
		}
		if (using_RoadPainter) {
			roadPainter_camera_settings ();
		}

			
		}

	public void dumper_truk_camera_settings(){ //fixed camera angle for dumper truk
		vcc.camera_for_dumperTruck();
		StartCoroutine (delayed_change ());
	}

	public void escavator_camera_settings(){//fixed angle camera settings with adjusted fov
		vcc.camera_for_Escavator();
		StartCoroutine (delayed_change ());
	}

	public void road_roller_camera_settings(){
		vcc.camera_for_RoadRoller ();
		StartCoroutine (delayed_change ());
	}

	public void mixerTruck_camera_settings(){
		vcc.camera_for_MixerTruck ();
		StartCoroutine (delayed_change ());
	}

	public void pickUpBus_camera_settings(){
		vcc.camera_for_Bus ();
		StartCoroutine (delayed_change ());
	}

	public void roadPainter_camera_settings(){
		vcc.camera_for_RoadPainter ();
		StartCoroutine (delayed_change ());
	}

	/// <summary>
	/// Keeps the camera controller off for one second after a preset is applied, then turns it back
	/// on; each preset method starts this right after changing vcc.
	/// </summary>
	IEnumerator delayed_change(){
		vcc.enabled = false;
		yield return new WaitForSeconds (1f);
		vcc.enabled = true;	
	}

	/// <summary>
	/// Setting the flag here is what enables the excavator branch of Update;
	/// escavator_EscavateControls_Off hides the camera but leaves the flag set, so joystick control
	/// continues.
	/// </summary>
	public void escavator_EscavateControls_Initialize(){
		escavator_escavateCamera.SetActive (true);
		using_escavatorControls = true;
	}
	public void escavator_EscavateControls_Off(){
		escavator_escavateCamera.SetActive (false);
	}

	void Update (){

		// Rotations are fixed steps per frame, not scaled by Time.deltaTime, so their speed
		// follows the frame rate. Each check also requires the joystick to be pressed and its axis
		// to carry the expected name.
		if(using_escavatorControls){

			//rotating body
			if (simpleJoystick_Horizontal.HorizintalAxis_Value > 0.5f && simpleJoystick_Horizontal.joystickPress_state && simpleJoystick_Horizontal.HorizintalAxis.Name.Equals ("Horizontal")) {
				escavatorBody.transform.localEulerAngles = new Vector3 (0f, escavatorBody.transform.localEulerAngles.y + rotationValue, 0f);
			} else if (simpleJoystick_Horizontal.HorizintalAxis_Value < -0.2f && simpleJoystick_Horizontal.joystickPress_state && simpleJoystick_Horizontal.HorizintalAxis.Name.Equals ("Horizontal")) {
				escavatorBody.transform.localEulerAngles = new Vector3 (0f, escavatorBody.transform.localEulerAngles.y - rotationValue, 0f);
			}

			//rotating Hand
			if (simpleJoystick_Horizontal.VerticalAxis_Value > 0.3f && simpleJoystick_Horizontal.joystickPress_state && simpleJoystick_Horizontal.VerticalAxis.Name.Equals ("Vertical")) {
				float val = escavatorHand.transform.localEulerAngles.x - rotationValueArm;
				escavatorHand.transform.localEulerAngles = new Vector3 (val, 0f, 0f);
				hand_up = false;
				hand_down = true;
			} else if (simpleJoystick_Horizontal.VerticalAxis_Value < -0.3f && simpleJoystick_Horizontal.joystickPress_state && simpleJoystick_Horizontal.VerticalAxis.Name.Equals ("Vertical")) {
				float val = escavatorHand.transform.localEulerAngles.x + rotationValueArm;
				escavatorHand.transform.localEulerAngles = new Vector3 (val, 0f, 0f);
				hand_up = true;
				hand_down = false;
			}
		
			//rotating forearm
			if (simpleJoystick_Vertical.VerticalAxis_Value >= 0.2f && simpleJoystick_Vertical.joystickPress_state && simpleJoystick_Vertical.VerticalAxis.Name.Equals ("Vertical")) {
				float val = escavatorForeArm.transform.localEulerAngles.x - rotationValue;
				clamp_valueForeArm = Mathf.Clamp (val, 0f, 5f);
				escavatorForeArm.transform.localEulerAngles = new Vector3 (clamp_valueForeArm, 0f, 0f);
			} else if (simpleJoystick_Vertical.VerticalAxis_Value <= -0.2f && simpleJoystick_Vertical.joystickPress_state && simpleJoystick_Vertical.VerticalAxis.Name.Equals ("Vertical")) {
				float val = escavatorForeArm.transform.localEulerAngles.x + rotationValue;
				clamp_valueForeArm = Mathf.Clamp (val, 0f, 15f);
				escavatorForeArm.transform.localEulerAngles = new Vector3 (clamp_valueForeArm, 0f, 0f);
			}


			//rotating arm
			if (simpleJoystick_Vertical.HorizintalAxis_Value > 0.2f && simpleJoystick_Vertical.joystickPress_state && simpleJoystick_Vertical.HorizintalAxis.Name.Equals ("Horizontal")) {
				float val = escavatorArm.transform.localEulerAngles.x - rotationValue;
				clamp_valueArm = Mathf.Clamp (val, 0f, 5f);
				escavatorArm.transform.localEulerAngles = new Vector3 (val, 0f, 0f);
			} else if (simpleJoystick_Vertical.HorizintalAxis_Value < -0.2f && simpleJoystick_Vertical.joystickPress_state && simpleJoystick_Vertical.HorizintalAxis.Name.Equals ("Horizontal")) {
				// Moving the arm this way only happens while its x angle is above 30 degrees.
				if (escavatorArm.transform.localEulerAngles.x > 30) {
					float val = escavatorArm.transform.localEulerAngles.x + rotationValue;
					escavatorArm.transform.localEulerAngles = new Vector3 (val, 0f, 0f);
				}
			}


		}

		// Crane input runs only while the handler allows rotation. Body yaw steps by
		// rotationValue_Crane with x pinned at 270.
		if(using_craneMachinery && gsh.canCraneRotate){
			//crane rotation
			if (simpleJoystick_Horizontal.HorizintalAxis_Value > 0f && simpleJoystick_Horizontal.joystickPress_state && simpleJoystick_Horizontal.HorizintalAxis.Name.Equals ("Horizontal")) {
				craneRotatableBody.transform.localEulerAngles = new Vector3 (270f, craneRotatableBody.transform.localEulerAngles.y + rotationValue_Crane, 0f);
			} else if (simpleJoystick_Horizontal.HorizintalAxis_Value < 0f && simpleJoystick_Horizontal.joystickPress_state && simpleJoystick_Horizontal.HorizintalAxis.Name.Equals ("Horizontal")) {
				craneRotatableBody.transform.localEulerAngles = new Vector3 (270f, craneRotatableBody.transform.localEulerAngles.y - rotationValue_Crane, 0f);
			}

			//rope propeller
			if (simpleJoystick_Vertical.HorizintalAxis_Value == -1f && simpleJoystick_Vertical.joystickPress_state && simpleJoystick_Vertical.HorizintalAxis.Name.Equals ("Horizontal")) {
				if (rope_Propeller.transform.localPosition.y > -64f) {
					atEndofPropeller_Movement_start = true;
					atEndofPropeller_Movement_edge = false;
				} else if (!atEndofPropeller_Movement_start) {
						atEndofPropeller_Movement_edge = false;
						rope_Propeller.transform.localPosition = new Vector3 (rope_Propeller.transform.localPosition.x, rope_Propeller.transform.localPosition.y + propeller_MovementSpeed, rope_Propeller.transform.localPosition.z);
					}

				} else if (simpleJoystick_Vertical.HorizintalAxis_Value == 1f && simpleJoystick_Vertical.joystickPress_state && simpleJoystick_Vertical.HorizintalAxis.Name.Equals ("Horizontal")) {
					if (rope_Propeller.transform.localPosition.y <= -420.0f) {
						atEndofPropeller_Movement_start = false;
						atEndofPropeller_Movement_edge = true;
					} else if (!atEndofPropeller_Movement_edge) {
							atEndofPropeller_Movement_start = false;
							rope_Propeller.transform.localPosition = new Vector3 (rope_Propeller.transform.localPosition.x, rope_Propeller.transform.localPosition.y - propeller_MovementSpeed, rope_Propeller.transform.localPosition.z);
						}

				} else if (simpleJoystick_Vertical.VerticalAxis_Value == 1f && simpleJoystick_Vertical.joystickPress_state && simpleJoystick_Vertical.VerticalAxis.Name.Equals ("Vertical")) {
					// The hand stops at x -2.7 on this end; each move also resets its local y and
					// z to 0.
					if (crane_handMovement.transform.localPosition.x >= -2.7f) {
						atEndofHand_Movement_start = true;
						atEndofHand_Movement_end = false;
					} else if (!atEndofHand_Movement_start) {
							atEndofHand_Movement_end = false;
							crane_handMovement.transform.localPosition = new Vector3 (crane_handMovement.transform.localPosition.x + crane_HandMovementSpeed, 0, 0);
						}

				} else if (simpleJoystick_Vertical.VerticalAxis_Value == -1f && simpleJoystick_Vertical.joystickPress_state && simpleJoystick_Vertical.VerticalAxis.Name.Equals ("Vertical")) {
					Debug.Log ("Tomas Level: " + SceneManager.GetActiveScene ().name);
					// Level11 stops the hand at -24 instead of -27.4.
					if (SceneManager.GetActiveScene ().name == "Level11") {
						if (crane_handMovement.transform.localPosition.x <= -24f) {
							atEndofHand_Movement_start = false;
							atEndofHand_Movement_end = true;
						} else if (!atEndofHand_Movement_end) {
								atEndofHand_Movement_start = false;
								crane_handMovement.transform.localPosition = new Vector3 (crane_handMovement.transform.localPosition.x - crane_HandMovementSpeed, 0, 0);
							}
					} else {
						if (crane_handMovement.transform.localPosition.x <= -27.4f) {
							atEndofHand_Movement_start = false;
							atEndofHand_Movement_end = true;
						} else if (!atEndofHand_Movement_end) {
								atEndofHand_Movement_start = false;
								crane_handMovement.transform.localPosition = new Vector3 (crane_handMovement.transform.localPosition.x - crane_HandMovementSpeed, 0, 0);
							}
					}

				}
			}

			if(using_MixerTruck){

				// Drains the truck's slider by 0.15 per frame. Once it drops below 0.1, the
				// one-time block marks the mixer empty, stops its animator and calls
				// mixerDumping_Controls, which acts as the second press because dumping had set
				// the state to 1, hiding the concrete and its camera.
				if (start_descreasing) {
					if (!mixerEmpty) {
						mixerSolutionInTruck_Slider.GetComponent<Slider> ().value -= 0.15f;
					}
					if (mixerSolutionInTruck_Slider.GetComponent<Slider> ().value < 0.1f && !onceCalled) {
						mixerEmpty = true;
						onceCalled = true;
						mixerTruck.GetComponent<Animator> ().enabled = false;

						mixerDumping_Controls ();
					}
				}


		
			// Each piece's y scale drops 0.01 per frame until it passes -0.99, then the next piece
			// starts; from a scale of 1 that is about 200 frames per piece. The pump slider falls
			// 0.15 per frame alongside.
			if (startFilling_Solution && currentSize != 10) {
				if (concreteSolutionFilling [currentSize].transform.localScale.y > -0.99f) {
					concreteSolutionFilling [currentSize].transform.localScale = new Vector3 (1f, concreteSolutionFilling [currentSize].transform.localScale.y - 0.01f, 1f);
				} else {
					currentSize++;
				}
				mixerSliderSolution.GetComponent<Slider> ().value -= 0.15f;
			} else if (!onceComplete && currentSize == 10) {
				onceComplete = true;
				pump_SolutionButton.SetActive (false);
				mixerPumpSolution.SetActive (false);
				StartCoroutine (delayed_levelComplete ());
			}

		}
	}


	//dumper trick
	public void dumperTruck_Controller(){
		// First press raises and dumps, second lowers. Sounds are found by object name, so those
		// objects must exist in the scene.
		dumper_counter++;
		if (dumper_counter == 1) {
			dumper_Camera.SetActive (true);

			GameObject.Find ("Dumper Up").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("Dumper Dumping Sound").GetComponent<AudioSource> ().Play ();

			gsh.turn_off_all_cameras ();

			dumperButton.GetComponent<Button> ().interactable = false;

			dumperTruck_WithAnimatorController.GetComponent<Animator> ().SetBool ("Dumper Truck", true);
			// Moves the sand pile into place while it is still hidden;
			// delay_for_sand_place_display shows it two seconds later.
			sand_on_place.transform.position = sandFloor_SpawnArea.transform.position;
			sand_on_place.transform.eulerAngles = sandFloor_SpawnArea.transform.eulerAngles;
			dumperButton.GetComponent<Image> ().sprite = dumper_up;
			StartCoroutine (delay_for_sand_place_display ());

			// The button stays disabled until this four-second coroutine re-enables it, so a
			// second press can't cut the dump short.
			StartCoroutine (delay_till_animation_plays (4f));

		}
		if (dumper_counter == 2) {
			dumperButton.GetComponent<Button> ().interactable = false;

			GameObject.Find ("Escavator Stop Sound").GetComponent<AudioSource> ().Play ();

			dumperTruck_WithAnimatorController.GetComponent<Animator> ().SetBool ("Dumper Truck", false);
			dumperButton.GetComponent<Image> ().sprite = dumper_down;
			dumper_counter = 0;
			dumper_Camera.SetActive (false);

			// levelComplete_DumpTruck chooses between the level-complete sequence and returning to
			// the main camera.
			if (levelComplete_DumpTruck) {
				StartCoroutine (delayed_levelComplete ());
			} else {
				gsh.main_camera.SetActive (true);
			}

		}
	}

	//roadPatcher
	public void dumperTruck_ControllerRoadPatcher(){
		// Same counter as dumperTruck_Controller; tipperUp changes immediately so a delayed step
		// from the previous press can tell it is outdated.
		dumper_counter++;
		if (dumper_counter == 1) {
			tipperUp = true;

			dumperTruck_WithAnimatorController.GetComponent<Animator> ().SetBool ("Dumper Truck", true);
			GameObject.Find ("Dumper Up").GetComponent<AudioSource> ().Play ();
			dumperButton.GetComponent<Image> ().sprite = dumper_up;
			StartCoroutine (delayedDumperRoadTar (true));

		}
		if (dumper_counter == 2) {
			tipperUp = false;
			dumperTruck_WithAnimatorController.GetComponent<Animator> ().SetBool ("Dumper Truck", false);
			// The loop stops at once, while the particles are hidden two seconds later.
			GameObject.Find ("Dumper Dumping Sound Looping").GetComponent<AudioSource> ().Stop ();

			dumperButton.GetComponent<Image> ().sprite = dumper_down;
			dumper_counter = 0;
			StartCoroutine (delayedDumperRoadTar (false));

		}
	}
	/// <summary>
	/// true shows the particles and starts the loop; false only hides the particles. Neither runs
	/// if the tipper was moved the other way in the meantime.
	/// </summary>
	IEnumerator delayedDumperRoadTar(bool raised){
		yield return new WaitForSeconds(2f);
		if (raised != tipperUp) yield break;
		if (raised) {
			GameObject.Find ("Dumper Dumping Sound Looping").GetComponent<AudioSource> ().Play ();

		}

		tarParticles.SetActive (raised);
	}

	//mixer functions
	public void mixerDumping_Controls(){
		// Example: a first press with concrete left starts pouring and sets start_descreasing for
		// Update; a second press stops and resets to 0. A first press on an empty mixer does
		// nothing but still counts, so the next press is handled as the stop.
		mixerDumpControlState++;
		if (mixerDumpControlState == 1 && !mixerEmpty) {
			concreteSolution.SetActive (true);
			dumpingCamera.SetActive (true);
			start_descreasing = true;
			// Also signals dumpingForStation_Mixer through its pumpAndMixerSlider flag.
			dumpingForStation_Mixer.pumpAndMixerSlider = true;
			GameObject.Find ("Dumper Dumping Sound Looping").GetComponent<AudioSource> ().Play ();
		}
		if (mixerDumpControlState == 2) {
			concreteSolution.SetActive (false);
			dumpingCamera.SetActive (false);
			start_descreasing = false;
			mixerDumpControlState = 0;
		}
	}
	public void mixerPump_Controls(){
		// Each press starts filling in Update and hides the send button; the pump effect and
		// camera animation follow two seconds later.
		mixerPumpControlState++;

		StartCoroutine (delayedPumpSpawn ());
		startFilling_Solution = true;
		mixerSendingButton.SetActive (false);
	}

	IEnumerator delayedPumpSpawn(){
		yield return new WaitForSeconds(2f);
		mixerCamera.GetComponent<Animator> ().enabled = true;
		mixerPumpSolution.SetActive (true);
	}

	//bus controls
	public void busDoorState_Function(){
		busDoorState_Value++;
		// First press opens the door, switches to the door camera and hides the button. Second
		// press closes it, restores the other buttons through the Bus object's
		// Parking_BusDetector, hands the rigidbody to physics and returns to the main camera after
		// two seconds.
		if (busDoorState_Value == 1) {
			busDoorState_Button.GetComponent<Image> ().sprite = busDoorState_Open;
			busDoorStatus = true;
			busDoorCamera.SetActive (true);
			gsh.turn_off_all_cameras ();
			busAnimatorComponent.GetComponent<Animator> ().SetInteger ("bus_door_state", 1);
			GameObject.Find ("Bus Doors").GetComponent<AudioSource> ().Play ();
			busDoorState_Button.SetActive (false);
			StartCoroutine (delayedButtonState ());
		
		}
		if (busDoorState_Value == 2) {
			busDoorState_Button.GetComponent<Image> ().sprite = busDoorState_Close;
			busDoorStatus = false;

			busAnimatorComponent.GetComponent<Animator> ().SetInteger ("bus_door_state", 2);
			GameObject.Find ("Bus").GetComponent<Parking_BusDetector> ().showAllButtons_GP ();
			GameObject.Find ("Bus Doors").GetComponent<AudioSource> ().Play ();
			busAnimatorComponent.GetComponent<Rigidbody> ().isKinematic = false;
			busDoorState_Button.GetComponent<Button> ().interactable = false;
			StartCoroutine (delayedCameraState());
			busDoorState_Value = 0;
		}
	}

	/// <summary>
	/// Runs on this component, so it keeps counting while the button object is inactive; the button
	/// becomes usable seven seconds later.
	/// </summary>
	IEnumerator delayedButtonState(){
		busDoorState_Button.GetComponent<Button> ().interactable = false;
		yield return new WaitForSeconds (7f);
		busDoorState_Button.GetComponent<Button> ().interactable = true;
	}

	IEnumerator delayedCameraState(){
		yield return new WaitForSeconds (2f);
		busDoorCamera.SetActive (false);
		gsh.main_camera.SetActive (true);
	}

	/// <summary>
	/// Only Level1 and Level2 wait, 4 and 5 seconds; in other scenes the dialog opens in the same
	/// frame the coroutine starts. levelCompleteCamera is optional.
	/// </summary>
	IEnumerator delayed_levelComplete(){
		if (levelCompleteCamera != null) {
			levelCompleteCamera.SetActive (true);
		}

		gsh.hide_all_game_play_buttons ();

		if (SceneManager.GetActiveScene ().name == "Level1") {
			yield return new WaitForSeconds (4f);
		}

		if (SceneManager.GetActiveScene ().name == "Level2") {
			yield return new WaitForSeconds (5f);
		}

		gsh.level_complete_dailoug ();
	}

	IEnumerator delay_for_sand_place_display(){
		yield return new WaitForSeconds (2f);
		dust_particle_emitter.SetActive (true);
		sand_in_dumper.GetComponent<Animator> ().enabled = true;
		sand_on_place.SetActive (true);
		// Records in PlayerPrefs that the Level1 task is done, whichever scene runs this.
		PlayerPrefs.SetString ("Level1Tasks", "done");
	}

	IEnumerator delay_till_animation_plays(float delay){
		yield return new WaitForSeconds (delay);
		dumperButton.GetComponent<Button> ().interactable = true;
		dust_particle_emitter.SetActive (false);
		sand_in_dumper.SetActive (false);

		// In Level1 the truck lowers itself by calling the controller again as the second press.
		if (SceneManager.GetActiveScene ().name == "Level1") {
			dumperTruck_Controller ();
		}


	}
}
