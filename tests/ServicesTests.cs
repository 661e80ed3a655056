using System.Collections.Generic;
using System.Text.RegularExpressions;
using SA.Common.Pattern;
using TapjoyUnity;
using UnityEngine;
using Xunit;

/// <summary>
/// The phone services as the game uses them: store, leaderboard and the player's records,
/// achievements, ads, rewards, share and the rate-us popup.
/// </summary>
public class ServicesTests : GameTest
{
	static readonly string Board = APPDATA.LEADERBOAD.IDS[0];

	static GooglePlayManager Games { get { return Singleton<GooglePlayManager>.Instance; } }

	static AndroidInAppPurchaseManager Billing { get { return AndroidInAppPurchaseManager.Client; } }

	static string Scroll()
	{
		return Find<MenuManager>().scroll.label.text;
	}

	static string Row(int i)
	{
		SetRankingData row = Find<MenuManager>().datas[i];
		return row.rankLabel.text + " " + row.nameLabel.text + " " + row.scoreLabel.text + (row.playerMark.activeSelf ? " *" : "");
	}

	int Count(string line)
	{
		return Regex.Matches(log.ToString(), Regex.Escape(line)).Count;
	}

	/// <summary>The title has written the first save: tags can be set before the menu reads them.</summary>
	void AfterFirstSave()
	{
		Assert.True(WaitUntil(delegate { return ES2.Exists("Bass.txt?tag=isAdFree"); }, 1));
	}

	/// <summary>At a spot: a 50 cm bass landed (the scripts' own TestResult) and its result shown.</summary>
	void CatchFifty(GameManager gm)
	{
		gm.TestResult();
		Assert.True(WaitUntil(delegate { return Host.Find("ResultClose") != null; }, 15));
	}

	void BackToMenu()
	{
		Do("tap ResultClose\nwait 3\ntap BackBtn\nwait 2\ntap Yes");
		ToMenu();
	}

	// ---- store

	[Fact]
	public void ShopUnpaidFailsAndAPaidConsumableCreditsItsGemsOnce()
	{
		ToMenu();
		int gems = Saved<int>("gemNums");
		Do("tap CoinBtn\nwait 1\ntap Buy2\nwait 0.5");
		Assert.Equal("WorningsPurchaseFailed", Scroll());
		Assert.Equal(gems, Saved<int>("gemNums"));
		Billing.SetPaidForTest("gems_middle");
		Do("tap Buy2\nwait 3");
		Assert.Equal(gems + 60, Saved<int>("gemNums"));
		Assert.Equal((gems + 60).ToString(), Text("gemLabel"));
		// consumed: the next purchase is unpaid again
		Assert.False(Billing.Inventory.IsProductPurchased("gems_middle"));
		Do("tap Buy2\nwait 0.5");
		Assert.Equal(gems + 60, Saved<int>("gemNums"));
		Assert.False(Saved<bool>("isAdFree"));
	}

	[Fact]
	public void PaidPremiumPackFromTheShopCredits2200GemsAndAdFree()
	{
		ToMenu();
		int gems = Saved<int>("gemNums");
		Billing.SetPaidForTest("premium");
		Do("tap CoinBtn\nwait 1\ntap Buy4\nwait 0.5");
		Assert.Equal(gems + 2200, Saved<int>("gemNums"));
		Assert.True(Saved<bool>("isAdFree"));
		Assert.Equal("WorningsPurchaseRestored", Scroll());
		Assert.Null(Host.Find("Restore"));
		// no banner from the next screen on
		Do("tap ShopClose\nwait 1");
		ToSpot();
		Assert.False(AndroidAdMob.Client.banner != null && AndroidAdMob.Client.banner.visible);
	}

	[Fact]
	public void RestoreCreditsOnlyAnOwnedPremiumPack()
	{
		ToMenu();
		int gems = Saved<int>("gemNums");
		Do("tap Restore\nwait 0.5");
		Assert.Equal(gems, Saved<int>("gemNums"));
		Assert.False(Saved<bool>("isAdFree"));
		Assert.NotNull(Host.Find("Restore"));
		Billing.SetPaidForTest("premium");
		Do("tap Restore\nwait 0.5");
		Assert.Equal(gems + 2200, Saved<int>("gemNums"));
		Assert.True(Saved<bool>("isAdFree"));
		Assert.Null(Host.Find("Restore"));
	}

	// ---- leaderboard

