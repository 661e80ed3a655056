/*
 * Runs a Unity title menu. It keeps coin and gem totals in ES2 storage under tagged keys and shows
 * them on labels, and it switches between a main screen and one open sub-window at a time. It
 * hands off to ads, the store, leaderboards and scene loading through the PS_Plugin singleton.
 * Each button handler requires currentState Main and isBtnEnabled, clears the flag and calls
 * SetState, which starts tweens. OnUnderHUDStopped and the On...Showed handlers then finish each
 * open or close by branching on currentState and setting isBtnEnabled again. SceneLoad leaves the
 * menu for a scene picked from the saved season.
 */
using UnityEngine;

public class MenuManager : PS_SingletonBehaviour<MenuManager>
{
		public static bool isInited = false;
		public GameObject tutorWindow;
		public string[] itemIds = new string[4];
		public string[] questDiscKeys = new string[23];
		public string[] questObjKeys = new string[23];
		public bool isPlayer;
		public bool isRankingLoaded;
		public bool isLoginEarned;
		public GameObject[] tetutures;
		public bool isNoAd;
		public bool isQuestEnabled;
		public GameObject restore;
		/// <summary>
		/// Static, so the value outlives a scene load; SceneLoad and Awake both reset it to Main
		/// for that reason.
		/// </summary>
		public static MenuState currentState;
		/// <summary>
		/// Only written when the YesNo state is entered, so that a second SetState(YesNo) can
		/// return to the window that was open underneath.
		/// </summary>
		MenuState prevState;
		public GameObject tutorDisc;
		public GameObject underHUD;
		public TweenPosition coinHUD;
		public GameObject coinBtn;
		public GameObject rankingWindow;
		public GameObject mapWindow;
		public GameObject recWindow;
		public GameObject inviteWindow;
		public GameObject tackleWindow;
		public TweenPosition mapUnder;
		public TweenPosition mapDisc;
		public TweenPosition recDisc;
		public TweenPosition tackleDisc;
		public GameObject bonusWindow;
		public GameObject shopWindow;
		public LineMain line;
		public TimeAndWheaterManager timeAndWeth;
		public UILabel coinLabel;
		public int coinNum;
		public UILabel gemLabel;
		public int gemNum;
		public GameObject bonusBtn;
		public GameObject AddMore;
		/// <summary>
		/// Set by OnPVLoaded; ShowMain reads it to decide whether the AddMore button comes back
		/// after a window closes.
		/// </summary>
		bool isVideoLoaded = false;
		public string TutorVidLink;

		public Animation coinBtnAnim;
		public RecordsManager records;
		bool isComped;
		/// <summary>
		/// Every ES2 key below is this name plus "?tag=...", so all saved values share one file.
		/// </summary>
		private string filename = "Bass.txt";

		public Vector3 coin1 = new Vector3(-532.76f, 403.6f, 0);
		public Vector3 coin2 = new Vector3(-532.76f, 329.68f, 0);
		public ScrollLabel scroll;
		/// <summary>
		/// Gate against double taps: cleared when a window starts opening or closing and set again
		/// once the transition handler sees the state it expects.
		/// </summary>
		public bool isBtnEnabled = true;
		public GameObject mCamera;
		public YesNoManager yesno;
		public float stayTime;
		public UILabel[] names = new UILabel[5];
		public UILabel[] pounds = new UILabel[5];

		/// <summary>
		/// Scene names for SceneLoad, three per map point in autumn, summer, spring order starting
		/// at index 1, so point i uses indices 3i+1 to 3i+3.
		/// </summary>
		private string[] menuString = new string[] { "Point1Aut", "Point1Aut", "Point1Sum", "Point1Spring", 
			"Point2Aut", "Point2Summer", "Point2Spring", "Point3Autum", "Point3Summer", "Point3Spring",
			"Point4Autumn", "Point4Summer", "Point4Spring", "Point5Autumn", "Point5Summer", "point5Spring",
		"Point6Autumn", "Point6Summer", "Point6Spring"};


		public Vector3 rotate1 = new Vector3(0, 0, 0);
		public Vector3 rotate2 = new Vector3(0, 0, 0);
		public Vector3 rotate3 = new Vector3(0, 0, 0);

		public Vector3 rotateIni = new Vector3(0, 0, 0);

		/// <summary>
		/// Rows 0 to 3 hold the top leaderboard entries from SetIds and row 4 holds the current
		/// player from SetPlayerId.
		/// </summary>
		public SetRankingData[] datas;

		bool[] isSetted = new bool[5];

		private Vector3 recScale;
		public UILabel userScore;

		/// <summary>
		/// Loads the saved coin and gem counts and writes them to the labels before Start, so the
		/// gradual methods animate from the stored totals.
		/// </summary>
		void Awake()
		{
				currentState = MenuState.Main;
				coinNum = ES2.Load<int> (filename + "?tag=currentPoint");
				gemNum = ES2.Load<int> (filename + "?tag=gemNums");
				SetCoin (coinNum);
				SetGem (gemNum);
		}

