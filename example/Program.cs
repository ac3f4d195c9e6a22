// The start: the engine is the host and none runs here, so this does the host's part. It builds
// the Main_Menu objects as the scene would, runs frames, presses Play, prints which levels and
// worlds are open, then presses the level named on the command line (default 1) if its button is
// interactable, and prints the scene that loads.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class MainMenuScene
{
    /// <summary>
    /// Creates a named object under the given parent and sets its own active flag. When active is
    /// false, the object and everything parented under it stay out of the frame loop until it is
    /// shown.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every button gets a Button, whose interactable flag is the lock state that Open and Main
    /// read later, plus an Image.
    /// </summary>
    static GameObject MakeButton(string name, Transform parent, bool interactable)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Button>().interactable = interactable;
        go.AddComponent<Image>();
        return go;
    }

    // The Main_Menu scene's objects, wired to Menus_Script_Handler as the scene wires them.
    public static Menus_Script_Handler Build()
    {
        Transform canvas = new GameObject("Canvas").transform;
        Menus_Script_Handler menu = Make("Menus_Script_Handler", canvas).AddComponent<Menus_Script_Handler>();
        menu.main_menu_screen = Make("Main Menu Screen", canvas);
        // Level Selection starts hidden, so nothing under it, including the world and level
        // buttons, is active until it is shown.
        menu.level_selection = Make("Level Selection", canvas, false);
        Transform main = menu.main_menu_screen.transform, selection = menu.level_selection.transform;
        menu.PlayButton = MakeButton("Play", main, true);
        menu.RemoveAdsButton = MakeButton("Remove Ads", main, true);
        menu.arrows = MakeButton("Arrows", main, true);
        menu.panel = Make("More Buttons Panel", main, false);
        menu.panel.AddComponent<Animator>();
        menu.inAppSheet = Make("In App Sheet", main, false);
        menu.music_on = MakeButton("Music On", main, true);
        menu.music_off = MakeButton("Music Off", main, true);
        menu.arrow_up = new Sprite { name = "arrow_up" };
        menu.arrow_down = new Sprite { name = "arrow_down" };
        menu.loadingScreenObject = Make("Loading Screen", canvas);
        for (int i = 0; i < 5; i++) Make("Loading Image " + i, menu.loadingScreenObject.transform, false);
        menu.unlockAllButton = MakeButton("Unlock All", selection, true);
        menu.unlockAllDialog = Make("Unlock All Dialog", selection, false);
        menu.LevelGiftPre = new GameObject("Level Gift");
        GameObject[] worlds = new GameObject[3], levels = new GameObject[3], images = new GameObject[3];
        List<GameObject> levelButtons = new List<GameObject>();
        for (int w = 0; w < 3; w++)
        {
            // Only World 1's button starts interactable, and each world's full image and level
            // holder start hidden.
            worlds[w] = MakeButton("World " + (w + 1), selection, w == 0);
            images[w] = Make("World " + (w + 1) + " Full Image", selection, false);
            levels[w] = Make("World " + (w + 1) + " Levels", selection, false);
            // Levels are numbered w * 5 + l + 1 across worlds, so w = 1, l = 0 gives Level 6. All
            // fifteen start non-interactable, so any that Open later lists were unlocked after
            // Build.
            for (int l = 0; l < 5; l++) levelButtons.Add(MakeButton("Level " + (w * 5 + l + 1), levels[w].transform, false));
        }
        // menu.level keeps that order, so index i holds level i + 1, which Open and the bounds
        // check in Main rely on.
        menu.level = levelButtons.ToArray();
        menu.world1 = worlds[0]; menu.world2 = worlds[1]; menu.world3 = worlds[2];
        menu.world1_Levels = levels[0]; menu.world2_Levels = levels[1]; menu.world3_Levels = levels[2];
        menu.world1_FullImage = images[0]; menu.world2_FullImage = images[1]; menu.world3_FullImage = images[2];
        // The two Part 2 buttons sit under World 1's levels but outside menu.level, so Open never
        // reports them.
        menu.level1Part2 = MakeButton("Level 1 Part 2", levels[0].transform, false);
        menu.level2Part2 = MakeButton("Level 2 Part 2", levels[0].transform, false);
        return menu;
    }

    /// <summary>
    /// Lists the 1-based positions of interactable buttons, joined by commas, or none when no
    /// button qualifies. With buttons 0 and 2 interactable it returns 1, 3.
    /// </summary>
    public static string Open(GameObject[] buttons)
    {
        List<string> open = new List<string>();
        for (int i = 0; i < buttons.Length; i++)
            if (buttons[i].GetComponent<Button>().interactable) open.Add((i + 1).ToString());
        return open.Count == 0 ? "none" : string.Join(", ", open);
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        // A non-numeric argument makes int.Parse throw before anything is built.
        int levelNum = args.Length > 0 ? int.Parse(args[0]) : 1;
        // Reset comes first because it destroys every existing object and opens Main_Menu, so
        // objects built before it would be cleared.
        EngineHost.Reset("Main_Menu");
        Menus_Script_Handler menu = MainMenuScene.Build();
        // About 1.5 seconds of 0.02 second frames let the handler get Awake and Start, and let
        // waits of up to that length finish before Play is pressed.
        EngineHost.Run(1.5f);
        menu.playButton();
        // One frame after Play lets newly shown objects get Awake and Start before their buttons
        // are read.
        EngineHost.Frame();
        Console.WriteLine("Levels open: " + MainMenuScene.Open(menu.level));
        Console.WriteLine("Worlds open: " + MainMenuScene.Open(new[] { menu.world1, menu.world2, menu.world3 }));
        // Numbers out of range, such as 0 or 16, are reported as locked instead of indexing past
        // the array.
        if (levelNum < 1 || levelNum > menu.level.Length || !menu.level[levelNum - 1].GetComponent<Button>().interactable)
        {
            Console.WriteLine("Level" + levelNum + " is locked");
            return 0;
        }
        // Levels 1 and 2 go through their own handler methods with argument 1, and every other
        // level passes its number to PlayLevel.
        if (levelNum == 1) menu.PlayLevel_1(1);
        else if (levelNum == 2) menu.PlayLevel_2(1);
        else menu.PlayLevel(levelNum);
        // A scene load takes effect only at the end of a frame, when the old objects are cleared,
        // so the name is read after this frame.
        EngineHost.Frame();
        Console.WriteLine("Loaded scene: " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
