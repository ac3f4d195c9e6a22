/*
 * Tests the runtime behaviour of Vehicle_Controls_Selected for each vehicle type by loading a
 * level, setting public flags, fields and joystick axes, then advancing with EngineHost.Frame or
 * EngineHost.Run and asserting on transforms, flags, animators and UI. Each test gets its controls
 * object from Vehicle, which also creates the sound objects the controls look up. Some tests add
 * Button, Image, Animator or Rigidbody components to scene objects themselves before the first
 * frame, and the assertions read those components back. Assertions between Run calls check timed
 * behaviour, so the Run durations are part of what each test checks.
 */
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleTests
{
    /// <summary>
    /// Loads the level and creates the named sound objects before returning the handler's controls;
    /// RoadPatcherTar later finds "Dumper Dumping Sound Looping" and reads an AudioSource from it.
    /// </summary>
    static Vehicle_Controls_Selected Vehicle(string level, out Gameplay_Script_Handler gsh)
    {
        gsh = Host.Gameplay(level);
        foreach (string s in new[] { "Dumper Up", "Dumper Dumping Sound", "Dumper Dumping Sound Looping", "Escavator Stop Sound", "Bus Doors" })
            Host.Sound(s);
        return gsh.vcs;
    }

    /// <summary>
    /// Sets both axes and marks the stick as pressed; HorizintalAxis_Value is the field's own
    /// spelling.
    /// </summary>
    static void Stick(SimpleJoystick stick, float horizontal, float vertical)
    {
        stick.HorizintalAxis_Value = horizontal;
        stick.VerticalAxis_Value = vertical;
        stick.joystickPress_state = true;
    }

    [Theory]
    [InlineData("using_dumper_truck", "dumperTruck")]
    [InlineData("using_escavatorControls", "Escavator")]
    [InlineData("using_roadRollerControls", "RoadRoller")]
    [InlineData("using_MixerTruck", "MixerTruck")]
    [InlineData("using_pickUpBus", "Bus")]
    [InlineData("using_RoadPainter", "RoadPainter")]
    public void CameraPresetPerVehicle(string flag, string view)
    {
        Vehicle_Controls_Selected vcs = Vehicle("Level3", out _);
        // Reflection sets the public bool field whose name matches flag, so each InlineData row
        // must name an existing field exactly.
        typeof(Vehicle_Controls_Selected).GetField(flag).SetValue(vcs, true);
        EngineHost.Frame();
        // One frame is enough for the camera controller to switch to the vehicle's view and
        // disable itself; after Run(1f) it is enabled again.
        Assert.Equal(view, vcs.vcc.view);
        Assert.False(vcs.vcc.enabled);
        EngineHost.Run(1f);
        Assert.True(vcs.vcc.enabled);
    }

    [Fact]
    public void ExcavatorJoysticksAndForearmLimits()
    {
        Vehicle_Controls_Selected vcs = Vehicle("Level3", out _);
        vcs.using_escavatorControls = true;
        vcs.rotationValue = 2f;
        vcs.rotationValueArm = 3f;
        Stick(vcs.simpleJoystick_Horizontal, 1f, 1f);
        Stick(vcs.simpleJoystick_Vertical, 0.5f, -1f);
        EngineHost.Run(0.2f);
        // localEulerAngles reports angles in 0 to 360, so a negative rotation shows as 360 minus
        // it: 330 is -30 degrees.
        Assert.Equal(20f, vcs.escavatorBody.transform.localEulerAngles.y, 3);
        Assert.Equal(330f, vcs.escavatorHand.transform.localEulerAngles.x, 3);
        Assert.True(vcs.hand_down && !vcs.hand_up);
        // Compared without a precision argument, so the forearm must land exactly on 15, not near
        // it.
        Assert.Equal(15f, vcs.escavatorForeArm.transform.localEulerAngles.x);
        // 340 here means the arm has tilted to -20 degrees.
        Assert.Equal(340f, vcs.escavatorArm.transform.localEulerAngles.x, 3);
        // Reversing the vertical stick for one frame moves the forearm from 15 to 5 and the arm
        // from 340 to 342.
        Stick(vcs.simpleJoystick_Vertical, -0.5f, 1f);
        EngineHost.Frame();
        Assert.Equal(5f, vcs.escavatorForeArm.transform.localEulerAngles.x);
        Assert.Equal(342f, vcs.escavatorArm.transform.localEulerAngles.x, 3);
        EngineHost.Run(0.2f);
        // A further 0.2 leaves the forearm at exactly 0, where it stops.
        Assert.Equal(0f, vcs.escavatorForeArm.transform.localEulerAngles.x);
    }

    [Theory]
    [InlineData("Level3", -28f)]
    [InlineData("Level11", -24f)]
    public void CraneRotationRopeAndHand(string level, float handStop)
    {
        Vehicle_Controls_Selected vcs = Vehicle(level, out Gameplay_Script_Handler gsh);
        vcs.using_craneMachinery = true;
        vcs.rotationValue_Crane = 5f;
        vcs.propeller_MovementSpeed = 10f;
        vcs.crane_HandMovementSpeed = 1f;
        // Starts the rope at y -405; with the vertical stick's horizontal axis at 1 it reaches
        // -425 and raises the edge flag.
        vcs.rope_Propeller.transform.localPosition = new Vector3(0f, -405f, 0f);
        vcs.crane_handMovement.transform.localPosition = new Vector3(-20f, 0f, 0f);
        Stick(vcs.simpleJoystick_Horizontal, 1f, 0f);
        Stick(vcs.simpleJoystick_Vertical, 1f, 0f);
        EngineHost.Run(0.2f);
        // Compares formatted strings so tiny float error in the Euler angles does not fail the
        // test; x 270 is -90 degrees.
        Assert.Equal(new Vector3(270f, 50f, 0f).ToString(), vcs.craneRotatableBody.transform.localEulerAngles.ToString());
        Assert.Equal(-425f, vcs.rope_Propeller.transform.localPosition.y);
        Assert.True(vcs.atEndofPropeller_Movement_edge);
        // Reversing only the horizontal axis runs the rope the other way until it stops at -55
        // with the start flag set.
        vcs.simpleJoystick_Vertical.HorizintalAxis_Value = -1f;
        EngineHost.Run(0.8f);
        Assert.Equal(-55f, vcs.rope_Propeller.transform.localPosition.y);
        Assert.True(vcs.atEndofPropeller_Movement_start);
        Stick(vcs.simpleJoystick_Vertical, 0f, -1f);
        EngineHost.Run(0.4f);
        // The hand starts at x -20 and stops at a level-dependent limit: -28 in Level3, -24 in
        // Level11.
        Assert.Equal(handStop, vcs.crane_handMovement.transform.localPosition.x);
        Assert.True(vcs.atEndofHand_Movement_end);
        // With canCraneRotate false, pushing the stick the other way leaves the hand where it
        // stopped.
        gsh.canCraneRotate = false;
        vcs.simpleJoystick_Vertical.VerticalAxis_Value = 1f;
        EngineHost.Run(0.2f);
        Assert.Equal(handStop, vcs.crane_handMovement.transform.localPosition.x);
    }

    [Fact]
    public void DumperTipperInLevel1()
    {
        Vehicle_Controls_Selected vcs = Vehicle("Level1", out Gameplay_Script_Handler gsh);
        vcs.dumperButton.AddComponent<Button>();
        vcs.dumperButton.AddComponent<Image>();
        vcs.dumperTruck_WithAnimatorController.AddComponent<Animator>();
        vcs.sand_in_dumper.AddComponent<Animator>();
        vcs.sandFloor_SpawnArea.transform.position = new Vector3(3f, 0f, 4f);
        vcs.levelComplete_DumpTruck = true;
        EngineHost.Frame();
        vcs.dumperTruck_Controller();
        Assert.True(vcs.dumper_Camera.activeSelf && vcs.dumperTruck_WithAnimatorController.GetComponent<Animator>().GetBool("Dumper Truck"));
        Assert.False(vcs.dumperButton.GetComponent<Button>().interactable);
        // The sand is placed at the spawn area's x of 3.
        Assert.Equal(3f, vcs.sand_on_place.transform.position.x);
        EngineHost.Run(2.1f);
        Assert.True(vcs.sand_on_place.activeSelf);
        // After 2.1 the sand is shown and Level1's task is saved as "done" in PlayerPrefs.
        Assert.Equal("done", PlayerPrefs.GetString("Level1Tasks"));
        EngineHost.Run(2f);
        // Two more units of time reset the counter to 0, clear the animator bool and hide the
        // dumper camera.
        Assert.Equal(0, vcs.dumper_counter);
        Assert.False(vcs.dumperTruck_WithAnimatorController.GetComponent<Animator>().GetBool("Dumper Truck") || vcs.dumper_Camera.activeSelf);
        // Host.CompletesAfter is called with the handler and 3.8.
        Host.CompletesAfter(gsh, 3.8f);
    }

    [Fact]
    public void RoadPatcherTar()
    {
        Vehicle_Controls_Selected vcs = Vehicle("Level6", out _);
        vcs.dumperButton.AddComponent<Image>();
        vcs.dumperTruck_WithAnimatorController.AddComponent<Animator>();
        AudioSource loop = GameObject.Find("Dumper Dumping Sound Looping").GetComponent<AudioSource>();
        EngineHost.Frame();
        // Each call toggles the tipper; raising starts the looping sound and tar particles after a
        // 2.1 delay.
        vcs.dumperTruck_ControllerRoadPatcher();
        Assert.True(vcs.tipperUp);
        EngineHost.Run(2.1f);
        Assert.True(loop.isPlaying && vcs.tarParticles.activeSelf);
        vcs.dumperTruck_ControllerRoadPatcher();
        // Lowering stops the sound at once, but the particles stay on for another 2.1.
        Assert.False(vcs.tipperUp || loop.isPlaying);
        Assert.True(vcs.tarParticles.activeSelf);
        EngineHost.Run(2.1f);
        Assert.False(vcs.tarParticles.activeSelf);
        // Raising and then lowering after only 1 leaves neither sound nor particles running after
        // the delay.
        vcs.dumperTruck_ControllerRoadPatcher();
        EngineHost.Run(1f);
        vcs.dumperTruck_ControllerRoadPatcher();
        EngineHost.Run(2.1f);
        Assert.False(loop.isPlaying || vcs.tarParticles.activeSelf);
    }

    [Fact]
    public void MixerPourFillsTheStationThenPumping()
    {
        Vehicle_Controls_Selected vcs = Vehicle("Level2", out Gameplay_Script_Handler gsh);
        vcs.using_MixerTruck = true;
        // The truck's slider starts full at 1; after the pour the station slider reads 1 and the
        // truck reports mixerEmpty.
        vcs.mixerSolutionInTruck_Slider.AddComponent<Slider>().value = 1f;
        vcs.mixerSliderSolution.AddComponent<Slider>();
        vcs.mixerTruck.AddComponent<Animator>();
        vcs.mixerCamera.AddComponent<Animator>();
        vcs.dumpingForStation_Mixer = Host.Add<DumpingForStation_Mixer>();
        vcs.dumpingForStation_Mixer.stationSolution_Slider = vcs.mixerSliderSolution;
        vcs.concreteSolutionFilling = new GameObject[10];
        // Ten pieces, so currentSize reaching 10 below matches the array length.
        for (int i = 0; i < 10; i++) vcs.concreteSolutionFilling[i] = new GameObject("Piece " + i);
        EngineHost.Frame();
        vcs.mixerDumping_Controls();
        Assert.True(vcs.concreteSolution.activeSelf && vcs.dumpingForStation_Mixer.pumpAndMixerSlider);
        EngineHost.Run(0.2f);
        Assert.True(vcs.mixerEmpty);
        Assert.False(vcs.concreteSolution.activeSelf || vcs.mixerTruck.GetComponent<Animator>().enabled);
        Assert.Equal(1f, vcs.mixerSliderSolution.GetComponent<Slider>().value);
        Assert.False(vcs.dumpingForStation_Mixer.pumpAndMixerSlider);

        vcs.pump_SolutionButton.SetActive(true);
        vcs.mixerPump_Controls();
        EngineHost.Run(2.1f);
        Assert.True(vcs.mixerPumpSolution.activeSelf && vcs.mixerCamera.GetComponent<Animator>().enabled);
        // Run(40f) gives pumping time to fill all ten pieces; afterwards the pump button and pump
        // solution are hidden.
        EngineHost.Run(40f);
        Assert.Equal(10, vcs.currentSize);
        Assert.False(vcs.pump_SolutionButton.activeSelf || vcs.mixerPumpSolution.activeSelf);
        EngineHost.Run(5.1f);
        // Level completion appears within a further 5.1.
        Assert.True(gsh.level_complete.activeSelf);
    }

    [Fact]
    public void BusDoors()
    {
        Vehicle_Controls_Selected vcs = Vehicle("Level5", out Gameplay_Script_Handler gsh);
        vcs.busDoorState_Button.AddComponent<Button>();
        vcs.busDoorState_Button.AddComponent<Image>();
        vcs.busAnimatorComponent.AddComponent<Animator>();
        // Kinematic at start so the test can see closing the doors clear it.
        vcs.busAnimatorComponent.AddComponent<Rigidbody>().isKinematic = true;
        Parking_BusDetector bus = Host.Add<Parking_BusDetector>("Bus");
        // A single inactive "Drive" button; closing the doors is expected to show it again.
        bus.gamePlayButtons = new[] { new GameObject("Drive") };
        bus.gamePlayButtons[0].SetActive(false);
        EngineHost.Frame();
        vcs.busDoorState_Function();
        Assert.True(vcs.busDoorStatus && vcs.busDoorCamera.activeSelf);
        // Opening sets the "bus_door_state" integer to 1 and hides the door button until, after
        // 7.1, it is interactable again.
        Assert.Equal(1, vcs.busAnimatorComponent.GetComponent<Animator>().GetInteger("bus_door_state"));
        Assert.False(vcs.busDoorState_Button.activeSelf);
        EngineHost.Run(7.1f);
        Assert.True(vcs.busDoorState_Button.GetComponent<Button>().interactable);
        // The second call closes the doors; 2.1 later the bus door camera is off and the main
        // camera is back on.
        vcs.busDoorState_Function();
        Assert.False(vcs.busDoorStatus || vcs.busAnimatorComponent.GetComponent<Rigidbody>().isKinematic);
        Assert.True(bus.gamePlayButtons[0].activeSelf);
        EngineHost.Run(2.1f);
        Assert.False(vcs.busDoorCamera.activeSelf);
        Assert.True(gsh.main_camera.activeSelf);
    }
}
