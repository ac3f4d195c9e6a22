/*
 * Six public methods each switch one vehicle control panel on or off by passing their flag to
 * SetActive. They share no state, so they may be called in any order, but a panel field left
 * unassigned makes its method throw.
 */
using UnityEngine;

/// <summary>
/// Shows or hides each vehicle's control panel.
/// </summary>
public class ControlsSettings_Handler : MonoBehaviour {

	public GameObject dumperMovementControls;
	public GameObject escavatorMovementControls;
	public GameObject escavatorEscavatingControls;
	public GameObject escavatorParentControls;
	public GameObject roadRollerMovementControls;
	public GameObject roadPainterMovementControls;

	public void dumperMovementControls_Status(bool state){
		dumperMovementControls.SetActive (state);
	}

	public void escavatorMovementControls_Status(bool state){
		escavatorMovementControls.SetActive (state);
	}

	public void escavatorEscavatingControls_Status(bool state){
		escavatorEscavatingControls.SetActive (state);
	}

	public void escavatorParentControls_Status(bool state){
		escavatorParentControls.SetActive (state);
	}

	public void roadRollerMovementControls_Status(bool state){
		roadRollerMovementControls.SetActive (state);
	}

	public void roadPainterMovementControls_Status(bool state){
		roadPainterMovementControls.SetActive (state);
	}
}
