using UnityEngine;

/// <summary>
/// Ads part of the plug-in hub: one banner and the interstitial through AdMob. Nothing is shown
/// while the hub's isNoAd is set.
/// </summary>
public class PS_BannerAdManager : PS_PluginBase
{
	GoogleMobileAdBanner banner;

	public override void Init(Callback_Initted Initted)
	{
		base.Init(Initted);
		OnInited("AdMob ready", true);
	}

	public void Create()
	{
		if (banner == null) {
			banner = AndroidAdMob.Client.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
		}
	}

	/// <summary>
	/// A banner at another place or of another size replaces the current one.
	/// </summary>
	public void Show(TextAnchor place, GADBannerSize size)
	{
		if (PS_SingletonBehaviour<PS_Plugin>.Instance.isNoAd) {
			Hide();
			return;
		}
		if (banner != null && (banner.anchor != place || banner.size != size)) {
			Destroy();
		}
		if (banner == null) {
			banner = AndroidAdMob.Client.CreateAdBanner(place, size);
		}
		banner.Show();
	}

	public void Hide()
	{
		if (banner != null) {
			banner.Hide();
		}
	}

	public void Destroy()
	{
		if (banner != null) {
			AndroidAdMob.Client.DestroyBanner(banner);
			banner = null;
		}
	}

	public void ShowInterAd()
	{
		if (!PS_SingletonBehaviour<PS_Plugin>.Instance.isNoAd) {
			AndroidAdMob.Client.ShowInterstitialAd();
		}
	}
}