		void PlayMusic (bool isOn)
		{
				if (isOn) {
						AudioController.PlayMusic ("main");
				} else {
						AudioController.PauseMusic(0);
						
				}
		}

		void Start()
		{
			// A time scale of 0 would freeze the iTween animations and UI tweens this menu depends
			// on.
			if (Time.timeScale == 0) {
					Time.timeScale = 1;
			}
				Debug.Log("!!!!Start2");
				PlayMusic(true);
			
				// The bonus button is shown until the login bonus is marked earned; after that the
				// video ad is requested instead and AddMore appears only once it loads.
				if (!ES2.Load<bool>(filename + "?tag=isLoginEarned")) {
						NGUITools.SetActive (bonusBtn, true);
						NGUITools.SetActive (AddMore, false);
				} else {
						NGUITools.SetActive (bonusBtn, false);
						LoadVideoAd ();
				}
				Debug.Log ("!!!!Start 3");
			
				Debug.Log ("!!!!Start 4");

						Debug.Log("!!!!Start 5");

						// The leaderboard rows are filled later in OnLeaderBoadUpdated when this
						// request completes.
						PS_SingletonBehaviour<PS_Plugin>.Instance.UpdateAllBoadDatas(OnLeaderBoadUpdated);


				Debug.Log("!!!!Start 6");

				isQuestEnabled = ES2.Load<bool>(filename + "?tag=isQuestEnabled");
				isNoAd = ES2.Load<bool>(filename + "?tag=isAdFree");
				PS_SingletonBehaviour<PS_Plugin>.Instance.isNoAd = isNoAd;
				if (isNoAd) {
						NGUITools.SetActive (restore, false);
				}
				PS_SingletonBehaviour<PS_Plugin>.Instance.banner.Show (TextAnchor.UpperRight, GADBannerSize.STANDARD);
				isLoginEarned = ES2.Load<bool> (filename + "?tag=isDailyEarned");
		

		
		Debug.Log("!!!!Start 7");

				// Gems granted while away from the menu are banked under gettedGems; they are
				// added to the saved total, animated from the gemNum loaded in Awake, and the bank
				// is zeroed so they are not counted twice.
				int gems = ES2.Load<int> (filename + "?tag=gettedGems");

				if (gems > 0) {
						ES2.Save<int> (gemNum + gems, filename + "?tag=gemNums");
						if (currentState == MenuState.Main) {
								OnGettedSound ();
								scroll.ScrollOneshot ("WorningsGettedTap");
						}
						AddGemGradually (gems);
						ES2.Save<int> (0, filename + "?tag=gettedGems");
				}
		
		Debug.Log("!!!!Start 8");
			PS_SingletonBehaviour<PS_Plugin>.Instance.banner.ShowInterAd();
		}

		/// <summary>
		/// Grants one gem at most once per stored flag: isLoginEarned was loaded in Start from the
		/// isDailyEarned tag, which this method sets.
		/// </summary>
		public void EarnDailyLogin ()
		{
				if (isLoginEarned)
						return;
				isLoginEarned = true;
				ES2.Save<bool> (true, filename + "?tag=isDailyEarned");
				// Adds to the stored total rather than to gemNum; AddGemGradually then moves
				// gemNum and the label by the same amount.
				ES2.Save<int> (ES2.Load<int> (filename + "?tag=gemNums") + 1, filename + "?tag=gemNums");
				OnGettedSound ();
				AddGemGradually (1);
		}

		public void EarnShare ()
		{
				ES2.Save<int> (ES2.Load<int> (filename + "?tag=gemNums") + 1, filename + "?tag=gemNums");
				OnGettedSound ();
				AddGemGradually (1);
		}

		public void ShowCampaign ()
		{
				Debug.Log ("SHOW CAMPAIGN");
				// Hides every object in tetutures while the campaign is shown; CloseCampaignCoin
				// turns them back on and opens the offer wall.
				foreach (GameObject c in tetutures)
						NGUITools.SetActive (c, false);
				ES2.Save<bool> (true, filename + "?tag=isKokuti");
				PS_SingletonBehaviour<WaitAndCover>.Instance.ShowCampain (true);
		
		}

		public void CloseCampaignCoin ()
		{
				foreach (GameObject c in tetutures)
						NGUITools.SetActive (c, true);
				OnCoin ();
		}

		public void EarneCampaign ()
		{
				OnGettedSound ();
				ES2.Save<bool> (true, filename + "?tag=isCampaignEarned2");
				ES2.Save<bool> (true, filename + "?tag=isQuestEnabled");
				isQuestEnabled = true;
				timeAndWeth.isCampagn = true;
				scroll.ScrollOneshot ("LikeThanks");
		}



		public void OnRestoreBtn ()
		{
				ButtonSoundEnter ();
				PS_SingletonBehaviour<PS_Plugin>.Instance.store.RestoreData (OnRestore);
		}

