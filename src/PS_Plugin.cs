/*
 * Runs a persistent single instance that owns child managers for the store, Google Play, banner
 * ads, Tapjoy and sharing, and forwards the game's calls to them. Awake keeps only the first
 * instance, finds the children and caps the screen resolution. Init runs InitPlugins, which sets
 * up the store, Google Play, ads and Tapjoy in that order. Each step waits on its own flag, which
 * the matching OnInitted_ callback sets. Store item data is looked up by SKU in storeItems, and
 * earned Tapjoy currency is added to a saved gem count.
 */
using UnityEngine;
using System.Collections.Generic;
using TapjoyUnity;
using System.Collections;
using System;

//アイテムデータ


[System.Serializable]
public class StoreItem
{
	public bool isConsumable;
	public string SKU = string.Empty;
	public string price = "N/A";
}


public class PS_Plugin : PS_SingletonBehaviour<PS_Plugin>
{
	/// <summary>
	/// This is the ES2 file that holds the gem tag used by OnCurrencyEarned.
	/// </summary>
	public static string filename="Bass.txt";
	//広告追加するか
	public bool isNoAd = false;
	//デバック出力切り替え
	public bool isDebug = false;

	//GPGサービス用--
	[HideInInspector]
	public PS_GooglePlayManager gpg;
	bool isGPGInitted = false;

		public bool isUpdateLeaderBoadOnStart=false;

	//StoreManager用  --
	bool isStoreInitted = false;

	[HideInInspector]
	public StoreItem[] storeItems;
	[HideInInspector]
	public PS_StoreManager store;
	// --

	//Banner管理用　--
	bool isAdInitted = false;

	[HideInInspector]
	public PS_BannerAdManager banner;

	// --

	//Tapjoy関連用　--
	[HideInInspector]
	public bool loadAfterShown=false;
	PS_Plugin.Callback_VideoLoaded onVideoLoaded;
	bool isTapjoyInitted = false;

	[HideInInspector]
	public PS_TapjoyManager tapjoy;
	
	[HideInInspector]
	public PS_SNSManager social;


	//--
	AndroidRateUsPopUp rate;



	void Awake ()
	{

		//インスタンスチェック
		if (this != PS_SingletonBehaviour<PS_Plugin>.Instance) {
			DestroyAll ();
			return;
		}

		//プラグインオブジェクトの登録
		social = this.gameObject.GetComponentInChildren<PS_SNSManager> ();
		
		gpg = gameObject.GetComponentInChildren<PS_GooglePlayManager> ();
		store = gameObject.GetComponentInChildren<PS_StoreManager> ();
		banner = gameObject.GetComponentInChildren<PS_BannerAdManager> ();
		tapjoy = gameObject.GetComponentInChildren<PS_TapjoyManager> ();

		if(banner==null){Debug.LogError("banner == NULL");	}
		if(store==null){Debug.LogError("STORE == NULL");	}
		if(tapjoy==null){Debug.LogError("tapjoy == NULL");	}
		if(gpg==null){Debug.LogError("GPG == NULL");	}
		if(social==null){Debug.LogError("sns == NULL");	}
		//解像度を設定
		float maxHeight=1280;
		// The scale factor is capped at 1, so only screens taller than 1280 shrink. For example,
		// 1080x1920 gives 1280/1920 ≈ 0.667 and becomes 720x1280.
		float autoPercent=maxHeight/Screen.height;
		if(autoPercent>1){autoPercent=1;}
		int width = (int)(Screen.width*autoPercent);
		int height = (int)(Screen.height*autoPercent);
		Screen.SetResolution (width, height, true, 15);


		//シーン遷移で破棄されないようにする
		DontDestroyOnLoad (gameObject);
	}
	public void Init (Callback_onInitComplete onInitComplete)
	{	
		//起動しているすべてのプラグインを初期化
		StartCoroutine (InitPlugins (onInitComplete));
	}
	/// <summary>
	/// A null callback keeps any previous one. No wait has a timeout, so a manager whose callback
	/// never arrives stalls every later step, and completion is never reported. A missing manager
	/// is skipped with an error log.
	/// </summary>
	IEnumerator InitPlugins (Callback_onInitComplete onInitComplete)
	{
		if (onInitComplete != null) {
			m_onInitComplete = onInitComplete;
		}
		Debug.Log("InitPlugins 1");
		//Store --
		isStoreInitted = false;
		
		if (store != null){
			store.Init (OnInitted_Store);
			// Each OnInitted_ callback sets its flag regardless of isSucess, so a failed init
			// still lets the sequence continue.
			while (isStoreInitted == false) {
				yield return null;
			}
			
			if (isDebug) {
				if (store.IsAvaillable ()) {
					Debug.Log ("STORE INIT COMPLETE SUCCESSS");
				} else {
					Debug.LogError ("STORE INIT COMPLETE FAILLED");
				}
			}
		}
		else{	Debug.LogError ("STORE Have not setted");}
		//Store --
		Debug.Log("InitPlugins 2");
		// Plus Gpg --
		isGPGInitted = false;
		
		if (gpg != null){
			gpg.Init (OnInitted_GPG);
			while (isGPGInitted == false) {
				yield return null;
			}
			
			// The leaderboard refresh is only started here; InitPlugins does not wait for it to
			// finish.
			if(isUpdateLeaderBoadOnStart){
				UpdateAllBoadDatas(OnUpdatedLeaderBoad);
			}
		}
		else{
			Debug.LogError("GPG Have not setted");
		}
		// PlusGpg --
		
		//Admob --
		isAdInitted = false;
		Debug.Log("InitPlugins 3");
		if (banner != null){
			banner.Init (OnInitted_Banner);
			while (isAdInitted == false) {
				yield return null;
			}
		}
		else{
			Debug.LogError("Admob Have not setted");
		}
		//Admob --
		yield return null;
		Debug.Log("InitPlugins 4");
		//Tapjoy ---
		isTapjoyInitted = false;
		
		if (tapjoy != null) {
			tapjoy.Init (OnInitted_Tapjoy);
			while (isTapjoyInitted == false) {
				yield return null;
			}
			if(isDebug){
				if (tapjoy.IsAvaillable ()) {
					Debug.Log ("Tapjoy INIT COMPLETE SUCCESSS");
				} else {
					Debug.LogError ("Tapjoy INIT COMPLETE FAILLED");
				}
			}
		}
		//Tappjoy ---
		Debug.Log("InitPlugins 5");
		if (m_onInitComplete != null) {
			// Completion is always reported as true with an empty log, whatever each manager
			// reported.
			m_onInitComplete ("", true);
		}
	}

