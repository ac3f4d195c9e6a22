/*
 * On start, keeps the screen from sleeping and, when enabled with non-empty text, schedules one
 * repeating Android notification through a static Java plugin class. Debug mode replaces the text
 * with a test message and uses 120 seconds for both delay and interval.
 */
using UnityEngine;

public class LocalNotification : MonoBehaviour {

	static string fullClassName = "net.agasper.unitynotification.UnityNotificationManager";
	static string mainActivityClassName = "com.unity3d.player.UnityPlayerActivity";
	public string NotificationText;
	public bool EnableLocalNotification;

	public bool isDebugOn;
	public int HoursDelay;
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Debug.Log ("Consoli SDK Version 2.0.3 R1");
		if (EnableLocalNotification) {

			if (NotificationText.Length > 0) {


				if(isDebugOn){
					SendRepeatingNotification (1, 120, 120, "app_icon", Application.productName, "TEST NOTIFICATION. DEBUG MODE IS ON.", new Color32 (0xff, 0x44, 0x44, 255), true, true, true, "");
					Debug.Log("Test Notification Call Sent.");

				}else {
				
					// HoursDelay is in hours and is converted to seconds, so 24 gives 86400.
					SendRepeatingNotification (1, HoursDelay * 60 * 60, HoursDelay * 60 * 60, "app_icon", Application.productName, NotificationText, new Color32 (0xff, 0x44, 0x44, 255), true, true, true, "");

				}
		}
	}
			

}

	public void ShowRateUsButton(){
	
	}

	public void SendRepeatingNotification(int id, long delay, long timeout, string iconName, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = ""){
		AndroidJavaClass up  = new AndroidJavaClass(fullClassName);
		if (up != null) {
			// Seconds become milliseconds. The color is packed as 0xRRGGBB, so 0xff, 0x44, 0x44
			// gives 16729156. Flags become 1 or 0.
			up.CallStatic("SetRepeatingNotification", id, delay * 1000, title, message, message, timeout*1000, sound == true ? 1 : 0,
				vibrate == true ? 1 : 0, lights == true ? 1 : 0, iconName, iconName, (bgColor.r * 65536 + bgColor.g * 256+bgColor.b), mainActivityClassName);
		}
	}
}
