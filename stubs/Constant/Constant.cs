// Stand-in for the publisher's ad and billing bridge (ad and billing services: not rebuilt).
// Billing and the gift are offered, but payment is always refused.
using UnityEngine;

public class Constant
{
    public static Constant instance = new Constant();

    public void openBanner() { Debug.Log("Constant openBanner"); }
    public void destroyBanner() { Debug.Log("Constant destroyBanner"); }
    public void openInsert(int place) { Debug.Log("Constant openInsert " + place); }
    public void moreGame() { Debug.Log("Constant moreGame"); }
    public void exit() { Application.Quit(); }
    public bool getJiFei() { return true; }
    public bool getReward() { return true; }
    public void pay(int item) { Debug.Log("Constant pay " + item + " refused"); }
}
