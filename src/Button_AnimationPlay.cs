/*
 * Trigger zone that holds a dump truck and offers a UI button until the truck's tipper is raised.
 * When the truck enters, its root Rigidbody is frozen and the button and its Animator are switched
 * on. Update then watches vcs.tipperUp, and when it becomes true it unfreezes the truck and
 * disables the button again. The once flags make each step happen only one time per component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Button_AnimationPlay : MonoBehaviour
{
    public GameObject button;
    public GameObject truck;
    public Vehicle_Controls_Selected vcs;

    public bool once;
    public bool once_Trigger;
    public bool inSecondTigger;
    // Start is called before the first frame update
    void Start()
    {
        button.GetComponent<Button>().interactable = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(once == false && vcs.tipperUp == true)
        {
            once = true;
            truck.GetComponent<Rigidbody>().isKinematic = false;

            button.GetComponent<Animator>().enabled = false;
            button.GetComponent<Button>().interactable = false;
        }

        if (inSecondTigger == true && once == true && vcs.tipperUp == true)
        {
            inSecondTigger = false;
            truck.GetComponent<Rigidbody>().isKinematic = false;

            button.GetComponent<Animator>().enabled = false;
            button.GetComponent<Button>().interactable = false;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.root.tag == "Dump_Truck" && once_Trigger == false)
        {
            once_Trigger = true;
            button.GetComponent<Animator>().enabled = true;
            col.transform.root.GetComponent<Rigidbody>().isKinematic = true;
            button.GetComponent<Button>().interactable = true;
            truck = col.transform.root.gameObject;

            // A second release in Update is armed only on Level6 and only for triggers not named
            // first trigger.
            if(transform.name != "first trigger")
            {
                if(SceneManager.GetActiveScene().name == "Level6")
                {
                    inSecondTigger = true;
                }

                
            }
        }


    }

    void OnTriggerExit(Collider col)
    {
        if (col.transform.root.tag == "Dump_Truck")
        {
            // Leaving the zone stops the animation but keeps the button clickable.
            button.GetComponent<Animator>().enabled = false;
            button.GetComponent<Button>().interactable = true;
        }
    }
}