	[Fact]
	public void BestCatchIsSubmittedAndShownInTheRankingAndTheBoard()
	{
		ToMenu();
		Assert.Equal("-- -- -- *", Row(4));
		GameManager gm = ToSpot();
		CatchFifty(gm);
		// 50 cm is 19.7 in: whole inches, 20
		Assert.Equal(20, Games.GetLeaderBoard(Board).best[Games.player.playerId]);
		BackToMenu();
		Assert.Equal("1 Player 20 *", Row(0));
		Assert.Equal("-- -- --", Row(1));
		Assert.Equal("1 Player 20 *", Row(4));
		Do("tap RankingBtn");
		Assert.Contains("Leaderboard " + Board + ": 1. Player 20", log.ToString());
	}

	[Fact]
	public void LoadedScoresAreRankedIntoTheFourTopRowsAndThePlayersOwnRow()
	{
		string[] names = { "Ann", "Bob", "Cid", "Dan" };
		long[] scores = { 30, 25, 18, 15 };
		for(int i = 0; i < 4; i++)
			Games.SubmitScore(Board, new GooglePlayerTemplate("p" + i, names[i]), scores[i]);
		Games.SubmitScore(Board, Games.player, 20);
		ToMenu();
		Assert.Equal("1 Ann 30", Row(0));
		Assert.Equal("2 Bob 25", Row(1));
		Assert.Equal("3 Player 20 *", Row(2));
		Assert.Equal("4 Cid 18", Row(3));
		Assert.Equal("3 Player 20 *", Row(4));
		// the board and the player's own entry are logged
		Assert.Contains("/Name Bob user? False score 25 rank 2 icon? truep1 /Name Player user? True score 20 rank 3 icon? truelocal_player /Name Cid", log.ToString());
		Assert.Contains("プレイヤ 20 ランク＝3", log.ToString());
	}

	// ---- player and board records

	[Fact]
	public void ScoresAndRanksAreUpsertedAndAReloadDuringAPassRunsOneMorePass()
	{
		ToMenu();
		PS_GooglePlayManager gpg = PS_Plugin.Instance.gpg;
		// the menu's load found no score: the player's entry is -1
		Assert.Equal(-1, gpg.playerDatas.SCORES[Board]);
		List<string> first = new List<string>(), second = new List<string>();
		gpg.UpdateAllBoadDatas(delegate(string l, bool ok) { first.Add(l); });
		Games.SubmitScore(Board, Games.player, 25);
		gpg.UpdateAllBoadDatas(delegate(string l, bool ok) { second.Add(l); });
		Wait(1);
		Assert.Empty(first);
		Assert.Equal(new string[] { "Leaderboard loaded: " + Board, "Leaderboard loaded: " + Board }, second.ToArray());
		Assert.Equal(25, gpg.playerDatas.SCORES[Board]);
		Assert.Equal(1, gpg.playerDatas.RANKS[Board]);
		Assert.Single(gpg.playerDatas.SCORES);
		// a board load asked while one runs is answered at once, empty; the running one answers its own caller
		List<string> loads = new List<string>();
		gpg.boad.LoadLeaderBoadData(Board, delegate(LeaderboadScore s, PlayerScore p, string id) { loads.Add("first " + (s != null)); }, 10, GPCollectionType.GLOBAL, GPBoardTimeSpan.ALL_TIME);
		gpg.boad.LoadLeaderBoadData(Board, delegate(LeaderboadScore s, PlayerScore p, string id) { loads.Add("second " + (s != null)); }, 10, GPCollectionType.GLOBAL, GPBoardTimeSpan.ALL_TIME);
		Wait(1);
		Assert.Equal(new string[] { "second False", "first True" }, loads.ToArray());
	}

	// ---- achievements, catch totals and records

	[Fact]
	public void CatchTotalsUnlockPerSpotAndTheAdFreeGoalsOnlyWhenAdFree()
	{
		ToMenu();
		GameManager gm = ToSpot();
		gm.houshu = 599;
		gm.CheckHoushu();
		Assert.Empty(Games.unlockedAchievements);
		Assert.False(SavedArray<bool>("pointEnable")[1]);
		gm.houshu = 600;
		gm.CheckHoushu();
		Assert.Equal(new string[] { "YOUR_ACHIEVEMENT_ID_POINT_1" }, Games.unlockedAchievements.ToArray());
		Assert.True(SavedArray<bool>("pointEnable")[1]);

		gm.pointNum = 4;
		gm.houshu = 10000;
		gm.CheckHoushu();
		Assert.Equal("YOUR_ACHIEVEMENT_ID_LINE_4", Games.unlockedAchievements[1]);
		Assert.True(SavedArray<bool>("EnableLine")[4]);
		Assert.False(SavedArray<bool>("pointEnable")[4]);
		GameManager.isYuryoban = true;
		gm.houshu = 4500;
		gm.CheckHoushu();
		Assert.Equal("YOUR_ACHIEVEMENT_ID_POINT_4", Games.unlockedAchievements[2]);
		Assert.True(SavedArray<bool>("pointEnable")[4]);
		// 62 cm is 24.4 in: at the fifth spot, lure 5
		gm.OnLanded(62f, 2f, false);
		Assert.Equal("YOUR_ACHIEVEMENT_ID_LURE_4", Games.unlockedAchievements[3]);
		Assert.True(SavedArray<bool>("EnableRure")[4]);
	}