		/// <summary>
		/// Store restore callback: on success it grants 2200 gems, saves the ad-free flag, copies
		/// it to PS_Plugin and hides the restore button; on failure it only shows a message.
		/// </summary>
		public void OnRestore (string log, bool isSuccess)
		{

				if (isSuccess) {
	
						scroll.ScrollOneshot ("WorningsPurchaseRestored");
						ES2.Save<int> (ES2.Load<int> (filename + "?tag=gemNums") + 2200, filename + "?tag=gemNums");
						AddGemGradually (2200);
						ES2.Save<bool> (true, filename + "?tag=isAdFree");
						isNoAd = true;
						PS_SingletonBehaviour<PS_Plugin>.Instance.isNoAd = isNoAd;
						NGUITools.SetActive (restore, false);
				} else {
		
						scroll.ScrollOneshot ("WorningsPurchaseFailed");
				}
		}

		/// <summary>
		/// Menu state machine. Calling it with the current state toggles back: YesNo returns to
		/// prevState, and any other state drops to Main without playing a close tween. From Main, a
		/// non-YesNo state opens through OpenState. YesNo from anywhere else remembers the old
		/// state. Main from an open window plays that window's tweens in reverse and restores the
		/// coin button.
		/// </summary>
		public void SetState(MenuState state)
		{
				Debug.Log("SetState =" + state);
				// The menu sound plays for every change except the YesNo overlay.
				if (state != MenuState.YesNo)
				{
						OnMenu();
				}
				if (currentState == state)
				{
						Debug.Log("SetState 1");
						if (state == MenuState.YesNo)
						{
								currentState = prevState;
						}
						else
						{
								currentState = MenuState.Main;

						}
				}
				else if (currentState == MenuState.Main && state != MenuState.YesNo)
				{
						currentState = state;

						Debug.Log("SetState 2");
						OpenState(state);
				
				
				
				}
				else if (state == MenuState.YesNo)
				{
						prevState = currentState;
						currentState = state;
				}
				else if (state == MenuState.Main)
				{
						if (currentState == MenuState.Map)
						{
								Debug.Log("SetState 4");
								currentState = state;
								mapWindow.GetComponent<TweenPosition>().Play(false);
								mapDisc.Play(false);
								mapUnder.Play(false);
								scroll.HideScroll();
								NGUITools.SetActive(coinBtn, true);
				
						}
						else if (currentState == MenuState.Comp)
						{
				
								Debug.Log("SetState 5");
								currentState = state;
								recWindow.GetComponent<TweenPosition>().Play(false);
								recDisc.Play(false);
								scroll.HideScroll();
								NGUITools.SetActive(coinBtn, true);
				
				
						}
						else if (currentState == MenuState.Invite)
						{
								Debug.Log("SetState 6");
								currentState = state;
								inviteWindow.GetComponent<TweenPosition>().Play(false);
								NGUITools.SetActive(coinBtn, true);
				
						}
						else if (currentState == MenuState.Tacle)
						{
				
								Debug.Log("SetState 7");
								currentState = state;
								tackleWindow.GetComponent<TweenPosition>().Play(false);
								tackleDisc.Play(false);
								NGUITools.SetActive(coinBtn, true);
								scroll.HideScroll();
				
						}
						else if (currentState == MenuState.AddCoin)
						{
								Debug.Log("SetState 8");
								currentState = state;
								shopWindow.GetComponent<TweenPosition>().Play(false);
								NGUITools.SetActive(coinBtn, true);
				
						}
						else if (currentState == MenuState.PenPen)
						{
								Debug.Log("SetState 9");
								currentState = state;
								bonusWindow.GetComponent<TweenPosition>().Play(false);
								NGUITools.SetActive(coinBtn, true);
				
						}
						else if (currentState == MenuState.Tutorial)
						{
								Debug.Log("SetState 9");
								currentState = state;
								tutorWindow.GetComponent<TweenPosition>().Play(false);
								tutorDisc.GetComponent<TweenPosition>().Play(false);
								NGUITools.SetActive(coinBtn, true);
						}
				}
		}

		/// <summary>
		/// Every branch slides the under-HUD and ranking panels away with a forward tween; the
		/// window itself appears later in OnUnderHUDStopped. Invite and Tacle keep the rules object
		/// visible, and the other states hide it with HideRure.
		/// </summary>
		private void OpenState(MenuState state)
		{
		
				Debug.Log("OpenState");
				NGUITools.SetActive(bonusBtn, false);
				NGUITools.SetActive(AddMore, false);
				if (state == MenuState.Map)
				{
						HideRure(true);
						Debug.Log("****On PenPen1");
						underHUD.GetComponent<TweenPosition>().Play(true);
						rankingWindow.GetComponent<TweenPosition>().Play(true);
				}
				else if (state == MenuState.Comp)
				{
						HideRure(true);
						Debug.Log("****On PenPen2");
						underHUD.GetComponent<TweenPosition>().Play(true);
						rankingWindow.GetComponent<TweenPosition>().Play(true);
				}
				else if (state == MenuState.Invite)
				{
						Debug.Log("****On PenPen3");
						underHUD.GetComponent<TweenPosition>().Play(true);
						rankingWindow.GetComponent<TweenPosition>().Play(true);
				}
				else if (state == MenuState.Tacle)
				{
						Debug.Log("****On PenPen4");
						underHUD.GetComponent<TweenPosition>().Play(true);
						rankingWindow.GetComponent<TweenPosition>().Play(true);
				}
				else if (state == MenuState.AddCoin)
				{
						HideRure(true);
						Debug.Log("****On PenPen5");
						underHUD.GetComponent<TweenPosition>().Play(true);
						rankingWindow.GetComponent<TweenPosition>().Play(true);
				}
				else if (state == MenuState.PenPen)
				{
						HideRure(true);
						Debug.Log("****On PenPen6");
						underHUD.GetComponent<TweenPosition>().Play(true);
						rankingWindow.GetComponent<TweenPosition>().Play(true);
				}
				else if (state == MenuState.Tutorial)
				{
						HideRure(true);
						Debug.Log("****On Tutor");
						underHUD.GetComponent<TweenPosition>().Play(true);
						rankingWindow.GetComponent<TweenPosition>().Play(true);
				}
		}

