/*
 * Builds a fishing spot's scene: the GameManager first, then the water anchors and the bass
 * prefab, the sky, the angler with rod, lure and camera, and last the HUD and dialogs. Most
 * objects are handed to GameManager or RodManager as fields, and the two share the lure, the line
 * and the rod tip. Hud must run before Dialogs, because the result panel looks up the
 * GUIController that Hud creates.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A fishing spot (MenuManager.menuString names one per spot and season): the bank with the
	/// angler and rod, the water and its fish anchors, the bass prefab, the sky, the HUD and the
	/// dialogs. The water's surface is y 0; the angler walks along z 0 and faces +z.
	/// </summary>
	static void Point(string name)
	{
		GameObject ui = Obj("UI Root", null);
		UICamera uiCamera = Make<UICamera>("UICamera", ui);
		GameManager gm = Make<GameManager>("GameManager", null);
		gm.tag = "Manager";
		// The scene name's sixth character, read as a digit, gives the zero-based spot index; for
		// example, a '3' there gives 2. The name needs at least six characters.
		gm.pointNum = name[5] - '1';
		gm.NGUICamera = uiCamera;
		gm.Suimen = Obj("Suimen", null).transform;
		gm.water = Make<MeshRenderer>("Water", null);
		gm.normalWaterColor = new Color(0.2f, 0.4f, 0.5f);
		gm.greenWaterColor = new Color(0.2f, 0.5f, 0.3f);
		gm.sandWaterColor = new Color(0.5f, 0.45f, 0.3f);
		gm.rain = Inactive(Obj("Rain", null));
		// There are three depths below the surface (-0.3, -2 and -3.8), each a group of ten
		// anchors.
		gm.topTrans = Anchors("Top", -0.3f, 0);
		gm.midTranses = Anchors("Mid", -2f, 0);
		gm.bottomTranses = Anchors("Bottom", -3.8f, 0);
		// The second set is shifted by -4, so its anchors run from x -11 to 7 and from z 14 to 32.
		gm.topTrans1 = Anchors("Top1", -0.3f, -4);
		gm.midTranses1 = Anchors("Mid1", -2f, -4);
		gm.bottomTranses1 = Anchors("Bottom1", -3.8f, -4);
		gm.firstBassPos = 2;
		gm.bassOBJ = BassPrefab();
		// The aim target sits 25 ahead on the water's surface.
		Add<aim_movement>(Obj("Aim", null, new Vector3(0, 0, 25)));

		// the sky and its light
		RealSky sky = Make<RealSky>("Sky", null);
		// The sky object renders a mesh, and its light comes from the separate Sun object.
		Add<MeshRenderer>(sky.gameObject);
		sky.lightSource = Obj("Sun", null);
		Add<Light>(sky.lightSource);
		sky.skySpeed = 1;
		sky.dayTimeColour = Color.white;
		sky.cloudColour = Color.gray;
		sky.sunSetColour = new Color(1f, 0.6f, 0.4f);
		sky.nightTimeColour = new Color(0.2f, 0.2f, 0.4f);
		gm.sky = sky;

		// the angler, the rod, the lure and the camera
		GameObject player = Obj("Player", null, new Vector3(0, 1.5f, 0));
		Add<AudioSource>(player);
		gm.player = player.transform;
		// PlayerPath runs along the bank from x -10 to 10 and bows 1 toward the water at the
		// middle node. LookAtPath has the same shape 20 further out. Each pathName matches its
		// object's name.
		iTweenPath path = Make<iTweenPath>("PlayerPath", null);
		path.pathName = "PlayerPath";
		path.nodes.AddRange(new Vector3[] { new Vector3(-10, 1.5f, 0), new Vector3(0, 1.5f, 1), new Vector3(10, 1.5f, 0) });
		path = Make<iTweenPath>("LookAtPath", null);
		path.pathName = "LookAtPath";
		path.nodes.AddRange(new Vector3[] { new Vector3(-10, 1.5f, 20), new Vector3(0, 1.5f, 21), new Vector3(10, 1.5f, 20) });
		// The rod holder is a child of the player at local (0.5, 0.5, 0.5), so it moves with the
		// angler.
		RodManager rod = Make<RodManager>("RodHolder", player);
		rod.transform.localPosition = new Vector3(0.5f, 0.5f, 0.5f);
		rod.manager = gm;
		rod.player = player;
		rod.lookAt = Obj("LookAt", null).transform;
		rod.rod = Obj("Rod", rod.gameObject).transform;
		rod.DummyRod = Obj("DummyRod", rod.gameObject);
		// RodTip is a child of the rod, so it follows the rod. rurePos and gm.RodTip are both this
		// one transform.
		rod.RodTip = Obj("RodTip", rod.rod.gameObject, new Vector3(-5.596921f, -0.005089159f, -0.001930572f));
		rod.bend = Add<MegaBend>(rod.rod.gameObject);
		rod.rurePos = rod.RodTip.transform;
		gm.RodTip = rod.RodTip.transform;
		gm.rod = rod;
		Animation anim = Add<Animation>(rod.gameObject);
		// The Cast clip lasts 0.7 s and fires LineActive at 0.1 s, CastEvent at 0.3 s and CastEnd
		// at 0.6 s. Unity sends these events to the scripts on the rod holder's object.
		anim.clip = Clip("Cast", 0.7f, "LineActive", 0.1f, "CastEvent", 0.3f, "CastEnd", 0.6f);
		// The clip is registered under "Cast" so it can be played by name.
		anim.AddClip(anim.clip, "Cast");

		// The lure carries a 0.3 sphere collider and the "Rure" tag, and GameManager and
		// RodManager hold the same object.
		GameObject lure = Obj("Rure", null);
		lure.tag = "Rure";
		Add<SphereCollider>(lure).radius = 0.3f;
		gm.rureOBJ = lure;
		rod.rureObj = lure;
		gm.rure = Add<RureScript>(lure);
		gm.rure.manager = gm;
		gm.line = Make<LineScript>("Line", null);
		gm.line.manager = gm;
		rod.line = gm.line;
		water_splashHandler splash = Make<water_splashHandler>("Splash", null);
		Fill(splash, "splash ripple");
		// One splash handler is stored in two GameManager fields.
		gm.waterHundler = splash;
		gm.splash = splash;

		// The camera sits 4 behind and 2.5 above the angler, as the player's child, so it moves
		// with the player.
		GameObject cam = Obj("MainCamera", player, new Vector3(0, 2.5f, -4));
		cam.tag = "MainCamera";
		gm.MainCam = Add<Camera>(cam);
		gm.camera = Add<ZoomCamera>(cam);
		// The rod aims at the lure.
		rod.target = gm.rureOBJ.transform;

		// Hud runs before Dialogs because ResultManager finds the GUIController that Hud creates.
		Hud(gm, ui, rod);
		Dialogs(gm, ui);
	}

	/// <summary>
	/// Turns alternating name and time pairs into animation events. Times must be boxed floats such
	/// as 0.1f, because the (float) unboxing of a boxed int throws. With no pairs, the clip has
	/// only a name and a length.
	/// </summary>
	static AnimationClip Clip(string name, float length, params object[] events)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		for(int i = 0; i < events.Length; i += 2)
		{
			AnimationEvent e = new AnimationEvent();
			e.functionName = (string)events[i];
			e.time = (float)events[i + 1];
			clip.AddEvent(e);
		}
		return clip;
	}

	/// <summary>Ten anchors 18..36 ahead, spread across the water at depth y.</summary>
	static Transform Anchors(string name, float y, float shift)
	{
		// Anchor i sits at x -9 + 2i + shift/2 and z 18 + 2i + shift; with shift 0, i 0 is at (-9,
		// y, 18) and i 9 at (9, y, 36).
		GameObject group = Obj(name, null);
		for(int i = 0; i < 10; i++)
			Obj(name + i, group, new Vector3(-9 + 2 * i + shift / 2, y, 18 + 2 * i + shift));
		return group.transform;
	}

	/// <summary>The bass prefab: kept inactive; GameManager clones it and Bass.SetPos shows the clones.</summary>
	static GameObject BassPrefab()
	{
		// The bass goes on the prefab list before its components are added. Part skips any object
		// whose root is in that list, so Fill never takes a component from the prefab or its
		// children.
		GameObject bass = Inactive(Obj("Bass", null));
		prefabs.Add(bass);
		Bass b = Add<Bass>(bass);
		Add<Rigidbody>(bass);
		Add<SphereCollider>(bass).radius = 0.5f;
		b.anim = Add<Animation>(bass);
		// Six one-second clips without events, each stored under its own name.
		foreach(string clip in new string[] { "bass_swim", "bass_stay", "bass_bite", "bass_kubi2", "bass_jump2", "bass_randing" })
			b.anim.AddClip(Clip(clip, 1f), clip);
		// The mouse point sits half a unit ahead of the bass's origin.
		b.mousePoint = Obj("MousePoint", bass, new Vector3(0, 0, 0.5f)).transform;
		b.BassObj = Obj("Body", bass);
		// BassMover sits on the Body child, not on the root.
		b.mover = Add<BassMover>(b.BassObj);
		return bass;
	}

	/// <summary>The HUD panel (thisPanel), the reel and stick, the meters and signs.</summary>
	static void Hud(GameManager gm, GameObject ui, RodManager rod)
	{
		gm.Mainpanel = Obj("MainPanel", ui);
		// The HUD sits under MainPanel, and many controls are parented to it through Fill's third
		// argument.
		gm.thisPanel = Obj("HUD", gm.Mainpanel);
		GUIController gui = Make<GUIController>("GUIController", gm.thisPanel);
		gui.tag = "GUIController";
		// GUIController's fields become children of its own object inside the HUD.
		Fill(gui, "hud gauge byteSign appealSign piyopiyo yajirusi rureView");
		gm.reels = Obj("Reels", gm.thisPanel);
		ReelScript reel = Make<ReelScript>("Reel", gm.reels);
		reel.manager = gm;
		Fill(reel, "button handle dragSign");
		gm.reel = reel;
		gm.joystick = Obj("Stick", gm.thisPanel);
		// This is the only Joystick in the scene, and Host.Stick finds it by type.
		Joystick stick = Add<Joystick>(gm.joystick);
		stick.rod = rod;
		Fill(stick, "knob");
		Button("TackleBtn", gm.thisPanel, gm, "OnTackle");
		Button("BackBtn", gm.thisPanel, gm, "OnBack");
		// This overload puts the new children under the HUD panel instead of under the
		// GameManager's object.
		Fill(gm, "seasonLabel waterLabel meterLabel windLabel windSprite timeStop timeLabel timeSprite rureSprite", gm.thisPanel);
		// These two labels go under the GameManager for now and are moved into their messages
		// below.
		Fill(gm, "fishOnLabel missLabel");
		ScrollLabel lost = Make<ScrollLabel>("LostScroll", gm.Mainpanel);
		Fill(lost, "label");
		gm.lostScroll = lost;

		gm.naviOBJ = Inactive(Obj("Navi", gm.Mainpanel));
		gm.naviTween = Tween<TweenPosition>(gm.naviOBJ, null, null);
		// One tween is held in two fields.
		gm.naviPosition = gm.naviTween;
		gm.message1 = Inactive(Obj("FishOn", gm.Mainpanel));
		// The tween slides to y 100 and then calls ShowedFoockePower.
		Tween<TweenPosition>(gm.message1, gm, "ShowedFoockePower").to = new Vector3(0, 100, 0);
		// The label is reparented so it shows and hides with the inactive FishOn object.
		gm.fishOnLabel.transform.parent = gm.message1.transform;
		// Three disabled tweens sit on one object, and only the position tween calls back, with
		// ShowedMiss.
		gm.missSprites = Inactive(Obj("Miss", gm.Mainpanel));
		Tween<TweenScale>(gm.missSprites, null, null);
		Tween<TweenAlpha>(gm.missSprites, null, null);
		Add<UISprite>(gm.missSprites);
		Tween<TweenPosition>(gm.missSprites, gm, "ShowedMiss").to = new Vector3(0, 100, 0);
		gm.missLabel.transform.parent = gm.missSprites.transform;

		TentionMeter meter = Make<TentionMeter>("TentionMeter", gm.Mainpanel);
		meter.gui = gui;
		// Each field becomes a child of the meter, alert included. The Alert script then goes on
		// that child, with its label below it.
		Fill(meter, "tention strength strentg tentionMeter alert silentHatena bottom damage shake bassLife bassTairyokuSlider bassSlider1 bassSlider2 lifeBG");
		meter.alt = Add<Alert>(meter.alert);
		Fill(meter.alt, "label");
		meter.damageAlpha = Tween<TweenAlpha>(meter.damage, null, null);
		meter.lifeAlpha = Tween<TweenAlpha>(meter.lifeBG.gameObject, null, null);
		// PingPong makes the life background's fade swing back and forth once it is played.
		meter.lifeAlpha.style = UITweener.Style.PingPong;
		meter.bottom.localPosition = new Vector3(0, -300, 0);
		// The bars are moved under their meter objects, so hiding the meters below also hides the
		// bars.
		meter.tention.transform.parent = meter.tentionMeter.transform;
		meter.strength.transform.parent = meter.strentg.transform;
		meter.bassTairyokuSlider.transform.parent = meter.bassLife.transform;
		meter.bassSlider1.transform.parent = meter.bassLife.transform;
		meter.bassSlider2.transform.parent = meter.bassLife.transform;
		// All four start hidden.
		NGUITools.SetActive(meter.tentionMeter, false);
		NGUITools.SetActive(meter.strentg, false);
		NGUITools.SetActive(meter.bassLife, false);
		NGUITools.SetActive(meter.damage, false);
		gm.tention = meter;
		gm.alert = meter.alt;
	}

	/// <summary>The yes/no dialog, the time-up panel, the result panel and the tackle window.</summary>
	static void Dialogs(GameManager gm, GameObject ui)
	{
		gm.YesNoMessage = Inactive(Obj("YesNoMessage", ui));
		gm.messageLabel = Add<UILabel>(gm.YesNoMessage);
		gm.bgOBJ = Inactive(Obj("YesNoBG", ui));
		// The background slides in from 600 below. When it ends, it calls OnPositioned and then
		// OnScaled, which is added after it.
		gm.bgTween = Tween<TweenPosition>(gm.bgOBJ, gm, "OnPositioned");
		gm.bgTween.from = new Vector3(0, -600, 0);
		gm.bgTween.onFinished.Add(new EventDelegate(gm, "OnScaled"));
		gm.bgAlpha = Tween<TweenAlpha>(gm.bgOBJ, null, null);
		Add<UISprite>(gm.bgOBJ);
		GameObject fade = Inactive(Obj("YesNoFade", ui));
		Add<UISprite>(fade);
		// The fade rises from alpha 0 and then calls OnFadedYesNo.
		gm.fadeAlpha = Tween<TweenAlpha>(fade, gm, "OnFadedYesNo");
		gm.fadeAlpha.from = 0;
		// The buttons start inactive, and AnimatedButton.Show activates them once the dialog is
		// open.
		gm.animBtn = Add<AnimatedButton>(Inactive(Button("Yes", gm.bgOBJ, gm, "OnYes").gameObject));
		gm.animBtn2 = Add<AnimatedButton>(Inactive(Button("No", gm.bgOBJ, gm, "OnNo").gameObject));

		gm.timeupPanel = Inactive(Obj("TimeUpPanel", ui));
		gm.timeup = Add<TimeUp>(gm.timeupPanel);
		gm.timeup.manager = gm;
		Fill(gm.timeup, "houshuLabel catchLabel");
		Button("TimeUpBack", gm.timeupPanel, gm.timeup, "OnBack");

		gm.resultPanel = Inactive(Obj("ResultPanel", ui));
		ResultManager result = Add<ResultManager>(gm.resultPanel);
		Add<AudioSource>(gm.resultPanel);
		Fill(result, "sizeLabel weightLabel totalLabel rankSprite bass coinParticle bestLabel rankLabel labelsup");
		// This finds the GUIController made in Hud, which runs before Dialogs.
		result.gui = (GUIController)Object.FindObjectOfType(typeof(GUIController));
		result.bassAnim = Add<Animation>(result.bass);
		result.bassAnim.AddClip(Clip("bass_swim", 1f), "bass_swim");
		// The tween is added directly rather than through Tween, so it is disabled here by hand
		// and does not get Tween's 0.3 s duration.
		result.hudScale = Add<TweenScale>(Obj("ResultHUD", gm.resultPanel));
		result.hudScale.enabled = false;
		result.noSupportLabel = Add<UILabel>(Obj("Bonus", gm.resultPanel)).gameObject;
		result.lightTackeLabel = Obj("LightTackle", gm.resultPanel);
		// The close click calls result.Close and then gm.OnResulted.
		UIButton close = Button("ResultClose", gm.resultPanel, result, "Close");
		close.onClick.Add(new EventDelegate(gm, "OnResulted"));
		result.btnA = close.gameObject;
		result.btnB = Button("ResultPost", gm.resultPanel, result, "OnToukouBtn").gameObject;

		gm.TackleWindow = Inactive(Obj("TackleWindow", ui));
		TackleGame tackle = Add<TackleGame>(gm.TackleWindow);
		tackle.manager = gm;
		// The in-game tackle window uses the same 1-based name keys as the menu's: 16 lures and 8
		// lines. Both arrays must already exist on TackleGame.
		for(int i = 0; i < 16; i++)
			tackle.rureNameKeys[i] = "RureName" + (i + 1);
		for(int i = 0; i < 8; i++)
			tackle.lineNameKeys[i] = "LineName" + (i + 1);
		Fill(tackle, "nameLabel haveLabel checkTxt selecSpriteRure selecSpriteLine");
		Button("TackleNext", gm.TackleWindow, tackle, "OnNext");
		Button("TackleBack", gm.TackleWindow, tackle, "OnBack");
		Button("TackleTab", gm.TackleWindow, tackle, "SelectChange");
		Button("TackleEquip", gm.TackleWindow, tackle, "OnEquip");
		Button("TackleClose", gm.TackleWindow, tackle, "Close");
		gm.tackle = tackle;
	}
}
