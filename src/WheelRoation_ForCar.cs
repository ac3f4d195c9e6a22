using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Spins about local x at speed degrees per second. In Level1 it starts stopped.
/// </summary>
public class WheelRoation_ForCar : MonoBehaviour {

	public float speed;
	public bool stopRotation;

	// Use this for initialization
	void Start () {
		if (SceneManager.GetActiveScene ().name == "Level1") {
			stopRotation = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!stopRotation) {
			gameObject.transform.Rotate (Time.deltaTime * speed, 0f, 0f);
		}
	}
}
