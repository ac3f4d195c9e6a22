/*
 * Checks the level handler Gameplay_Script_Handler by scripting frames. Each test builds a fresh
 * level scene with Host.Gameplay, which resets the shared engine state, then presets saved keys or
 * object flags. It advances time with EngineHost.Frame (one frame) or EngineHost.Run (a span of
 * seconds) and asserts on active objects, dialog texts, sounds, Time.timeScale and PlayerPrefs.
 * Timed events are bracketed by running to just before and just after the expected moment, so a
 * changed delay fails on one side or the other.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// A scene requested with SceneManager.LoadScene shows up here only after the next frame, so
    /// callers run EngineHost.Frame first.
    /// </summary>
    static string Scene() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void Level1SecondPartStartsAtTheMarker()
    {
        // With Level1Part1 already done, the first frame must move the truck to the TruckPostion
        // marker's world position and yaw, end the Level1 cut scene, and show the main camera, the
        // mud and the second-part text. The key and the pose are set before that frame.
        Gameplay_Script_Handler gsh = Host.Gameplay("Level1");
        PlayerPrefs.SetString("Level1Part1", "done");
        gsh.TruckPostion.transform.position = new Vector3(5f, 0f, 7f);
        gsh.TruckPostion.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        gsh.cutSceneLevel1.SetActive(true);
        EngineHost.Frame();
        Assert.Equal(5f, gsh.truck.transform.position.x);
        Assert.Equal(90f, gsh.truck.transform.eulerAngles.y);
        Assert.False(gsh.cutSceneLevel1.activeSelf);
        Assert.True(gsh.main_camera.activeSelf && gsh.mudOnTruck.activeSelf);
        Assert.Equal("将沙子倒出，以产生混凝土", Host.TextOf(gsh.secDialoug));
    }

    [Fact]
    public void Level1CutSceneThenContract()
    {
        // Five inactive images go under the loading screen. The screen must still be up at 0.9 s
        // and gone by 1.1 s, leaving the cut scene. The contract must appear within 10 more
        // seconds, and confirming it must start play.
        Gameplay_Script_Handler gsh = Host.Gameplay("Level1", 5);
        EngineHost.Run(0.9f);
        Assert.True(gsh.loadingScreenObject.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(gsh.loadingScreenObject.activeSelf);
        Assert.True(gsh.cutSceneLevel1.activeSelf);
        Assert.False(gsh.contract_image.activeSelf || gsh.gp_1.activeSelf);
        EngineHost.Run(10f);
        Assert.True(gsh.contract_image.activeSelf);
        gsh.Ok_Contract_Pressed();
        Assert.False(gsh.contract_image.activeSelf || gsh.cutSceneGameObject.activeSelf);
        Assert.True(gsh.main_camera.activeSelf && gsh.gp_1.activeSelf && gsh.gp_3.activeSelf);
    }

    [Fact]
    public void Level9ThundersEverySevenSeconds()
    {
        // The first frame must start the rain. The first thunder is expected between 4.9 and 5.1 s
        // later.
        Host.Gameplay("Level9");
        EngineHost.Frame();
        AudioSource thunder = GameObject.Find("ThunderStorm").GetComponent<AudioSource>();
        Assert.True(GameObject.Find("Rain").GetComponent<AudioSource>().isPlaying);
        EngineHost.Run(4.9f);
        Assert.False(thunder.isPlaying);
        EngineHost.Run(0.2f);
        Assert.True(thunder.isPlaying);
        // With the thunder stopped by hand, isPlaying can turn true again only through a new
        // strike, expected 6.8 to 7.0 s later.
        thunder.Stop();
        EngineHost.Run(6.8f);
        Assert.False(thunder.isPlaying);
        EngineHost.Run(0.2f);
        Assert.True(thunder.isPlaying);
    }

    [Fact]
    public void Level11StormExplosionThenSkip()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level11");
        // The skip button is shown before the first frame, which must hide it. The cut scene is
        // then checked three times. By 4.1 s the screams play and the rain has stopped. By 6.1 s
        // the explosion shows and the objective is still hidden. By 8.1 s the key is saved, the
        // crane controls are on and the objective text is set.
        gsh.skip_button11.SetActive(true);
        EngineHost.Frame();
        Assert.False(gsh.skip_button11.activeSelf);
        EngineHost.Run(4.1f);
        Assert.True(GameObject.Find("People Screaming").GetComponent<AudioSource>().isPlaying);
        Assert.False(GameObject.Find("Rain").GetComponent<AudioSource>().isPlaying);
        EngineHost.Run(2f);
        Assert.True(gsh.explosion.activeSelf);
        Assert.False(gsh.objective_dailoug.activeSelf);
        EngineHost.Run(2f);
        Assert.Equal("yes", PlayerPrefs.GetString("cut_SceneLevel11"));
        Assert.True(gsh.vcs.using_craneMachinery && gsh.main_camera.activeSelf && gsh.gp_2.activeSelf);
        Assert.StartsWith("重要城市", Host.TextOf(gsh.objective_dailoug));
    }

    [Fact]
    public void Level2SplineCameraThenObjective()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level2");
        // The camera is activated before the first frame, which must enable its splineMove;
        // Host.Gameplay adds that component disabled. The camera must switch off between 9.9 and
        // 10.1 s, and only the objective's text is checked after that.
        gsh.cutSceneCamera.SetActive(true);
        EngineHost.Frame();
        Assert.True(gsh.cutSceneCamera.GetComponent<SWS.splineMove>().enabled);
        EngineHost.Run(9.9f);
        Assert.False(gsh.objective_dailoug.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(gsh.cutSceneCamera.activeSelf);
        Assert.Equal("把混凝土装到搅拌车里。", Host.TextOf(gsh.objective_dailoug));
    }

    [Theory]
    [InlineData("Level3", 2f)]
    [InlineData("Level4", 6f)]
    public void ObjectiveDialog(string level, float hidden)
    {
        Gameplay_Script_Handler gsh = Host.Gameplay(level);
        // Setting this flag before the first frame makes that frame show the objective. After OK,
        // gp_1 stays hidden until hidden - 0.1 s and shows by hidden + 0.1 s. For Level4 that
        // means hidden at 5.9 s and shown at 6.1 s. Only Level4 enables the cut-scene Animator and
        // ends on the main camera.
        gsh.displayObjectiveDialoug = true;
        EngineHost.Frame();
        Assert.True(gsh.objective_dailoug.activeSelf);
        Assert.Equal(level == "Level3" ? "使用起重机将混凝土移动到房子。" : "根据需要选择颜色方案。", Host.TextOf(gsh.objective_dailoug));
        gsh.cutSceneCamera.SetActive(true);
        gsh.Ok_dailoug_pressed();
        Assert.False(gsh.objective_dailoug.activeSelf);
        Assert.Equal(level == "Level4", gsh.cutSceneCamera.GetComponent<Animator>().enabled);
        EngineHost.Run(hidden - 0.1f);
        Assert.False(gsh.gp_1.activeSelf);
        EngineHost.Run(0.2f);
        Assert.True(gsh.gp_1.activeSelf);
        Assert.Equal(level == "Level4", gsh.main_camera.activeSelf && !gsh.cutSceneCamera.activeSelf);
    }

    [Fact]
    public void PauseStallsTimersUntilResume()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level3");
        EngineHost.Frame();
        gsh.Ok_dailoug_pressed();
        // Holding Escape through a frame must pause the game: timeScale 0, the pause dialog shown
        // and the first AudioListener disabled.
        EngineHost.SetKey(KeyCode.Escape, true);
        EngineHost.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(gsh.pause_dailoug.activeSelf);
        Assert.False(gsh.audio[0].enabled);
        // With timeScale at 0, the 2 s Level3 delay started by OK must not elapse even over 5 s.
        EngineHost.Run(5f);
        Assert.False(gsh.gp_1.activeSelf);
        gsh.resume_game_play();
        Assert.True(gsh.audio[0].enabled && gsh.gp_1.activeSelf);
        Assert.False(gsh.pause_dailoug.activeSelf);
        // Resume shows gp_1 at once, so gp_1 is hidden again to check that the delay now runs and
        // brings it back within 2.1 s.
        gsh.gp_1.SetActive(false);
        EngineHost.Run(2.1f);
        Assert.True(gsh.gp_1.activeSelf);
    }

    [Theory]
    [InlineData(true, "Level3")]
    [InlineData(false, "Main_Menu")]
    public void RestartAndHome(bool restart, string scene)
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level3");
        EngineHost.Frame();
        gsh.pause_game_play();
        if (restart) gsh.restart_game_play(); else gsh.home();
        Assert.Equal(1f, Time.timeScale);
        EngineHost.Frame();
        Assert.Equal(scene, Scene());
        // Assert.False(gsh) relies on the engine's object-to-bool conversion, so it expects the
        // handler to have been destroyed with the old scene.
        Assert.False(gsh);
    }

    [Fact]
    public void LevelCompleteFirstResultWins()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level3");
        // Completing Level3 with 3 saved must raise unlockLevel to 4. It must show the rate and
        // completion dialogs, set rate_dialoug to 1, freeze time, play the sound and vibrate.
        // Neither fail call afterwards may show the fail dialog.
        PlayerPrefs.SetInt("already_level_unlocked", 3);
        PlayerPrefs.SetInt("unlockLevel", 3);
        EngineHost.Frame();
        gsh.level_complete_dailoug();
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));
        Assert.True(gsh.rate_us_dialoug.activeSelf && gsh.level_complete.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("rate_dialoug"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameObject.Find("Level Complete Sound").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Handheld.Vibrate", Host.Log);
        gsh.level_fail_dailoug();
        gsh.level_fail_dailougCrane();
        Assert.False(gsh.level_fail.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LevelFailStopsLaterResults(bool crane)
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level5");
        PlayerPrefs.SetInt("already_level_unlocked", 5);
        EngineHost.Frame();
        // Either fail entry must show the fail dialog, freeze time and play the fail sound. A
        // completion reported afterwards must neither show its dialog nor write unlockLevel.
        if (crane) gsh.level_fail_dailougCrane(); else gsh.level_fail_dailoug();
        Assert.True(gsh.level_fail.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameObject.Find("Level Fail Sound").GetComponent<AudioSource>().isPlaying);
        gsh.level_complete_dailoug();
        Assert.False(gsh.level_complete.activeSelf);
        Assert.False(PlayerPrefs.HasKey("unlockLevel"));
    }

    [Theory]
    [InlineData("Level1", -1, "Level1Tasks", 2, "")]
    [InlineData("Level1", -1, "", 0, "")]
    [InlineData("Level2", 2, "Level2Tasks", 3, "")]
    [InlineData("Level2", 2, "", 0, "")]
    [InlineData("Level4", 4, "", 5, "unlockWorld2")]
    [InlineData("Level10", 9, "", 11, "unlockWorld3")]
    [InlineData("Level11", 10, "", 12, "")]
    [InlineData("Level3", 5, "", 0, "")]
    [InlineData("Level6", 6, "", 7, "")]
    [InlineData("Level7", 6, "", 8, "")]
    public void UnlockRules(string level, int already, string tasks, int unlocked, string world)
    {
        // Each row gives a level, the saved already_level_unlocked (-1 leaves it unset), a task
        // key saved as done, the expected unlockLevel and a world key expected to read yes. An
        // expected 0 means the key was never written. Level1 gives 2 only with its tasks done.
        // Level4 at 4 gives 5 plus world 2, Level10 at 9 gives 11 plus world 3, and Level3 below a
        // saved 5 writes nothing.
        Gameplay_Script_Handler gsh = Host.Gameplay(level);
        if (already > 0) PlayerPrefs.SetInt("already_level_unlocked", already);
        if (tasks != "") PlayerPrefs.SetString(tasks, "done");
        EngineHost.Frame();
        gsh.level_complete_dailoug();
        Assert.Equal(unlocked, PlayerPrefs.GetInt("unlockLevel"));
        if (world != "") Assert.Equal("yes", PlayerPrefs.GetString(world));
    }

    [Theory]
    [InlineData("Level1", "playLevel1", "Level1Tasks")]
    [InlineData("Level2", "playLevel2", "Level1Part2")]
    public void ReplayClearsItsMarker(string level, string marker, string done)
    {
        // Completion must delete the preset replay marker and mark its part done: Level1Tasks for
        // Level1, Level1Part2 for Level2.
        Gameplay_Script_Handler gsh = Host.Gameplay(level);
        PlayerPrefs.SetString(marker, "yes");
        EngineHost.Frame();
        gsh.level_complete_dailoug();
        Assert.False(PlayerPrefs.HasKey(marker));
        Assert.Equal("done", PlayerPrefs.GetString(done));
    }

    [Theory]
    [InlineData("Level1", "Level1Tasks", "Level1", "Level1Part1", "done")]
    [InlineData("Level1", "Level1Tasks,Level1Part1", "Level2", "playLevel2", "yes")]
    [InlineData("Level2", "Level1Part2", "Level2", "Level1Part2", "done")]
    [InlineData("Level2", "Level2Tasks,Level1Part2", "Level3", "", "")]
    [InlineData("Level4", "", "Loading", "comingFromGp", "yes")]
    [InlineData("Level10", "Level2Tasks", "Loading", "comingFromGp", "yes")]
    [InlineData("Level15", "", "Loading", "comingFromGp", "yes")]
    [InlineData("Level12", "", "Loading", "comingFromGp", "")]
    [InlineData("Level5", "Level1Tasks", "Level6", "", "")]
    public void NextButtonRouting(string level, string done, string next, string key, string value)
    {
        // Each row gives the keys saved as done, the scene expected after the press, and a key
        // with its expected value (an empty key skips the check). Level1 with only its tasks done
        // stays for its second part, and with Level1Part1 as well it goes on to Level2 as a
        // replay. Level12 reaches Loading without setting comingFromGp.
        Gameplay_Script_Handler gsh = Host.Gameplay(level);
        foreach (string k in done.Split(',')) if (k != "") PlayerPrefs.SetString(k, "done");
        // Before the first frame the truck gets a wired ParkingTruck_Mixer that points back at the
        // handler, and its MixerTruck gets an Animator.
        Host.Wire(gsh.truck.AddComponent<ParkingTruck_Mixer>()).gsh = gsh;
        gsh.truck.GetComponent<ParkingTruck_Mixer>().MixerTruck.AddComponent<Animator>();
        EngineHost.Frame();
        if (level == "Level5") gsh.not_now_rate(); else gsh.next_button_pressed();
        // The load requested by the press takes effect at the end of this frame.
        EngineHost.Frame();
        Assert.Equal(next, Scene());
        if (key != "") Assert.Equal(value, PlayerPrefs.GetString(key));
    }

    [Theory]
    [InlineData("Level3")]
    [InlineData("Level8")]
    public void CameraButtonCycles(string level)
    {
        Gameplay_Script_Handler gsh = Host.Gameplay(level);
        // Three presses must cycle from the main camera to the second, the third and back. Only on
        // Level8 must the painter end non-kinematic with the gp_2 Animator disabled; Level3 must
        // not do both.
        Rigidbody painter = Host.Add<Rigidbody>("Road Painter");
        painter.isKinematic = true;
        gsh.gp_2.AddComponent<Animator>();
        gsh.main_camera.SetActive(true);
        EngineHost.Frame();
        gsh.change_camera_prespective();
        Assert.True(gsh.second_camera.activeSelf && !gsh.main_camera.activeSelf);
        gsh.change_camera_prespective();
        Assert.True(gsh.third_camera.activeSelf && !gsh.second_camera.activeSelf);
        gsh.change_camera_prespective();
        Assert.True(gsh.main_camera.activeSelf && !gsh.third_camera.activeSelf);
        Assert.Equal(level == "Level8", !painter.isKinematic && !gsh.gp_2.GetComponent<Animator>().enabled);
    }

    [Theory]
    [InlineData("Level3", true)]
    [InlineData("Level10", false)]
    public void SecondaryDialog(string level, bool buttonsBack)
    {
        Gameplay_Script_Handler gsh = Host.Gameplay(level);
        EngineHost.Frame();
        // The given text must land in the dialog's nested Text. OK closes it and brings gp_1 back
        // on Level3 but not on Level10.
        gsh.secondaryDailoug("next step");
        Assert.True(gsh.secDialoug.activeSelf);
        Assert.Equal("next step", Host.TextOf(gsh.secDialoug));
        gsh.okSecondaryDialoug();
        Assert.False(gsh.secDialoug.activeSelf);
        Assert.Equal(buttonsBack, gsh.gp_1.activeSelf);
        gsh.secondaryDailoug("bus");
        gsh.okButtonForBus();
        Assert.False(gsh.secDialoug.activeSelf);
    }

    [Fact]
    public void TogglesAndLightingLoop()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level5");
        // Wired fields get only bare objects, so the Image, Animator and Rigidbody these toggles
        // use are added here.
        gsh.busLightButton.AddComponent<Image>();
        gsh.directionalLight.AddComponent<Animator>();
        gsh.escavatorObject.AddComponent<Rigidbody>();
        gsh.escavatorMovementControls.SetActive(true);
        EngineHost.Frame();
        gsh.Bus_lightingCount();
        Assert.True(gsh.busLights.activeSelf);
        Assert.Same(gsh.busLight_On, gsh.busLightButton.GetComponent<Image>().sprite);
        gsh.Bus_lightingCount();
        Assert.False(gsh.busLights.activeSelf);
        Assert.Same(gsh.busLight_Off, gsh.busLightButton.GetComponent<Image>().sprite);

        // The first switch turns on the digging controls, their camera and a kinematic body; the
        // second switch undoes all three.
        gsh.changeEscavatorControls();
        Assert.True(gsh.escavatorEscavateControls.activeSelf && gsh.vcs.escavator_escavateCamera.activeSelf);
        Assert.True(gsh.vcs.using_escavatorControls && gsh.escavatorObject.GetComponent<Rigidbody>().isKinematic);
        gsh.changeEscavatorControls();
        Assert.True(gsh.escavatorMovementControls.activeSelf);
        Assert.False(gsh.vcs.escavator_escavateCamera.activeSelf || gsh.escavatorObject.GetComponent<Rigidbody>().isKinematic);

        Animator light = gsh.directionalLight.GetComponent<Animator>();
        // lighting_effect must stay false right after the call, turn true within 2.1 s and drop
        // back by 10.1 s.
        gsh.callLightingEffect();
        Assert.False(light.GetBool("lighting_effect"));
        EngineHost.Run(2.1f);
        Assert.True(light.GetBool("lighting_effect"));
        EngineHost.Run(8f);
        Assert.False(light.GetBool("lighting_effect"));
    }
}
