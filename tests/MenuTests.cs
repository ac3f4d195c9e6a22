/*
 * Drives the main-menu handler Menus_Script_Handler. Each test opens Main_Menu through Open, which
 * builds the scene with MainMenuScene.Build and runs one frame. Tests then call button methods and
 * assert on panels, button interactability, saved preferences and log lines. Open(false) reloads
 * without a reset, so a test can check what a second visit does with keys written earlier.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    // Opens Main_Menu, keeping saved preferences unless fresh.
    static Menus_Script_Handler Open(bool fresh = true)
    {
        // Otherwise the scene is reloaded with a frame, since a load applies at the end of a
        // frame; the frame after Build runs the menu's first update.
        if (fresh) Host.Reset("Main_Menu");
        else { SceneManager.LoadScene("Main_Menu"); EngineHost.Frame(); }
        Menus_Script_Handler menu = MainMenuScene.Build();
        EngineHost.Frame();
        return menu;
    }

    static bool On(GameObject button) { return button.GetComponent<Button>().interactable; }

    static string Levels(Menus_Script_Handler menu) { return MainMenuScene.Open(menu.level); }

    [Fact]
    public void OpeningTheMenu()
    {
        // A first visit must show the banner but not ad 1 and save music as 1. It shows loading
        // image 0, then image 1 by 0.2 s, and the screen must be gone by 1.1 s.
        Menus_Script_Handler menu = Open();
        Assert.Contains("Showing banner", Host.Log);
        Assert.DoesNotContain("Showing ad 1", Host.Log);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Transform loading = menu.loadingScreenObject.transform;
        Assert.True(loading.GetChild(0).gameObject.activeSelf);
        Assert.False(loading.GetChild(1).gameObject.activeSelf);
        EngineHost.Run(0.2f);
        Assert.True(loading.GetChild(1).gameObject.activeSelf);
        EngineHost.Run(0.9f);
        Assert.False(menu.loadingScreenObject.activeSelf);
        Assert.True(menu.RemoveAdsButton.activeSelf);

        // On a second visit with these keys saved, ad 1 must be skipped, the remove-ads button
        // hidden, level selection opened directly and comingFromGp deleted.
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetString("comingFromGp", "yes");
        menu = Open(false);
        Assert.Contains("Ads removed, no ad 1", Host.Log);
        Assert.False(menu.RemoveAdsButton.activeSelf);
        Assert.True(menu.level_selection.activeSelf);
        Assert.False(PlayerPrefs.HasKey("comingFromGp"));
        Assert.Equal("yes", PlayerPrefs.GetString("unlockWorld2"));
    }

    [Fact]
    public void LevelSelectionAndWorlds()
    {
        // With fresh keys only level 1 is listed, the other world and part buttons are locked, the
        // unlock-all offer shows and there is one gift clone.
        Menus_Script_Handler menu = Open();
        menu.playButton();
        Assert.Equal("1", Levels(menu));
        Assert.False(On(menu.world2) || On(menu.world3) || On(menu.level1Part2));
        Assert.True(menu.unlockAllButton.activeSelf && menu.unlockAllDialog.activeSelf);
        Assert.Equal(1, menu.level_selection.transform.children().Count(t => t.name == "Level Gift(Clone)"));

        // Choosing world 2 hides its levels first; its full image and level list appear only after
        // the next frame.
        menu.selectedWordl(2);
        Assert.False(menu.world1.activeSelf || menu.world2_Levels.activeSelf);
        EngineHost.Frame();
        Assert.True(menu.world2_FullImage.activeSelf && menu.world2_Levels.activeSelf);

        EngineHost.SetKey(KeyCode.Escape, true);
        EngineHost.Frame();
        Assert.True(menu.world1.activeSelf && menu.world3.activeSelf);
        Assert.False(menu.world2_Levels.activeSelf);
        Assert.True(menu.level_selection.activeSelf);
        menu.backButton();
        Assert.True(menu.main_menu_screen.activeSelf);
        Assert.False(menu.level_selection.activeSelf || menu.inLevelSelection);
        // Escape is released and pressed again so the next frame sees a new key-down. At the main
        // menu that key-down must show the exit ad.
        EngineHost.SetKey(KeyCode.Escape, false);
        EngineHost.SetKey(KeyCode.Escape, true);
        EngineHost.Frame();
        Assert.Contains("Showing exit ad", Host.Log);
    }

    [Fact]
    public void LevelCheckFollowsTheKeys()
    {
        Menus_Script_Handler menu = Open();
        // Keys set before playButton must shape the selection. unlockWorld3 opens world 3 while
        // world 2 stays locked, and Level1Part2 opens level 2's second part.
        PlayerPrefs.SetInt("unlockLevel", 5);
        PlayerPrefs.SetString("unlockWorld3", "yes");
        PlayerPrefs.SetString("Level1Part2", "done");
        menu.playButton();
        Assert.Equal("1, 2, 3, 4, 5", Levels(menu));
        Assert.True(On(menu.world3) && On(menu.level2Part2));
        Assert.False(On(menu.world2) || On(menu.level1Part2));

        menu = Open();
        PlayerPrefs.SetInt("unlockLevel", 15);
        menu.playButton();
        Assert.Equal(15, Levels(menu).Split(',').Length);
        Assert.False(menu.unlockAllButton.activeSelf || menu.unlockAllDialog.activeSelf);
        Assert.DoesNotContain(menu.level_selection.transform.children(), t => t.name == "Level Gift(Clone)");
    }

    [Theory]
    [InlineData(0, "Level4", "", "")]
    [InlineData(1, "Level1", "yes", "")]
    [InlineData(2, "Level1", "no", "done")]
    [InlineData(3, "Level2", "yes", "")]
    [InlineData(4, "Level2", "no", "done")]
    public void PlayingALevel(int button, string scene, string replay, string done)
    {
        // Button 0 plays Level4 through PlayLevel and writes neither part key. Buttons 1 to 4 map
        // to part 1 or 2 of a level, so button 4 calls PlayLevel_2(2). That loads Level2 with
        // playLevel2 saved as no and Level1Part2 as done.
        Menus_Script_Handler menu = Open();
        if (button == 0) menu.PlayLevel(4);
        else if (button <= 2) menu.PlayLevel_1(button);
        else menu.PlayLevel_2(button - 2);
        EngineHost.Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(replay, PlayerPrefs.GetString(button <= 2 ? "playLevel1" : "playLevel2"));
        Assert.Equal(done, PlayerPrefs.GetString(button <= 2 ? "Level1Part1" : "Level1Part2"));
    }

    [Fact]
    public void MusicOnOff()
    {
        Menus_Script_Handler menu = Open();
        menu.setMusic(0);
        EngineHost.Frame();
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(menu.music_off.activeSelf && !menu.music_on.activeSelf);
        menu.setMusic(1);
        EngineHost.Frame();
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(menu.music_on.activeSelf && !menu.music_off.activeSelf);
    }

    [Fact]
    public void MoreButtonsPanel()
    {
        Menus_Script_Handler menu = Open();
        // The first press pops the panel up with arrow_down. The second press sets arrow_up and
        // pop_down, and the panel must stay for 0.9 s and be hidden by 1.1 s.
        menu.movement_of_other_Buttons();
        Assert.Same(menu.arrow_down, menu.arrows.GetComponent<Image>().sprite);
        Assert.True(menu.panel.activeSelf && menu.panel.GetComponent<Animator>().GetBool("pop_up"));
        menu.movement_of_other_Buttons();
        Assert.Same(menu.arrow_up, menu.arrows.GetComponent<Image>().sprite);
        Assert.True(menu.panel.GetComponent<Animator>().GetBool("pop_down"));
        EngineHost.Run(0.9f);
        Assert.True(menu.panel.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(menu.panel.activeSelf);
        Assert.Equal(0, menu.movement_up_down);
    }

    [Fact]
    public void PurchasesAreRefused()
    {
        // Since Host.Reset leaves pays false, both purchases must be refused, writing neither
        // RemoveAds nor unlockLevel.
        Menus_Script_Handler menu = Open();
        menu.playButton();
        menu.RemoveAdsButtonPressed();
        menu.unlockAllButtonPressed();
        Assert.Contains("Constant pay 0 refused", Host.Log);
        Assert.True(menu.RemoveAdsButton.activeSelf);
        Assert.False(PlayerPrefs.HasKey("RemoveAds") || PlayerPrefs.HasKey("unlockLevel"));
        Assert.Equal("1", Levels(menu));
    }

    [Fact]
    public void PaidRemoveAdsHidesTheButtonAndAds()
    {
        Menus_Script_Handler menu = Open();
        GSSInAppPurchases.pays = true;
        menu.RemoveAdsButtonPressed();
        Assert.False(menu.RemoveAdsButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        menu = Open(false);
        Assert.False(menu.RemoveAdsButton.activeSelf);
        Assert.Contains("Ads removed, no ad 1", Host.Log);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void UnlockAllOpensEverything(bool throughStore)
    {
        Menus_Script_Handler menu = Open();
        menu.playButton();
        menu.RemoveAdsButtonPressed();
        // Takes the product ID from the log after the first "Purchase requested " up to the line
        // break, trimmed, then derives the unlock-all ID by swapping removeads for unlockall.
        string removeAds = Host.Log.Split("Purchase requested ")[1].Split('\n')[0].Trim();
        if (throughStore) menu.PurchaseSuccessful(removeAds.Replace("removeads", "unlockall"));
        else menu.unlockAllLevel();
        Assert.Equal(15, Levels(menu).Split(',').Length);
        Assert.True(On(menu.world2) && On(menu.world3) && On(menu.level1Part2) && On(menu.level2Part2));
        Assert.False(menu.unlockAllButton.activeSelf);
        // The unlock-all dialog must stay shown after a store purchase but close after
        // unlockAllLevel. Either way the unlock must survive a reopen.
        Assert.Equal(!throughStore, !menu.unlockAllDialog.activeSelf);
        menu = Open(false);
        menu.playButton();
        Assert.Equal(15, Levels(menu).Split(',').Length);
        Assert.True(On(menu.world2) && On(menu.world3) && On(menu.level1Part2) && On(menu.level2Part2));
    }

    [Fact]
    public void NextLevelGift()
    {
        Menus_Script_Handler menu = Open();
        menu.playButton();
        // Each call adds one level from 1. World 2 is still locked at 4 and opens at 5, and
        // reaching 10 saves unlockWorld3. Six more calls would give 16, but the value must stop at
        // 15.
        menu.unlockNextLevel();
        Assert.Equal("1, 2", Levels(menu));
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
        menu.unlockNextLevel(); menu.unlockNextLevel();
        Assert.False(On(menu.world2));
        menu.unlockNextLevel();
        Assert.True(On(menu.world2));
        Assert.False(On(menu.world3));
        for (int i = 0; i < 5; i++) menu.unlockNextLevel();
        Assert.Equal("yes", PlayerPrefs.GetString("unlockWorld3"));
        Assert.True(On(menu.world3));
        for (int i = 0; i < 6; i++) menu.unlockNextLevel();
        Assert.Equal(15, PlayerPrefs.GetInt("unlockLevel"));
    }

    [Fact]
    public void RateMoreAppsAndExit()
    {
        Menus_Script_Handler menu = Open();
        // The rate button must open the URL set here; More Apps and exit must each leave their own
        // log line.
        ConsoliAds.Instance.adIDList.gpRateUsURL = "market://details?id=rate";
        menu.rateUSButton();
        menu.moreAppsButton();
        menu.exit();
        Assert.Contains("Application.OpenURL market://details?id=rate", Host.Log);
        Assert.Contains("Constant moreGame", Host.Log);
        Assert.Contains("Application.Quit", Host.Log);
    }
}
