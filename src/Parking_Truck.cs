/*
 * Drives a truck's parking and vehicle-switching flow across several levels. Entering a trigger
 * with one of the parking-spot names starts a coroutine that fills gsh.parkingImage while the
 * truck stays inside, and leaving resets the fill. When the bar is full, the enabled levelNumber
 * flags decide what happens next: greening the spot, freezing the truck, handing control to the
 * excavator, road roller, road painter or dumper truck, or starting the level-complete sequence.
 * The isEnter flag is shared between the trigger callbacks and the fill coroutine.
 * escavator_Initalizing and escavator_deInitalizing move control to the excavator and back to the
 * truck.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EVP;

public class Parking_Truck : MonoBehaviour {

    public Material green, red;
    public GameObject truckCamera;
    public GameObject dumperTipperButton;
    public GameObject finalParkingStuff, initailParking, MixerTruck, concreteMixture,truckPosition;
    public GameObject levelCompleteCamera, roadRoller, roadPainter, painterHint,dumperTruck,roadPatches, roadForPainting, parkingSpot2,arrowComing,arrowLeaving,parkingSpot3;
    public bool stayParkingOn;


    public ControlsSettings_Handler csh;
    public Gameplay_Script_Handler gsh;
    public Vehicle_Controls_Selected vcs;
    public TipperDetected_State tds;
    public VehicleStandardInput vsi;

    /// <summary>
    /// Each flag is tested on its own in fillParkingImage, so more than one can be true, and every
    /// matching block then runs in turn on the same parking.
    /// </summary>
    public bool levelNumber_1,levelNumber_5, levelNumber_6, levelNumber_8,levelNumber_10,levelNumber_12,levelNumber_13,levelNumber_14, levelNumber_15;
    /// <summary>
    /// In level 15 this is set by escavator_deInitalizing, and on the next full parking it sends
    /// the dumper truck to the tipper branch instead of the loading branch.
    /// </summary>
    public bool dumpingOnSite;
    public bool once;

    /// <summary>
    /// Set by OnTriggerEnter and cleared by OnTriggerExit or a completed parking; the fill
    /// coroutine stops rescheduling itself as soon as it sees false.
    /// </summary>
    bool isEnter;

    void Start() {
        vsi = GetComponent<VehicleStandardInput>();
    }


    /// <summary>
    /// Recursive fill loop: each call waits, adds 0.01 to the fill, and starts itself again, so
    /// about 100 steps lead from 0 to full. Each wait also lasts at least one frame, so the fill
    /// takes at least about a second and longer at low frame rates.
    /// </summary>
    IEnumerator fillParkingImage(Collider col) {
        yield return new WaitForSeconds(0.01f);

        // A fill below 1 keeps stepping only while the truck is still inside the spot; an exit
        // sets isEnter false, and the chain then ends on its next step.
        if (gsh.parkingImage.fillAmount < 1 && isEnter) {
            gsh.parkingImage.fillAmount += 0.01f;
            StartCoroutine(fillParkingImage(col));
        } else if (isEnter && gsh.parkingImage.fillAmount >= 1) {
            if (col.transform.name.Equals("Parking Spot") && levelNumber_1) {
                col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                StartCoroutine(delayed_TruckResponse(col.transform.GetChild(0).gameObject));
            }

            // The spot is matched by exact object name, so a renamed or duplicated spot (for
            // example one named with a (4) suffix) is ignored here and in the trigger callbacks.
            if (col.transform.name.Equals("Parking Spot Final") ||
            col.transform.name.Equals("Parking Spot Final (1)") ||
                col.transform.name.Equals("Parking Spot Final (2)") ||
                col.transform.name.Equals("Parking Spot Final (3)")) {
                // Level 1: the truck is frozen at the final spot and the tipper button is unlocked
                // so the load can be dumped.
                if (levelNumber_1) {
                    col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                    col.transform.GetChild(0).gameObject.SetActive(false);
                    dumperTipperButton.GetComponent<Button>().interactable = true;
                    col.transform.GetChild(0).gameObject.SetActive(false);
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;

                }
                if (levelNumber_5) {
                    col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                    col.transform.GetChild(0).gameObject.SetActive(false);
                    gsh.hide_all_game_play_buttons();
                    vsi.brake_down();
                    StartCoroutine(delayed_levelComplete());
                }

                if (levelNumber_6) {
                    col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                    col.transform.GetChild(0).gameObject.SetActive(false);
                    gsh.hide_all_game_play_buttons();
                    vsi.brake_down();
                    StartCoroutine(delayed_levelComplete());
                }

                if (levelNumber_8) {
                    col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                    vsi.brake_down();
                    StartCoroutine(delayed_levelComplete());
                }


                // Level 10 is staged across successive parkings: the first hands control to the
                // road roller, the second to the road painter, and a later parking at the (2) spot
                // finishes the level.
                if (levelNumber_10) {

                    // Switching vehicles means making this truck kinematic, enabling the roller's
                    // physics and input, and swapping the control panels. roadRollerState is then
                    // set, so the next full parking takes the painter branch.
                    if (!gsh.roadRollerState) {
                        vcs.using_roadRollerControls = true;
                        col.transform.GetChild(0).gameObject.SetActive(false);
                        col.transform.gameObject.GetComponent<MeshRenderer>().enabled = false;
                        GetComponent<Rigidbody>().isKinematic = true;
                        vcs.using_dumper_truck = false;
                        vcs.road_roller_camera_settings();
                        gsh.main_camera.SetActive(true);
                        gsh.second_camera.SetActive(false);
                        gsh.third_camera.SetActive(false);
                        gsh.change_cameras();
                        roadRoller.GetComponent<Rigidbody>().isKinematic = false;
                        roadRoller.GetComponent<VehicleStandardInput>().enabled = true;
                        csh.dumperMovementControls_Status(false);
                        csh.roadRollerMovementControls_Status(true);
                        gsh.roadRollerState = true;
                        col.transform.GetChild(1).gameObject.SetActive(false);
                        displaySecondary_Objective("使用压路机铺设和改善道路");
                    } else if (!gsh.painterStateDone) {
                        vcs.using_roadRollerControls = false;
                        vcs.using_RoadPainter = true;
                        col.transform.GetChild(0).gameObject.SetActive(false);
                        col.transform.gameObject.GetComponent<MeshRenderer>().enabled = false;
                        GetComponent<Rigidbody>().isKinematic = true;
                        vcs.roadPainter_camera_settings();
                        gsh.main_camera.SetActive(true);
                        gsh.second_camera.SetActive(false);
                        gsh.third_camera.SetActive(false);
                        gsh.change_cameras2();
                        roadPainter.GetComponent<Rigidbody>().isKinematic = false;
                        roadPainter.GetComponent<VehicleStandardInput>().enabled = true;
                        csh.roadRollerMovementControls_Status(false);
                        csh.roadPainterMovementControls_Status(true);
                        painterHint.SetActive(true);
                        roadRoller.transform.GetChild(11).gameObject.SetActive(false);
                        dumperTruck.transform.GetChild(14).gameObject.SetActive(false);
                        col.transform.GetChild(1).gameObject.SetActive(false);
                        roadPatches.SetActive(false);
                        roadForPainting.SetActive(true);
                        gsh.painterStateDone = true;
                         displaySecondary_Objective("使用工具绘制道路指示线");

                    }
                    // Checked after the staging branches, so it needs both stages done and the
                    // spot named (2) before braking, removing the painter controls and completing
                    // the level.
                    if (gsh.painterStateDone && gsh.roadRollerState && col.transform.name.Equals("Parking Spot Final (2)")) {
                        col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                        col.transform.GetChild(0).gameObject.SetActive(false);
                        gsh.hide_all_game_play_buttons();
                        vsi.brake_down();
                        csh.roadPainterMovementControls_Status(false);
                        StartCoroutine(delayed_levelComplete());
                    }
                }

                if (levelNumber_12) {
                    col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                    vsi.brake_down();
                    StartCoroutine(delayed_levelComplete());
                }

                if (levelNumber_13) {
                    col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                    vsi.brake_down();
                    StartCoroutine(delayed_levelComplete());
                }


                if (levelNumber_14) {
                    col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                    vsi.brake_down();
                    StartCoroutine(delayed_levelComplete());
                }


                // Level 15 uses the same script on more than one vehicle and tells them apart by
                // the object's name and by dumpingOnSite.
                if (levelNumber_15) {
                    Debug.Log("gameObject.name: " + gameObject.name);
                    // On any vehicle not named "Dumper Truck": freezes it, enables the dumper
                    // truck's input, reveals parkingSpot2 and turns this script off, so this
                    // vehicle reacts to no more triggers.
                    if (gameObject.name != "Dumper Truck") {
                        col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                        vsi.brake_down();
                        GetComponent<Rigidbody>().isKinematic = true;
                        dumperTruck.GetComponent<VehicleStandardInput>().enabled = true;
                        parkingSpot2.SetActive(true);
                        gsh.change_cameras();
                        StartCoroutine(delayed_TruckResponse(col.transform.GetChild(0).gameObject));
                        StartCoroutine(delayed_dumpTruckSpawn(true));
                        this.enabled = false;
                    } else if (!dumpingOnSite) {
                        col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                        vsi.brake_down();
                        GetComponent<Rigidbody>().isKinematic = true;
                        csh.escavatorEscavatingControls_Status(true);
                        gsh.change_cameras2();


                        GameObject.Find("Parking Spot Final (2)").GetComponent<BoxCollider>().enabled = false;

                        StartCoroutine(delayed_TruckResponse(col.transform.GetChild(0).gameObject));

                        StartCoroutine(delayed_dumpTruckSpawn(false));
                    } else {
                        col.transform.gameObject.GetComponent<MeshRenderer>().material = green;
                        col.transform.GetChild(0).gameObject.SetActive(false);
                        dumperTipperButton.GetComponent<Button>().interactable = true;
                        col.transform.GetChild(0).gameObject.SetActive(false);
                        this.gameObject.GetComponent<Rigidbody>().isKinematic = true;


                    }
                }
            }

            // Clearing both the flag and the fill means a new entry is needed before this spot can
            // complete again.
            isEnter = false;
            gsh.parkingImage.fillAmount = 0;

        }
    }


    /// <summary>
    /// Starts one fill coroutine per entry into a named spot.
    /// </summary>
    void OnTriggerEnter(Collider col) {
        if (col.transform.name.Equals("Parking Spot") || col.transform.name.Equals("Parking Spot Final") ||
            col.transform.name.Equals("Parking Spot Final (1)") ||
                col.transform.name.Equals("Parking Spot Final (2)") ||
                col.transform.name.Equals("Parking Spot Final (3)")
            ) {
            isEnter = true;
            StartCoroutine(fillParkingImage(col));

        }



        // Trigger objects under a root tagged Destination_Helper are hidden one second after
        // contact.
        if (col.transform.root.tag.Equals("Destination_Helper")) {

            StartCoroutine(delayed_TurnOff(col.transform.gameObject));
        }
    }


    /// <summary>
    /// Waits one second, then swaps control either to the dumper truck (true) or to the excavator's
    /// digging controls (false). In both cases it releases all held truck inputs.
    /// </summary>
    IEnumerator delayed_dumpTruckSpawn(bool toDumperTruck) {
        yield return new WaitForSeconds(1);

        if (toDumperTruck) {
            vcs.using_escavatorControls = false;
            vcs.using_dumper_truck = true;
            vcs.dumper_truk_camera_settings();
            csh.dumperMovementControls_Status(true);
            csh.escavatorMovementControls_Status(false);
            turnOff_MovemenetControls();

        } else {
            vcs.escavator_escavateCamera.SetActive(true);
            vcs.using_escavatorControls = true;
            vcs.using_dumper_truck = false;
            vcs.escavator_camera_settings();
            csh.dumperMovementControls_Status(false);
            csh.escavatorMovementControls_Status(false);
            csh.escavatorEscavatingControls_Status(true);
            gsh.turn_off_all_cameras();
            turnOff_MovemenetControls();
        }
    }

    /// <summary>
    /// While inside the level 1 final spot, the tipper button is unlocked on every physics step, so
    /// it becomes usable before the fill completes; OnTriggerExit locks it again.
    /// </summary>
    void OnTriggerStay(Collider col) {
        if (col.transform.name.Equals("Parking Spot Final") && levelNumber_1) {
            dumperTipperButton.GetComponent<Button>().interactable = true;
        }
    }

    IEnumerator delayed_TurnOff(GameObject helper) {
        yield return new WaitForSeconds(1);
        helper.SetActive(false);
    }


    /// <summary>
    /// Freezes the truck and hides the spot's arrow after half a second. In level 1 it also starts
    /// the excavator phase with a new objective text.
    /// </summary>
    IEnumerator delayed_TruckResponse(GameObject arrow) {
        yield return new WaitForSeconds(0.5f);
        this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        arrow.SetActive(false);
        if (levelNumber_1) {
            displaySecondary_Objective("使用挖掘机把沙子装到车上");
            gsh.change_cameras_Esc();
            escavator_Initalizing();
        }
    }

    public void displaySecondary_Objective(string text) {
        gsh.secondaryDailoug(text);
    }

    /// <summary>
    /// Releases the truck's inputs first so no pressed pedal carries over, then switches to the
    /// truck camera and the excavator controls.
    /// </summary>
    public void escavator_Initalizing() {
        turnOff_MovemenetControls();
        csh.escavatorParentControls_Status(true);
        gsh.turn_off_all_cameras();
        truckCamera.SetActive(true);
        csh.escavatorEscavatingControls_Status(true);
        csh.dumperMovementControls_Status(false);
        vcs.using_escavatorControls = true;
    }

    /// <summary>
    /// Reverse of escavator_Initalizing: restores a scene-dependent camera, gives the driving
    /// controls back and unfreezes the truck.
    /// </summary>
    public void escavator_deInitalizing() {
        // The scene named "Level1" restores second_camera_temp2; every other scene restores the
        // main camera.
        if (SceneManager.GetActiveScene().name != "Level1") {
            gsh.main_camera.SetActive(true);
        } else {
            gsh.second_camera_temp2.SetActive(true);
        }
        csh.escavatorParentControls_Status(false);
        csh.escavatorEscavatingControls_Status(false);
        csh.dumperMovementControls_Status(true);
        vcs.using_escavatorControls = false;
        this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        // Outside level 15, the final parking objects replace the initial ones. In level 15 the
        // dumper truck is set up to drive to parkingSpot3, and dumpingOnSite is set for the tipper
        // branch.
        if (!levelNumber_15) {
            truckCamera.SetActive(false);
            initailParking.SetActive(false);
            finalParkingStuff.SetActive(true);
        } else {
            vcs.using_dumper_truck = true;
            vcs.dumper_truk_camera_settings();
            vcs.escavator_escavateCamera.SetActive(false);
            arrowComing.SetActive(false);
            arrowLeaving.SetActive(true);
            turnOff_MovemenetControls();
            parkingSpot3.SetActive(true);
            gsh.change_cameras();
            dumpingOnSite = true;
        }
    }

    /// <summary>
    /// Leaving any named spot cancels the fill in progress. In level 1 it also turns the spot red
    /// again.
    /// </summary>
    void OnTriggerExit(Collider col) {

        if (col.transform.name.Equals("Parking Spot") || col.transform.name.Equals("Parking Spot Final") ||
            col.transform.name.Equals("Parking Spot Final (1)") ||
                col.transform.name.Equals("Parking Spot Final (2)") ||
                col.transform.name.Equals("Parking Spot Final (3)")
            ) {

            isEnter = false;
            gsh.parkingImage.fillAmount = 0;
        }

        if (col.transform.name.Equals("Parking Spot") && levelNumber_1) {
            col.transform.gameObject.GetComponent<MeshRenderer>().material = red;
        }

        // Leaving the level 1 final spot restores its arrow and locks the tipper button again.
        if (col.transform.name.Equals("Parking Spot Final") && levelNumber_1) {
            col.transform.gameObject.GetComponent<MeshRenderer>().material = red;
            col.transform.GetChild(0).gameObject.SetActive(true);
            dumperTipperButton.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Calls every release method on the vehicle input, so a button held at the moment of a control
    /// switch does not leave the truck accelerating or turning.
    /// </summary>
    public void turnOff_MovemenetControls() {
        vsi.accelerator_up();
        vsi.reverse_up();
        vsi.brake_up();
        vsi.leftTurn_up();
        vsi.rightTurn_up();
    }

    /// <summary>
    /// Shows the completion camera right away, then waits before the dialog opens: 16 s for level
    /// 8, 10 + 2 = 12 s for level 10, and 2 s otherwise.
    /// </summary>
    IEnumerator delayed_levelComplete() {

        levelCompleteCamera.SetActive(true);
        gsh.hide_all_game_play_buttons();
        if (levelNumber_8) {
            yield return new WaitForSeconds(16f);
        }

        if (levelNumber_10) {
            yield return new WaitForSeconds(10f);
        }
        if (!levelNumber_8) {
            yield return new WaitForSeconds(2f);
        }
        gsh.level_complete_dailoug();
    }

}
