/*
 * Shares the game through AndroidSocialGate. Each public share method passes basetext, plus
 * baseurl with GameManager.me.IDGame appended, with or without a texture, and differs mainly in
 * its last argument. The two screenshot coroutines first capture the screen into a new texture and
 * put a line of text before the link. Start copies the share texture from GameManager and can
 * reschedule a local notification.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShareSocial : MonoBehaviour
{
    /// <summary>
    /// Start checks GameManager.me.sendnotification, not this field.
    /// </summary>
    public bool sendnotification = false;
    public Texture2D shareTexture;

    public string basetext = "Share Is Love";

    public string baseurl = "https://play.google.com/store/apps/details?id=";

    void Start()
    {

        if (GameManager.me.sendnotification == true)
        {
            // All notifications are cancelled before the new one is queued, with a delay argument
            // of 60 * 3600 = 216000.
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification("Thank's for Playing Good Game", "Thank's for Playing Good Game", 60 * 3600);
        }
        shareTexture = GameManager.me.ShareTexture;
       

    }



    void Awake()
    {
        SA_StatusBar.text = "Social Sharing scene is loaded";
    }

    public void ShareText()
    {
        AndroidSocialGate.StartShareIntent(basetext, baseurl + GameManager.me.IDGame, string.Empty);
    }



    public void ShareScreehshot()
    {
        StartCoroutine(PostScreenshot());
    }

    public void ShareImage()
    {
        AndroidSocialGate.StartShareIntent(basetext, baseurl + GameManager.me.IDGame, shareTexture, string.Empty);
    }


    public void TwitterShare()
    {
        AndroidSocialGate.StartShareIntent(basetext, baseurl + GameManager.me.IDGame, shareTexture, "twi");

    }

    public void ShareMail()
    {
        AndroidSocialGate.SendMail(basetext, baseurl + GameManager.me.IDGame, "I want More", "contact@mail.example, support@mail.example", shareTexture);
    }


    public void InstaShare()
    {
        AndroidSocialGate.StartShareIntent(basetext, baseurl + GameManager.me.IDGame, shareTexture, "insta");
    }

    public void GoogleShare()
    {
        AndroidSocialGate.StartShareIntent(basetext, baseurl + GameManager.me.IDGame, shareTexture, "com.google.android.apps.plus");
    }

    public void ShareFB()
    {
        StartCoroutine(PostFBScreenshot());
    }


    IEnumerator PostScreenshot()
    {

        // ReadPixels copies from the active render target, so the capture waits for
        // WaitForEndOfFrame, when the frame has finished rendering.
        yield return new WaitForEndOfFrame();
        var width = Screen.width;
        var height = Screen.height;
        // A full-screen RGB24 texture without mipmaps; Apply pushes the read pixels to the texture
        // before it is shared.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();


        tex.name = baseurl + GameManager.me.IDGame;


        // The screenshot share text carries baseurl with IDGame, as the texture name does.
        AndroidSocialGate.StartShareIntent(
            basetext,
            "Who Love Play With Me \n" + 
            baseurl + GameManager.me.IDGame,
            tex,
            string.Empty);

        Destroy(tex);
    }

    IEnumerator PostFBScreenshot()
    {

        // Same capture as PostScreenshot; only the space after the line break and the last
        // argument differ.
        yield return new WaitForEndOfFrame();
        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        tex.name = baseurl + GameManager.me.IDGame;


        AndroidSocialGate.StartShareIntent(basetext, 
            "Who Love Play With Me \n " + 
            baseurl + GameManager.me.IDGame,
            tex,
            "facebook.katana");

        Destroy(tex);
    }


}