		void Vibe()
		{
				Handheld.Vibrate();
		}

		/// <summary>
		/// Brings the under-HUD and ranking panels back with a reverse tween and resets the bonus
		/// and AddMore buttons from the saved isLoginEarned tag and isVideoLoaded. The isCoin
		/// argument is not read.
		/// </summary>
		void ShowMain (bool isCoin)
		{
				isBtnEnabled = true;
				NGUITools.SetActive(underHUD, true);
				NGUITools.SetActive(rankingWindow, true);
				underHUD.GetComponent<TweenPosition>().Play(false);
				rankingWindow.GetComponent<TweenPosition>().Play(false);

				if (!ES2.Load<bool> (filename + "?tag=isLoginEarned")) {
						NGUITools.SetActive (bonusBtn, true);
						NGUITools.SetActive (AddMore, false);
				} else {
						NGUITools.SetActive (bonusBtn, false);
						if(isVideoLoaded)
				NGUITools.SetActive (AddMore, true);else
								NGUITools.SetActive (AddMore, false);
				}
		}

		/// <summary>
		/// Serves both directions: if Invite is still current the open has finished and buttons are
		/// enabled again, otherwise the window has closed and is deactivated before the main panels
		/// return.
		/// </summary>
		public void OnInviteShowed ()
		{
				if (currentState == MenuState.Invite) {
						isBtnEnabled = true;
				} else {
						NGUITools.SetActive (inviteWindow, false);
						ShowMain (true);
				}
		}

		public void OnBonusShowed ()
		{
				Debug.Log("OnBonusShowed" + currentState);
				if (currentState == MenuState.PenPen) {
						isBtnEnabled = true;
				} else {
						NGUITools.SetActive (bonusWindow, false);
						ShowMain (false);
				}
		}
	
		public void OnShopShowed()
		{
				if (currentState == MenuState.AddCoin) {
						Debug.Log("On Shop SHowed");
						isBtnEnabled = true;
				} else {
						HideRure(false);
						Debug.Log("On Shop SHowed hide");
						NGUITools.SetActive (shopWindow, false);
						ShowMain (false);
				}
		}

		/// <summary>
		/// After an open, the map scroll resets to 0; after a close, the rules object is shown
		/// again before the main screen returns.
		/// </summary>
		public void OnMapShowed()
		{
				if (currentState == MenuState.Map) {
						isBtnEnabled = true;
						mapWindow.GetComponent<MapManager>().SetScroll(0);
				} else {
						HideRure(false);
						NGUITools.SetActive(mapWindow, false);
						ShowMain (true);
				}
		}

		public void OnTackleShowed ()
		{
				if (currentState == MenuState.Tacle) {
						isBtnEnabled = true;
						Debug.Log("TackkleShowed");
						tackleWindow.GetComponent<TackleMenu> ().SetScroll (0);
				} else {
						NGUITools.SetActive (tackleWindow, false);
						ShowMain (true);
				}
		}

		public void OnRecShowed ()
		{
				if (currentState == MenuState.Comp) {
						isBtnEnabled = true;
				} else {
						HideRure(false);
						NGUITools.SetActive (recWindow, false);
						ShowMain (true);
				}
		}

