/*
 * Builds the main-menu scene from the Scenes helpers. It makes the cameras and the MenuManager
 * first, then the main screen's buttons, the ranking rows, the yes/no and campaign windows and the
 * tackle preview. Each button's click is an EventDelegate that names a method on the manager or
 * window handling it. Tweens are added disabled so that the scripts start them. Map, Tackle and
 * Windows run last because they read back references set on the MenuManager (scroll, line,
 * mCamera, ruresOBJ) while building each popup window and its own manager.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The main menu: HUD, ranking, the windows and their buttons, the tackle preview.</summary>
	static void Menu()
	{
		// UI Root must keep this exact name, because Window finds it with GameObject.Find to
		// parent every popup window.
		GameObject ui = Obj("UI Root", null);
		Add<UICamera>(Obj("UICamera", ui));
		// The camera hangs off a pivot that MenuManager gets as mCamera. MenuCamera is the pivot's
		// first and only child, which Tackle relies on when it reads GetChild(0) to attach the
		// depth-of-field effect.
		GameObject pivot = Obj("MenuCameraPivot", null);
		GameObject cam = Obj("MenuCamera", pivot);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<PanWM>(cam);

		MenuManager menu = Make<MenuManager>("MenuManager", null);
		menu.mCamera = pivot;
		menu.rotate1 = new Vector3(0, 30, 0);
		menu.rotate2 = new Vector3(0, -30, 0);
		menu.rotate3 = new Vector3(-15, 0, 0);
		// These are the same four SKUs, in the same order, as the store items Title builds.
		// Windows gives the shop four gem amounts and four Buy buttons to match them.
		menu.itemIds = new string[] { "gems_small", "gems_middle", "gems_large", "premium" };
		menu.timeAndWeth = Make<TimeAndWheaterManager>("TimeAndWeather", null);
		ScrollLabel scroll = Make<ScrollLabel>("Scroll", ui);
		Fill(scroll, "label");
		menu.scroll = scroll;
		// With no parent given, Fill puts each new child under the MenuManager's own object.
		Fill(menu, "coinLabel gemLabel");

		// the main screen
		menu.underHUD = Obj("UnderHUD", ui);
		// The tween stays disabled until played, and when it ends it calls OnUnderHUDStopped on
		// the manager.
		Tween<TweenPosition>(menu.underHUD, menu, "OnUnderHUDStopped").to = new Vector3(0, -200, 0);
		// Five buttons sit in a row 200 apart at y -300, from x -400 to 400.
		Button("MapBtn", menu.underHUD, menu, "OnMap").transform.localPosition = new Vector3(-400, -300, 0);
		Button("TackleBtn", menu.underHUD, menu, "OnTackle").transform.localPosition = new Vector3(-200, -300, 0);
		Button("RecBtn", menu.underHUD, menu, "OnRec").transform.localPosition = new Vector3(0, -300, 0);
		Button("InviteBtn", menu.underHUD, menu, "OnInvite").transform.localPosition = new Vector3(200, -300, 0);
		Button("TutorialBtn", menu.underHUD, menu, "OnTutorial").transform.localPosition = new Vector3(400, -300, 0);
		menu.coinBtn = Button("CoinBtn", ui, menu, "OnShop").gameObject;
		menu.coinBtn.transform.localPosition = new Vector3(560, 320, 0);
		menu.bonusBtn = Button("BonusBtn", ui, menu, "OnPenPen").gameObject;
		menu.AddMore = Button("AddMore", ui, menu, "OnPV").gameObject;
		Button("FBBtn", ui, menu, "OnFB");
		Button("TWBtn", ui, menu, "OnTW");
		Button("PPBtn", ui, menu, "OnPP");
		// The camera buttons form a column at x -560: i 0..3 gives y 200, 100, 0 and -100, and
		// each click passes its i to RotateCamera.
		for(int i = 0; i < 4; i++)
			Button("Camera" + i, ui, menu, "RotateCamera", i).transform.localPosition = new Vector3(-560, 200 - 100 * i, 0);
		// RestoreBtn sits on the button's own object, so menu.restore is that button.
		RestoreBtn restore = Add<RestoreBtn>(Button("Restore", ui, menu, "OnRestoreBtn").gameObject);
		restore.menu = menu;
		menu.restore = restore.gameObject;

		// the ranking rows
		menu.rankingWindow = Obj("Ranking", ui);
		// This tween has no finish callback; it only slides the ranking to x 600.
		Tween<TweenPosition>(menu.rankingWindow, null, null).to = new Vector3(600, 0, 0);
		Button("RankingBtn", menu.rankingWindow, menu, "OnMoreRanking");
		// There are five rows, each a SetRankingData whose label, icon and mark children Fill
		// creates under the row.
		menu.datas = new SetRankingData[5];
		for(int i = 0; i < 5; i++)
		{
			menu.datas[i] = Make<SetRankingData>("Rank" + i, menu.rankingWindow);
			Fill(menu.datas[i], "rankLabel nameLabel scoreLabel iconTexture playerMark");
		}

		// the yes/no window, the cover and the campaign
		YesNoManager yesno = Make<YesNoManager>("YesNo", ui);
		yesno.menu = menu;
		// The window starts hidden, and its message label is a child, so the label hides with it.
		yesno.window = Inactive(Obj("YesNoWindow", ui));
		yesno.messageLabel = Add<UILabel>(Obj("YesNoMessage", yesno.window));
		Button("Yes", yesno.window, yesno, "OnYes");
		Button("No", yesno.window, yesno, "OnNo");
		menu.yesno = yesno;
		// Four buttons share one handler and differ only by the MessgaeType argument stored in
		// their delegate.
		Button("RateBtn", ui, yesno, "ShowYesNo", MessgaeType.rate);
		Button("SupportBtn", ui, yesno, "ShowYesNo", MessgaeType.support);
		Button("CampaignBtn", ui, yesno, "ShowYesNo", MessgaeType.quest);
		Button("QuitBtn", ui, yesno, "ShowYesNo", MessgaeType.quit);
		WaitAndCover cover = Make<WaitAndCover>("WaitAndCover", ui);
		cover.cover = Inactive(Obj("Cover", ui));
		cover.campaignWindow = Inactive(Obj("Campaign", ui));
		Button("CampaignEarn", cover.campaignWindow, menu, "EarneCampaign");
		// A second delegate is added after CloseCampaignCoin, so the close button also calls
		// ShowCampain(false) on the cover.
		Button("CampaignClose", cover.campaignWindow, menu, "CloseCampaignCoin").onClick.Add(new EventDelegate(cover, "ShowCampain", false));
		menu.tetutures = new GameObject[] { menu.underHUD, menu.rankingWindow };

		// the tackle preview: 16 lures and the line
		menu.ruresOBJ = Obj("Rures", null, new Vector3(0, 0, 5));
		// The rod tip sits 2 above the lures, which are 5 ahead of the origin. The line's T1 is
		// the tip, and T2 becomes Rure0 in Tackle.
		GameObject rodTip = Obj("RodTip", null, new Vector3(0, 2, 5));
		LineMain line = Make<LineMain>("Line", null);
		line.T1 = rodTip.transform;
		menu.line = line;
		Rotate rot = Make<Rotate>("Sway", null);
		rot.lineTip = rodTip;

		// These calls come last because they read scroll, line, mCamera and ruresOBJ from the
		// manager set above.
		Map(menu, yesno);
		Tackle(menu, yesno, rot);
		Windows(menu);
	}

	/// <summary>
	/// Each popup window starts inactive under UI Root and slides in from 800 below the centre; the
	/// tween's end calls the given method on the manager.
	/// </summary>
	static GameObject Window(string name, MenuManager menu, string onShowed)
	{
		GameObject w = Inactive(Obj(name, GameObject.Find("UI Root")));
		Tween<TweenPosition>(w, menu, onShowed).from = new Vector3(0, -800, 0);
		return w;
	}

	static void Map(MenuManager menu, YesNoManager yesno)
	{
		// MapManager and YesNoManager get references to each other, and the map shares the menu's
		// scroll text.
		menu.mapWindow = Window("MapWindow", menu, "OnMapShowed");
		MapManager map = Add<MapManager>(menu.mapWindow);
		map.menu = menu;
		map.yesNo = yesno;
		yesno.map = map;
		map.scroll = menu.scroll;
		// There are six spots, with one price, one condition key and one time key per spot,
		// matched by index.
		map.prices = new int[] { 0, 5, 10, 20, 30, 50 };
		map.jyoukenKeys = new string[] { "PointJyouken1", "PointJyouken2", "PointJyouken3", "PointJyouken4", "PointJyouken5", "PointJyouken6" };
		map.timeKeys = new string[] { "PointTime1", "PointTime2", "PointTime3", "PointTime4", "PointTime5", "PointTime6" };
		// The fields become children of the map window, since Fill's default parent is the
		// component's own object.
		Fill(map, "yesterday tomorrow after before todayweth tomorrowweth afterweth yesterdayweth beforeweth pointMarkerOBJ suion pricelabel timeLabel Achivement starSprite1 starSprite2");
		map.pointNameOBJ = Obj("PointName", menu.mapWindow);
		map.pointName = Add<UILabel>(map.pointNameOBJ);
		map.buyRubyBG = Make<UISprite>("BuyRubyBG", menu.mapWindow);
		map.nextBtn = Button("MapNext", menu.mapWindow, map, "OnNext");
		map.backBtn = Button("MapBack", menu.mapWindow, map, "OnBack");
		map.goBtn = Button("MapGo", menu.mapWindow, map, "OnGo");
		map.BuyRubyButton = Button("MapBuy", menu.mapWindow, map, "OnBuy");
		Button("MapClose", menu.mapWindow, map, "OnClose");
		// This tween has no callback and is stored on the manager to be played from there.
		menu.mapDisc = Tween<TweenPosition>(Obj("MapDisc", menu.mapWindow), null, null);
		menu.mapUnder = Tween<TweenPosition>(Obj("MapUnder", menu.mapWindow), null, null);
	}

	static void Tackle(MenuManager menu, YesNoManager yesno, Rotate rot)
	{
		menu.tackleWindow = Window("TackleWindow", menu, "OnTackleShowed");
		TackleMenu tackle = Add<TackleMenu>(menu.tackleWindow);
		tackle.menu = menu;
		tackle.yesNo = yesno;
		yesno.tackle = tackle;
		tackle.scroll = menu.scroll;
		tackle.line = menu.line;
		tackle.rot = rot;
		// GetChild(0) of the pivot is MenuCamera, so the effect goes on the camera itself.
		tackle.dof = Add<DepthOfField>(menu.mCamera.transform.GetChild(0).gameObject);
		// rures is indexed here, not created, so TackleMenu must already hold an array of at least
		// 16. Only Rure0 stays active.
		for(int i = 0; i < 16; i++)
			tackle.rures[i] = i == 0 ? Obj("Rure0", menu.ruresOBJ) : Inactive(Obj("Rure" + i, menu.ruresOBJ));
		// Both the sway and the line end at Rure0, the one active lure.
		rot.rureTip = tackle.rures[0];
		menu.line.T2 = tackle.rures[0].transform;
		// There are sixteen lure prices and eight line prices, in coins and in rubies, matched by
		// index; the first line costs 0 of each.
		tackle.priceRure = new int[] { 100, 100, 100, 150, 150, 150, 120, 120, 120, 130, 130, 130, 200, 200, 200, 300 };
		tackle.priceRubyRure = new int[] { 3, 3, 3, 5, 5, 5, 4, 4, 4, 4, 4, 4, 6, 6, 6, 10 };
		tackle.priceLine = new int[] { 0, 200, 300, 400, 500, 600, 800, 1000 };
		tackle.priceRubyLine = new int[] { 0, 5, 7, 9, 11, 13, 15, 20 };
		for(int i = 0; i < 16; i++)
		{
			// Keys count from 1, so index 0 gets RureName1 and RureDisc1.
			tackle.rureNameKeys[i] = "RureName" + (i + 1);
			tackle.rureDiscs[i] = "RureDisc" + (i + 1);
		}
		for(int i = 0; i < 8; i++)
		{
			tackle.lineNameKeys[i] = "LineName" + (i + 1);
			tackle.lineDiscs[i] = "LineDisc" + (i + 1);
		}
		// An entry "name:N" makes a new array of N children, so stars:5 gives stars0..stars4.
		// Every other entry fills its field as Fill's summary describes.
		Fill(tackle, "inchLabel ltLable equipSprite equipLabel unlockSprite rubyBG coinBG haveNumLabel gemPriceLabel Achivement mugenOBJ stars:5 stars1:5 stars2:5 selecSpriteRure selecSpriteLine priceLabel checkMark checkTxt btnAnim");
		// The name label carries UILocalize as well as UILabel.
		tackle.nameLabel = Obj("TackleName", menu.tackleWindow);
		Add<UILabel>(tackle.nameLabel);
		Add<UILocalize>(tackle.nameLabel);
		tackle.sureLabel = Obj("SureLabel", menu.tackleWindow);
		Add<UILabel>(tackle.sureLabel);
		tackle.nextBtn = Button("TackleNext", menu.tackleWindow, tackle, "OnNext");
		tackle.backBtn = Button("TackleBack", menu.tackleWindow, tackle, "OnBack");
		Button("TackleEquip", menu.tackleWindow, tackle, "OnEquip");
		Button("TackleBuy", menu.tackleWindow, tackle, "OnBuy");
		Button("TackleBuyRuby", menu.tackleWindow, tackle, "OnBuyRuby");
		Button("TackleTab", menu.tackleWindow, tackle, "SelectChange");
		Button("TackleClose", menu.tackleWindow, tackle, "Close");
		menu.tackleDisc = Tween<TweenPosition>(Obj("TackleDisc", menu.tackleWindow), null, null);
	}

	static void Windows(MenuManager menu)
	{
		// Fill gives the records manager its fields as children of the records window.
		menu.recWindow = Window("RecWindow", menu, "OnRecShowed");
		menu.records = Add<RecordsManager>(menu.recWindow);
		Fill(menu.records, "recLabels bestLabel");
		Button("RecClose", menu.recWindow, menu, "OnRecClose");
		menu.recDisc = Tween<TweenPosition>(Obj("RecDisc", menu.recWindow), null, null);

		menu.inviteWindow = Window("InviteWindow", menu, "OnInviteShowed");
		InviteMenu invite = Add<InviteMenu>(menu.inviteWindow);
		invite.menu = menu;
		Button("InviteShare", menu.inviteWindow, invite, "OnShare");
		Button("InviteOffer", menu.inviteWindow, invite, "OnOffer");
		Button("InviteClose", menu.inviteWindow, invite, "OnClose");

		menu.shopWindow = Window("ShopWindow", menu, "OnShopShowed");
		ShopMenu shop = Add<ShopMenu>(menu.shopWindow);
		shop.menu = menu;
		// The four amounts belong to Buy1..Buy4, each click passes its index 0..3 to OnBuy, and
		// the last amount is 0.
		shop.gems = new int[] { 10, 60, 150, 0 };
		Fill(shop, "priceLabels");
		for(int i = 0; i < 4; i++)
			Button("Buy" + (i + 1), menu.shopWindow, shop, "OnBuy", i);
		Button("ShopClose", menu.shopWindow, shop, "OnClose");

		menu.tutorWindow = Window("TutorWindow", menu, "OnTutorialShowed");
		TutorManager tutor = Add<TutorManager>(menu.tutorWindow);
		tutor.menu = menu;
		tutor.pages = new GameObject[] { Obj("TutorPage1", menu.tutorWindow), Obj("TutorPage2", menu.tutorWindow), Obj("TutorPage3", menu.tutorWindow) };
		tutor.nextBtn = Button("TutorNext", menu.tutorWindow, tutor, "OnNext");
		tutor.backBtn = Button("TutorBack", menu.tutorWindow, tutor, "OnBack");
		Button("TutorClose", menu.tutorWindow, tutor, "OnClose");
		menu.tutorDisc = Obj("TutorDisc", menu.tutorWindow);
		// The tween is not stored; only its object is kept on the manager.
		Tween<TweenPosition>(menu.tutorDisc, null, null);

		menu.bonusWindow = Window("BonusWindow", menu, "OnBonusShowed");
		// PenPenManager and TapTheCoin share the bonus window's object and are linked to each
		// other both ways.
		PenPenManager penpen = Add<PenPenManager>(menu.bonusWindow);
		Fill(penpen, "coinParticle");
		TapTheCoin coin = Add<TapTheCoin>(menu.bonusWindow);
		penpen.coinGame = coin;
		coin.menu = menu;
		coin.penpen = penpen;
		Fill(coin, "Timeslider discObj gameObj startCoinLabel daylabel totalLabels readySprite");
		// Fill must run first, because readySprite and discObj are created there and these lines
		// use them.
		coin.readyAlpha = Tween<TweenAlpha>(coin.readySprite.gameObject, null, null);
		Button("BonusStart", coin.discObj, coin, "BtnStart");
		// The back button closes through the menu, not through the coin game.
		coin.backBtn = Button("BonusBack", menu.bonusWindow, menu, "OnPenPenClose").gameObject;
		coin.coinLabels = new UILabel[18];
		coin.tapObjects = new GameObject[18];
		// Eighteen coins become children of gameObj. Coin i+1 calls its own method OnBtn(i+1) and
		// keeps its label on the button's object; for example, i 0 gives Coin1, which calls
		// OnBtn1.
		for(int i = 0; i < 18; i++)
		{
			UIButton b = Button("Coin" + (i + 1), coin.gameObj, coin, "OnBtn" + (i + 1));
			coin.coinLabels[i] = Add<UILabel>(b.gameObject);
			coin.tapObjects[i] = b.gameObject;
		}
	}
}
