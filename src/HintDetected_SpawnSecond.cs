/*
 * Runs the hint spots for a placing chain of concrete boards, bricks and rubbish. When a carried
 * object with a known name enters, the spot shows the placed copy and hides the carried one. Each
 * spot except the last reveals a new ground copy and the next hint, then disables itself. The last
 * board spot starts the brick chain, and the last brick or rubbish spot completes the level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class HintDetected_SpawnSecond : MonoBehaviour {

    public GameObject original_concretePanel, onHand_Concrete,onGround_Concrete,otherHint,Upper_Board,hintedRoof,hint1stBrick;

    public GameObject original_bricks, onHand_bricks, onGround_bricks ,otherHint_bricks;

    public GameObject levelCompleteCamera, onGroundRubbish, originalRubbish,onHand_Rubbish, otherHint_rubbish,otherHint_rubbishShower;
    public Gameplay_Script_Handler gsh;
    public bool once;
    // Use this for initialization
    void Start() {

    }
   
    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.name.Equals("Upper Board on Hand") && !once)
        {
            once = true;
            original_concretePanel.SetActive(true);
            onHand_Concrete.SetActive(false);
           // A spot with no otherHint just places the board without offering a next one.
           if (gameObject.transform.name != "Upper Board Part Hint 1 (3)" && otherHint != null)
            {
                onGround_Concrete.SetActive(true);
                otherHint.SetActive(true);
            }
            // Final board spot: shows the finished board and the first brick hint, and reads the
            // handler by object name rather than through gsh.
            if (gameObject.transform.name == "Upper Board Part Hint 1 (3)")
            {
                Upper_Board.SetActive(true);
                hintedRoof.SetActive(false);
                onGround_bricks.SetActive(true);
                hint1stBrick.SetActive(true);
                GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>().secondaryDailoug("使用起重机将瓦片放在屋顶上");
                // Cleared so this spot's brick branch can still run later.
                once = false;
            }
          gameObject.SetActive(false);
        }
        if (col.transform.name.Equals("All Bricks Panel-On Hand") && !once)
        {
            once = true;
            original_bricks.SetActive(true);
            onHand_bricks.SetActive(false);           
            if(gameObject.transform.name != "All Bricks Panel Hint (3)" && otherHint_bricks != null)
            {
                onGround_bricks.SetActive(true);
                otherHint_bricks.SetActive(true);
            }
            // The final spot stays active because deactivating its GameObject would stop the
            // coroutine started on it.
            if (gameObject.transform.name == "All Bricks Panel Hint (3)")
            {
                StartCoroutine(delayed_levelComplete(gameObject));
            }
            else
            {
                gameObject.SetActive(false);
            }
        }


        // Unlike the other chains, rubbish has no once guard, so each entry runs again.
        if (col.transform.name.Equals("Rubbish-InHand"))
        {
            
            onHand_Rubbish.SetActive(false);
            originalRubbish.SetActive(true);
            otherHint_rubbishShower.SetActive(false);
            if (gameObject.transform.name != "Rubbish_Bin_01 (5)" && otherHint_rubbish != null)
            {
                onGroundRubbish.SetActive(true);
                otherHint_rubbish.SetActive(true);
            }
            if (gameObject.transform.name == "Rubbish_Bin_01 (5)")
            {
                StartCoroutine(delayed_levelComplete(gameObject));
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

    }

    IEnumerator delayed_levelComplete(GameObject hintSpot)
    {
        levelCompleteCamera.SetActive(true);

        if (SceneManager.GetActiveScene().name == "Level3")
        {
            
            // Needs at least nine children in Level3, or GetChild throws.
            for (int i = 0; i < 9; i++) {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Crane rotation is locked before the level-complete dialog appears five seconds later.
        gsh.canCraneRotate = false;
        gsh.hide_all_game_play_buttons();
        yield return new WaitForSeconds(5f);
        gsh.level_complete_dailoug();
    }
}
