// Stand-in for NGUI (tools and text): activation helpers, localization without data, localized labels, the typewriter effect.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}

public static class Localization
{
	public static string language = "English";

	// No localization data is shipped, so every key stands for its own text.
	public static string Get(string key)
	{
		return key;
	}
}

public class UILocalize : MonoBehaviour
{
	public string key;

	void OnEnable()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
	}
}

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	UILabel mLabel;
	string mFull;
	string mShown;
	float mTime;

	void Update()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			mFull = mLabel.text;
		}
		else if (mLabel.text != mShown)
		{
			// The game wrote a new text: this effect is over (a newer one types it).
			Destroy(this);
			return;
		}
		mTime += Time.deltaTime;
		mShown = mFull.Substring(0, Mathf.Min(mFull.Length, (int)(mTime * charsPerSecond)));
		mLabel.text = mShown;
		if (mShown.Length == mFull.Length) Destroy(this);
	}
}
