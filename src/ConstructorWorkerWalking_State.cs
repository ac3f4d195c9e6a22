using UnityEngine;

/// <summary>
/// While startWalking is set, the worker walks forward at walkSpeed units per second.
/// </summary>
public class ConstructorWorkerWalking_State : MonoBehaviour {

	public bool startWalking;
	public float walkSpeed = 1f;

	void Update () {
		if (startWalking) {
			transform.position = transform.position + transform.forward * (walkSpeed * Time.deltaTime);
		}
	}
}