	#region GoogleplaySevice

	//GooglePlay関連のシステム*
	
	
	
	
	public void OnInitted_GPG (string log, bool isSucess)
	{
		if (isDebug) {
			Debug.Log (log);
		}
		isGPGInitted = true;
	}

	/// <summary>
	/// This goes through the board component of the Google Play manager.
	/// </summary>
	public void SubmitScore (string boadID,long score)
	{
		gpg.boad.SubmitScore (boadID,score);
	}

	public void OpenUI(string boadID){
		gpg.boad.OpenUI (boadID);
	}

	public void UpdateAllBoadDatas (PS_GooglePlayManager.Callback_Updated updated)
	{
		gpg.UpdateAllBoadDatas (updated);
	}
	
	//ボードデータの読み込みが終了したときに呼ばれ、すべての読み込み番号で呼ばれる
	public void OnUpdatedLeaderBoad (string log, bool isSucess)
	{
	}

	#endregion
	//GooglePlay関連のシステム*



	//Storeキット関連
	#region Store

	public void OnInitted_Store (string log, bool isSucess)
	{
		if (isDebug) {
			Debug.Log (log);
		}
		isStoreInitted = true;
	}
	/// <summary>
	/// A linear search that returns the first item with a matching SKU, or null if none matches.
	/// </summary>
	public StoreItem GetItemData (string SKU)
	{
		for (int i = 0; i < storeItems.Length; i++) {
			if (storeItems [i].SKU == SKU) {
				return storeItems [i];
			}
		}
		return null;
	}
	/// <summary>
	/// Every item with the SKU gets the price, not just the first one; an unknown SKU changes
	/// nothing.
	/// </summary>
	public void SetItem (string SKU, string price)
	{
		for (int i = 0; i < storeItems.Length; i++) {
			if (storeItems [i].SKU == SKU) {
				if (isDebug) {
	
					Debug.Log ("SetPrice " + SKU + "/ " + price);
				}
				storeItems [i].price = price;
			}
		}
	}

	/// <summary>
	/// An unknown ID is treated as non-consumable.
	/// </summary>
	public bool IsConsumable (string ID)
	{
		for (int i = 0; i < storeItems.Length; i++) {
			if (storeItems [i].SKU == ID) {
				return storeItems [i].isConsumable;
			}
		}
		return false;
	}


	public void Purchase (string ID, PS_StoreManager.Callback_purchased purchasedEvent)
	{
		
		if (store != null) {
			store.Purchase (ID, purchasedEvent);
		}
	}
	public void Restore (string ID, PS_StoreManager.Callback_purchased purchasedEvent)
	{
		if (store != null) {
			store.Purchase (ID, purchasedEvent);
		}
	}
	public void OnRestored (string ID)
	{
		
		if (isDebug) {
			Debug.Log ("OnRestored" + ID);
		}
	}
	#endregion
	
	//Admob関連
	#region Admob

	public void OnInitted_Banner (string log, bool isSucess)
	{
		if (isDebug) {
			Debug.Log (log);
		}
		// The banner is created and the first interstitial is requested inside this callback,
		// before InitPlugins resumes on a later frame.
		isAdInitted = true;
		banner.Create ();
		AndroidAdMob.Client.LoadInterstitialAd ();
		
	}

	void ShowBanner(TextAnchor place,GADBannerSize size){
		banner.Show (place,size);
	}
	void HideBanner(){
		banner.Hide ();
	}
	/// <summary>
	/// This parameterless method destroys only the banner.
	/// </summary>
	void Destroy(){
	banner.Destroy ();
	}

