/*
 * Runs the bus stage. Entering either parking-spot trigger starts a coroutine that fills
 * gsh.parkingImage while the bus stays inside. A full fill marks the spot green, hides the driving
 * buttons, enables the door button and sets a once flag. Update then waits for vcs.busDoorStatus
 * and plays one cutscene coroutine. At the first spot, workers walk off and control returns to the
 * player. At the final spot, the bus passengers appear one by one, and then the level-complete
 * sequence runs. Leaving a spot resets the fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Parking_BusDetector : MonoBehaviour {

	public Material green;
	public Material red;
	public Gameplay_Script_Handler gsh;
	public EVP.VehicleStandardInput vsi;
	public Vehicle_Controls_Selected vcs;

	public GameObject arrow;
	public GameObject parkingSpot;
	public GameObject doorOpeningButton;
	public GameObject levelCompleteCamera;
	public GameObject finalParkingSpot;
	public GameObject arrowFinal;
	public GameObject[] allPersons;
	public GameObject[] gamePlayButtons;
	public GameObject[] allPersonInBus;
	public Simple_Arrow_LookAt sala;

	public bool once_finalSpot;
	public bool once_firstSpot;

	private bool isEnter;
	private bool isParked;

	void Start () {
		
	}
	

	/// <summary>
	/// Each call waits, then either adds 0.01 and schedules itself again or stops. A full fill
	/// takes about 100 steps, which is at least about one second. When isEnter was cleared by
	/// OnTriggerExit, the chain ends without doing anything.
	/// </summary>
	IEnumerator fillParkingImage(Collider col){
		yield return new WaitForSeconds (0.01f);

		if (gsh.parkingImage.fillAmount < 1 && isEnter == true){
			gsh.parkingImage.fillAmount = gsh.parkingImage.fillAmount + 0.01f;
			StartCoroutine (fillParkingImage (col));
		} else{
			
			if (isEnter && gsh.parkingImage.fillAmount >= 1f){
				// Once isParked is set, OnTriggerExit no longer turns a spot red.
				isParked = true;
				if (col.transform.name.Equals ("Parking Spot")) {
					col.transform.gameObject.GetComponent<MeshRenderer> ().material = green;
					for (int a = 0; a < gamePlayButtons.Length; a++) {
						gamePlayButtons [a].SetActive (false);
					}
					doorOpeningButton.GetComponent<Button> ().interactable = true;
					once_firstSpot = true;
					vsi.brake_down ();
					// The body is frozen half a second after the brake is pressed.
					StartCoroutine (delayedRigidBodyPause ());
				}

				if (col.transform.name.Equals ("Parking Spot Final")) {
					col.transform.gameObject.GetComponent<MeshRenderer> ().material = green;

					for (int a = 0; a < gamePlayButtons.Length; a++) {
						gamePlayButtons [a].SetActive (false);
					}

					doorOpeningButton.GetComponent<Button> ().interactable = true;
					// The spot and its first child are saved so that delayed_TruckResponseFinal
					// can hide them later.
					finalParkingSpot = col.transform.gameObject;
					arrowFinal = col.transform.GetChild (0).gameObject;
					once_finalSpot = true;
					vsi.brake_down ();
				}
				isEnter = false;
				gsh.parkingImage.fillAmount = 0f;
			}
		}
	}

	void Update(){
		// Update polls the door state. Each once flag is cleared before its coroutine starts, so
		// every cutscene runs a single time per parking.
		if (once_firstSpot && vcs.busDoorStatus) {
			once_firstSpot = false;
			StartCoroutine (delayed_TruckResponse ());
		}

		if (once_finalSpot && vcs.busDoorStatus){
			once_finalSpot = false;
			StartCoroutine (delayed_TruckResponseFinal());
		}
	}
	
	void OnTriggerEnter(Collider col){
		
		if (col.transform.name.Equals ("Parking Spot") || (col.transform.name.Equals ("Parking Spot Final"))) {
			
			isEnter = true;
			// Each entry starts a new fill chain, which runs only while isEnter stays true.
			StartCoroutine (fillParkingImage(col));
		}

		if (col.transform.root.tag.Equals ("Destination_Helper")) {
			StartCoroutine (delayed_TurnOff (col.transform.gameObject));
		}
	}

	IEnumerator delayedRigidBodyPause(){
		yield return new WaitForSeconds (0.5f);
		GetComponent<Rigidbody> ().isKinematic = true;
	}

	IEnumerator delayed_TurnOff(GameObject helper){
		yield return new WaitForSeconds (1.0f);
		helper.SetActive (false);
	}

	public void showAllButtons_GP(){
		for (int a = 0; a < gamePlayButtons.Length; a++) {
			gamePlayButtons [a].SetActive (true);
		}
	}

	/// <summary>
	/// Timeline: 0.5 s, then workers start the walk animation. After 1 s they start moving. After
	/// 5.5 s the main camera, physics and door button come back. After 2 more seconds the first
	/// spot is removed.
	/// </summary>
	IEnumerator delayed_TruckResponse(){
		yield return new WaitForSeconds (0.5f);
		parkingSpot.GetComponent<MeshRenderer>().enabled = false;
		arrow.SetActive(false);
		gsh.turn_off_all_cameras ();
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;

		for (int a = 0; a < allPersons.Length; a++) {
			
			allPersons [a].GetComponent<Animator> ().SetBool ("constructorWorker_Walk", true);
		}
		yield return new WaitForSeconds (1.0f);

		for (int b = 0; b < allPersons.Length; b++) {
			allPersons [b].GetComponent<ConstructorWorkerWalking_State> ().startWalking = true;
		}
		yield return new WaitForSeconds (5.5f);
		gsh.secondaryDailoug ("将道路施工人员运送到建筑区域。");
		gsh.main_camera.SetActive (true);
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		turnOff_MovemenetControls ();
		doorOpeningButton.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		parkingSpot.SetActive(false);
	}

	/// <summary>
	/// Passengers are enabled one per second. With N passengers, about 1.5 + N seconds pass before
	/// the level-complete sequence starts.
	/// </summary>
	IEnumerator delayed_TruckResponseFinal(){
		yield return new WaitForSeconds (0.5f);
		finalParkingSpot.GetComponent<MeshRenderer>().enabled = false;
		arrowFinal.SetActive(false);
		gsh.turn_off_all_cameras ();
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;

		for (int a = 0; a < allPersonInBus.Length; a++) {
			
			allPersonInBus [a].SetActive (true);
			allPersonInBus [a].GetComponent<ConstructorWorkerWalking_State> ().startWalking = true;
			yield return new WaitForSeconds (1.0f);
		}
		parkingSpot.SetActive (false);
		yield return new WaitForSeconds (1.0f);
		StartCoroutine (delayed_levelComplete());
	}
	/// <summary>
	/// The level-complete camera is shown for 5 s before the dialogue opens.
	/// </summary>
	IEnumerator delayed_levelComplete(){
		levelCompleteCamera.SetActive (true);
		gsh.hide_all_game_play_buttons ();
		yield return new WaitForSeconds (5.0f);
		gsh.level_complete_dailoug ();
	}

	/// <summary>
	/// Leaving a spot drops any partial progress, so the fill starts again from zero on the next
	/// entry.
	/// </summary>
	void OnTriggerExit(Collider col){

		if (col.transform.name.Equals ("Parking Spot") || (col.transform.name.Equals ("Parking Spot Final"))) {
			isEnter = false;
			gsh.parkingImage.fillAmount = 0f;
		}

		if (!isParked) {
			if (col.transform.name.Equals ("Parking Spot") || (col.transform.name.Equals ("Parking Spot Final"))) {
				col.transform.gameObject.GetComponent<MeshRenderer> ().material = red;
			}
		}
	}

	/// <summary>
	/// Releases every held drive input. delayed_TruckResponse calls this when it gives control back
	/// to the player.
	/// </summary>
	public void turnOff_MovemenetControls(){
		vsi.accelerator_up ();
		vsi.reverse_up ();
		vsi.brake_up ();
		vsi.leftTurn_up ();
		vsi.rightTurn_up ();
	}
}