	[Fact]
	public void ResultSizeBandsUnlockAchievementsAndTheTopBandsOnlyWhenAdFree()
	{
		ToMenu();
		ResultManager result = ToSpot().resultPanel.GetComponent<ResultManager>();
		// 55 cm is 21.7 in, band A: lure 9, ad-free or not
		result.ShowResult(55f, 2f, 0.1f, 7);
		Assert.Equal(new string[] { "YOUR_ACHIEVEMENT_ID_LURE_9" }, Games.unlockedAchievements.ToArray());
		Assert.True(SavedArray<bool>("EnableRure")[9]);
		// 65 cm is 25.6 in, band AA: lure 11 only when ad-free
		result.ShowResult(65f, 3f, 0.1f, 7);
		Assert.Single(Games.unlockedAchievements);
		Assert.False(SavedArray<bool>("EnableRure")[11]);
		GameManager.isYuryoban = true;
		result.ShowResult(65f, 3f, 0.1f, 7);
		Assert.Equal("YOUR_ACHIEVEMENT_ID_LURE_11", Games.unlockedAchievements[1]);
		Assert.True(SavedArray<bool>("EnableRure")[11]);
		// 95 cm is 37.4 in, band SSS: spot 6 and lure 12; the fifth catch of the top band fills
		// every band, which earns line 7
		Save(new int[] { 5, 5, 5, 5, 5, 4 }, "records");
		result.ShowResult(95f, 9f, 0.1f, 7);
		Assert.Equal(new string[] { "YOUR_ACHIEVEMENT_ID_POINT_5", "YOUR_ACHIEVEMENT_ID_LURE_12", "YOUR_ACHIEVEMENT_ID_LINE_7" }, Games.unlockedAchievements.GetRange(2, 3).ToArray());
		Assert.True(SavedArray<bool>("pointEnable")[5]);
		Assert.True(SavedArray<bool>("EnableRure")[12]);
		Assert.True(SavedArray<bool>("EnableLine")[7]);
	}

	// ---- ads

	[Fact]
	public void MenuShowsTheStandardBannerAndAnInterstitialAndASpotItsOwnBanner()
	{
		ToMenu();
		GoogleMobileAdBanner banner = AndroidAdMob.Client.banner;
		Assert.Equal(TextAnchor.UpperRight, banner.anchor);
		Assert.Equal(GADBannerSize.STANDARD, banner.size);
		Assert.True(banner.visible);
		Assert.Equal(1, AndroidAdMob.Client.interstitialShowRequests);
		Do("tap MapBtn\nwait 1\ntap MapGo");
		// leaving the menu hides its banner
		Assert.False(banner.visible);
		Assert.True(WaitUntil(delegate { return Find<GameManager>() != null; }, 5));
		Wait(1);
		Assert.Equal(TextAnchor.UpperCenter, AndroidAdMob.Client.banner.anchor);
		Assert.Equal(GADBannerSize.BANNER, AndroidAdMob.Client.banner.size);
		Assert.True(AndroidAdMob.Client.banner.visible);
		Do("tap BackBtn\nwait 2\ntap Yes");
		ToMenu();
		Assert.Equal(TextAnchor.UpperRight, AndroidAdMob.Client.banner.anchor);
		Assert.Equal(2, AndroidAdMob.Client.interstitialShowRequests);
	}

	[Fact]
	public void AdFreeShowsNoBannerAndNoInterstitial()
	{
		AfterFirstSave();
		Save(true, "isAdFree");
		ToMenu();
		Assert.False(AndroidAdMob.Client.banner.visible);
		Assert.Equal(0, AndroidAdMob.Client.interstitialShowRequests);
		ToSpot();
		Assert.False(AndroidAdMob.Client.banner.visible);
		Assert.Equal(0, Count("AdMob: banner BANNER shown") + Count("AdMob: banner STANDARD shown"));
	}