		//UnderHUDのTween終了
		public void OnUnderHUDStopped ()
		{
		Debug.Log("Under Staop" + currentState.ToString());
				// Back on Main the menu accepts input again; for any other state the main panels
				// are deactivated and the matching window is switched on and tweened in, with the
				// coin button hidden.
				if (currentState == MenuState.Main) {
						isBtnEnabled = true;
				} else {
						NGUITools.SetActive (underHUD, false);
						NGUITools.SetActive (rankingWindow, false);
				}
				if (currentState == MenuState.Map) {
						NGUITools.SetActive (mapWindow, true);
						mapWindow.GetComponent<TweenPosition> ().Play (true);
						mapDisc.Play (true);
						mapUnder.Play (true);
						NGUITools.SetActive (coinBtn, false);
				} else if (currentState == MenuState.Comp) {
						NGUITools.SetActive (recWindow, true);
						recWindow.GetComponent<TweenPosition> ().Play (true);
						recDisc.Play (true);
						NGUITools.SetActive (coinBtn, false);
						// The records window uses the looping Scroll, while most other messages
						// use ScrollOneshot.
						scroll.Scroll ("ScrollRecords");
				} else if (currentState == MenuState.Invite) {
						NGUITools.SetActive (inviteWindow, true);
						inviteWindow.GetComponent<TweenPosition> ().Play (true);
						NGUITools.SetActive (coinBtn, false);
				} else if (currentState == MenuState.Tacle) {
			Debug.Log("Under Staop");
						NGUITools.SetActive (tackleWindow, true);
						NGUITools.SetActive (coinBtn, false);
						tackleWindow.GetComponent<TackleMenu> ().ActiveRures (true);
						tackleWindow.GetComponent<TweenPosition> ().Play (true);
						tackleDisc.Play (true);
				} else if (currentState == MenuState.AddCoin) {
						NGUITools.SetActive (shopWindow, true);
						NGUITools.SetActive (coinBtn, false);
						shopWindow.GetComponent<TweenPosition> ().Play (true);
						shopWindow.GetComponent<ShopMenu> ().Init ();
				} else if (currentState == MenuState.PenPen) {
						Debug.Log ("PenPen Show");
						NGUITools.SetActive (bonusWindow, true);
						bonusWindow.GetComponent<TweenPosition> ().Play (true);
						bonusWindow.GetComponent<PenPenManager> ().Show ();
						NGUITools.SetActive (coinBtn, false);
				} else if (currentState == MenuState.Tutorial) {
						Debug.Log ("PenPen Show");
						NGUITools.SetActive (tutorWindow, true);
						tutorWindow.GetComponent<TweenPosition> ().Play (true);
						tutorDisc.GetComponent<TweenPosition> ().Play (true);
						NGUITools.SetActive (coinBtn, false);
				}

		}

		/// <summary>
		/// Animates the label from coinNum to coinNum minus consumes over two seconds through
		/// SetCoin, but updates coinNum at once, so a second call starts from the new total.
		/// Example: coinNum 100, consumes 30, the label runs 100 to 70 and coinNum is 70
		/// immediately. Nothing is saved here.
		/// </summary>
		public void SetCoinGradually (int consumes)
		{
				iTween.ValueTo (gameObject, iTween.Hash (
						"from", coinNum,
						"to", coinNum - consumes,
						"time", 2.0f,
						"onupdate", "SetCoin",
						"onupdatetarget", gameObject,
						"easetype", iTween.EaseType.easeOutQuad));
				coinNum -= consumes;	
		}

		public void AddCoinGradually (int added)
		{
				iTween.ValueTo (gameObject, iTween.Hash (
						"from", coinNum,
						"to", coinNum + added,
						"time", 2.0f,
						"onupdate", "SetCoin",
						"onupdatetarget", gameObject,
						"easetype", iTween.EaseType.easeOutQuad));
				coinNum += added;	
		}

		/// <summary>
		/// Same as AddCoinGradually with a caller-chosen duration in seconds.
		/// </summary>
		public void AddCoinGraduallySet (int added, float time)
		{
				iTween.ValueTo (gameObject, iTween.Hash (
						"from", coinNum,
						"to", coinNum + added,
						"time", time,
						"onupdate", "SetCoin",
						"onupdatetarget", gameObject,
						"easetype", iTween.EaseType.easeOutQuad));
				coinNum += added;	
		}

		public void SetCoin (int num)
		{
				coinLabel.text = num.ToString ();	
		}

		public void SetGemGradually (int consumes)
		{
				iTween.ValueTo (gameObject, iTween.Hash (
						"from", gemNum,
						"to", gemNum - consumes,
						"time", 2.0f,
						"onupdate", "SetGem",
						"onupdatetarget", gameObject,
						"easetype", iTween.EaseType.easeOutQuad));
				gemNum -= consumes;	
		}

		/// <summary>
		/// Private gem counterpart of AddCoinGradually; callers save the new gem total to ES2
		/// themselves before or after calling it.
		/// </summary>
		void AddGemGradually (int added)
		{
				iTween.ValueTo (gameObject, iTween.Hash (
						"from", gemNum,
						"to", gemNum + added,
						"time", 2.0f,
						"onupdate", "SetGem",
						"onupdatetarget", gameObject,
						"easetype", iTween.EaseType.easeOutQuad));
				gemNum += added;	
		}

		public void SetGem (int num)
		{
				gemLabel.text = num.ToString ();	
		}

		/// <summary>
		/// Moves the banked gettedGems into the saved gem total, plays the pickup sound and
		/// message, animates the label, then zeroes the bank. While Invite is open the message uses
		/// Scroll instead of ScrollOneshot.
		/// </summary>
		public void OnGettedTapPoints ()
		{
				Debug.Log ("OnGettedTapPoints");
				int cash = ES2.Load<int> (filename + "?tag=gettedGems");
				ES2.Save<int> (cash + ES2.Load<int> (filename + "?tag=gemNums"), filename + "?tag=gemNums");
				if (currentState == MenuState.Invite) {
						OnGettedSound ();
						scroll.Scroll ("WorningsGettedTap");
				} else {
						OnGettedSound ();
						scroll.ScrollOneshot ("WorningsGettedTap");
				}
				AddGemGradually (cash);
				ES2.Save<int> (0, filename + "?tag=gettedGems");
		}




