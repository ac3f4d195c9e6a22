/*
 * Drives the main menu and level-selection screens and keeps progress and settings in PlayerPrefs.
 * Start shows ads, plays the staggered loading animation and, when an earlier scene stored
 * comingFromGp, opens level selection at once. Update polls Escape and the stored music flag every
 * frame. Opening level selection runs level_selection_initaliztion, which calls levelCheck to
 * enable buttons from the stored unlockLevel count and the world and part flags. Every unlock path
 * (purchase callback, unlockAllLevel, unlockNextLevel) writes those same keys, enables the visible
 * buttons directly, then saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases
{

    public GameObject PlayButton, arrows, panel, inAppSheet, RemoveAdsButton, loadingScreenObject, main_menu_screen, level_selection, unlockAllButton;
    public Sprite arrow_down, arrow_up;
    /// <summary>
    /// movement_up_down counts presses of the arrows toggle: it is 1 while the panel is shown and
    /// returns to 0 on the second press. playerPrefUnlockValue holds unlockLevel as last read by
    /// levelCheck.
    /// </summary>
    public int movement_up_down,playerPrefUnlockValue;
    /// <summary>
    /// Level buttons in play order; unlockLevel is a count, so a stored 3 enables level[0] through
    /// level[2].
    /// </summary>
    public GameObject[] level;
    Color aplhaValue;
    Image img;
    public GameObject world1, world2, world3, world1_Levels, world2_Levels, world3_Levels, world1_FullImage, world2_FullImage, world3_FullImage,level1Part2,level2Part2;
    /// <summary>
    /// inLevelSelection picks what Escape does in Update; inWorldSelection picks whether backButton
    /// closes an opened world or returns to the main menu.
    /// </summary>
    public bool inLevelSelection, inWorldSelection;
    public GameObject music_on, music_off,unlockAllDialog, LevelGiftPre;
    void Start()
    {
        //Show Banner
        ConsoliGSSUtills.showBanner();

        Time.timeScale = 1f;
        Application.targetFrameRate = 100;
        // Skip_MM_Ad is 0 only before the first Start, so the main-menu ad is skipped on that
        // launch and shown on every later one.
        if (PlayerPrefs.GetInt("Skip_MM_Ad", 0) == 0)
        {
            PlayerPrefs.SetInt("Skip_MM_Ad", 1);//ConsoliAd's Main Menu Ad was shown at the first time
        }
        else
        {
            ConsoliGSSUtills.showAd(1);
        }
        StartCoroutine(loadScreenDisplay());
        // GetInt returns 0 for a missing key, so the button stays visible until RemoveAds is
        // stored as 1.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }

        // When another scene has set this key to 1, MM_Ad_Call flips between 0 and 1 and the key
        // is cleared, so each setting causes one flip.
        if (PlayerPrefs.GetInt("ChartBoastPart") == 1)
        {
            if (PlayerPrefs.GetInt("MM_Ad_Call") == 0)
            {
                Debug.Log("MM AD HZ");
                PlayerPrefs.SetInt("MM_Ad_Call", 1);
            }
            else
            {
                Debug.Log("MM AD Unity");
                PlayerPrefs.SetInt("MM_Ad_Call", 0);
            }
            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }

        // playButton runs levelCheck before unlockWorld2 is written here, so the world2 button
        // takes that flag only at a later levelCheck or unlock.
        if (PlayerPrefs.GetString("comingFromGp") == "yes")
        {
            playButton();
            PlayerPrefs.DeleteKey("comingFromGp");
            PlayerPrefs.SetString("unlockWorld2", "yes");
        }

        // Start runs before the first Update, so a fresh install gets music on; without this
        // GetInt would return 0 and Update would mute.
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 1);
        }
        Constant.instance.destroyBanner();
    }

    /// <summary>
    /// Enables the loading screen's children one at a time, 0.2 s apart, then hides the whole
    /// screen; with 5 children it stays up 5 × 0.2 = 1 s of scaled time.
    /// </summary>
    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        for (int i = 0; i < loadingScreenObject.transform.childCount; i++)
        {
            loadingScreenObject.transform.GetChild(i).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
        loadingScreenObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        // Outside level selection Escape shows the exit ad; inside it, Escape acts like the back
        // button.
        if (!inLevelSelection)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ConsoliGSSUtills.showExitAd();
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backButton();
            }
        }

        // Volume and icons are reapplied every frame from PlayerPrefs, so setMusic only stores the
        // value; a value other than 0 or 1 leaves both unchanged.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            AudioListener.volume = 1;
            music_on.SetActive(true);
            music_off.SetActive(false);
        }

        else if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.volume = 0;
            music_on.SetActive(false);
            music_off.SetActive(true);

        }
    }

    /// <summary>
    /// Presses alternate: the first shows the panel with pop_up, the second plays pop_down and
    /// resets the counter so the next press opens it again.
    /// </summary>
    public void movement_of_other_Buttons()
    {
        movement_up_down++;
        if (movement_up_down == 1)
        {
            arrows.GetComponent<Image>().sprite = arrow_down;
            panel.SetActive(true);
            panel.GetComponent<Animator>().SetBool("pop_up", true);
        }
        if (movement_up_down == 2)
        {
            arrows.GetComponent<Image>().sprite = arrow_up;
            panel.SetActive(true);
            panel.GetComponent<Animator>().SetBool("pop_down", true);
            panel.GetComponent<Animator>().SetBool("pop_up", false);
            // The panel is deactivated one second later, unless it was opened again by then, so the
            // pop_down animation can finish playing first.
            StartCoroutine(turn_off());
            movement_up_down = 0;
        }
    }



    IEnumerator turn_off()
    {
        yield return new WaitForSeconds(1f);
        if (movement_up_down == 0)
        {
            panel.SetActive(false);
        }
    }

    public void rateUSButton()
    {
        ConsoliAds.Instance.LogScreen("Rate us Clicked");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void moreAppsButton()
    {
        Constant.instance.moreGame();
    }

    /// <summary>
    /// Switches to level selection and refreshes buttons before the optional gift is added.
    /// </summary>
    public void playButton()
    {
        main_menu_screen.SetActive(false);
        level_selection.SetActive(true);
        inLevelSelection = true;
        level_selection_initaliztion();
        Debug.Log("�ѽ���" +PlayerPrefs.GetInt("unlockLevel")+","+level.Length);
        // The gift prefab is added only when a reward is reported and some level is still locked;
        // passing false keeps its prefab-local layout under the new parent.
        if (Constant.instance.getReward() && PlayerPrefs.GetInt("unlockLevel") < level.Length) {
            GameObject giftPre = Instantiate(LevelGiftPre);
            giftPre.transform.SetParent(level_selection.transform,false);
        }
    }

    /// <summary>
    /// Shows only the chosen world's button and leaves its image and levels to
    /// delayedWorldAniamtion; a value outside 1 to 3 sets inWorldSelection and changes nothing
    /// else.
    /// </summary>
    public void selectedWordl(int world)
    {
        inWorldSelection = true;
        if (world == 1)
        {
            world1.SetActive(true);
            world2.SetActive(false);
            world3.SetActive(false);
            StartCoroutine(delayedWorldAniamtion(world));
        }
        if (world == 2)
        {
            world1.SetActive(false);
            world2.SetActive(true);
            world3.SetActive(false);
            StartCoroutine(delayedWorldAniamtion(world));
        }
        if (world == 3)
        {
            world1.SetActive(false);
            world2.SetActive(false);
            world3.SetActive(true);
            StartCoroutine(delayedWorldAniamtion(world));
        }
    }

    /// <summary>
    /// Waits 0.01 s of scaled time before enabling the chosen world's full image and level list.
    /// </summary>
    IEnumerator delayedWorldAniamtion(int world)
    {
        yield return new WaitForSeconds(0.01f);
        if (world == 1)
        {
            world1_FullImage.SetActive(true);
            world1_Levels.SetActive(true);
        }
        if (world == 2)
        {
            world2_FullImage.SetActive(true);
            world2_Levels.SetActive(true);
        }
        if (world == 3)
        {
            world3_FullImage.SetActive(true);
            world3_Levels.SetActive(true);
        }
    }

    public void RestoreButtonClick()
    {
    }

    public void inviteFreinds()
    {
    }

    void OnApplicationQuit()
    {
    }

    void onApplicationPause(bool isPaused)
    {
    }

    void onApplicationResume(bool isPaused)
    {
        if (isPaused)
        {
        }
    }

    public void level_selection_initaliztion()
    {
        Time.timeScale = 1f;

        if (PlayerPrefs.GetInt("unlockLevel") >= level.Length){
            unlockAllButton.SetActive(false);
        }
        // With every level unlocked both stay hidden; otherwise the button and dialog follow
        // getJiFei.
        if (!Constant.instance.getJiFei() ||PlayerPrefs.GetInt("unlockLevel") >= level.Length)
        {
            unlockAllButton.SetActive(false);
            unlockAllDialog.SetActive(false);
        }
        else {
            unlockAllButton.SetActive(true);
            unlockAllDialog.SetActive(true);
        }
        ConsoliAds.Instance.LogScreen("Showing : " + SceneManager.GetActiveScene().name);
        levelCheck();
    }


   public  void levelCheck()
    {
        // Default 1 keeps the first level playable before any progress is stored.
        playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);

        if (PlayerPrefs.GetString("unlockWorld3") == "yes")
        {
            world3.GetComponent<Button>().interactable = true;
        }
        else
        {
            world3.GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefs.GetString("unlockWorld2") == "yes")
        {
            world2.GetComponent<Button>().interactable = true;
        }
        else
        {
            world2.GetComponent<Button>().interactable = false;
        }

        // Buttons are only enabled here, never disabled; the stored count must not exceed
        // level.Length, e.g. 4 enables indices 0 to 3.
        for (int cur_Level = 0; cur_Level < playerPrefUnlockValue; cur_Level++)
        {
            level[cur_Level].GetComponent<Button>().interactable = true;
        }

        // Level1Tasks enables the first part-two button and Level1Part2 the second; PlayLevel_2(2)
        // and both unlock-all paths write Level1Part2.
        if (PlayerPrefs.GetString("Level1Tasks") == "done")
        {
            level1Part2.GetComponent<Button>().interactable = true;
        }

        if (PlayerPrefs.GetString("Level1Part2") == "done")
        {
            level2Part2.GetComponent<Button>().interactable = true;
        }
    }

    public void PlayLevel(int levelNum)
    {
        // Loads the scene named Level followed by the number, e.g. 3 loads Level3, which must be
        // in the build's scene list.
        SceneManager.LoadScene("Level" + levelNum);
    }

    /// <summary>
    /// 1 marks Level1 as a replay; 2 clears that mark and records Level1Part1 as done; any other
    /// value writes nothing before the load.
    /// </summary>
    public void PlayLevel_1(int repeatLevelPlay)
    {
        if (repeatLevelPlay == 1)
        {
            PlayerPrefs.SetString("playLevel1", "yes");
        }
        if (repeatLevelPlay == 2)
        {
            PlayerPrefs.SetString("playLevel1", "no");
            PlayerPrefs.SetString("Level1Part1", "done");
        }
        SceneManager.LoadScene("Level1");
    }

    /// <summary>
    /// Same pattern as PlayLevel_1, but choice 2 records Level1Part2, which levelCheck uses to
    /// enable level2Part2.
    /// </summary>
    public void PlayLevel_2(int repeatLevelPlay)
    {
        if(repeatLevelPlay == 1)
        {
            PlayerPrefs.SetString("playLevel2", "yes");
        }
        if (repeatLevelPlay == 2)
        {
            PlayerPrefs.SetString("playLevel2", "no");
            PlayerPrefs.SetString("Level1Part2", "done");
        }
        SceneManager.LoadScene("Level2");
    }

    public void backButton()
    {
        // Back steps out one layer: from an opened world to the three-world view, otherwise from
        // level selection to the main menu.
        if (!inWorldSelection)
        {
            main_menu_screen.SetActive(true);
            level_selection.SetActive(false);
            inLevelSelection = false;
        }
        else
        {
            world1.SetActive(true);
            world2.SetActive(true);
            world3.SetActive(true);
            world1_FullImage.SetActive(false);
            world2_FullImage.SetActive(false);
            world3_FullImage.SetActive(false);
            world1_Levels.SetActive(false);
            world2_Levels.SetActive(false);
            world3_Levels.SetActive(false);
            inWorldSelection = false;
        }
    }
    public void unlockAllButtonPressed()
    {
        // Only calls pay with 0; nothing is unlocked in this method.
        Constant.instance.pay(0);
    }

    public void RemoveAdsButtonPressed()
    {
        ConsoliAds.Instance.LogScreen("User pressed Remove ads button");

        handlerIAPItem("com.solrator.mega.home.construction.city.multi.level.games.removeads");
    }

    public void handlerIAPItem(string id)
    {
        // Passes this object as the listener, so the result arrives in PurchaseSuccessful,
        // PurchaseCanceled or PurchaseFailed.
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    public void PurchaseSuccessful(string Id)
    {

        // Product ids are matched exactly; an unknown id changes nothing but PlayerPrefs are still
        // saved.
        if (Id.Equals("com.solrator.mega.home.construction.city.multi.level.games.removeads"))
        {
            ConsoliAds.Instance.LogScreen("In App For Remove Ads was Purchased Successfully");
            RemoveAdsButton.SetActive(false);
            ConsoliGSSUtills.removeAds();
        }

        if (Id.Equals("com.solrator.mega.home.construction.city.multi.level.games.unlockall"))
        {
            ConsoliAds.Instance.LogScreen("In App For Unlock All Levels was Purchased Successfully");
            // levelCheck is not rerun, so the stored flags and the visible buttons are both set
            // here.
            PlayerPrefs.SetInt("unlockLevel", level.Length);
            unlockAllButton.SetActive(false);
            PlayerPrefs.SetString("unlockWorld2", "yes");
            PlayerPrefs.SetString("unlockWorld3", "yes");
            PlayerPrefs.SetString("Level1Tasks", "done");
            PlayerPrefs.SetString("Level1Part2", "done");
            for (int levelNum = 0; levelNum < PlayerPrefs.GetInt("unlockLevel"); levelNum++)
            {
                level[levelNum].GetComponent<Button>().interactable = true;
            }
            world3.GetComponent<Button>().interactable = true;
            world2.GetComponent<Button>().interactable = true;
            level1Part2.GetComponent<Button>().interactable = true;
            level2Part2.GetComponent<Button>().interactable = true;
        }
        PlayerPrefs.Save();
    }

    public void PurchaseCanceled(string id)
    {
        print("Purchase Cancelled");
    }

    public void PurchaseFailed(string id)
    {
        print("Purchase Cancelled");
    }

    public void exit()
    {
        Constant.instance.exit();
    }

    public void setMusic(int num)
    {
        // Only stores the flag; Update applies volume and icons on the next frame.
        PlayerPrefs.SetInt("music", num);
    }

    /// <summary>
    /// Applies the same unlocks as the unlock-all purchase branch and also hides unlockAllDialog.
    /// </summary>
    public void unlockAllLevel()
    {
        ConsoliAds.Instance.LogScreen("In App For Unlock All Levels was Purchased Successfully");
        PlayerPrefs.SetInt("unlockLevel", level.Length);
        unlockAllButton.SetActive(false);
        unlockAllDialog.SetActive(false);
        PlayerPrefs.SetString("unlockWorld2", "yes");
        PlayerPrefs.SetString("unlockWorld3", "yes");
        PlayerPrefs.SetString("Level1Tasks", "done");
        PlayerPrefs.SetString("Level1Part2", "done");
        for (int levelNum = 0; levelNum < PlayerPrefs.GetInt("unlockLevel"); levelNum++)
        {
            level[levelNum].GetComponent<Button>().interactable = true;
        }
        world3.GetComponent<Button>().interactable = true;
        world2.GetComponent<Button>().interactable = true;
        level1Part2.GetComponent<Button>().interactable = true;
        level2Part2.GetComponent<Button>().interactable = true;
        PlayerPrefs.Save();
    }

    public void unlockNextLevel()
    {
        // A missing key reads as 0 and is treated as 1, matching levelCheck's default, so the
        // first call stores 2.
        if (PlayerPrefs.GetInt("unlockLevel") == 0)
        {
            PlayerPrefs.SetInt("unlockLevel", 1);
        }
        // Raises the count by one, capped at level.Length, e.g. 7 of 10 becomes 8 and 10 of 10
        // stays 10.
        PlayerPrefs.SetInt("unlockLevel", Mathf.Min(PlayerPrefs.GetInt("unlockLevel") + 1, level.Length));
        for (int levelNum = 0; levelNum < PlayerPrefs.GetInt("unlockLevel"); levelNum++)
        {
            level[levelNum].GetComponent<Button>().interactable = true;
        }
        // Worlds unlock only when the count lands exactly on 5 or 10; stepping by one always
        // passes these values, while the unlock-all paths set both world flags themselves.
        if (PlayerPrefs.GetInt("unlockLevel") == 5)
        {
            PlayerPrefs.SetString("unlockWorld2", "yes");
            world2.GetComponent<Button>().interactable = true;
        }
        else if (PlayerPrefs.GetInt("unlockLevel") == 10)
        {
            PlayerPrefs.SetString("unlockWorld3", "yes");
            world3.GetComponent<Button>().interactable = true;
        }
        PlayerPrefs.Save();
    }
}
