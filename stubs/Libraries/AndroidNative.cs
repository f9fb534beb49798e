// Stand-in for Android Native (SA.Common.Pattern, AndroidNotificationManager, AndroidSocialGate,
// SA_StatusBar): a plain stand-in of the phone that prints the notification or the share intent it
// is handed, with its text and image name.
using UnityEngine;

namespace SA.Common.Pattern
{
    public static class Singleton<T> where T : new()
    {
        static T instance;
        public static T Instance => instance == null ? instance = new T() : instance;
    }
}

public class AndroidNotificationManager
{
    int next;
    public void CancelAllLocalNotifications() => Debug.Log("Android: notifications cancelled");
    /// <summary>
    /// This stub only logs and returns a counter that counts up from 1, whereas Android Native
    /// schedules a real local notification on the device.
    /// </summary>
    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        Debug.Log("Android: notification '" + title + "' '" + message + "' in " + seconds + " s");
        return ++next;
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, string packageNamePattern) =>
        StartShareIntent(caption, message, null, packageNamePattern);

    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern) =>
        Debug.Log("Android: share '" + caption + "' '" + message + "' image '" + (texture == null ? "" : texture.name) + "' to '" + packageNamePattern + "'");

    public static void SendMail(string caption, string message, string subject, string recipients, Texture2D texture) =>
        Debug.Log("Android: mail '" + caption + "' '" + message + "' '" + subject + "' to " + recipients);
}

public static class SA_StatusBar
{
    static string shown;
    public static string text { get => shown; set { shown = value; Debug.Log("Android: status " + value); } }
}
