/*
 * Runs standalone game scripts against a simulated engine and checks what they leave behind. Each
 * test except the ObjectDictionary one starts from Host.Reset with a scene name, attaches
 * components through Host helpers, and advances simulated time with EngineHost.Frame or
 * EngineHost.Run. It then asserts on object state, PlayerPrefs or the text gathered in Host.Log.
 */
using System.Collections.Generic;
using System.Reflection;
using ConsoliDLL;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OtherTests
{
    /// <summary>
    /// Passes when actual lies within plus or minus within of expected, so Near(2f, x) accepts 1.95
    /// to 2.05; timed movement needs this slack.
    /// </summary>
    static void Near(float expected, float actual, float within = 0.05f) { Assert.InRange(actual, expected - within, expected + within); }

    [Fact]
    public void LoadingImagesThenMenu()
    {
        Host.Reset("Loading");
        LoadingImagesScript loading = Host.Wire(Host.Add<LoadingImagesScript>());
        // The image is made under loadingScreenObject with false passed; after a single frame both
        // it and the screen must be active and the active scene must have become Main_Menu.
        GameObject image = Host.Make("Image", loading.loadingScreenObject, false);
        EngineHost.Frame();
        Assert.True(image.activeSelf && loading.loadingScreenObject.activeSelf);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OneCornerColourShifts()
    {
        Host.Reset("Main_Menu");
        uCPf.GradationUI ui = Host.Add<BackGroundEffect>().GetComponent<uCPf.GradationUI>();
        EngineHost.Run(0.5f);
        // After 0.5 s exactly one entry of colors differs from the all-zero default and index 3 is
        // still default, so only one corner has begun shifting; by 0.5 + 4.6 = 5.1 s some entry
        // must reach full alpha.
        Assert.Single(ui.colors, c => c != new Color());
        Assert.True(ui.colors[3] == new Color());
        EngineHost.Run(4.6f);
        Assert.Contains(ui.colors, c => c.a > 0.999f);
    }

    /// <summary>
    /// With HoursDelay 24 the expected delay is 24 × 3,600,000 ms = 86400000; debug mode expects
    /// 120000 ms and a test message in place of the text, and that row stops mid-list so only its
    /// prefix must appear; a null call means no repeating notification may be logged at all.
    /// </summary>
    [Theory]
    [InlineData(false, "Come back", "(1, 86400000, Assembly-CSharp, Come back, Come back, 86400000, 1, 1, 1, app_icon, app_icon, 16729156, com.unity3d.player.UnityPlayerActivity)")]
    [InlineData(true, "Come back", "(1, 120000, Assembly-CSharp, TEST NOTIFICATION. DEBUG MODE IS ON., TEST NOTIFICATION. DEBUG MODE IS ON., 120000, 1, 1, 1,")]
    [InlineData(true, "", null)]
    public void RepeatingNotification(bool debug, string text, string call)
    {
        Host.Reset("Main_Menu");
        LocalNotification notification = Host.Add<LocalNotification>();
        notification.EnableLocalNotification = true;
        notification.isDebugOn = debug;
        notification.NotificationText = text;
        notification.HoursDelay = 24;
        EngineHost.Frame();
        // Every row expects the screen to be kept awake after one frame, whether or not a
        // notification was scheduled.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        if (call == null) Assert.DoesNotContain("SetRepeatingNotification", Host.Log);
        else Assert.Contains("UnityNotificationManager.SetRepeatingNotification" + call, Host.Log);
    }

    [Fact]
    public void OpenBrowserAndBuDan()
    {
        Host.Reset("Main_Menu");
        Host.Add<OpenBrowser>().OpenHTML("https://example.org/privacy");
        Assert.Contains("Application.OpenURL https://example.org/privacy", Host.Log);
        Host.Add<BuDan>().unlockAllLevel();
        // unlockAllLevel is expected to open level 15 and both later worlds and to mark the level
        // 1 tasks done.
        Assert.Equal(15, PlayerPrefs.GetInt("unlockLevel"));
        foreach (string key in new[] { "unlockWorld2", "unlockWorld3" }) Assert.Equal("yes", PlayerPrefs.GetString(key));
        foreach (string key in new[] { "Level1Tasks", "Level1Part2" }) Assert.Equal("done", PlayerPrefs.GetString(key));
    }

    [Fact]
    public void AdKitSampleButtons()
    {
        Host.Reset("Main_Menu");
        exampleScript sample = Host.Add<exampleScript>();
        EngineHost.Frame();
        // Twelve sample buttons are pressed, matched by the twelve expected log fragments below;
        // Contains checks only presence, not order.
        sample.showBanner(); sample.hideBanner(); sample.showExitAd(); sample.showPauseAd(); sample.showRewardedVideo();
        sample.purchaseIAppItem(); sample.rateApp(); sample.sendFeedbackEmail(); sample.showAcievements();
        sample.showLeaderboard(); sample.showPanelView(); sample.logEvent();
        foreach (string line in new[] { "Showing banner", "Hiding banner", "Showing exit ad", "Showing ad 3", "User shall be reawarded",
            "Purchase Cancelled with SKU::", "Application.OpenURL", "Feedback email",
            "GoogleGameCenter achievements", "GoogleGameCenter leaderboard", "Showing panel 4", "LogScreen testScene" })
            Assert.Contains(line, Host.Log);
    }

    [Fact]
    public void ArrowsScrubAlongThePath()
    {
        Host.Reset("Main_Menu");
        GameObject character = Host.Make("Character");
        Animator animator = character.AddComponent<Animator>();
        SWS.splineMove move = character.AddComponent<SWS.splineMove>();
        // Two waypoints 10 units apart on x give a path whose ends are easy to check.
        move.waypoints = new[] { new Vector3(0f, 0f, 0f), new Vector3(10f, 0f, 0f) };
        character.AddComponent<PathInputDemo>();
        // With no key held for 0.5 s the character must not move off the first waypoint.
        EngineHost.Run(0.5f);
        Assert.Equal(0f, character.transform.position.x);
        EngineHost.SetKey(KeyCode.RightArrow, true);
        EngineHost.Run(1f);
        // One second of right arrow reaches about x = 5, so scrubbing runs near 5 units per second
        // and the animator's Speed reads 5; two more seconds would pass 10, so it stops clamped at
        // the end with Speed 0.
        Near(5f, character.transform.position.x, 0.11f);
        Assert.Equal(5f, animator.GetFloat("Speed"));
        EngineHost.Run(2f);
        Assert.Equal(10f, character.transform.position.x);
        Assert.Equal(0f, animator.GetFloat("Speed"));
        EngineHost.SetKey(KeyCode.RightArrow, false);
        EngineHost.SetKey(KeyCode.LeftArrow, true);
        EngineHost.Frame();
        // A single frame of left arrow must turn the character to face back (y = 180); 3 s at 5
        // units per second covers 15 units, more than the 10 to the start, so it ends clamped at x
        // = 0.
        Assert.Equal(180f, character.transform.localEulerAngles.y);
        EngineHost.Run(3f);
        Assert.Equal(0f, character.transform.position.x);
    }

    [Fact]
    public void MotionScripts()
    {
        Host.Reset("Level3");
        Transform move = Host.Add<MoveSample>().transform, rotate = Host.Add<RotateSample>().transform, icon = Host.Add<IconRotater>().transform;
        RotationHelper helper = Host.Add<RotationHelper>();
        helper.rotation = 360;
        helper.duration = 2f;
        WheelRoation_ForCar wheel = Host.Add<WheelRoation_ForCar>();
        wheel.speed = 90f;
        // After 1 s the helper, set to 360 degrees over 2 s, is halfway at 180 on x; the icon must
        // sit at 10 degrees on z and the wheel, at speed 90, at 90 on x.
        EngineHost.Run(1f);
        Near(180f, helper.transform.localEulerAngles.x, 0.5f);
        Assert.Equal(10f, icon.localEulerAngles.z, 3);
        Assert.Equal(90f, wheel.transform.localEulerAngles.x, 3);
        // Checks are staggered in time: the mover near x = 2 at 1.1 s, the rotator near 90 degrees
        // at 1.4 s, and the mover back near 0 at 2.1 s.
        EngineHost.Run(0.1f);
        Near(2f, move.localPosition.x);
        EngineHost.Run(0.3f);
        Near(90f, rotate.localEulerAngles.x, 1f);
        EngineHost.Run(0.7f);
        Near(0f, move.localPosition.x);

        // The same wheel at the same speed in Level1 must not turn, so only the scene name differs
        // from the Level3 case.
        Host.Reset("Level1");
        wheel = Host.Add<WheelRoation_ForCar>();
        wheel.speed = 90f;
        EngineHost.Run(1f);
        Assert.Equal(0f, wheel.transform.localEulerAngles.x);
    }

    [Fact]
    public void SharedOrOwnMaterial()
    {
        Host.Reset("Level3");
        Material shared = new Material();
        RenderColor a = Host.Add<RenderColor>(), b = Host.Add<RenderColor>();
        // Both renderers get one shared material, so a colour set through either script shows on
        // the other.
        a.gameObject.AddComponent<MeshRenderer>().sharedMaterial = b.gameObject.AddComponent<MeshRenderer>().sharedMaterial = shared;
        EngineHost.Frame();
        a.color = new Color(1f, 0f, 0f);
        Assert.True(b.color == new Color(1f, 0f, 0f));
        // Once useSharedMaterial is off, b's colour must go to its own material while the shared
        // one stays red for a.
        b.useSharedMaterial = false;
        b.color = new Color(0f, 0f, 1f);
        Assert.True(shared.color == new Color(1f, 0f, 0f) && a.color == shared.color);
        Assert.True(b.color == new Color(0f, 0f, 1f));
    }

    /// <summary>
    /// Exposes a Clear that nulls KeyValuePairs; the test's last assertion expects this to empty
    /// the backing values list.
    /// </summary>
    class ClearableDictionary : ObjectDictionary
    {
        public void Clear() { KeyValuePairs = null; }
    }

    [Fact]
    public void ObjectDictionaryPairs()
    {
        // The pair list is supplied up front, and the final assertion reads it directly.
        ClearableDictionary d = new ClearableDictionary { values = new List<ObjectKvp>() };
        d["a"] = "1";
        d["b"] = "2";
        // Reassigning an existing key replaces its value, so the count stays at 2.
        d["a"] = "3";
        Assert.Equal(2, d.Count);
        Assert.Equal("3", d["a"]);
        Assert.True(d.Remove("b"));
        Assert.False(d.ContainsKey("b"));
        // Assigning null removes the key; only a was left after b's removal, so the count drops to
        // 0.
        d["a"] = null;
        Assert.Equal(0, d.Count);
        d["c"] = "4";
        d.Clear();
        Assert.Empty(d.values);
    }

    [Fact]
    public void AdColonyCallbacksAndNullCheck()
    {
        Host.Reset("Main_Menu");
        CAAdColony adColony = new CAAdColony { type = AdNetworkType.AdColony };
        // The callbacks are private, so each is invoked by reflection with an empty string; they
        // must log onAdRequested, onAdRequestFailed, onAdClosed and onVideoAdShown in turn, tagged
        // AdColony.
        foreach (string callback in new[] { "interstitialReady", "interstitialOnLoadFail", "interstitialClose", "interstitialOpen" })
            typeof(CAAdColony).GetMethod(callback, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(adColony, new object[] { "" });
        foreach (string report in new[] { "onAdRequested", "onAdRequestFailed", "onAdClosed", "onVideoAdShown" })
            Assert.Contains("ConsoliAds " + report + " AdColony", Host.Log);
        // NullCheckable converts to bool: a null reference tests false and a live instance true.
        NullCheckable none = null;
        Assert.False(none);
        Assert.True(new NullCheckable());
    }
}
