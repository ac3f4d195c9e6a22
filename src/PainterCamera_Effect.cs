using UnityEngine;

public class PainterCamera_Effect : MonoBehaviour {



	public GameObject buttonAni;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col){

		// Fires once per install, because painter_Tut stays 1 in PlayerPrefs after the first
		// trigger.
		if (col.transform.root.tag == "Road Painter" && PlayerPrefs.GetInt("painter_Tut") != 1) {
			buttonAni.GetComponent<Animator> ().enabled = true;
			// Making the root Rigidbody kinematic halts the painter's physics movement.
			col.transform.root.GetComponent<Rigidbody> ().isKinematic = true;
			PlayerPrefs.SetInt ("painter_Tut", 1);
		}
	}

}
