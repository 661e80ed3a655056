/*
 * Starts Android share intents through AndroidSocialGate for text, the preset shareTexture, a
 * screen capture or a fixed mail. Each share reports back through one stored
 * Callback_PostFinished. Every share method first calls ClearAllCallBackes, which detaches
 * HandleOnShareIntentCallback, and then attaches it again, so a request leaves a single
 * subscription. The handler detaches itself when the result arrives and passes the package string
 * as the log and the status as the success flag.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using TapjoyUnity;
public class PS_SNSManager : PS_PluginBase
{
    public Texture2D shareTexture;
    public delegate void Callback_PostFinished(string log,bool isSucess);
    /// <summary>
    /// Set only by Init, and IsAvaillable reports it.
    /// </summary>
    bool _isInited=false;
    event Callback_PostFinished m_postFinished;

    public override void ClearAllCallBackes()
    {
        base.ClearAllCallBackes();
        AndroidSocialGate.OnShareIntentCallback -= HandleOnShareIntentCallback;
    }

    public override void Init(Callback_Initted Initted)
    {
        ClearAllCallBackes();
        _isInited=true;

        // The caller is told of success at once, before base.Init runs.
        Initted(string.Empty, true);

        base.Init(Initted);
    }

    public override bool IsAvaillable()
    {
        return _isInited;
    }
    public void ShareText(Callback_PostFinished postFinished, string text, string caption)
    {
        ClearAllCallBackes();
        if (postFinished != null)
        {
            // A null postFinished leaves in place whatever callback an earlier share stored,
            // because ClearAllCallBackes here does not reset m_postFinished.
            m_postFinished = postFinished;
        }

       
        AndroidSocialGate.OnShareIntentCallback += HandleOnShareIntentCallback;



        AndroidSocialGate.StartShareIntent(caption,
          text, string.Empty);


    }

    void HandleOnShareIntentCallback (bool status, string package)
    {
        // Detaching here ties each subscription to one result; the next share method attaches the
        // handler again.
        AndroidSocialGate.OnShareIntentCallback -= HandleOnShareIntentCallback;

        if (isDebugLog) { Debug.Log("[HandleOnShareIntentCallback] " + status.ToString() + " " + package); }
        if (m_postFinished != null)
        {
            m_postFinished(package,status);
        }
    }

    public void ShareImage(Callback_PostFinished postFinished, string text, string caption)
    {
        ClearAllCallBackes();
        AndroidSocialGate.OnShareIntentCallback += HandleOnShareIntentCallback;
        if (postFinished != null)
        {
            m_postFinished = postFinished;
        }
        AndroidSocialGate.StartShareIntent(caption,
           text, shareTexture, string.Empty);
    }

    public void ShareScreehshot(Callback_PostFinished postFinished, string text, string caption)
    {
        ClearAllCallBackes();
        AndroidSocialGate.OnShareIntentCallback +=HandleOnShareIntentCallback;

        if (postFinished != null)
        {
            m_postFinished = postFinished;
        }


        StartCoroutine(PostScreenshot(text, caption));
    }


    /// <summary>
    /// Runs as a coroutine because WaitForEndOfFrame must pass before ReadPixels, so the capture
    /// holds the fully rendered frame.
    /// </summary>
    IEnumerator PostScreenshot(string text, string caption)
    {
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        // A screen-sized texture at three bytes per pixel without mipmaps, so a 1920 by 1080
        // screen gives 6,220,800 bytes.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // Apply commits the pixels read above to the texture before it is handed to the share
        // call.
        tex.Apply();



        AndroidSocialGate.StartShareIntent(caption,
           text, tex, string.Empty);



        // A new capture texture is created for every screenshot share and destroyed once
        // StartShareIntent returns.
        Destroy(tex);

    }

    public void TwitterShare(Callback_PostFinished postFinished, string text, string caption)
    {
        ClearAllCallBackes();
        if (postFinished != null)
        {
            m_postFinished = postFinished;
        }
        AndroidSocialGate.OnShareIntentCallback += HandleOnShareIntentCallback;
        // Same as ShareImage apart from the fixed fourth argument passed to StartShareIntent.
        AndroidSocialGate.StartShareIntent(caption,
            text, shareTexture, "twi");
    }

    public void InstaShare(Callback_PostFinished postFinished, string text, string caption)
    {
        ClearAllCallBackes();
        if (postFinished != null)
        {
            m_postFinished = postFinished;
        }
        AndroidSocialGate.OnShareIntentCallback += HandleOnShareIntentCallback;
        // Same as ShareImage apart from the fixed fourth argument passed to StartShareIntent.
        AndroidSocialGate.StartShareIntent(caption,
              text, shareTexture, "insta");
    }
    /// <summary>
    /// Sends a fixed subject, body and recipient list with shareTexture attached. It takes no
    /// callback and leaves the share subscription untouched.
    /// </summary>
    public void Mail()
    {
        AndroidSocialGate.SendMail("Hello Share Intent",
            "This is my text to share <br> <strong> html text </strong> ",
                "My E-mail Subject",
                "mail1@mail.example, mail2@mail.example",shareTexture);
    }
}
