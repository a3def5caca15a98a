/*
 * Turns off screen sleep and, at Start, schedules one repeating Android local notification through
 * a Java plugin class. This only happens when EnableLocalNotification is set and NotificationText
 * is not empty. Debug mode uses a two-minute test; otherwise HoursDelay sets both the first delay
 * and the repeat interval. SendRepeatingNotification turns seconds into milliseconds and packs the
 * colour before the static Java call.
 */
using UnityEngine;

public class LocalNotification : MonoBehaviour
{

    //--------------------------------------
    // INITIALIZE
    //--------------------------------------

    static string fullClassName = "net.agasper.unitynotification.UnityNotificationManager";
    static string mainActivityClassName = "com.unity3d.player.UnityPlayerActivity";
    public string NotificationText;
    public bool EnableLocalNotification;
    public bool isDebugOn;
    /// <summary>
    /// Hours between notifications; Start turns them into seconds, so 24 becomes 86400.
    /// </summary>
    public int HoursDelay;


    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Debug.Log("Consoli SDK Version 2.0.3 R1");
        if (EnableLocalNotification && NotificationText.Length > 0)
        {
            if (isDebugOn)
            {

                SendRepeatingNotification(1, 120, 120, "app_icon", Application.productName, "TEST NOTIFICATION. DEBUG MODE IS ON.", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "");
                Debug.Log("Test Notification Call Sent.");
            }
            else
            {
                SendRepeatingNotification(1,HoursDelay*60*60, HoursDelay *60*60,"app_icon", Application.productName, NotificationText , new Color32(0xff, 0x44, 0x44, 255), true, true, true, "");


            }
        }

    }
    public void ShowRateUsButton()
    {

    }


    public void  SendRepeatingNotification(int id, long delay, long timeout, string iconName, string title, string message, 
		Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
	{

        AndroidJavaClass notificationManager = new AndroidJavaClass(LocalNotification.fullClassName);
        if (notificationManager != null)
        {
		    // The colour is packed as r*65536+g*256+b, so (0xff,0x44,0x44) becomes 0xFF4444. The
		    // three flags go across as 1 or 0.
		    notificationManager.CallStatic("SetRepeatingNotification",id, delay*1000, title , message , message,  timeout*1000, (sound==true)?1:0, (vibrate==true)?1:0, (lights==true)?1:0, iconName, iconName,  bgColor.r*65536+bgColor.g*256+bgColor.b, LocalNotification.mainActivityClassName);
           
        }
    }
  
}