	#endregion


	//Tapjoy



	public void OnInitted_Tapjoy (string log, bool isSucess)
	{
		if (isDebug) {
			Debug.Log (log);
		}
		isTapjoyInitted = true;
	}



	/// <summary>
	/// loadAfterShown is kept so that OnShownVideo can start the next load after each showing.
	/// </summary>
	public void LoadVideo(bool loadAfterShown,Callback_VideoLoaded onVideoLoaded){
		
		this.loadAfterShown = loadAfterShown;
		this.onVideoLoaded = onVideoLoaded;
		tapjoy.LoadVideo ();
	}
	/// <summary>
	/// Clearing both values means a pending load result reaches no callback and no reload follows a
	/// showing.
	/// </summary>
	public void StopVideoLoad(){
		onVideoLoaded = null;
		loadAfterShown = false;
	}

	public void OnShownVideo(bool isSuccess){

		if (loadAfterShown) {
			tapjoy.LoadVideo();
		}
	}
	public void ShowOfferWall(PS_TapjoyManager.Callback_OnOfferwallOpen onOfferwallOpen){
		tapjoy.ShowOfferWall(onOfferwallOpen);
	}

	public void ShowVideo(){

		tapjoy.ShowVideo ();
	}
	
	/// <summary>
	/// The result is passed on unchanged to the stored callback, if one is set.
	/// </summary>
	public void OnVideoLoaded (bool isSuccess)
	{

		if (isSuccess) {
			if(onVideoLoaded!=null){	onVideoLoaded (isSuccess);}
		} else {
			if(onVideoLoaded!=null){	onVideoLoaded (isSuccess);	 }	
		}
	}

	public void PostTextIntent (PS_SNSManager.Callback_PostFinished postFinished, string caption, string msg)
	{
		// The share methods take the message before the caption, which is the reverse of this
		// method's parameter order.
		if(social!=null){social.ShareText (postFinished,msg,caption);}
	}
	public void PostImage (PS_SNSManager.Callback_PostFinished postFinished, string caption, string msg)
	{
		if(social!=null){social.ShareImage (postFinished,msg,caption);}
	}

	public void PostSS (PS_SNSManager.Callback_PostFinished postFinished, string caption, string msg)
	{
		if(social!=null){ social.ShareScreehshot (postFinished,msg,caption);}
	}

	private void GetCurrencyBalance (PS_TapjoyManager.Callback_OnCurrencyBalance onCurrencyBalance)
	{
		tapjoy.GetCurrencyBalance (onCurrencyBalance);
	}

	public void OnCurrencyEarned (int amount)
	{
		Debug.Log ("OnCurrencyEarned"+amount);
		// Only a positive amount is counted, and only when the gem tag already exists in the file.
		// The same amount is spent on Tapjoy, which moves it into the saved count. For example, a
		// saved 30 plus an earned 5 spends 5 and saves 35, after which the menu is notified if it
		// exists.
		if (amount > 0 && ES2.Exists (filename + "?tag=gettedGems")) {
			Tapjoy.SpendCurrency (amount);
			ES2.Save ((ES2.Load<int>(filename + "?tag=gettedGems") + amount), filename + "?tag=gettedGems");
			if(PS_SingletonBehaviour<MenuManager>.Instance!=null)PS_SingletonBehaviour<MenuManager>.Instance.OnGettedTapPoints();

		}
	}
	
	
	#region other


	private event Callback_onInitComplete m_onInitComplete;
	

	
	#endregion

	public delegate void Callback_VideoLoaded (bool isSucess);

	public delegate void Callback_onInitComplete (string log, bool isSucess);

	public void rateUs (string tittle, string text)
	{

		rate = AndroidRateUsPopUp.Create (tittle, text, APPDATA.DATA.APP_URL);
		// The handler removes itself again in OnRatePopUpClose.
		rate.ActionComplete += OnRatePopUpClose;
	
	}
	private void OnRatePopUpClose (AndroidDialogResult result)
	{
		if (rate != null)			rate.ActionComplete -= OnRatePopUpClose;
		// RATED and DECLINED both save the reviewed flag; REMIND only logs and leaves the flag
		// unset.
		switch (result) {
		case AndroidDialogResult.RATED:
			ES2.Save (true, "PClosetData?tag=isReviewed");
			Debug.Log ("RATED button pressed");

			break;
	
		case AndroidDialogResult.REMIND:
			Debug.Log ("REMIND button pressed");
			break;
			
		case AndroidDialogResult.DECLINED:
			ES2.Save (true, "PClosetData?tag=isReviewed");
			Debug.Log ("DECLINED button pressed");
			break;
		}
	}



	void DestroyAll(){
		foreach (Transform child in gameObject.transform)
		{
			// With an argument, this call resolves to Unity's Object.Destroy, not to the
			// parameterless Destroy above that destroys the banner.
			Destroy (child.gameObject);
		}
		Destroy(gameObject);
	}
}
