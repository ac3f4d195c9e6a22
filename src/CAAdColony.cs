/*
 * AdNetwork adapter whose handlers forward interstitial events to the ConsoliAds singleton, tagged
 * with this network's type. A load becomes onAdRequested, a load failure becomes
 * onAdRequestFailed, a close becomes onAdClosed and an open becomes onVideoAdShown. Every handler
 * catches exceptions and only writes them to the Unity log, so they are not passed on.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using ConsoliDLL;

//***************Start OF CAAdColony Network *************** 
class CAAdColony : AdNetwork
{
    public CAAdColony()
    {
    }

    /// <summary>
    /// Nothing is set up here, and both arguments go unused.
    /// </summary>
    override public void initialize(string gameObjectName, string uniqueDeviceID)
    {
        try
        {
           
        }
        catch (Exception e)
        {
            this.log(e.ToString());
        }

    }

    public void log(string msg)
    {
        Debug.Log(msg);
    }

    void interstitialReady(string value)
    {
        try
        {
            ConsoliAds.Instance.onAdRequested(this.type);
            log("onAdLoaded Kidoz");
        }
        catch (Exception e)
        {
            this.log(e.ToString());
        }
    }

    void interstitialOnLoadFail(string value)
    {
        try
        {
            // The value argument is added to the log line as the detail of the failure.
            ConsoliAds.Instance.onAdRequestFailed(this.type);
            log("onAdFailed:: Kidoz " + value);
        }
        catch (Exception e)
        {
            this.log(e.ToString());
        }
    }

    void interstitialClose(string value)
    {
        try
        {

            ConsoliAds.Instance.onAdClosed(this.type);
        }
        catch (Exception e)
        {
            this.log(e.ToString());
        }
    }
    void interstitialOpen(string value)
    {

        try
        {
            log("onAdClosed Kidoz");

            ConsoliAds.Instance.onVideoAdShown(this.type);
        }
        catch (Exception e)
        {
            this.log(e.ToString());
        }
    }
}
//***************End OF CAAdColony Network *************** 
