// Stand-in for the Android native plug-in: the share intent, mail and the rate-us popup. Nothing is drawn; shares go to the log.
using System;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidSocialGate : Singleton<AndroidSocialGate>
{
	public static event Action<bool, string> OnShareIntentCallback;

	public static void StartShareIntent(string caption, string message, string packageNamePattern)
	{
		StartShareIntent(caption, message, null, packageNamePattern);
	}

	// No share sheet: the text goes to the log and the share counts as handed over.
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		string package = packageNamePattern == "" ? "android.intent.action.SEND" : packageNamePattern;
		Debug.Log("Share (" + caption + "): " + message + (texture != null ? " [image]" : ""));
		Instance.Later(() => {
			if (OnShareIntentCallback != null)
				OnShareIntentCallback(true, package);
		});
	}

	public static void SendMail(string caption, string message, string subject, string recipients, Texture2D texture)
	{
		Debug.Log("Mail to " + recipients + ": " + subject + " / " + message + (texture != null ? " [image]" : ""));
	}
}

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidRateUsPopUp
{
	// The popup that waits for an answer, or null.
	public static AndroidRateUsPopUp Open;

	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		AndroidRateUsPopUp p = new AndroidRateUsPopUp();
		Open = p;
		Debug.Log("Rate popup: " + title + " / " + message);
		return p;
	}

	// The player's answer (the host's answer command, or a test): closes the popup.
	public void Answer(AndroidDialogResult result)
	{
		if (Open == this)
			Open = null;
		if (ActionComplete != null)
			ActionComplete(result);
	}
}
