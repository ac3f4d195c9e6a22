/*
 * Drives dumping from a carried load (child 0 of this object, with particles at child 1) into a
 * dump truck or onto a mudslide. OnTriggerStay starts a timed coroutine when this object is tipped
 * over a target collider, and once_inStay blocks new dumps until that coroutine resets it. Each
 * truck dump shows the next sand piece and raises sands_InDumpTruckLength, which Update polls
 * until it reaches 3. It then ends the excavator phase and disables the colliders. Three mudslide
 * throws instead complete the level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Hand_Over_Dump_Truck : MonoBehaviour {

    public GameObject sandParticles, sand_InHand, sandDumped_Tipper,mudFall,levelCompleteCamera,mudPatch;
    public GameObject[] sands_InDumpTruck;
    public bool inDumpTruck, once_inStay,once_Update,level9,level15;
    
   public int sands_InDumpTruckLength,totalTimes_inMudslide;
    public Parking_Truck pt;
    public Gameplay_Script_Handler gsh;
    void Start()
    {
        sand_InHand = transform.GetChild(0).gameObject;
        sandParticles = transform.GetChild(1).gameObject;
        print(sand_InHand.transform.parent.parent);
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame; once_Update makes the hand-off run a single time, and level9 scenes
        // never take this path.
        if (!once_Update && sands_InDumpTruckLength == 3 && !level9) {
            once_Update = true;
            pt.escavator_deInitalizing();
            if (SceneManager.GetActiveScene().name == "Level1")
            {
                StartCoroutine(delayed_levelComplete());
            }
            else
            {
                if (!level15)
                {
                    if (SceneManager.GetActiveScene().name != "Level1")
                    {
                        pt.displaySecondary_Objective("现在将沙子倒入混合区域，制成混凝土");
                    }
                }
                else
                {
                    if (SceneManager.GetActiveScene().name != "Level1")
                    {
                        pt.displaySecondary_Objective("将沙子倾倒在指定位置");
                    }
                }
            }
          StartCoroutine(delayedTurnOff());
        }
        
    }
    private void OnTriggerStay(Collider col)
    {
        if (col.transform.name.Equals("Sand_Getting_Dump_Truck_Escavator")) 
        {
            // Unity reports eulerAngles.x in 0–360, so a pitch of -20 reads as 340 and passes,
            // while an upright 10 does not.
            if (gameObject.transform.eulerAngles.x > 250f && sand_InHand.activeSelf && !once_inStay && !level9)
            {
                once_inStay = true;
                sandParticles.SetActive(true);
                
                StartCoroutine(delayed_spawn());
            }
        }

        if (col.transform.name.Contains("Quick Sand_Getting_Dump_Truck_Escavator"))
        {
            if (gameObject.transform.eulerAngles.x > 250f && sand_InHand.activeSelf && !once_inStay)
            {
                once_inStay = true;
                mudFall.SetActive(true);
                StartCoroutine(delayed_spawnMudThrow());
            }
        }

    }

    IEnumerator delayed_spawn()
    {

        yield return new WaitForSeconds(1f);
        sand_InHand.SetActive(false);
        // Makes the parent's collider solid again after the load leaves.
        sand_InHand.transform.parent.GetComponent<MeshCollider>().isTrigger = false;
        if (inDumpTruck)
        {
            
            // The count doubles as the next index, so truck pieces appear in order 0, 1, 2.
            sands_InDumpTruck[sands_InDumpTruckLength].SetActive(true);
            sands_InDumpTruckLength++;
            sand_InHand.SetActive(false);
            sandParticles.SetActive(false);
        }
        // Reset even when inDumpTruck is false, so a load dumped outside the truck is simply lost.
        once_inStay = false;

    }

    IEnumerator delayed_spawnMudThrow()
    {

        yield return new WaitForSeconds(2f);
        mudFall.SetActive(false);
        sand_InHand.SetActive(false);
        sand_InHand.transform.parent.GetComponent<MeshCollider>().isTrigger = false;
        totalTimes_inMudslide++;

        // On the third throw once_inStay stays true, which blocks any further throws.
        if (totalTimes_inMudslide == 3)
        {
            mudPatch.SetActive(false);
            StartCoroutine(delayed_levelComplete());
        }
        else
        {
            once_inStay = false;
        }

    }
    IEnumerator delayedTurnOff()
    {
        yield return new WaitForSeconds(1.5f);

            
            sandDumped_Tipper.SetActive(true);
            // Turns off both this collider and the parent's, so no later trigger can start another
            // dump.
            GetComponent<MeshCollider>().enabled = false;
            transform.parent.GetComponent<MeshCollider>().enabled = false;
            for (int i = 0; i < sands_InDumpTruck.Length; i++) {

                sands_InDumpTruck[i].SetActive(false);
            }
        
    }
    IEnumerator delayed_levelComplete()
    {
        // Camera and button hiding happen at once; the dialog follows after two seconds.
        levelCompleteCamera.SetActive(true);
        gsh.hide_all_game_play_buttons();
        yield return new WaitForSeconds(2f);
        gsh.level_complete_dailoug();
    }
}
