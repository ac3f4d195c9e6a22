/*
 * Shows a hint button the first time a Mixer Truck root enters, unless the Level2Part1 preference
 * is "done". hintDisplay opens or closes the hint dialog and freezes or frees the truck.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Hint_Displayer_HelpUser : MonoBehaviour {

	public GameObject hintButton,Hint_dialoug,truck;
    bool once;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
    private void OnTriggerEnter(Collider col)
    {

        

        if (col.transform.root.tag == "Mixer Truck" && PlayerPrefs.GetString("Level2Part1") != "done" && !once)
        {
            
            once = true;
                hintButton.SetActive(true);
     
           
        }
    }
	/// <summary>
	/// State 1 opens the dialog and makes the truck kinematic; state 2 reverses both; other values
	/// do nothing.
	/// </summary>
	public void hintDisplay(int state){
		if (state == 1) {
			Hint_dialoug.SetActive (true);
            truck.GetComponent<Rigidbody>().isKinematic = true;

        }
		if (state == 2)
        {
            Hint_dialoug.SetActive(false); ;
            truck.GetComponent<Rigidbody>().isKinematic = false;
        }
	}
}