		/// <summary>
		/// Video-load callback: AddMore appears right away only on the main screen; in any other
		/// state ShowMain shows it later from isVideoLoaded.
		/// </summary>
		public void OnPVLoaded (bool isOn)
		{
				isVideoLoaded = isOn;
				if (isOn) {
						if (currentState == MenuState.Main)
								NGUITools.SetActive (AddMore, true);
				} else {
						NGUITools.SetActive (AddMore, false);
				}

		}

		/// <summary>
		/// Clears isVideoLoaded before the request so AddMore stays hidden until OnPVLoaded reports
		/// success.
		/// </summary>
		public void LoadVideoAd ()
		{
				isVideoLoaded = false;
		PS_SingletonBehaviour<PS_Plugin>.Instance.LoadVideo (true, OnPVLoaded);
				NGUITools.SetActive (bonusBtn, false);
		}

		public void OnPV ()
		{
		PS_SingletonBehaviour<PS_Plugin>.Instance.ShowVideo();
		}

		public void OnPenPen ()
		{
				Debug.Log ("OnPenPen()");
				// The pickup sound plays on any tap from Main, but the bonus window opens only
				// while the saved isLoginEarned tag is false.
				if (currentState == MenuState.Main && isBtnEnabled) {
						AudioController.Play ("gettedItem");
						if (!ES2.Load<bool> (filename + "?tag=isLoginEarned")) {
								isBtnEnabled = false;
								SetState (MenuState.PenPen);
						}
				}
		}

		public void OnTutorial ()
		{
				if (currentState == MenuState.Main) {
						if (isBtnEnabled) {
								ButtonSoundEnter ();
								isBtnEnabled = false;
								tutorWindow.GetComponent<TutorManager> ().Init ();
								SetState (MenuState.Tutorial);
						}
				} else {
						Debug.Log ("not main" + currentState.ToString ());
				}
		}

		public void OnTutorialClose ()
		{
				HideRure(false);
				SetState (MenuState.Main);
		}

		public void OnTutorialShowed ()
		{
				if (currentState == MenuState.Tutorial) {
						isBtnEnabled = true;
				} else {
						HideRure(false);
						NGUITools.SetActive (tutorWindow, false);
						ShowMain (true);
				}
		}

		public void OnPenPenClose ()
		{
				HideRure(false);
				LoadVideoAd ();
				// The coin label is reset to the saved currentPoint value rather than to coinNum.
				SetCoin (ES2.Load<int> (filename + "?tag=currentPoint"));
				SetState (MenuState.Main);
		}

		public void OnShopClose ()
		{
				HideRure(false);
				SetState (MenuState.Main);
		}

		public void OnShop ()
		{
				if (currentState == MenuState.Main) {
						ButtonSoundEnter();
						if (isBtnEnabled) {
								Debug.Log ("OnCoin3");
								isBtnEnabled = false;
								SetState (MenuState.AddCoin);
						}
				}
		}

		public void OnFB ()
		{
				Application.OpenURL (APPDATA.DATA.FB_Page);
		}

		public void OnTW ()
		{
				Application.OpenURL ("https://twitter.com/ExampleGameStudio");
		}

		public void OnVideo ()
		{
		}

		public void OnCoin ()
		{
				Debug.LogError ("show Offer");
				// The cover stays up until OnOfferShowed hides it; on failure a localized
				// no-network message is shown and on success nothing else happens.
				PS_SingletonBehaviour<WaitAndCover>.Instance.ShowCover ();
				PS_SingletonBehaviour<PS_Plugin>.Instance.ShowOfferWall (OnOfferShowed);
		}

		public void Test ()
		{
				OnOfferShowed (false);
		}

		public void OnOfferShowed (bool isSuccess)
		{
				PS_SingletonBehaviour<WaitAndCover>.Instance.HideCover ();
				if (isSuccess) {
			
				} else {
			
						scroll.ScrollOneshot (Localization.Get ("WorningsNoNetwork"));
				}
		}

		public void OnPP ()
		{
				Application.OpenURL ("https://www.iubenda.com/privacy-policy/PRIVACY_POLICY_ID");
		}

		public void OnCoinClose ()
		{
				SetState (MenuState.Main);
		}

		

		public void ButtonSoundEnter ()
		{
				AudioController.Play ("buttonYes");
		}

		public void ButtonSoundCancel ()
		{
				AudioController.Play ("buttonNo");
		}

