using UnityEngine;

public class IconRotater : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        // Turns 0.2 degrees per frame around world Z, so the speed depends on frame rate: at 60
        // fps it is 12 degrees per second.
        transform.Rotate(0f,0f,0.2f,Space.World);
	}
}
