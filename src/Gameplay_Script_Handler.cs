/*
 * Runs the flow of a level scene. On load it uses PlayerPrefs flags to choose between an intro cut
 * scene and a resumed second part for Level1 and Level2, starts weather audio for Level9 and
 * Level11, and shows a staged loading screen before the objective dialog or cut scene. UI buttons
 * call its public methods to cycle cameras, switch the excavator and bus light controls, and to
 * pause, restart or leave. Fail and complete dialogs share one flag, so in a scene only the first
 * end event runs its main steps; that step freezes time and advances the unlockLevel and
 * already_level_unlocked keys. next_button_pressed then reads the same keys to pick the scene to
 * load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SWS;

public class Gameplay_Script_Handler : MonoBehaviour {

	/// <summary>
	/// Its first child's first child must hold the Text that objective_text writes into.
	/// </summary>
	public GameObject objective_dailoug;
	/// <summary>
	/// The three gameplay button groups are always hidden or shown together; gp_2 also carries an
	/// Animator that change_camera_prespective disables in Level8.
	/// </summary>
	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;

	/// <summary>
	/// These are camera slots cycled by change_camera_prespective; the change_cameras methods can
	/// reassign them, so each slot holds whichever object was last copied in.
	/// </summary>
	public GameObject main_camera;
	public GameObject second_camera;
	public GameObject third_camera;

	/// <summary>
	/// These are the replacement objects that change_cameras and change_cameras_Esc copy into the
	/// slots above.
	/// </summary>
	public GameObject main_camera_temp;
	public GameObject second_camera_temp;
	public GameObject third_camera_temp;

	/// <summary>
	/// This second replacement pair is copied in by change_cameras2.
	/// </summary>
	public GameObject second_camera_temp2;
	public GameObject third_camera_temp2;

	public GameObject loadingScreenObject;

	public GameObject pause_dailoug;
	public GameObject level_fail;
	public GameObject level_complete;

	public GameObject GP_sound;

	/// <summary>
	/// The first fail or complete dialog sets this flag, and later calls skip their main steps.
	/// Nothing in this class clears it again.
	/// </summary>
	public bool level_complete_or_fail_event;

	public bool displayAdsOnce = false;

	/// <summary>
	/// These are polled in Update and cleared before the matching dialog opens, so setting one to
	/// true fires the dialog once.
	/// </summary>
	public bool level_complete_test;
	public bool level_fail_test;

	/// <summary>
	/// Every listener in this array is disabled on pause and re-enabled on resume.
	/// </summary>
	public AudioListener[] audio;

	public GameObject rate_us_dialoug;

	/// <summary>
	/// changeEscavatorControls keeps exactly one of these two panels active, using the movement
	/// panel's state to decide which way to switch.
	/// </summary>
	public GameObject escavatorMovementControls;
	public GameObject escavatorEscavateControls;
	public Vehicle_Controls_Selected vcs;

	/// <summary>
	/// When true, loadScreenDisplay opens the objective dialog and exits early, which also skips
	/// the Level11 cut scene branch.
	/// </summary>
	public bool displayObjectiveDialoug = false;

	public bool level9 = false;

	public bool canCraneRotate = true;

	public bool roadRollerState = false;
	public bool painterStateDone = false;

	public Cut_Scene_Handler csh;

	public GameObject contract_image;
	public GameObject directionalLight;
	public GameObject escavatorObject;

	public GameObject secDialoug;

	public GameObject cutSceneCamera;
	public GameObject cutSceneGameObject;
	public GameObject explosion;
	public GameObject cutSceneObject;
	public GameObject skip_button11;

	public GameObject busLights;
	public GameObject busLightButton;
	/// <summary>
	/// Between presses this holds 0 (lights off) or 1 (lights on).
	/// </summary>
	public int busLight_Count;
	public Sprite busLight_On;
	public Sprite busLight_Off;

	public GameObject mudOnTruck;
	public GameObject destinationHelpers;
	public GameObject truck;
	/// <summary>
	/// The truck is moved to this object's position and rotation when Level1 or Level2 resumes at
	/// its second part.
	/// </summary>
	public GameObject TruckPostion;
	public GameObject parkingSpot_withEscavator;
	public GameObject escavatorSand;
	public GameObject cutSceneLevel1;
	public GameObject mixer_truckparkingSpot_withFiller;
	public GameObject cutSceneLevel2;
	public Image parkingImage;

	void Awake()
	{
		ConsoliGSSUtills.showBanner();
		// Time.timeScale is global and survives scene loads. The pause and end dialogs leave it at
		// 0, so a scene reached from them would otherwise start frozen and its WaitForSeconds
		// coroutines would never finish.
		Time.timeScale = 1;
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		Debug.Log(PlayerPrefs.GetString("Level1Part1"));
		Debug.Log(SceneManager.GetActiveScene().name);
		Debug.Log(PlayerPrefs.GetString("playLevel1"));
		// A finished first part, with no forced replay (playLevel1 not "yes"), resumes Level1
		// directly at its second part and skips the cut scene.
		if (PlayerPrefs.GetString("Level1Part1") == "done")//level 1
		{
			if ((SceneManager.GetActiveScene().name == "Level1") && (PlayerPrefs.GetString("playLevel1") != "yes"))
			{	
				level1Part2();
			}
		}
		// Level2 keys its second part on the "Level1Part2" flag and on playLevel2.
		if (PlayerPrefs.GetString("Level1Part2") == "done")//level 2
		{
			if ((SceneManager.GetActiveScene().name == "Level2") && (PlayerPrefs.GetString("playLevel2") != "yes"))
			{
				level2Part2();
			}
		}
		ConsoliAds.Instance.LogScreen("User started playing : " + SceneManager.GetActiveScene().name);

			
			// Level9 loops thunder with no end, while Level11 plays a short one-off sequence; both
			// need an active object named "Rain" with an AudioSource.
			if(SceneManager.GetActiveScene().name == "Level9")
			{
				GameObject.Find("Rain").GetComponent<AudioSource>().Play();
				StartCoroutine(delayedThunder());
			}
		if(SceneManager.GetActiveScene().name == "Level11")
		{
			GameObject.Find("Rain").GetComponent<AudioSource>().Play();
			StartCoroutine(delayedThunder_Hurricane());
		}
			// The loading screen runs in every scene and then decides which intro, if any,
			// follows.
			StartCoroutine(loadScreenDisplay());
			Constant.instance.openBanner();
	}

	//Level1 and level 2 coming from testing
	private void level1Part2()
	{
		// This skips the Level1 cut scene: the main camera takes over, the truck appears loaded at
		// TruckPostion, and the excavator spot and sand are hidden.
		main_camera.SetActive(true);
		cutSceneLevel1.SetActive(false);
		mudOnTruck.SetActive(true);
		destinationHelpers.SetActive(true);
		parkingSpot_withEscavator.SetActive(false);
		escavatorSand.SetActive(false);
		truck.transform.position = TruckPostion.transform.position;
		truck.transform.eulerAngles = TruckPostion.transform.eulerAngles;
	}
	private void level2Part2()
	{
		// This is the Level2 counterpart of level1Part2; the truck must carry a ParkingTruck_Mixer
		// component, whose level2_Part2 is called once the truck is placed.
		main_camera.SetActive(true);
		cutSceneLevel2.SetActive(false);
		destinationHelpers.SetActive(true);
		parkingSpot_withEscavator.SetActive(false);
		show_all_game_play_buttons();
		truck.transform.position = TruckPostion.transform.position;
		truck.transform.eulerAngles = TruckPostion.transform.eulerAngles;
		truck.GetComponent<ParkingTruck_Mixer>().level2_Part2();
		show_all_game_play_buttons();
	}
	IEnumerator delayedThunder()
	{
		// The cycle is 5 s of silence, then thunder, then 2 s before a fresh copy of this
		// coroutine starts, so thunder sounds every 7 s while this object stays active.
		yield return new WaitForSeconds(5f);
		GameObject.Find("ThunderStorm").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2f);
		StartCoroutine(delayedThunder());
	}

	IEnumerator delayedThunder_Hurricane()
	{
		// This is a one-off 4 s sequence: thunder at 2 s, then at 4 s a second thunder and
		// screaming start while the rain loop stops.
		yield return new WaitForSeconds(2f);
		GameObject.Find("ThunderStorm").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2f);
		GameObject.Find("ThunderStorm").GetComponent<AudioSource>().Play();
		GameObject.Find("People Screaming").GetComponent<AudioSource>().Play();
		GameObject.Find("Rain").GetComponent<AudioSource>().Stop();
	}

	IEnumerator loadScreenDisplay ()
	{
		// Children are revealed one at a time, 0.2 s apart, so a screen with 5 children stays up
		// about 1 s before it is hidden; the gameplay buttons stay hidden meanwhile.
		loadingScreenObject.SetActive (true);
		hide_all_game_play_buttons ();
		for (int i = 0; i < loadingScreenObject.transform.childCount; i++) {
			loadingScreenObject.transform.GetChild (i).gameObject.SetActive (true);
			yield return new WaitForSeconds (0.2f);
		}
		loadingScreenObject.SetActive (false);
		if (displayObjectiveDialoug) {
			display_objective_dailoug ();
			yield break;
		} else {
			if (SceneManager.GetActiveScene ().name == "Level1") {
				if (PlayerPrefs.GetString ("Level1Part1") != "done" || PlayerPrefs.GetString("playLevel1") == "yes")//true for the first part of level 1. false for the rest
				{
					hide_all_game_play_buttons ();
					csh.initalizeCutScene_Level1 ();
				} 
			}
			// This is the complement of the check above: a resumed Level1 part two gets a text
			// prompt instead of the cut scene.
			if (SceneManager.GetActiveScene ().name == "Level1" && PlayerPrefs.GetString ("Level1Part1") == "done" && PlayerPrefs.GetString("playLevel1") != "yes") {
				secondaryDailoug ("将沙子倒出，以产生混凝土");
			}

			if (SceneManager.GetActiveScene ().name == "Level2") {
				// The Level2 intro moves cutSceneCamera along its spline through the enabled
				// splineMove, and delayed_cutScene2 ends it after a fixed time.
				if (PlayerPrefs.GetString ("Level1Part2") != "done" || PlayerPrefs.GetString("playLevel2") == "yes") {
					hide_all_game_play_buttons ();
					cutSceneCamera.GetComponent<splineMove> ().enabled = true;
					StartCoroutine (delayed_cutScene2 ());
				}
			}
		}
		// This branch sits outside the else, so Level11 runs it whenever displayObjectiveDialoug
		// is false.
		if (SceneManager.GetActiveScene ().name == "Level11") {
			hide_all_game_play_buttons ();
			// The skip button appears only once the Level11 cut scene has played to its end in an
			// earlier run, because delayed_cutScene_level11 sets that key.
			if (PlayerPrefs.GetString ("cut_SceneLevel11") == "yes") {
				skip_button11.SetActive (true);
			} else {
				skip_button11.SetActive (false); 
			}
			StartCoroutine (delayed_cutScene_level11 ());
		}
	}

	IEnumerator delayed_cutScene2()
	{
		hide_all_game_play_buttons ();
		// The 10 s wait is fixed and does not follow the spline's progress; the objective dialog
		// opens once the cut scene camera is off.
		yield return new WaitForSeconds (10f);
		cutSceneCamera.SetActive (false);
		display_objective_dailoug ();
	}

	IEnumerator delayed_cutScene_level11()
	{
		// The explosion shows at 6 s; at 8 s the cut scene is marked as seen and closed through
		// the same path the skip button uses.
		yield return new WaitForSeconds (6f);
		explosion.SetActive (true);
		yield return new WaitForSeconds (2f);
		PlayerPrefs.SetString ("cut_SceneLevel11", "yes");
		skip_Button_Level11 ();
	}

	public void skip_Button_Level11()
	{
		// This closes the Level11 cut scene, returns the main camera and buttons, and sets
		// vcs.using_craneMachinery before the objective appears.
		cutSceneObject.SetActive ( false);
		show_all_game_play_buttons ();
		main_camera.SetActive (true);
		skip_button11.SetActive (false);
		vcs.using_craneMachinery = true;
		display_objective_dailoug ();
	}

	public void callLightingEffect()
	{
		// Each call starts another endless loop, so calling it twice runs two overlapping cycles.
		StartCoroutine(delayedLightinigEffect());
	}

	IEnumerator delayedLightinigEffect()
	{
		// Each 10 s cycle sets the Animator bool false, then true after 2 s, then waits 8 s and
		// starts again.
		directionalLight.GetComponent<Animator> ().SetBool ("lighting_effect", false);
		yield return new WaitForSeconds (2f);
		directionalLight.GetComponent<Animator> ().SetBool ("lighting_effect", true);
		yield return new WaitForSeconds (8f);
		StartCoroutine(delayedLightinigEffect());

	}

	public void Bus_lightingCount () {
		// The first press makes the count 1, turns the lights on and shows the on sprite. The
		// second makes it 2, switches both back off and resets it to 0.
		busLight_Count++;
		if (busLight_Count == 1) {
			busLightButton.GetComponent<Image> ().sprite = busLight_On;
			busLights.SetActive (true);
		}
		if (busLight_Count == 2) {
			busLightButton.GetComponent<Image> ().sprite = busLight_Off;
			busLights.SetActive (false);
			busLight_Count = 0;
		}
	}

	void Start () {
	
	}

	void Update () {

		// Escape also fires on the Android back button, so back opens the pause dialog.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			pause_game_play ();
		}

		if (level_complete_test) {
			level_complete_test = false;
			level_complete_dailoug ();
		}

		if (level_fail_test) {
			level_fail_test = false;
			level_fail_dailoug ();
		}
	
	}

	public void rateUSButton () {
		ConsoliAds.Instance.LogScreen ("Rate us Clicked in GamePlay");
		Application.OpenURL(ConsoliAds.Instance.RateUsURL ());
	}

	/// <summary>
	/// Dialogs and cut scenes call this so the player cannot drive during them; the matching show
	/// call restores all three groups.
	/// </summary>
	public void hide_all_game_play_buttons () {
		gp_1.SetActive (false);
		gp_2.SetActive (false);
		gp_3.SetActive (false);
	}

	public void show_all_game_play_buttons () {
		gp_1.SetActive (true);
		gp_2.SetActive (true);
		gp_3.SetActive (true);
	}

	private void display_objective_dailoug () {
		// Text is set after activation; Level1 and Level9 have no entry in objective_text, so
		// their dialog keeps its authored text.
		objective_dailoug.SetActive (true);
		objective_text ();
	}
	private void objective_text () {
		if (SceneManager.GetActiveScene ().name == "Level2") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "把混凝土装到搅拌车里。";
		}
		if (SceneManager.GetActiveScene ().name == "Level3") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "使用起重机将混凝土移动到房子。";
		}
		if (SceneManager.GetActiveScene ().name == "Level4") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "根据需要选择颜色方案。";
		}
		if (SceneManager.GetActiveScene ().name == "Level5") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "把道路施工人运送到越野区域。";
		}
		if (SceneManager.GetActiveScene ().name == "Level6") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "将焦油倾倒在混凝土上以开始铺设路面。";
		}
		if (SceneManager.GetActiveScene ().name == "Level7") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "使用压路机压平焦油。";
		}

		if (SceneManager.GetActiveScene ().name == "Level8") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "使用工具绘制道路指示线。";
		}
		if (SceneManager.GetActiveScene ().name == "Level10") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "越野路径遭到破坏，需要建成连接两个城市的完整道路。";
		}
		if (SceneManager.GetActiveScene ().name == "Level11") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "重要城市已经受到严重破坏，你需要通过首先清理道路以重新建造来恢复这座城市。";
		}
		if (SceneManager.GetActiveScene ().name == "Level12") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "使用自卸车将焦油倾倒在受损的道路上，开始重建的第一阶段。";
		}
		if (SceneManager.GetActiveScene ().name == "Level13") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "使用压路机在路上铺上焦油。";
		}
		if (SceneManager.GetActiveScene ().name == "Level14") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "使用工具绘制道路指示线。";
		}
		if (SceneManager.GetActiveScene ().name == "Level15") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "清除受损道路上的沙堆。";
		}
	}

	public void turn_off_all_cameras () {
		// All three slots are switched off, and change_camera_prespective does nothing until one
		// of them is active again.
		main_camera.SetActive (false);
		second_camera.SetActive (false);
		third_camera.SetActive (false);
	}

	public void change_cameras () {
		// Only references change here: the old and new objects keep their active states, and later
		// cycling moves through the new set.
		second_camera = second_camera_temp;
		third_camera = third_camera_temp;
	}
	public void change_cameras_Esc() {
		main_camera = main_camera_temp;
		second_camera = second_camera_temp;
		third_camera = third_camera_temp;
	}
	public void change_cameras2 () {
		second_camera = second_camera_temp2;
		third_camera = third_camera_temp2;
	}

	public void changeEscavatorControls () {
		// While the digging controls are on, the excavator's Rigidbody is kinematic, so physics no
		// longer moves it. escavatorObject may be null, in which case only the panels and vcs
		// switch.
		if (escavatorMovementControls.activeSelf)
		{
			escavatorMovementControls.SetActive(false);
			escavatorEscavateControls.SetActive(true);
			vcs.escavator_EscavateControls_Initialize();
			if (escavatorObject != null)
			{
				escavatorObject.GetComponent<Rigidbody>().isKinematic = true;
			}
		} else {
			escavatorMovementControls.SetActive(true);
			escavatorEscavateControls.SetActive(false);
			vcs.escavator_EscavateControls_Off();
			if (escavatorObject != null)
			{
				escavatorObject.GetComponent<Rigidbody>().isKinematic = false;
			}
		}
	}

	public void Ok_Contract_Pressed () {
		// This dismisses the contract screen and hands control back to the main camera and
		// buttons.
		main_camera.SetActive (true);
		cutSceneGameObject.SetActive (false);
		contract_image.SetActive (false);
		show_all_game_play_buttons ();
	}

	public void Ok_dailoug_pressed () {
		objective_dailoug.SetActive (false);

		// The Level4 cut scene camera starts animating only after the objective is dismissed,
		// which is why Level4 waits 6 s instead of 2 s below.
		if (SceneManager.GetActiveScene ().name == "Level4") {
			cutSceneCamera.GetComponent<Animator>().enabled = true;
		}
		if (SceneManager.GetActiveScene ().name != "Level4") {
			StartCoroutine (disable_game_play_buttons_on_start (2f));//disables all the game_play buttons for those many seconds
		} else {
			StartCoroutine (disable_game_play_buttons_on_start (6f));//disables all the game_play buttons for those many seconds for cutscene4
		}
	}

	IEnumerator disable_game_play_buttons_on_start (float disable_time) {
		yield return new WaitForSeconds (disable_time);
		// In Level4 the main camera returns only after the animated cut scene wait; other levels
		// just get their buttons back.
		if (SceneManager.GetActiveScene ().name == "Level4") {
			cutSceneCamera.SetActive (false);
			main_camera.SetActive (true);
		} 
		show_all_game_play_buttons ();
	}

	public void change_camera_prespective () {
		Debug.Log ("Change camera click");
		// This needs an active object named "Button Sound"; GameObject.Find skips inactive
		// objects, so a hidden one leads to a null reference here.
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();

		//Play/Pause the roadPainter
		if (SceneManager.GetActiveScene ().name == "Level8") {
			// Each press in Level8 releases the painter's Rigidbody and stops the gp_2 button
			// animation.
			GameObject.Find ("Road Painter").GetComponent<Rigidbody> ().isKinematic = false;
			gp_2.GetComponent<Animator>().enabled = false;
		}
		Debug.Log ("main_camera.activeSelf: " + main_camera.activeSelf);
		Debug.Log ("second_camera.activeSelf: " + second_camera.activeSelf);
		Debug.Log ("third_camera.activeSelf: " + third_camera.activeSelf);
		// The cycle is main, then second, then third, then main; the first active slot found
		// decides the next view.
		if (main_camera.activeSelf) {
			main_camera.SetActive (false);
			second_camera.SetActive (true);
			third_camera.SetActive (false);
		} else if (second_camera.activeSelf) {
			main_camera.SetActive (false);
			second_camera.SetActive (false);
			third_camera.SetActive (true);
		} else if (third_camera.activeSelf) {
			main_camera.SetActive (true);
			second_camera.SetActive (false);
			third_camera.SetActive (false);
		}
	}

	public void secondaryDailoug (string text)
	{
		secDialoug.SetActive (true);
		// The text goes into the first child's first child, with the same layout as the objective
		// dialog.
		secDialoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = text;
	}

	public void okSecondaryDialoug()
	{
		secDialoug.SetActive (false);
		// Level10 leaves the gameplay buttons hidden after this dialog closes.
		if (SceneManager.GetActiveScene ().name != "Level10")
		{
			show_all_game_play_buttons ();
		}
	}

	public void okButtonForBus()
	{
		// This closes the dialog without restoring the buttons, unlike okSecondaryDialoug.
		secDialoug.SetActive (false);
	}

	public void pause_game_play () {
		ConsoliGSSUtills.showAd(3);
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		foreach (AudioListener listener in audio) {
			listener.enabled = false;
		}
		hide_all_game_play_buttons ();
		// A time scale of 0 also stops physics and every WaitForSeconds coroutine here, so cut
		// scene timers resume only when resume_game_play sets it back to 1.
		Time.timeScale = 0;
		pause_dailoug.SetActive (true);
		Constant.instance.openInsert(0);
	}

	public void resume_game_play () {
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		foreach (AudioListener listener in audio) {
			listener.enabled = true;
		}
		show_all_game_play_buttons ();
		Time.timeScale = 1;
		pause_dailoug.SetActive (false);
	}

	public void restart_game_play () {
		ConsoliAds.Instance.LogScreen ("User restarted = " + SceneManager.GetActiveScene ().name);
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		// Time is restored before loading because the pause and end dialogs leave it at 0.
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void home () {
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		Time.timeScale = 1;
		SceneManager.LoadScene ("Main_Menu");
	}

	public void not_now_rate()
	{
		ConsoliAds.Instance.LogScreen ("User Choose not to Rate");
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		// Declining to rate continues exactly as the Next button does.
		next_button_pressed ();
	}

	public void level_fail_dailoug () {
		// The ad call and the openInsert call below run on every call; only the block guarded by
		// the flag is limited to the first end event.
		ConsoliGSSUtills.showAd(2);
		//Fail event case
		if (!level_complete_or_fail_event) {
			level_complete_or_fail_event = true;
			ConsoliAds.Instance.LogScreen ("User Failed = " + SceneManager.GetActiveScene ().name);
			GameObject.Find ("Level Fail Sound").GetComponent<AudioSource> ().Play ();
			hide_all_game_play_buttons ();
			//Handheld Vibration
			Handheld.Vibrate ();

			Time.timeScale = 0;
			level_fail.SetActive (true);
		}
		Constant.instance.openInsert(0);
	}

	public void level_fail_dailougCrane()
	{
		// This runs the same steps as level_fail_dailoug and shares its once-only flag, so a crane
		// fail after any other end event only reaches the ad calls.
		ConsoliGSSUtills.showAd(2);
		//Fail event case
		if (!level_complete_or_fail_event) {
			level_complete_or_fail_event = true;
			ConsoliAds.Instance.LogScreen ("User Failed = " + SceneManager.GetActiveScene ().name);
			GameObject.Find ("Level Fail Sound").GetComponent<AudioSource> ().Play ();
			hide_all_game_play_buttons ();
			//Handheld Vibration
			Handheld.Vibrate ();

			Time.timeScale = 0;
			level_fail.SetActive (true);
		}
		Constant.instance.openInsert(0);
	}

    public void level_complete_dailoug ()
    {
        ConsoliGSSUtills.showAd(2);
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            ConsoliAds.Instance.LogScreen("User Completed = " + SceneManager.GetActiveScene().name);

            // Each branch requires already_level_unlocked to hold the value left by the previous
            // level, so replaying an earlier level never moves progress back. Level1 defaults that
            // key to 1, so a first-ever win counts; Level1 and Level2 also need their Tasks flag.
            // Example: winning Level5 with the key at 5 sets unlockLevel 6 and the key to 6.
            if (SceneManager.GetActiveScene().name == "Level1" && (PlayerPrefs.GetInt("already_level_unlocked", 1) == 1) && (PlayerPrefs.GetInt("unlockLevel") < 15) && PlayerPrefs.GetString("Level1Tasks") == "done")
            {
                PlayerPrefs.SetInt("unlockLevel", 2);
                PlayerPrefs.SetInt("already_level_unlocked", 2);
            }
            else if (SceneManager.GetActiveScene().name == "Level2" && (PlayerPrefs.GetInt("already_level_unlocked") == 2) && (PlayerPrefs.GetInt("unlockLevel") < 15) && PlayerPrefs.GetString("Level2Tasks") == "done")
            {
                PlayerPrefs.SetInt("unlockLevel", 3);
                PlayerPrefs.SetInt("already_level_unlocked", 3);
            }
            else if (SceneManager.GetActiveScene().name == "Level3" && PlayerPrefs.GetInt("already_level_unlocked") == 3 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                //Rate dailoug
                if (SceneManager.GetActiveScene().name == "Level3" && PlayerPrefs.GetInt("rate_dialoug") == 0)
                {
                    // Because rate_dialoug is set to 1, the rate prompt appears only on the first
                    // qualifying Level3 win.
                    PlayerPrefs.SetInt("rate_dialoug", 1);
                    rate_us_dialoug.SetActive(true);
                }
                PlayerPrefs.SetInt("unlockLevel", 4);
                PlayerPrefs.SetInt("already_level_unlocked", 4);
            }
            else if (SceneManager.GetActiveScene().name == "Level4" && PlayerPrefs.GetInt("already_level_unlocked") == 4 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 5);
                PlayerPrefs.SetInt("already_level_unlocked", 5);
                // Completing Level4 unlocks the second world, and completing Level10 sets the
                // matching third-world flag.
                PlayerPrefs.SetString("unlockWorld2", "yes");
            }
            else if (SceneManager.GetActiveScene().name == "Level5" && PlayerPrefs.GetInt("already_level_unlocked") == 5 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 6);
                PlayerPrefs.SetInt("already_level_unlocked", 6);
            }
            else if (SceneManager.GetActiveScene().name == "Level6" && PlayerPrefs.GetInt("already_level_unlocked") == 6 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                // already_level_unlocked stays at 6, the value Level7's branch reads.
                PlayerPrefs.SetInt("unlockLevel", 7);
            }
            else if (SceneManager.GetActiveScene().name == "Level7" && PlayerPrefs.GetInt("already_level_unlocked") == 6 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 8);
                PlayerPrefs.SetInt("already_level_unlocked", 7);
            }
            else if (SceneManager.GetActiveScene().name == "Level8" && PlayerPrefs.GetInt("already_level_unlocked") == 7 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 9);
                PlayerPrefs.SetInt("already_level_unlocked", 8);
            }
            else if (SceneManager.GetActiveScene().name == "Level9" && PlayerPrefs.GetInt("already_level_unlocked") == 8 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 10);
                PlayerPrefs.SetInt("already_level_unlocked", 9);
            }
            else if (SceneManager.GetActiveScene().name == "Level10" && PlayerPrefs.GetInt("already_level_unlocked") == 9 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 11);
                PlayerPrefs.SetInt("already_level_unlocked", 10);
                PlayerPrefs.SetString("unlockWorld3", "yes");
            }
            else if (SceneManager.GetActiveScene().name == "Level11" && PlayerPrefs.GetInt("already_level_unlocked") == 10 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 12);
                PlayerPrefs.SetInt("already_level_unlocked", 11);
            }
            else if (SceneManager.GetActiveScene().name == "Level12" && PlayerPrefs.GetInt("already_level_unlocked") == 11 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 13);
                PlayerPrefs.SetInt("already_level_unlocked", 12);
            }
            else if (SceneManager.GetActiveScene().name == "Level13" && PlayerPrefs.GetInt("already_level_unlocked") == 12 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 14);
                PlayerPrefs.SetInt("already_level_unlocked", 13);
            }
            else if (SceneManager.GetActiveScene().name == "Level14" && PlayerPrefs.GetInt("already_level_unlocked") == 13 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 15);
                PlayerPrefs.SetInt("already_level_unlocked", 14);
            }
            else if (SceneManager.GetActiveScene().name == "Level15" && PlayerPrefs.GetInt("already_level_unlocked") == 14 && PlayerPrefs.GetInt("unlockLevel") < 15)
            {
                PlayerPrefs.SetInt("unlockLevel", 16);
                PlayerPrefs.SetInt("already_level_unlocked", 15);
            }

            // A forced Level1 replay ends here: the flag is cleared and the Level1 tasks are
            // recorded as done, which next_button_pressed reads.
            if (SceneManager.GetActiveScene().name == "Level1" && PlayerPrefs.GetString("playLevel1") == "yes")
            {
                PlayerPrefs.DeleteKey("playLevel1");
                PlayerPrefs.SetString("Level1Tasks", "done");
            }
            // Finishing a forced Level2 replay records that Level2's first part is done.
            if (SceneManager.GetActiveScene().name == "Level2" && PlayerPrefs.GetString("playLevel2") == "yes")
            {
                PlayerPrefs.DeleteKey("playLevel2");
                PlayerPrefs.SetString("Level1Part2", "done");
            }

            Handheld.Vibrate();
            GameObject.Find("Level Complete Sound").GetComponent<AudioSource>().Play();
            hide_all_game_play_buttons();
            // Time stays frozen behind the dialog; restart and home reset it, and Awake resets it
            // in any scene loaded next.
            Time.timeScale = 0;
            level_complete.SetActive(true);
            Constant.instance.openInsert(0);
        }
    }

	public void next_button_pressed () {
		Debug.Log ("Pressed");
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		// SceneManager.LoadScene completes only on a later frame, so GetActiveScene still names
		// the current level for the rest of this method and the later checks still run. The final
		// else excludes Level1 and Level2 so that they do not load twice.
		if(SceneManager.GetActiveScene().name == "Level1" && PlayerPrefs.GetString("Level1Tasks") == "done" && PlayerPrefs.GetString("Level1Part1") != "done")
		{
			// On the first Level1 win the scene reloads, and Awake then sees Level1Part1 done and
			// starts the second part.
			PlayerPrefs.SetString ("Level1Part1", "done");
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
		else if(PlayerPrefs.GetString("Level1Tasks") == "done")
		{
			if(SceneManager.GetActiveScene().name == "Level1")
			{
				// Moving on from Level1 forces Level2 to play from its intro through the
				// playLevel2 flag.
				PlayerPrefs.SetString("playLevel2", "yes");
				SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
			}
		}

		// While the Level2 tasks are unfinished, the scene reloads and Awake resumes it at part
		// two.
		if(SceneManager.GetActiveScene().name == "Level2" && PlayerPrefs.GetString("Level2Tasks") != "done" && PlayerPrefs.GetString("Level1Part2") == "done")
		{
			print ("i am here");
			PlayerPrefs.SetString ("Level1Part2", "done");
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
		else if(PlayerPrefs.GetString("Level2Tasks") == "done")
		{
			if(SceneManager.GetActiveScene().name == "Level2")
			{
				
				print ("now i am here");
				SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
			}
		}

		// Level12 returns to build index 0 without setting comingFromGp, unlike Level4, Level10
		// and Level15.
		if (SceneManager.GetActiveScene ().name == "Level12") {
			SceneManager.LoadScene (0);
		}

		else if(SceneManager.GetActiveScene().name == "Level4")
		{
			PlayerPrefs.SetString ("comingFromGp", "yes");
			SceneManager.LoadScene(0);
		}

		else if(SceneManager.GetActiveScene().name == "Level10")
		{
			PlayerPrefs.SetString ("comingFromGp", "yes");
			SceneManager.LoadScene(0);
		}
		else if (SceneManager.GetActiveScene().name == "Level15")
        {
			PlayerPrefs.SetString ("comingFromGp", "yes");
			SceneManager.LoadScene (0);
		}
		else if (SceneManager.GetActiveScene().name != "Level1" && SceneManager.GetActiveScene().name != "Level2" )
		{
			Debug.Log("LoadedLevel " + (SceneManager.GetActiveScene().buildIndex));
			Debug.Log(string.Empty);
			// Every other level loads the next scene in build order, so the build list must keep
			// the levels in play order.
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
		}
	}
}