		public void OnMap ()
		{
		Debug.Log("OnMap" + currentState);
				if (currentState == MenuState.Main) {
			Debug.Log("OnMap 1");
			if (isBtnEnabled) {
				Debug.Log("OnMap2");
						ButtonSoundEnter ();
													
						// The map is initialised before SetState so it is ready when
						// OnUnderHUDStopped tweens it in.
						mapWindow.GetComponent<MapManager> ().Init ();
						mapWindow.GetComponent<MapManager> ().MapInit ();
						isBtnEnabled = false;

						SetState (MenuState.Map);
				}
		
	   }
		}

		public void OnMapClose ()
		{
				SetState (MenuState.Main);
				
		}

		public void OnRec ()
		{
				if (currentState == MenuState.Main) {
						if (isBtnEnabled) {
								ButtonSoundEnter ();
								isBtnEnabled = false;

								// The records window is filled from the saved records array and
								// bestRec before it opens.
								SetRecords (ES2.LoadArray<int> (filename + "?tag=records"), ES2.Load<float> (filename + "?tag=bestRec"));
								SetState (MenuState.Comp);
						}
				} else {
						Debug.Log ("not main" + currentState.ToString ());
				}
				
		}

		public void OnRecClose ()
		{
				SetState (MenuState.Main);
				
		}

		public void OnInvite ()
		{
				if (currentState == MenuState.Main) {
						if (isBtnEnabled) {
								ButtonSoundEnter ();
								inviteWindow.GetComponent<InviteMenu> ().Init ();
								isBtnEnabled = false;
								SetState (MenuState.Invite);
						}
				} else {
						Debug.Log ("not main" + currentState.ToString ());
				}

		}

		public void OnInviteClose ()
		{
				SetState (MenuState.Main);
				
		}

		public void OnTackle ()
		{
				if (currentState == MenuState.Main) {
						if (isBtnEnabled) {
								ButtonSoundEnter ();
								isBtnEnabled = false;
								
								tackleWindow.GetComponent<TackleMenu> ().Init ();
								SetState (MenuState.Tacle);
						}
				} else {
						Debug.Log ("not main" + currentState.ToString ());
				}
		}

		public void OnTackleClose ()
		{
				SetState (MenuState.Main);
				
		}

		/// <summary>
		/// isComped becomes true only when the first six entries are all 5, so rec must hold at
		/// least six values. It is never reset to false here.
		/// </summary>
		public void SetRecords (int[] rec, float best)
		{
				Debug.Log ("SetRecords");
				if (rec [0] == 5 && rec [1] == 5 && rec [2] == 5 && rec [3] == 5 &&
				    rec [4] == 5 && rec [5] == 5) {

						isComped = true;
				}
		records.InitRecords (rec, best);
		}

		public void OnMoreRanking ()
		{
				if (currentState == MenuState.Main && isBtnEnabled) {
					
						ButtonSoundEnter ();
			PS_SingletonBehaviour<PS_Plugin>.Instance.OpenUI (APPDATA.LEADERBOAD.IDS[0]);
				}
		}

		public void OnSelected ()
		{
				AudioController.Play ("selectNext");
		}

		public void OnMenu ()
		{
				AudioController.Play ("twinkmenu");
		}

		public void OnYesNoSound ()
		{
				AudioController.Play ("buttonYes");
		}

		public void OnEquipSound ()
		{
				AudioController.Play ("equip");
		}

		public void OnGettedSound ()
		{
				AudioController.Play ("gettedItem");
		}
		//mapのポイントロード

		public void SceneLoad (int i)
		{
				Debug.Log("Load" + i);
				line.DestroyLine();
			ES2.Save<int>(i, filename + "?tag=currentPointNum");
				float lastTime = 60;
				switch (i) {
				case 0:
						lastTime *= 3;
						break;
				case 1:
						lastTime *= 3;
						break;
				case 2:
						lastTime*=4;
						break;
				case 3:
						lastTime*=5;
						break;
				case 4:
						lastTime*=6;
						break;
				case 5:
						lastTime*=8;
						break;
				}
		ES2.Save<float>(lastTime, filename + "?tag=lastTime");
		PS_SingletonBehaviour<PS_Plugin>.Instance.banner.Hide();
				string season = ES2.Load<string>(filename + "?tag=season");
		string sName = string.Empty;
				switch (i)
				{
				case 0:
						// Only the exact strings "Autumn" and "Summer" are matched; any other
						// saved season, including none, falls to the spring entry.
						if (season == "Autumn")
								sName = menuString[1];
						else if (season == "Summer")
								sName = menuString[2];
						else 
								sName = menuString[3];
						break;
				case 1:
						if (season == "Autumn")
								sName = menuString[4];
						else if (season == "Summer")
								sName = menuString[5];
						else 
								sName = menuString[6];
						break;
				case 2:
						if (season == "Autumn")
								sName = menuString[7];
						else if (season == "Summer")
								sName = menuString[8];
						else 
								sName = menuString[9];
						break;
				case 3:
						if (season == "Autumn")
								sName = menuString[10];
						else if (season == "Summer")
								sName = menuString[11];
						else 
								sName = menuString[12];
								break;
				case 4:
						if (season == "Autumn")
								sName = menuString[13];
						else if (season == "Summer")
								sName = menuString[14];
						else 
								sName = menuString[15];
						break;
				case 5:
						if (season == "Autumn")
								sName = menuString[16];
						else if (season == "Summer")
								sName = menuString[17];
						else 
								sName = menuString[18];
						break;
				}

				// currentState is static and would survive the load, so it is put back to Main and
				// buttons are enabled for the next time the menu opens.
				currentState = MenuState.Main;
				isBtnEnabled = true;


		Application.LoadLevel(sName);
		}

