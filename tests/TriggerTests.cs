/*
 * Drives vehicle, bucket, hint and painter trigger scripts by sending OnTriggerEnter,
 * OnTriggerStay and OnTriggerExit messages directly with the collider of an object built by Spot.
 * After each message the test advances simulated time and checks UI, cameras, materials and
 * control flags. Host.Gameplay builds the shared Gameplay_Script_Handler for a level, and Truck
 * and Bucket assemble wired scripts around it. Spots mostly differ only by name, and the name
 * chooses which branch runs, as Road versus Parking Spot Final shows. Many waits are a two-second
 * parking hold plus a margin, hence the recurring 2.1 s.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TriggerTests
{
    /// <summary>
    /// Builds a target with the given tag, a MeshRenderer so material swaps can be checked, a
    /// BoxCollider so Send has a Collider to pass, and children named after it; by default there is
    /// one child, which tests read as the spot's marker through GetChild(0).
    /// </summary>
    static GameObject Spot(string name, int children = 1, string tag = "Untagged")
    {
        GameObject spot = Host.Make(name);
        spot.tag = tag;
        spot.AddComponent<MeshRenderer>();
        spot.AddComponent<BoxCollider>();
        for (int i = 0; i < children; i++) Host.Make(name + " child " + i, spot);
        return spot;
    }

    static void Send(Component to, string message, GameObject other)
    {
        // Calls the handler by SendMessage instead of relying on physics; other must carry a
        // Collider, since GetComponent returns null otherwise.
        to.gameObject.SendMessage(message, other.GetComponent<Collider>());
    }

    /// <summary>
    /// Assembles a Parking_Truck on an object with a Rigidbody and VehicleStandardInput, shares the
    /// handler's vehicle controls, gives it its own ControlsSettings_Handler, and starts the tipper
    /// button non-interactable so tests can see it being enabled.
    /// </summary>
    static Parking_Truck Truck(Gameplay_Script_Handler gsh, string name = "Dumper Truck")
    {
        GameObject go = Host.Make(name);
        go.AddComponent<Rigidbody>();
        go.AddComponent<VehicleStandardInput>();
        Parking_Truck pt = Host.Wire(go.AddComponent<Parking_Truck>());
        pt.gsh = gsh;
        pt.vcs = gsh.vcs;
        pt.csh = Host.Wire(Host.Add<ControlsSettings_Handler>());
        pt.dumperTipperButton.AddComponent<Button>().interactable = false;
        return pt;
    }

    [Fact]
    public void ParkingMeterFillsOnlyInsideANamedSpot()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level5");
        Parking_Truck pt = Truck(gsh);
        pt.levelNumber_5 = true;
        GameObject spot = Spot("Parking Spot Final"), road = Spot("Road");
        EngineHost.Frame();
        // A spot named Road triggers nothing: the meter stays empty after a full second.
        Send(pt, "OnTriggerEnter", road);
        EngineHost.Run(1f);
        Assert.Equal(0f, gsh.parkingImage.fillAmount);
        Send(pt, "OnTriggerEnter", spot);
        EngineHost.Run(1f);
        // One second inside the named spot fills about half the meter, so a full park takes about
        // 2 s.
        Assert.InRange(gsh.parkingImage.fillAmount, 0.4f, 0.6f);
        Send(pt, "OnTriggerExit", spot);
        EngineHost.Run(2f);
        // Leaving the spot drains the meter back to 0 within 2 s.
        Assert.Equal(0f, gsh.parkingImage.fillAmount);
        Send(pt, "OnTriggerEnter", spot);
        EngineHost.Run(2.1f);
        // Staying 2.1 s completes the park: the spot turns to the green material, its marker child
        // hides, the truck is braked and the meter resets to 0.
        Assert.Same(pt.green, spot.GetComponent<MeshRenderer>().sharedMaterial);
        Assert.False(spot.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(pt.vsi.brake);
        Assert.Equal(0f, gsh.parkingImage.fillAmount);
    }

    /// <summary>
    /// Each row names a public level flag, set by reflection, and the extra wait between the
    /// completed park and the level-complete panel.
    /// </summary>
    [Theory]
    [InlineData("levelNumber_5", 2f)]
    [InlineData("levelNumber_6", 2f)]
    [InlineData("levelNumber_8", 16f)]
    [InlineData("levelNumber_12", 2f)]
    [InlineData("levelNumber_13", 2f)]
    [InlineData("levelNumber_14", 2f)]
    public void ParkingCompletesTheLevel(string flag, float wait)
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level5");
        Parking_Truck pt = Truck(gsh);
        typeof(Parking_Truck).GetField(flag).SetValue(pt, true);
        GameObject spot = Spot("Parking Spot Final (3)");
        EngineHost.Frame();
        Send(pt, "OnTriggerEnter", spot);
        // Checks 0.2 s before the expected moment (for levelNumber_8, 2.1 + 16 − 0.2 = 17.9 s):
        // the completion camera is already on but the panel is not, and 0.3 s later the panel must
        // be showing.
        EngineHost.Run(2.1f + wait - 0.2f);
        Assert.True(pt.levelCompleteCamera.activeSelf);
        Assert.False(gsh.level_complete.activeSelf);
        EngineHost.Run(0.3f);
        Assert.True(gsh.level_complete.activeSelf);
    }

    [Fact]
    public void Level1ExcavatorHandOverOnAndOff()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level1");
        Parking_Truck pt = Truck(gsh);
        pt.levelNumber_1 = true;
        GameObject spot = Spot("Parking Spot"), final = Spot("Parking Spot Final");
        EngineHost.Frame();
        Send(pt, "OnTriggerEnter", spot);
        // 2.6 s in the first Level1 spot hands control to the excavator: the truck freezes, the
        // loading instruction appears, excavator controls and the truck camera come on, and vcs
        // switches to excavator controls.
        EngineHost.Run(2.6f);
        Assert.True(pt.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("使用挖掘机把沙子装到车上", Host.TextOf(gsh.secDialoug));
        Assert.True(pt.csh.escavatorParentControls.activeSelf && pt.csh.escavatorEscavatingControls.activeSelf && pt.truckCamera.activeSelf);
        Assert.True(pt.vcs.using_escavatorControls);
        // escavator_deInitalizing must undo all of that and bring back dumper driving, the final
        // parking area and the second temporary camera.
        pt.escavator_deInitalizing();
        Assert.False(pt.csh.escavatorParentControls.activeSelf || pt.csh.escavatorEscavatingControls.activeSelf || pt.GetComponent<Rigidbody>().isKinematic);
        Assert.True(pt.csh.dumperMovementControls.activeSelf && pt.finalParkingStuff.activeSelf && gsh.second_camera_temp2.activeSelf);
        Assert.False(pt.initailParking.activeSelf || pt.truckCamera.activeSelf || pt.vcs.using_escavatorControls);

        // Staying in the final spot enables the tipper button; leaving it disables the button and
        // marks the spot red.
        Send(pt, "OnTriggerStay", final);
        Assert.True(pt.dumperTipperButton.GetComponent<Button>().interactable);
        Send(pt, "OnTriggerExit", final);
        Assert.False(pt.dumperTipperButton.GetComponent<Button>().interactable);
        Assert.Same(pt.red, final.GetComponent<MeshRenderer>().sharedMaterial);
    }

    [Fact]
    public void Level10RollerPainterFinish()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level10");
        Parking_Truck pt = Truck(gsh);
        pt.levelNumber_10 = true;
        // Roller and painter start frozen and with input off, so the test can see each hand-over
        // bring them to life.
        foreach (GameObject v in new[] { pt.roadRoller, pt.roadPainter })
        {
            v.AddComponent<Rigidbody>().isKinematic = true;
            v.AddComponent<VehicleStandardInput>().enabled = false;
        }
        for (int i = 0; i < 15; i++) { Host.Make("part", pt.roadRoller); Host.Make("part", pt.dumperTruck); }
        // The first spot is used twice, once for each stage, and (2) is the finishing spot; both
        // get two children.
        GameObject spot = Spot("Parking Spot Final", 2), last = Spot("Parking Spot Final (2)", 2);
        EngineHost.Frame();
        Send(pt, "OnTriggerEnter", spot);
        EngineHost.Run(2.1f);
        // The first park switches to road-roller mode: roller input on and physics live, the
        // camera view named RoadRoller, and the roller instruction shown.
        Assert.True(gsh.roadRollerState && pt.vcs.using_roadRollerControls && pt.csh.roadRollerMovementControls.activeSelf);
        Assert.True(pt.roadRoller.GetComponent<VehicleStandardInput>().enabled && !pt.roadRoller.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("RoadRoller", pt.vcs.vcc.view);
        Assert.Equal("使用压路机铺设和改善道路", Host.TextOf(gsh.secDialoug));
        // Parking on the same spot again moves on to the painter stage and turns the roller
        // controls off, without completing the level.
        Send(pt, "OnTriggerEnter", spot);
        EngineHost.Run(2.1f);
        Assert.True(gsh.painterStateDone && pt.vcs.using_RoadPainter && pt.painterHint.activeSelf && pt.roadForPainting.activeSelf);
        Assert.False(pt.csh.roadRollerMovementControls.activeSelf || gsh.level_complete.activeSelf);
        Send(pt, "OnTriggerEnter", last);
        // The last spot must complete the level after the 2.1 s park plus 11.8 s, 13.9 s in all.
        Host.CompletesAfter(gsh, 2.1f + 11.8f);
    }

    [Fact]
    public void Level15HandOvers()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level15");
        // Two trucks share one handler and one controls handler; the excavator knows the dumper
        // through dumperTruck, and the dumper's input starts off.
        Parking_Truck excavator = Truck(gsh, "Escavator"), dumper = Truck(gsh);
        excavator.levelNumber_15 = dumper.levelNumber_15 = true;
        excavator.dumperTruck = dumper.gameObject;
        dumper.GetComponent<VehicleStandardInput>().enabled = false;
        dumper.csh = excavator.csh;
        EngineHost.Frame();
        Send(excavator, "OnTriggerEnter", Spot("Parking Spot Final"));
        EngineHost.Run(2.1f);
        // After the excavator parks it disables itself, enables the dumper's input and shows the
        // second spot; one second later vcs and the controls switch to the dumper.
        Assert.False(excavator.enabled);
        Assert.True(dumper.GetComponent<VehicleStandardInput>().enabled && excavator.parkingSpot2.activeSelf);
        EngineHost.Run(1f);
        Assert.True(gsh.vcs.using_dumper_truck && excavator.csh.dumperMovementControls.activeSelf);
        GameObject second = Spot("Parking Spot Final (2)");
        Send(dumper, "OnTriggerEnter", second);
        EngineHost.Run(2.1f);
        // The dumper's park at (2) turns that spot's collider off, and a second later control
        // returns to the excavator.
        Assert.False(second.GetComponent<BoxCollider>().enabled);
        EngineHost.Run(1f);
        Assert.True(gsh.vcs.using_escavatorControls && excavator.csh.escavatorEscavatingControls.activeSelf);
        dumper.escavator_deInitalizing();
        // De-initialising on the dumper marks it dumping on site and shows the third spot with the
        // leaving arrow; parking there enables tipping.
        Assert.True(dumper.dumpingOnSite && dumper.parkingSpot3.activeSelf && dumper.arrowLeaving.activeSelf);
        Send(dumper, "OnTriggerEnter", Spot("Parking Spot Final (3)"));
        EngineHost.Run(2.1f);
        Assert.True(dumper.dumperTipperButton.GetComponent<Button>().interactable);
    }

    [Fact]
    public void BusWorkersLeaveThenBoard()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level5");
        GameObject go = Host.Make("Bus");
        go.AddComponent<Rigidbody>();
        Parking_BusDetector bus = Host.Wire(go.AddComponent<Parking_BusDetector>());
        bus.gsh = gsh;
        bus.vcs = gsh.vcs;
        bus.vsi = go.AddComponent<VehicleStandardInput>();
        bus.doorOpeningButton.AddComponent<Button>().interactable = false;
        bus.parkingSpot = Spot("Parking Spot");
        // The bus arrow is the spot's marker child, and gp_1 is the only gameplay button, shown
        // before parking so its hiding can be checked.
        bus.arrow = bus.parkingSpot.transform.GetChild(0).gameObject;
        bus.gamePlayButtons = new[] { gsh.gp_1 };
        // The worker starts active and walks off; the rider starts inactive and only appears at
        // the final stop.
        GameObject worker = Host.Make("Worker"), rider = Host.Make("Rider", null, false);
        worker.AddComponent<Animator>();
        worker.AddComponent<ConstructorWorkerWalking_State>();
        rider.AddComponent<ConstructorWorkerWalking_State>();
        bus.allPersons = new[] { worker };
        bus.allPersonInBus = new[] { rider };
        gsh.gp_1.SetActive(true);
        EngineHost.Frame();
        Send(bus, "OnTriggerEnter", bus.parkingSpot);
        // A completed park turns the spot green, makes the door button usable, brakes the bus and
        // hides the gameplay buttons.
        EngineHost.Run(2.1f);
        Assert.Same(bus.green, bus.parkingSpot.GetComponent<MeshRenderer>().sharedMaterial);
        Assert.True(bus.doorOpeningButton.GetComponent<Button>().interactable && bus.vsi.brake);
        Assert.False(gsh.gp_1.activeSelf);
        // Opening the doors: after 0.6 s the bus is frozen, the worker is walking, the arrow is
        // hidden and the worker has not yet crossed z = 0; by 2.6 s it is past 0.5, and by 7.1 s
        // the new instruction is up and the bus is free again.
        gsh.vcs.busDoorStatus = true;
        EngineHost.Run(0.6f);
        Assert.True(go.GetComponent<Rigidbody>().isKinematic && worker.GetComponent<Animator>().GetBool("constructorWorker_Walk"));
        Assert.False(bus.arrow.activeSelf || worker.transform.position.z > 0f);
        EngineHost.Run(2f);
        Assert.True(worker.transform.position.z > 0.5f);
        EngineHost.Run(4.5f);
        Assert.Equal("将道路施工人员运送到建筑区域。", Host.TextOf(gsh.secDialoug));
        Assert.False(go.GetComponent<Rigidbody>().isKinematic);

        // The doors are closed before the final spot and reopened after parking there, which must
        // show the rider walking; completion follows 6.8 s later.
        gsh.vcs.busDoorStatus = false;
        Send(bus, "OnTriggerEnter", Spot("Parking Spot Final"));
        EngineHost.Run(2.1f);
        gsh.vcs.busDoorStatus = true;
        EngineHost.Run(0.6f);
        Assert.True(rider.activeSelf && rider.GetComponent<ConstructorWorkerWalking_State>().startWalking);
        Host.CompletesAfter(gsh, 6.8f);
    }

    [Fact]
    public void MixerFillsThenPoursAtTheFinalSpot()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level2");
        AudioSource pour = Host.Sound("Dumper Dumping Sound");
        // The final spot is expected to move the truck to this spawn point, hence x = 9 later.
        Host.Make("Spawn Here").transform.position = new Vector3(9f, 0f, 9f);
        GameObject truck = Host.Make("Mixer Truck");
        truck.AddComponent<Rigidbody>();
        ParkingTruck_Mixer mixer = Host.Wire(truck.AddComponent<ParkingTruck_Mixer>());
        mixer.gsh = gsh;
        mixer.concreteMixerSlider.AddComponent<Slider>().maxValue = 100f;
        mixer.MixerTruck.transform.SetParent(truck.transform);
        mixer.MixerTruck.AddComponent<Animator>().enabled = false;
        mixer.mixerBelt.AddComponent<Animator>();
        GameObject spot = Spot("Parking Spot");
        EngineHost.Frame();
        // One second of staying fills the slider past 5; on exit the slider hides and its value
        // must not change during the next second.
        Send(mixer, "OnTriggerStay", spot);
        EngineHost.Run(1f);
        Send(mixer, "OnTriggerExit", spot);
        float kept = mixer.concreteMixerSlider.GetComponent<Slider>().value;
        EngineHost.Run(1f);
        Assert.True(kept > 5f && !mixer.concreteMixerSlider.activeSelf);
        Assert.Equal(kept, mixer.concreteMixerSlider.GetComponent<Slider>().value);
        Send(mixer, "OnTriggerStay", spot);
        // Thirteen more seconds in the spot finish filling and record Level2Part1 as done.
        EngineHost.Run(13f);
        Assert.Equal("done", PlayerPrefs.GetString("Level2Part1"));
        // The test stops the pour sound itself and checks that nothing restarts it before the
        // level-complete panel shows.
        pour.Stop();
        EngineHost.Run(2.1f);
        Assert.False(pour.isPlaying);
        Assert.True(gsh.level_complete.activeSelf);

        // Part two starts the mixer animation, shows the final spot and sets the pouring
        // instruction.
        mixer.level2_Part2();
        Assert.True(mixer.MixerTruck.GetComponent<Animator>().enabled && mixer.parkingSpotFinal.activeSelf);
        Assert.Equal("将混凝土倾倒在施工现场。", Host.TextOf(gsh.secDialoug));
        // Entering the final spot at once places the truck at x = 9, freezes it, shows the pump
        // button and records Level2Tasks as done.
        Send(mixer, "OnTriggerEnter", Spot("Parking Spot Final"));
        Assert.Equal(9f, truck.transform.position.x);
        Assert.True(mixer.mixerPumpButton.activeSelf && truck.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("done", PlayerPrefs.GetString("Level2Tasks"));
    }

    /// <summary>
    /// Builds an arm with a bucket child tipped to 260 degrees on x, holding a visible Sand child
    /// and an inactive Particles child, plus a Truck and three sand piles for it to fill; one frame
    /// is run before returning.
    /// </summary>
    static Hand_Over_Dump_Truck Bucket(Gameplay_Script_Handler gsh)
    {
        GameObject arm = Host.Make("Arm"), bucket = Host.Make("Bucket", arm);
        arm.AddComponent<MeshCollider>();
        bucket.AddComponent<MeshCollider>();
        bucket.transform.localEulerAngles = new Vector3(260f, 0f, 0f);
        Host.Make("Sand", bucket);
        Host.Make("Particles", bucket, false);
        Hand_Over_Dump_Truck hand = Host.Wire(bucket.AddComponent<Hand_Over_Dump_Truck>());
        hand.gsh = gsh;
        hand.pt = Truck(gsh);
        hand.sands_InDumpTruck = new[] { new GameObject("Pile"), new GameObject("Pile"), new GameObject("Pile") };
        EngineHost.Frame();
        return hand;
    }

    [Fact]
    public void ThreeBucketLoadsHandOverTheTruck()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level1");
        Hand_Over_Dump_Truck hand = Bucket(gsh);
        hand.inDumpTruck = true;
        GameObject truckBed = Spot("Sand_Getting_Dump_Truck_Escavator");
        // Each of the three loads refills the bucket and stays 1.1 s over the truck bed; after the
        // third the count is 3 and final parking is shown, 1.5 s later the tipper sand appears and
        // the first pile hides, and 0.6 s after that the level completes.
        for (int i = 0; i < 3; i++)
        {
            hand.sand_InHand.SetActive(true);
            Send(hand, "OnTriggerStay", truckBed);
            EngineHost.Run(1.1f);
        }
        Assert.Equal(3, hand.sands_InDumpTruckLength);
        Assert.True(hand.pt.finalParkingStuff.activeSelf);
        EngineHost.Run(1.5f);
        Assert.True(hand.sandDumped_Tipper.activeSelf);
        Assert.False(hand.sands_InDumpTruck[0].activeSelf);
        EngineHost.Run(0.6f);
        Assert.True(gsh.level_complete.activeSelf);
    }

    [Fact]
    public void ThreeQuickSandThrowsComplete()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level15");
        Hand_Over_Dump_Truck hand = Bucket(gsh);
        GameObject quickSand = Spot("Quick Sand_Getting_Dump_Truck_Escavator (1)");
        // At 200 degrees the bucket is not tipped far enough, so no mud falls; at 260 each stay
        // starts the fall.
        hand.transform.localEulerAngles = new Vector3(200f, 0f, 0f);
        Send(hand, "OnTriggerStay", quickSand);
        Assert.False(hand.mudFall.activeSelf);
        hand.transform.localEulerAngles = new Vector3(260f, 0f, 0f);
        for (int i = 0; i < 3; i++)
        {
            hand.sand_InHand.SetActive(true);
            Send(hand, "OnTriggerStay", quickSand);
            Assert.True(hand.mudFall.activeSelf);
            EngineHost.Run(2.1f);
        }
        // Three throws 2.1 s apart count to 3 and hide the mud patch, and the level completes 2 s
        // later.
        Assert.Equal(3, hand.totalTimes_inMudslide);
        Assert.False(hand.mudPatch.activeSelf);
        EngineHost.Run(2f);
        Assert.True(gsh.level_complete.activeSelf);
    }

    [Fact]
    public void HintsPlacedSpotBySpot()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level3");
        HintDetected_SpawnSecond first = Host.Wire(Host.Add<HintDetected_SpawnSecond>("Upper Board Part Hint 1 (1)"));
        HintDetected_SpawnSecond last = Host.Wire(Host.Add<HintDetected_SpawnSecond>("Upper Board Part Hint 1 (3)"));
        HintDetected_SpawnSecond bricks = Host.Wire(Host.Add<HintDetected_SpawnSecond>("All Bricks Panel Hint (3)"));
        HintDetected_SpawnSecond rubbish = Host.Wire(Host.Add<HintDetected_SpawnSecond>("Rubbish_Bin_01 (5)"));
        // Nine children each under the brick and rubbish hints; after the brick panel lands, the
        // ninth child (index 8) must be hidden.
        for (int i = 0; i < 9; i++) { Host.Make("brick", bricks.gameObject); Host.Make("bin", rubbish.gameObject); }
        bricks.gsh = rubbish.gsh = gsh;
        EngineHost.Frame();
        // Placing the first board shows the real panel, the next hint and the concrete on the
        // ground, and hides this hint.
        Send(first, "OnTriggerEnter", Spot("Upper Board on Hand"));
        Assert.True(first.original_concretePanel.activeSelf && first.otherHint.activeSelf && first.onGround_Concrete.activeSelf);
        Assert.False(first.gameObject.activeSelf);
        // The last board shows the upper board and the first brick hint, keeps the roof hint
        // hidden, and sets the tile instruction.
        Send(last, "OnTriggerEnter", Spot("Upper Board on Hand"));
        Assert.True(last.Upper_Board.activeSelf && last.hint1stBrick.activeSelf && !last.hintedRoof.activeSelf);
        Assert.Equal("使用起重机将瓦片放在屋顶上", Host.TextOf(gsh.secDialoug));
        Send(bricks, "OnTriggerEnter", Spot("All Bricks Panel-On Hand"));
        Send(rubbish, "OnTriggerEnter", Spot("Rubbish-InHand"));
        Assert.True(bricks.gameObject.activeSelf && rubbish.originalRubbish.activeSelf);
        // After bricks and rubbish are placed the crane may no longer rotate, and the level
        // completes within 5.1 s.
        Assert.False(gsh.canCraneRotate || bricks.transform.GetChild(8).gameObject.activeSelf);
        EngineHost.Run(5.1f);
        Assert.True(gsh.level_complete.activeSelf);
    }

    [Fact]
    public void MixerHintButtonOnce()
    {
        Host.Reset("Level2");
        Hint_Displayer_HelpUser hint = Host.Wire(Host.Add<Hint_Displayer_HelpUser>());
        hint.truck.AddComponent<Rigidbody>();
        // No children are needed here; the object carries the Mixer Truck tag.
        GameObject truck = Spot("Mixer", 0, "Mixer Truck");
        Send(hint, "OnTriggerEnter", truck);
        Assert.True(hint.hintButton.activeSelf);
        // The button is hidden by hand, and a second entry must not bring it back, so it is
        // offered only once.
        hint.hintButton.SetActive(false);
        Send(hint, "OnTriggerEnter", truck);
        Assert.False(hint.hintButton.activeSelf);
        // hintDisplay(1) opens the dialog and freezes the truck; hintDisplay(2) closes it and
        // unfreezes.
        hint.hintDisplay(1);
        Assert.True(hint.Hint_dialoug.activeSelf && hint.truck.GetComponent<Rigidbody>().isKinematic);
        hint.hintDisplay(2);
        Assert.False(hint.Hint_dialoug.activeSelf || hint.truck.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TipButtonWhileTheDumpTruckIsInside()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level6");
        GameObject button = Host.Make("Tip");
        button.AddComponent<Button>();
        button.AddComponent<Animator>();
        Button_AnimationPlay first = Host.Add<Button_AnimationPlay>("first trigger"), second = Host.Add<Button_AnimationPlay>("second trigger");
        first.button = second.button = button;
        first.vcs = second.vcs = gsh.vcs;
        // The message carries the Body child's collider; the truck holding the Rigidbody and the
        // Dump_Truck tag is its parent.
        GameObject truck = Spot("Dump Truck", 0, "Dump_Truck"), body = Spot("Body", 0);
        truck.AddComponent<Rigidbody>();
        body.transform.SetParent(truck.transform);
        first.truck = second.truck = truck;
        EngineHost.Frame();
        Assert.False(button.GetComponent<Button>().interactable);
        // Entering the first trigger starts the button animation, makes it usable and freezes the
        // truck.
        Send(first, "OnTriggerEnter", body);
        Assert.True(button.GetComponent<Animator>().enabled && button.GetComponent<Button>().interactable && truck.GetComponent<Rigidbody>().isKinematic);
        // Once the tipper is up, the next frame unfreezes the truck and disables the button, and
        // entering the first trigger again must not freeze it.
        gsh.vcs.tipperUp = true;
        EngineHost.Frame();
        Assert.False(truck.GetComponent<Rigidbody>().isKinematic || button.GetComponent<Button>().interactable);
        Send(first, "OnTriggerEnter", body);
        Assert.False(truck.GetComponent<Rigidbody>().isKinematic);
        Send(second, "OnTriggerEnter", body);
        EngineHost.Frame();
        // The second trigger, after a frame, leaves the truck free and inSecondTigger false.
        Assert.False(truck.GetComponent<Rigidbody>().isKinematic || second.inSecondTigger);
    }

    [Fact]
    public void PaintingPatchesAndTheFinalSpot()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level8");
        PainterDetectionScript patch = Host.Wire(Spot("Road Painter Hint (22)", 2).AddComponent<PainterDetectionScript>());
        PainterDetectionScript final = Host.Wire(Spot("Parking Spot Final", 2).AddComponent<PainterDetectionScript>());
        // The patch sits under a Part 1 (21) parent, with its first child hidden so that revealing
        // it can be seen.
        patch.transform.SetParent(Host.Make("Part 1 (21)").transform);
        patch.transform.GetChild(0).gameObject.SetActive(false);
        patch.paintColor_Yellow = true;
        final.gsh = gsh;
        GameObject painter = Spot("Road Painter", 0, "Road Painter");
        EngineHost.Frame();
        Send(patch, "OnTriggerEnter", painter);
        // The painter's entry shows yellow paint, reveals the child and the parking spot, hides
        // the patch mesh, and keeps white paint off.
        Assert.True(patch.paintColor_Y.activeSelf && patch.transform.GetChild(0).gameObject.activeSelf && patch.parkingSpot.activeSelf);
        Assert.False(patch.GetComponent<MeshRenderer>().enabled || patch.paintColor_W.activeSelf);
        EngineHost.Run(0.6f);
        // The patch's collider turns off by 0.6 s, and exiting turns the yellow paint off.
        Assert.False(patch.GetComponent<BoxCollider>().enabled);
        Send(patch, "OnTriggerExit", painter);
        Assert.False(patch.paintColor_Y.activeSelf);
        Send(final, "OnTriggerEnter", painter);
        EngineHost.Run(2.1f);
        Assert.True(gsh.level_complete.activeSelf);
    }

    /// <summary>
    /// Each row gives the scene, whether the road is two-sided, and the tile total; the painter
    /// starts one short of that total.
    /// </summary>
    [Theory]
    [InlineData("Level8", false, 21)]
    [InlineData("Level10", false, 10)]
    [InlineData("Level14", true, 37)]
    public void RoadPaintGroupsCountToTheSceneTotal(string level, bool twoSided, int total)
    {
        Host.Reset(level);
        AudioSource sound = Host.Sound("Applying Paint Sound");
        RoadPainterDetector painter = Host.Wire(Host.Add<RoadPainterDetector>());
        painter.twoSidedRoad = twoSided;
        painter.paintColor_White = !twoSided;
        painter.paintedTiles = total - 1;
        // A Paint_White group holds two hints with two children each, and the first hint's second
        // child starts hidden.
        GameObject group = Spot("Part 1", 0, "Paint_White");
        group.AddComponent<IsRoadPaintingHintPainted>();
        GameObject a = Spot("Road Painter Hint (1)", 2), b = Spot("Road Painter Hint (2)", 2);
        a.transform.SetParent(group.transform);
        b.transform.SetParent(group.transform);
        a.transform.GetChild(1).gameObject.SetActive(false);
        EngineHost.Frame();
        Send(painter, "OnTriggerEnter", a);
        Send(painter, "OnTriggerExit", a);
        EngineHost.Frame();
        Assert.True(sound.isPlaying && painter.paintColor_W.activeSelf && a.transform.GetChild(1).gameObject.activeSelf);
        // Painting the first hint starts the sound, shows white paint and reveals its child, yet
        // the count stays at total − 1 and the final spot stays hidden.
        Assert.Equal(total - 1, painter.paintedTiles);
        Assert.False(painter.finalParkingSpot.activeSelf);
        Send(painter, "OnTriggerEnter", b);
        Send(painter, "OnTriggerExit", b);
        Send(painter, "OnTriggerExit", b);
        // The second hint reaches exactly total (Level14: 36 to 37) even with two exits, so a
        // repeat exit adds nothing; the next frame shows the final spot, and the second final spot
        // only on a two-sided road.
        Assert.Equal(total, painter.paintedTiles);
        EngineHost.Frame();
        Assert.True(painter.finalParkingSpot.activeSelf);
        Assert.Equal(twoSided, painter.finalParkingSpot2.activeSelf);
    }

    [Fact]
    public void PainterPanelsAndFinale()
    {
        Gameplay_Script_Handler gsh = Host.Gameplay("Level4");
        Host.Sound("Applying Paint Sound");
        AudioSource fireworks = Host.Sound("FireWorks");
        PainterScript_Handler painter = Host.Wire(Host.Add<PainterScript_Handler>());
        painter.gsh = gsh;
        gsh.main_camera.SetActive(true);
        EngineHost.Frame();
        // Pressing the door button and then the wall button leaves only the wall panel open.
        painter.door_painter_button();
        painter.wall_painter_button();
        Assert.True(painter.wallPainter_Panel.activeSelf);
        Assert.False(painter.roofPainter_Panel.activeSelf || painter.doorPainter_Panel.activeSelf);
        // Finishing shows fireworks; by 0.3 s their sound plays with the second camera, by 4.8 s
        // only the completion camera is on, and by 12.8 s the sound has stopped and the level is
        // complete.
        painter.donePainting();
        Assert.True(painter.fireWorks.activeSelf);
        EngineHost.Run(0.3f);
        Assert.True(fireworks.isPlaying && gsh.second_camera.activeSelf);
        EngineHost.Run(4.5f);
        Assert.True(painter.levelCompleteCamera.activeSelf);
        Assert.False(gsh.main_camera.activeSelf || gsh.second_camera.activeSelf || gsh.third_camera.activeSelf);
        EngineHost.Run(8f);
        Assert.False(fireworks.isPlaying);
        Assert.True(gsh.level_complete.activeSelf);
    }

    [Fact]
    public void PainterTutorialOncePerInstall()
    {
        Host.Reset("Level8");
        PainterCamera_Effect effect = Host.Wire(Host.Add<PainterCamera_Effect>());
        Animator animator = effect.buttonAni.AddComponent<Animator>();
        animator.enabled = false;
        GameObject painter = Spot("Road Painter", 0, "Road Painter");
        painter.AddComponent<Rigidbody>();
        // The first entry starts the button animation, freezes the painter and sets painter_Tut to
        // 1; with the pref set, a second entry after resetting both changes nothing.
        Send(effect, "OnTriggerEnter", painter);
        Assert.True(animator.enabled && painter.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, PlayerPrefs.GetInt("painter_Tut"));
        animator.enabled = painter.GetComponent<Rigidbody>().isKinematic = false;
        Send(effect, "OnTriggerEnter", painter);
        Assert.False(animator.enabled || painter.GetComponent<Rigidbody>().isKinematic);
    }
}
