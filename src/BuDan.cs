using UnityEngine;

public class BuDan : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Sets the saved progress keys that gate levels and worlds, with unlockLevel set to 15.
    /// </summary>
    public void unlockAllLevel()
    {
        PlayerPrefs.SetInt("unlockLevel", 15);
        PlayerPrefs.SetString("unlockWorld2", "yes");
        PlayerPrefs.SetString("unlockWorld3", "yes");
        PlayerPrefs.SetString("Level1Tasks", "done");
        PlayerPrefs.SetString("Level1Part2", "done");
    }

}
