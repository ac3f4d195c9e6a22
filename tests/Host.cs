// Test helpers: a fresh engine per test, and scene objects wired as a scene would wire them.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    /// <summary>
    /// Console output goes to a new StringWriter on each Reset, and Debug.Log writes to Console, so
    /// Log holds only what was logged since the test's last Reset.
    /// </summary>
    static StringWriter log;
    public static string Log { get { return log.ToString(); } }

    public static void Reset(string scene)
    {
        EngineHost.Reset(scene);
        // Store purchases are refused unless a test sets pays to true after this.
        GSSInAppPurchases.pays = false;
        Console.SetOut(log = new StringWriter());
    }

    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name = null) where T : Component, new()
    {
        // Without a name the object is named after the type, so Add<Cut_Scene_Handler>() creates
        // an object called Cut_Scene_Handler.
        return Make(name ?? typeof(T).Name).AddComponent<T>();
    }

    // Empty GameObject, Sprite, Material and Image fields get new inactive objects named after the field.
    public static T Wire<T>(T c) where T : Component
    {
        // Type.GetFields() lists public fields only. Fields that are already set are skipped, so
        // callers assign the fields they need before calling Wire.
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            if (f.GetValue(c) != null) continue;
            // GameObject fields get inactive objects, but Image fields below get an active object.
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Make(f.Name, null, false));
            else if (f.FieldType == typeof(Sprite) || f.FieldType == typeof(Material)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            else if (f.FieldType == typeof(Image)) f.SetValue(c, Make(f.Name).AddComponent<Image>());
        }
        return c;
    }

    public static AudioSource Sound(string name)
    {
        return Add<AudioSource>(name);
    }

    public static T With<T>(this GameObject go) where T : Component, new()
    {
        // Reuses a component of that type already on the object and adds one only when none is
        // found.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // The level is not complete after the given time, and is 0.3 s later.
    public static void CompletesAfter(Gameplay_Script_Handler gsh, float seconds)
    {
        EngineHost.Run(seconds);
        Xunit.Assert.False(gsh.level_complete.activeSelf);
        EngineHost.Run(0.3f);
        Xunit.Assert.True(gsh.level_complete.activeSelf);
    }

    public static string TextOf(GameObject dialog)
    {
        // Reads the Text two levels down under the dialog's first child, which is the Panel/Text
        // chain that Gameplay builds for the objective and secondary dialogs.
        return dialog.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
    }

    // The level scene's handler with its dialogs, sounds, loading screen and cut-scene handler.
    public static Gameplay_Script_Handler Gameplay(string scene, int loadingImages = 0)
    {
        // Reset comes first so every object below belongs to the fresh scene. Tests find the six
        // sounds by name through GameObject.Find.
        Reset(scene);
        foreach (string s in new[] { "Button Sound", "Level Complete Sound", "Level Fail Sound", "Rain", "ThunderStorm", "People Screaming" })
            Sound(s);
        Gameplay_Script_Handler gsh = Add<Gameplay_Script_Handler>("Gameplay_Script");
        gsh.csh = Add<Cut_Scene_Handler>();
        gsh.audio = new[] { Add<AudioListener>() };
        // csh and audio are assigned before Wire so it keeps them. The cut-scene handler is then
        // given the same cut-scene and contract objects as gsh.
        Wire(gsh);
        gsh.csh.cutSceneLevel1 = gsh.cutSceneLevel1;
        gsh.csh.contract_image = gsh.contract_image;
        gsh.vcs = Add<Vehicle_Controls_Selected>("Vehicle");
        gsh.vcs.gsh = gsh;
        gsh.vcs.vcc = Add<EVP.VehicleCameraController>();
        gsh.vcs.simpleJoystick_Horizontal = Add<CnControls.SimpleJoystick>();
        gsh.vcs.simpleJoystick_Vertical = Add<CnControls.SimpleJoystick>();
        Wire(gsh.vcs);
        foreach (GameObject dialog in new[] { gsh.objective_dailoug, gsh.secDialoug })
            Make("Text", Make("Panel", dialog)).AddComponent<Text>();
        for (int i = 0; i < loadingImages; i++) Make("Loading " + i, gsh.loadingScreenObject, false);
        gsh.parkingImage.fillAmount = 0f;
        // Both components start disabled; the Level2 and Level4 tests expect the level itself to
        // enable them.
        gsh.cutSceneCamera.AddComponent<SWS.splineMove>().enabled = false;
        gsh.cutSceneCamera.AddComponent<Animator>().enabled = false;
        return gsh;
    }
}

static class TransformExtensions
{
    public static System.Collections.Generic.IEnumerable<Transform> children(this Transform t)
    {
        for (int i = 0; i < t.childCount; i++) yield return t.GetChild(i);
    }
}
