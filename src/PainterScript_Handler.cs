/*
 * Runs a painting level's UI. Each of three buttons shows its own painter panel and hides the
 * other two, and donePainting starts a timed finale. The finale hides the gameplay buttons, plays
 * the fireworks sound and switches the camera perspective three times. It then moves to the
 * level-complete camera and finally opens the completion dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PainterScript_Handler : MonoBehaviour {

	public GameObject roofPainter_Panel;
	public GameObject wallPainter_Panel;
	public GameObject doorPainter_Panel;

	public GameObject fireWorks;
	public GameObject levelCompleteCamera;


	public Gameplay_Script_Handler gsh;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void roof_painter_button(){
		roofPainter_Panel.SetActive (true);
		wallPainter_Panel.SetActive (false);
		doorPainter_Panel.SetActive (false);
	}

	public void wall_painter_button(){
		roofPainter_Panel.SetActive (false);
		wallPainter_Panel.SetActive (true);
		doorPainter_Panel.SetActive (false);
	}

	public void door_painter_button(){
		roofPainter_Panel.SetActive (false);
		wallPainter_Panel.SetActive (false);
		doorPainter_Panel.SetActive (true);
	}

	/// <summary>
	/// Expects scene objects named "Applying Paint Sound" and "FireWorks" to carry AudioSources,
	/// since both are found by name.
	/// </summary>
	public void donePainting(){
		fireWorks.SetActive (true);
		GameObject.Find ("Applying Paint Sound").GetComponent<AudioSource> ().Play ();
		StartCoroutine (delayed_levelComplete ());
	} 
		
	/// <summary>
	/// The dialog appears 0.2 + 3 × 1.5 + 8 = 12.7 seconds after the finale starts.
	/// </summary>
	IEnumerator delayed_levelComplete(){
		gsh.hide_all_game_play_buttons ();
		yield return new WaitForSeconds (0.2f);
		GameObject.Find ("FireWorks").GetComponent<AudioSource> ().Play ();
		gsh.change_camera_prespective ();
		yield return new WaitForSeconds (1.5f);
		gsh.change_camera_prespective ();
		yield return new WaitForSeconds (1.5f);
		gsh.change_camera_prespective ();
		yield return new WaitForSeconds (1.5f);
		gsh.turn_off_all_cameras ();
		levelCompleteCamera.SetActive (true);
		yield return new WaitForSeconds (8.0f);
		GameObject.Find ("FireWorks").GetComponent<AudioSource> ().Stop ();
		gsh.level_complete_dailoug ();
	}
		
}
