// Stand-in for the Android native plug-in: AdMob banners and interstitials. No ad is fetched; each call changes and logs a plain state.
using SA.Common.Pattern;
using UnityEngine;

public enum GADBannerSize { BANNER, STANDARD }

public class GoogleMobileAdBanner
{
	public TextAnchor anchor;
	public GADBannerSize size;
	public bool visible;

	public void Show()
	{
		visible = true;
		Debug.Log("AdMob: banner " + size + " shown at " + anchor);
	}

	public void Hide()
	{
		visible = false;
		Debug.Log("AdMob: banner hidden");
	}
}

public class AndroidAdMob : Singleton<AndroidAdMob>
{
	// The banner that exists, or null.
	public GoogleMobileAdBanner banner;
	public int interstitialShowRequests;

	public static AndroidAdMob Client { get { return Instance; } }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		banner = new GoogleMobileAdBanner();
		banner.anchor = anchor;
		banner.size = size;
		Debug.Log("AdMob: banner " + size + " created at " + anchor);
		return banner;
	}

	public void DestroyBanner(GoogleMobileAdBanner b)
	{
		if (banner == b)
			banner = null;
		Debug.Log("AdMob: banner destroyed");
	}

	public void LoadInterstitialAd()
	{
		Debug.Log("AdMob: interstitial requested, none can be fetched");
	}

	public void ShowInterstitialAd()
	{
		interstitialShowRequests++;
		Debug.Log("AdMob: no interstitial loaded to show");
	}
}
