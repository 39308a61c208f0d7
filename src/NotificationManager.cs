/*
 * Keeps the screen from dimming while this component runs and schedules Android notifications
 * through a Java AlarmReceiver, given an id, texts and a delay in minutes.
 */
using UnityEngine;

public class NotificationManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public static void SetNotification(int ID, string title, string description, int delayInMinutes)
    {
        AndroidJavaObject alarmReceiver = new AndroidJavaObject("com.myawesomenotifications.AlarmReceiver");
        alarmReceiver.CallStatic("setNotification", ID, title, description, delayInMinutes);
        alarmReceiver.Dispose();
    }
}