		public void RotateCamera (int num)
		{
		//カメラを回転させる
		Debug.Log ("Rotate Cam");
				// Any running iTween on the camera is stopped first so two rotations do not fight.
				// Values 0 to 2 go to rotate1 to rotate3, 3 returns to rotateIni, and any other
				// value leaves the camera still.
				iTween.Stop (mCamera);
				switch (num) {
				case 0:
						iTween.RotateTo (mCamera, iTween.Hash (
				"rotation", rotate1,
				"time", 1.0f,
				"delay", 0.0f,
				"easetype", iTween.EaseType.easeInCirc));
						break;
				case 1:
						Debug.Log("Rotate Cam 1");
						iTween.RotateTo (mCamera, iTween.Hash (
				"rotation", rotate2,
				"time", 1.0f,
				"delay", 0.0f,
				"easetype", iTween.EaseType.easeInCirc));
						break;
				case 2:
						iTween.RotateTo (mCamera, iTween.Hash (
				"rotation", rotate3,
				"time", 1.0f,
				"delay", 0.0f,
				"easetype", iTween.EaseType.easeInCirc));
						break;
				case 3:
						iTween.RotateTo (mCamera, iTween.Hash (
				"rotation", rotateIni,
				"time", 1.0f,
				"delay", 0.0f,
				"easetype", iTween.EaseType.easeInCirc));
					break;
				
				}

		}



		/// <summary>
		/// Changes coinNum and the label directly with no animation and no ES2 save.
		/// </summary>
		public void OnAddTamaPenPen (int num)
		{
				OnGettedSound ();
				coinNum += num;
				coinLabel.text = coinNum.ToString ();
		}



		/// <summary>
		/// Callback for the request made in Start. On failure it logs and leaves the rows
		/// unchanged; on success it fills the top rows and the player row from the first
		/// leaderboard ID.
		/// </summary>
		public void OnLeaderBoadUpdated(string log, bool isSucess)
		{
				if(!isSucess)
		{
				Debug.LogError(log);
			return;
		}


		LeaderboadScore boadData = PS_SingletonBehaviour<PS_Plugin>.Instance.gpg.GetLeaderBoadData(APPDATA.LEADERBOAD.IDS[0]);

		SetIds(boadData.names, boadData.scores, boadData.isUserData, boadData.icon, boadData.ids);

		SetPlayerId(PS_SingletonBehaviour<PS_Plugin>.Instance.gpg.playerDatas.NAME, PS_SingletonBehaviour<PS_Plugin>.Instance.gpg.GetPlayerBoadScore(APPDATA.LEADERBOAD.IDS[0]), PS_SingletonBehaviour<PS_Plugin>.Instance.gpg.playerDatas.ICON, PS_SingletonBehaviour<PS_Plugin>.Instance.gpg.boad.GetPlayerID());

		}


		/// <summary>
		/// Writes at most four rows: num counts 0, 1, 2, and after the fourth row (i = 3) it equals
		/// 3 and the loop breaks. A null row or name stops early, and a missing icon is only logged
		/// before the row is still written.
		/// </summary>
		public void SetIds(string[] names, long[] scoreVal, bool[] isPlayer, Texture2D[] icons, string[] ids)
		{
				int num = 0;

				for (int i = 0; i < names.Length; i++) {
						if (datas [i] == null)
								return;
						if (names [i] == null)
								return;
						if (icons [i] == null)
								Debug.LogError ("アイコンなし！！");
						datas [i].SetScoreData (i, names [i], scoreVal [i], icons [i], ids[i], isPlayer [i]);
						if (num == 3)
								break;
						else
								num++;
				}

		}

	public void SetPlayerId(string playerName, long scoreVal, Texture2D icon, string id)
		{
			int rank;
			// If no rank is stored for the board, TryGetValue leaves rank at 0 and the row
			// receives -1.
			PS_SingletonBehaviour<PS_Plugin>.Instance.gpg.playerDatas.RANKS.TryGetValue(APPDATA.LEADERBOAD.IDS[0], out rank);
			datas[4].SetScoreData(rank - 1, playerName, scoreVal, icon, id, true);

		}


		void InitTackle (int rureNum, int lineNum)
		{
		}

	/// <summary>
	/// Shows or hides the rules object and the line together so the two always match.
	/// </summary>
	public void HideRure(bool isHIde)
	{
		if(isHIde)
		{
			NGUITools.SetActive(ruresOBJ, false);
		} else {
			NGUITools.SetActive(ruresOBJ, true);
		}
		line.HideLine(isHIde);
	}
	public GameObject ruresOBJ;
}