	// ---- rewards

	[Fact]
	public void OfferWallWithoutNetworkCoversThenWarnsAndEarnedCurrencyIsCreditedAsGems()
	{
		ToMenu();
		int gems = Saved<int>("gemNums");
		Do("tap InviteBtn\nwait 1\ntap InviteOffer");
		Assert.NotNull(Host.Find("Cover"));
		Wait(0.5f);
		Assert.Null(Host.Find("Cover"));
		Assert.Equal("WorningsNoNetwork", Scroll());
		Tapjoy.EarnCurrencyForTest(5);
		Wait(2.5f);
		Assert.Equal(gems + 5, Saved<int>("gemNums"));
		Assert.Equal((gems + 5).ToString(), Text("gemLabel"));
		Assert.Equal(0, Saved<int>("gettedGems"));
		// spent on Tapjoy's side, so its balance does not credit it again
		Assert.Equal(0, Tapjoy.balance);
	}

	[Fact]
	public void CurrencyEarnedAwayFromTheMenuIsKeptAndCreditedAtTheNextMenu()
	{
		ToMenu();
		int gems = Saved<int>("gemNums");
		ToSpot();
		Tapjoy.EarnCurrencyForTest(3);
		Wait(0.5f);
		Assert.Equal(3, Saved<int>("gettedGems"));
		Assert.Equal(gems, Saved<int>("gemNums"));
		Do("tap BackBtn\nwait 2\ntap Yes");
		ToMenu();
		Assert.Equal(gems + 3, Saved<int>("gemNums"));
		Assert.Equal(0, Saved<int>("gettedGems"));
	}

	[Fact]
	public void AfterTheBonusGameTheMenuAsksForTheVideoAndOffersItOnlyWhenLoaded()
	{
		AfterFirstSave();
		Save(true, "isLoginEarned");
		Save(System.DateTime.Today.ToString("yyyyMMdd"), "lastDay");
		ToMenu();
		Assert.Null(Host.Find("BonusBtn"));
		// asked once at connect, once by the menu; no network, so nothing to offer
		Assert.Equal(2, Count("Tapjoy: no content for " + APPDATA.TAPJOY.VIDEO + ": no network"));
		Assert.Null(Host.Find("AddMore"));
		Find<MenuManager>().OnPVLoaded(true);
		Assert.NotNull(Host.Find("AddMore"));
	}

	// ---- share

	[Fact]
	public void InviteShareEarnsAGemEachTime()
	{
		ToMenu();
		int gems = Saved<int>("gemNums");
		Do("tap InviteBtn\nwait 1\ntap InviteShare\nwait 0.5");
		Assert.Equal(gems + 1, Saved<int>("gemNums"));
		Do("tap InviteShare\nwait 0.5");
		Assert.Equal(gems + 2, Saved<int>("gemNums"));
		Assert.Equal(2, Count("Share (InviteCaption): InviteMessage"));
	}

	[Fact]
	public void ResultPostEarnsTwoGemsOnlyOnTheFirstSuccess()
	{
		ToMenu();
		int gems = Saved<int>("gemNums");
		CatchFifty(ToSpot());
		Do("tap ResultPost\nwait 0.5");
		Assert.Contains("Share (Post To): TittleResult150.00TittleResult21.20TittleResult3TittleResult4 [image]", log.ToString());
		Assert.Equal(gems + 2, Saved<int>("gemNums"));
		Assert.True(Saved<bool>("isTwitterEarned"));
		Do("tap ResultPost\nwait 0.5");
		Assert.Equal(2, Count("Share (Post To)"));
		Assert.Equal(gems + 2, Saved<int>("gemNums"));
	}

	// ---- rate-us popup

	[Fact]
	public void RatingSavesTheReviewFlag()
	{
		ToMenu();
		Do("tap RateBtn\ntap Yes");
		Assert.NotNull(AndroidRateUsPopUp.Open);
		Do("answer RATED");
		Assert.True(ES2.Load<bool>("PClosetData?tag=isReviewed"));
	}

	[Fact]
	public void RemindLeavesTheReviewFlagAndDeclineSavesIt()
	{
		ToMenu();
		Do("tap RateBtn\ntap Yes\nanswer REMIND");
		Assert.False(ES2.Exists("PClosetData?tag=isReviewed"));
		Do("tap RateBtn\ntap Yes\nanswer DECLINED");
		Assert.True(ES2.Load<bool>("PClosetData?tag=isReviewed"));
	}
}
