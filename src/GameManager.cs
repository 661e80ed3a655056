/*
 * Runs one fishing session in a Unity scene. At startup it reads saved settings from the ES2 file:
 * season, time cycle, weather, water readings, and the equipped lure and line. From these it sets
 * the sky, water material and wind, then spawns bass objects and places each at a top, mid or
 * bottom anchor transform. The GameState field steers the session, and SetState resets rod, reel,
 * line and HUD for each state it enters. Callbacks from rod, line, lure, bass and UI components
 * move the state on, and iTween camera fades chain through named oncomplete methods. Update counts
 * the session clock toward maxTime, and landing a fish checks unlock conditions that are saved
 * back to the file.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Starts at cast. Update stops the clock while this is tackle, result or timeup, and OnBack
	/// and OnTackle only act from cast.
	/// </summary>
	public  GameState state = GameState.cast;
	/// <summary>
	/// Base name of the ES2 save file. Every load and save appends "?tag=..." to it to pick one
	/// stored value.
	/// </summary>
	string filename = "Bass.txt";
	public RodManager rod;
	/// <summary>
	/// Spawned bass in the order SetBassOnPosition leaves them. SetBassNum never returns more than
	/// 10, so some slots can stay null, and every loop over this array skips nulls.
	/// </summary>
	public Bass[] basses = new Bass[11];
	public static bool isNaviOn = false;
	
	/// <summary>
	/// Anchor positions for the top layer, copied from the children of topTrans or topTrans1 in
	/// Awake. SetBassOnPosition reads indexes 0 to 9, so each anchor parent needs ten children; an
	/// eleventh child would overrun the array in Awake.
	/// </summary>
	Transform[] bassTranses_Spring = new Transform[10];
	/// <summary>
	/// Bottom-layer anchors, filled the same way from bottomTranses or bottomTranses1.
	/// </summary>
	Transform[] bassTranses_Spring_Bottom = new Transform[10];
	/// <summary>
	/// Mid-layer anchors, filled the same way from midTranses or midTranses1.
	/// </summary>
	Transform[] bassTranses_Spring_Mid = new Transform[10];

	float[] bassSizes = new float[12];
	int[] kassei = new int[12];
	/// <summary>
	/// Level passed to SetBassNum, indexed by the saved point number 0 to 5.
	/// </summary>
	int[] gyoei = new int[] { 2,2,3,4,5,5 };
	/// <summary>
	/// Level passed to SetBassSize, indexed by the saved point number; point -1 reads slot 0.
	/// </summary>
	int[] oogata = new int[] { 1, 1, 2, 3, 4, 5 };

	/// <summary>
	/// Lower end of cast power. OnCastEvent maps a charge of 0 to this value.
	/// </summary>
	public float minPower = 400;
	/// <summary>
	/// Upper end of cast power, reached at charge 1. SetRure overwrites it for each lure.
	/// </summary>
	public float maxPower = 1800;

	public UILabel seasonLabel;
	public UILabel waterLabel;

	/// <summary>
	/// Point number for this scene. The value -1 gets separate handling: a 1800 second clock, water
	/// index 0, sand-coloured water, and a landed bass that is sent back rather than destroyed.
	/// </summary>
	public int pointNum = 0;
	public RureType currentRure = RureType.popper;
	public Transform Suimen = null;

	int lineWidth;
	int equippedLine = 0;

	
	public enum WaterState {muddy = 0, clear = 1, normal = 2}
	public enum WaterColor {green = 0, sand = 1, normal = 2}
	public WaterState waterState = WaterState.clear;
	public WaterColor waterColor = WaterColor.normal;

	bool isGameStart = false;
	public Transform topTrans = null;
	public Transform midTranses = null;
	public Transform bottomTranses = null;

	public Transform topTrans1 = null;
	public Transform midTranses1 = null;
	public Transform bottomTranses1 = null;


	public bool isBassJumping = false;

	/// <summary>
	/// Lure level 0, 1 or 2, derived in Awake from the unlocked-lure flags. It picks the anchor set
	/// and the top-layer placement rules in SetBassOnPosition.
	/// </summary>
	int rureLevel = 0;

	/// <summary>
	/// Defaults to six entries of 20 until Init replaces it with the saved array.
	/// </summary>
	int[] waterdecs = new int[]{20,20,20,20,20,20};
	
	public GUIController gui;

	/// <summary>
	/// Cast power multiplier for the equipped line, taken from lineGensans by UpdateLine.
	/// </summary>
	float lineGensan = 1f;
	float[] lineGensans = new float[]{1.0f,0.98f,0.98f,0.95f,0.90f,0.85f,0.80f,0.80f};

	bool isStandby = true;
	/// <summary>
	/// Z rotation in degrees for the wind arrow sprite, set per direction in SetWind.
	/// </summary>
	Vector3 WindOrient = new Vector3(0,0,0);

	/// <summary>
	/// In SetWind after startup, a change to wind strength happens only when Random.Range(1, this
	/// value) returns 1. The integer overload excludes its maximum, so 10 gives a 1 in 9 chance per
	/// call.
	/// </summary>
	public int windRotationHindo = 10;
	/// <summary>
	/// Gates a change of wind direction in the same way; the default 5 gives a 1 in 4 chance.
	/// </summary>
	public int windStrengthHindo = 5;
	/// <summary>
	/// Direction of the wind as an axis vector, used only to turn the wind arrow relative to the
	/// player.
	/// </summary>
	Vector3 windHoukou = Vector3.zero;
	/// <summary>
	/// Wind force handed to line.Cast. It is zero when the rolled strength is zero.
	/// </summary>
	Vector3 wind = new Vector3(0,0,0);

	/// <summary>
	/// Lets OnTackle open the tackle screen. It is cleared while reeling, fighting a fish, showing
	/// the back dialog and after time up.
	/// </summary>
	bool isEnableButon = true;

	/// <summary>
	/// Weather string stored by SetSky. Init, SetBassOnPosition, PlayNatureSound and CheckQuest
	/// compare it with "Rain" or "Sunny", so SetSky must run before them.
	/// </summary>
	string currentWeather = string.Empty;

	/// <summary>
	/// Loaded from the save in Start. It gates several unlocks in CheckHoushu and CheckQuest.
	/// </summary>
	public  static bool isYuryoban = false;

	/// <summary>
	/// Fraction taken off the rolled wind strength in SetWind. It is set per lure in SetRure, so 0
	/// leaves the wind whole and 0.8 keeps a fifth of it.
	/// </summary>
	public float kazePower = 0.08f;

	public bool isTutorScene = false;


	/// <summary>
	/// Sprite names indexed by lure number in SetRure. The sixteen entries match its cases 0 to 15.
	/// </summary>
	string[] rureSprites = new string[] {"popper_nomal","popper_natural","popper_bibid","minor_normal","minor_natural","minor_bibid","gig_normal","gig_natural","gig_bibid","grab_normal","grab_natural","grab_bibid","crank_normal","crank_natural","crank_bibid","bad"};

	public GameObject rain = null;

	public RealSky sky = null;

	public MeshRenderer water = null;
	public Color greenWaterColor;
	public Color normalWaterColor;
	public Color sandWaterColor;

	public GameObject bassOBJ = null;
	/// <summary>
	/// Top anchor index that the first bass gets at point 0 before the tutorial flag is saved.
	/// </summary>
	public int firstBassPos;

	//Fade Effect
	bool isFadeOut = true;

	/// <summary>
	/// Set by OnReelingEnd when the fight ended in a break. SetState(cast) reads it to roll for
	/// losing the lure, then clears it.
	/// </summary>
	bool isBreaked = false;
	public ScrollLabel lostScroll = null;

	public ReelScript reel;
	public LineScript line;

	/// <summary>
	/// Guards OnCastStart against starting a second cast. SetState(cast) clears it.
	/// </summary>
	bool isCasting = false;

	public float rureKyori = 0f;

	public float power;

	public UILabel meterLabel;
	/// <summary>
	/// Distance from the previous SetMeter call, used to tell when the fish is being drawn closer.
	/// </summary>
	float lastMeter = 0;

	bool isDrawing = false;

	public UILabel windLabel;
	public GameObject windSprite;

	/// <summary>
	/// Direction step 0 to 7 from the previous SetWind call. New directions turn one step from it.
	/// </summary>
	int prevorient = 0;

	/// <summary>
	/// Seconds played so far. Update adds frame time to it, and SetTime shows maxTime minus this
	/// value.
	/// </summary>
	public float lasttime = 0;
	public UISprite timeStop;
	public UILabel timeLabel;
	public UISprite timeSprite;
	/// <summary>
	/// Session length in seconds. Start loads it from the save, uses 240 in the editor and 1800 at
	/// point -1.
	/// </summary>
	float maxTime = 0;

	string date;
	string soason;
	string timezone;
	string weather;

	int suion;

	//Time Up
	public TimeUp timeup;
	public GameObject timeupPanel;
	public GameObject YesNoMessage;
	public UILabel messageLabel;
	/// <summary>
	/// True while the back or break dialog is open. OnScaled only re-enables controls once it is
	/// false.
	/// </summary>
	bool isShow = false;
	/// <summary>
	/// Chooses the one-button layout in OnPositioned when the dialog was opened by running out of
	/// lures.
	/// </summary>
	bool isBreakMessage = false;
	public AnimatedButton animBtn;
	public AnimatedButton animBtn2;
	public TweenPosition bgTween = null;
	public GameObject bgOBJ = null;
	public TweenAlpha fadeAlpha = null;
	public TweenAlpha bgAlpha = null;
	/// <summary>
	/// Tells the dialog tween callbacks whether they are finishing an open or a close.
	/// </summary>
	bool isOpen = false;

	public RureColor col = RureColor.normal;
	public UISprite rureSprite;

	public RureScript rure;


	public water_splashHandler waterHundler;
	public Transform player;
	public Transform RodTip;

	public GameObject rureOBJ = null;

	public TentionMeter tention;

	//Foock Power
	public GameObject message1 = null;
	public UILabel fishOnLabel;
	/// <summary>
	/// Flips on each call of ShowedFoockePower and ShowedMiss, so alternate calls take alternate
	/// branches.
	/// </summary>
	bool isShowed = false;

	public int foockPow = 0;

	//Miss
	public UILabel missLabel;
	public GameObject missSprites = null;


	public GameObject resultPanel;


	/// <summary>
	/// Reset in Awake and set in OnLanded. Being static, it keeps its value across scene loads
	/// until Awake runs again.
	/// </summary>
	public static bool isCatched = false;

	public UICamera NGUICamera;
	public GameObject Mainpanel = null;

	bool isTackle = false;

	public GameObject TackleWindow = null;


	public bool isBassSwiming = false;
	public bool isReeling = false;
	public bool isRodRight2 = false;

	public AudioSource playerAudio;

	public Alert alert;

	/// <summary>
	/// Pull direction flags, together with the three below, stored by OnDirectionChanged and read
	/// by isRodRight.
	/// </summary>
	bool isLeft = false;
	bool isRight = false;
	bool isDown = false;
	bool isOku = false;
	

	public GameObject naviOBJ = null;
	public TweenPosition naviPosition = null;
	/// <summary>
	/// Local offsets for the navigation marker. SetNavi uses slots 0 to 5 for the pull direction,
	/// and SetNaviByte uses slot 6 when a fish takes the lure.
	/// </summary>
	Vector3[] naviPositions = new Vector3[]{new Vector3(62.9f,0f,0f),new Vector3(-62.9f,0f,0f),new Vector3(0f,62.9f,0f),new Vector3(0f,-62.9f,0f),new Vector3(57.2f,45.21f,0f),new Vector3(-57.2f,45.21f,0f),new Vector3(0f,65.27f,0f)};
	public int currentNaviDirection;

	public bool isNaviOneshot = false;
	public TweenPosition naviTween = null;


	public GameObject reels;
	public GameObject joystick;

	public TackleGame tackle;

	public GameObject thisPanel;

	public Camera MainCam;

	public ZoomCamera camera;

	/// <summary>
	/// Shown by TimeUp. CheckQuest tests whether it equals 2 at point 5.
	/// </summary>
	public int chatched = 0;
	/// <summary>
	/// Shown by TimeUp. CheckHoushu compares it against per-point thresholds.
	/// </summary>
	public int houshu = 0;

	public water_splashHandler splash;

	bool isTapped = false;

	/// <summary>
	/// Achievement ids passed to UnlockAchievement, one per entry index.
	/// </summary>
	string[] achievementKey = new string[]{"YOUR_ACHIEVEMENT_ID_POINT_1","YOUR_ACHIEVEMENT_ID_POINT_2","YOUR_ACHIEVEMENT_ID_POINT_3","YOUR_ACHIEVEMENT_ID_POINT_4","YOUR_ACHIEVEMENT_ID_POINT_5","YOUR_ACHIEVEMENT_ID_POINT_6"};
	/// <summary>
	/// Achievement ids passed to UnlockAchievementLine.
	/// </summary>
	string[] achievementKeyLine = new string[]{"YOUR_ACHIEVEMENT_ID_LINE_1","YOUR_ACHIEVEMENT_ID_LINE_2","YOUR_ACHIEVEMENT_ID_LINE_3","YOUR_ACHIEVEMENT_ID_LINE_4","YOUR_ACHIEVEMENT_ID_LINE_5","YOUR_ACHIEVEMENT_ID_LINE_6","YOUR_ACHIEVEMENT_ID_LINE_7"};
	/// <summary>
	/// Achievement ids passed to UnlockAchievementRure.
	/// </summary>
	string[] achievementKeyRure = new string[]{"YOUR_ACHIEVEMENT_ID_LURE_1","YOUR_ACHIEVEMENT_ID_LURE_2","YOUR_ACHIEVEMENT_ID_LURE_3","YOUR_ACHIEVEMENT_ID_LURE_4","YOUR_ACHIEVEMENT_ID_LURE_5","YOUR_ACHIEVEMENT_ID_LURE_6","YOUR_ACHIEVEMENT_ID_LURE_7","YOUR_ACHIEVEMENT_ID_LURE_8","YOUR_ACHIEVEMENT_ID_LURE_9","YOUR_ACHIEVEMENT_ID_LURE_10","YOUR_ACHIEVEMENT_ID_LURE_11","YOUR_ACHIEVEMENT_ID_LURE_12","YOUR_ACHIEVEMENT_ID_LURE_13","YOUR_ACHIEVEMENT_ID_LURE_14","YOUR_ACHIEVEMENT_ID_LURE_15"};
	
	/// <summary>
	/// Runs before Start. It fixes rureLevel and fills the three anchor arrays, which
	/// SetBassOnPosition later needs.
	/// </summary>
	void Awake()
	{
		isCatched = false;
		// Creates the iTween camera fade object that every later CameraFadeTo call drives.
		iTween.CameraFadeAdd();
		bool[] rures = new bool[16];
		rures = ES2.LoadArray<bool>(filename + "?tag=EnableRure");
		int i = 0;
		// The flags are walked in ascending index order. Any unlocked lure 3 to 5 sets level 1,
		// and any unlocked lure 12 to 14 then raises it to 2, so the higher group wins when both
		// are unlocked.
		foreach(bool b in rures)
		{
			if(b)
			{
				if(i >= 3 & i <= 5)
				{
					rureLevel = 1;
				}
				else if(i >= 12 & i <= 14)
				{
					rureLevel = 2;
				}
			}
			i++;
		}

		int k=0;
		// pointNum here is still the Inspector value, because nothing else in this file assigns it
		// before Start. Level 0 at point 0 uses the "1" anchor parents; any other case uses the
		// plain ones.
		if(rureLevel == 0 & pointNum == 0)
		{
			// Enumerating a Transform yields its direct children in hierarchy order, so child k
			// becomes anchor k.
			foreach(Transform trans in topTrans1)
			{
				bassTranses_Spring[k] = trans;
				k++;
			}
			k=0;
			foreach(Transform trans in midTranses1)
			{
				bassTranses_Spring_Mid[k] = trans;
				k++;
			}
			k=0;
			foreach(Transform trans in bottomTranses1)
			{
				bassTranses_Spring_Bottom[k] = trans;
				k++;
			}
		}
		else
		{
			foreach(Transform trans in topTrans)
			{
				bassTranses_Spring[k] = trans;
				k++;
			}
			k=0;
			foreach(Transform trans in midTranses)
			{
				bassTranses_Spring_Mid[k] = trans;
				k++;
			}
			k=0;
			foreach(Transform trans in bottomTranses)
			{
				bassTranses_Spring_Bottom[k] = trans;
				k++;
			}
		}



		playerAudio = player.gameObject.GetComponent<AudioSource>();
	}

	public void StartTimer()
	{
		isGameStart = true;
	}

	/// <summary>
	/// Start depends on Awake having filled the anchor arrays. It sets the language before Init
	/// because Init builds labels through Localization.Get.
	/// </summary>
	void Start()
	{
		// The GUI controller is found by tag at runtime, so the scene needs exactly one object
		// tagged GUIController.
		gui = GameObject.FindGameObjectWithTag("GUIController").GetComponent<GUIController>();
		isYuryoban = ES2.Load<bool>(filename + "?tag=isAdFree");
		gui.AsignObj();
		rod.isEnable = true;
		rod.SetDefoultRotation(false);
		reel.SetMode(false);
		naviTween.style = UITweener.Style.Once;




		// In the tutorial scene the clock stays off until StartTimer is called from elsewhere.
		if(!isTutorScene)
		{
			StartTimer();
		}


		
		if(Application.systemLanguage.ToString() == SystemLanguage.Japanese.ToString())
		{
			Localization.language = "Japanese";
		}
		else
		{
			Localization.language = "English";
		}

		line.SetLureDefault();
		Init();
		// The clock length has to be known before SetTime draws the first label and fill amount.
		maxTime = ES2.Load<float>(filename + "?tag=lastTime");

		if(Application.isEditor)
		{
			maxTime = 240;
		}
		lasttime = 0;
		if(pointNum == -1)
		{
			maxTime = 1800;
		}
		SetTime();

		// Bass placement runs after Init because it reads currentWeather and waterState, which
		// Init sets through SetSky and SetWaterState.
		SetBassOnPosition();

		isNaviOn = true;

		PS_SingletonBehaviour<PS_Plugin>.Instance.banner.Show(TextAnchor.UpperCenter, GADBannerSize.BANNER);
	}




	/// <summary>
	/// Restores the scene look from the save in a fixed order. SetSky stores the weather first, and
	/// the water branches below then depend on it.
	/// </summary>
	void Init()
	{
		string season = ES2.Load<string>(filename + "?tag=season");
		// Any saved season other than Spring or Summer is shown as Autumn.
		if(season == "Spring")
		{
			seasonLabel.text = "Spring";
		}
		else if(season == "Summer")
		{
			seasonLabel.text = "Summer";
		}
		else
		{
			seasonLabel.text = "Autumn";
		}

		// Reuses the season variable for the time cycle. Any value other than Morning, Noon or
		// Evening is labelled as night.
		season = ES2.Load<string>(filename + "?tag=timesycle");
		if(season == "Morning")
		{
			seasonLabel.text = seasonLabel.text + "/" + Localization.Get("TittleMorning");
		}
		else if(season == "Noon")
		{
			seasonLabel.text = seasonLabel.text + "/" + Localization.Get("TittleNoon");
		}
		else if(season == "Evening")
		{
			seasonLabel.text = seasonLabel.text + "/" + Localization.Get("TittleEvening");
		}
		else seasonLabel.text = seasonLabel.text + "/" + Localization.Get("TittleNight");

		waterdecs = ES2.LoadArray<int>(filename + "?tag=waterdec");
		// Point -1 shows water reading 0; other points show their own slot. Both branches refresh
		// the wind and sky the same way.
		if(pointNum == -1)
		{
			waterLabel.text = waterdecs[0].ToString();
			SetWind(true);
			SetSky(ES2.Load<string>(filename + "?tag=weather"));
		}
		else
		{
			waterLabel.text = waterdecs[pointNum].ToString();
			SetWind(true);
			SetSky(ES2.Load<string>(filename + "?tag=weather"));
		}

		int[] nigoris = ES2.LoadArray<int>(filename + "?tag=pointnigori");
		// Falls back to point 0 when the point number is past the end of the saved water codes.
		if(pointNum > nigoris.Length)
			pointNum = 0;

		// A saved turnover flag forces muddy green water at every point except 5.
		if(ES2.Load<bool>(filename + "?tag=isTurnOver") & pointNum != 5)
		{
			SetWaterState(WaterState.muddy,WaterColor.green);
		}
		else
		{
			if(pointNum == -1)
			{
				if(currentWeather == "Rain")
				{
					SetWaterState(WaterState.normal,WaterColor.sand);
				}
				else
				{
					SetWaterState(WaterState.clear,WaterColor.sand);
				}
			}
			else
			{
				// Water codes 0 to 4 each pick a pair of states, with rain making the water
				// murkier. Any other code calls nothing, so the fields and the material keep their
				// earlier values.
				switch(nigoris[pointNum])
				{
				case 0:
					if(currentWeather == "Rain")
					{
						SetWaterState(WaterState.normal,WaterColor.sand);
					}
					else
					{
						SetWaterState(WaterState.clear,WaterColor.normal);
					}
					break;
				case 1:
					if(currentWeather == "Rain")
					{
						SetWaterState(WaterState.normal,WaterColor.normal);
					}
					else
					{
						SetWaterState(WaterState.clear,WaterColor.normal);
					}
					break;
				case 2:
					if(currentWeather == "Rain")
					{
						SetWaterState(WaterState.muddy,WaterColor.normal);
					}
					else
					{
						SetWaterState(WaterState.normal,WaterColor.normal);
					}
					break;
				case 3:
					if(currentWeather == "Rain")
					{
						SetWaterState(WaterState.muddy,WaterColor.sand);
					}
					else
					{
						SetWaterState(WaterState.normal,WaterColor.sand);
					}
					break;
				case 4:
					if(currentWeather == "Rain")
					{
						SetWaterState(WaterState.muddy,WaterColor.green);
					}
					else
					{
						SetWaterState(WaterState.normal,WaterColor.green);
					}
					break;
				}
			}
		}


		
		// The lure is set before the line. Cast power then comes from the lure's maxPower and the
		// line's multiplier together.
		SetRure(ES2.Load<int>(filename + "?tag=equippedRure"));
		equippedLine = ES2.Load<int>(filename + "?tag=equippedLine");
		UpdateLine(equippedLine);

		PlayNatureSound();
	}

	/// <summary>
	/// Checks IsPlaying first so a track already running is not restarted from the beginning.
	/// </summary>
	void PlayNatureSound()
	{
		if(currentWeather == "Rain")
		{
			if(!AudioController.IsPlaying("rain"))
				AudioController.PlayMusic("rain");
		}
		else
		{
			if(!AudioController.IsPlaying("water"))
				AudioController.PlayMusic("water");
		}
	}

	/// <summary>
	/// Loads the width and colour arrays on every call. num must be a valid index in both saved
	/// arrays and in lineGensans, which has 8 entries.
	/// </summary>
	void UpdateLine(int num)
	{
		line.SetLineWidth(ES2.LoadArray<float>(filename + "?tag=LineWidth")[num],ES2.LoadArray<Color>(filename + "?tag=LineColors")[num]);
		lineGensan = lineGensans[num];
	}


	/// <summary>
	/// Stores the weather, then picks the sky from the saved time cycle. Fog is turned on only for
	/// Morning. Night ignores the weather, and the other times pass true to SetSky for any weather
	/// except Sunny.
	/// </summary>
	void SetSky(string str)
	{
		currentWeather = str;
		string timesycle = ES2.Load<string>(filename + "?tag=timesycle");


		if(timesycle == "Morning")
		{
			Debug.Log("Morning");
			RenderSettings.fog = true;
			if(currentWeather == "Sunny")
			{
				sky.SetSky(TimeOfDay.Mornigng,false);
			}
			else
			{
				sky.SetSky(TimeOfDay.Mornigng,true);
			}
		}
		else if(timesycle == "Night")
		{
			RenderSettings.fog = false;
			sky.SetSky(TimeOfDay.Night,false);
		}
		else if(timesycle == "Noon")
		{
			RenderSettings.fog = false;
			if(currentWeather == "Sunny")
			{
				sky.SetSky(TimeOfDay.Day,false);
			}
			else
			{
				sky.SetSky(TimeOfDay.Day,true);
			}
		}
		else
		{
			// An unknown time cycle gets the Dawn sky, the same way Init labels it as night.
			RenderSettings.fog = false;
			if(currentWeather == "Sunny")
			{
				sky.SetSky(TimeOfDay.Dawn,false);
			}
			else
			{
				sky.SetSky(TimeOfDay.Dawn,true);
			}
		}

		// Rain only switches the rain object on; nothing here turns it off for other weather.
		if(currentWeather == "Rain")
		{
			NGUITools.SetActive(rain,true);
		}
	}

	/// <summary>
	/// Stores both values, then writes the shader's refraction and tint. Refraction is 0.8 for
	/// clear, 0.4 for normal and 0.1 for muddy water.
	/// </summary>
	void SetWaterState(WaterState state,WaterColor waterCol)
	{
		waterState = state;
		waterColor = waterCol;
		switch(waterState)
		{
		case WaterState.clear:
			water.material.SetFloat("_Refraction",0.8f);
			break;
		case WaterState.normal:
			water.material.SetFloat("_Refraction",0.4f);
			break;
		case WaterState.muddy:
			water.material.SetFloat("_Refraction",0.1f);
			break;
		}

		switch(waterColor)
		{
		case WaterColor.green:
			water.material.SetColor("_Color",greenWaterColor);
			break;
		case WaterColor.normal:
			water.material.SetColor("_Color",normalWaterColor);
			break;
		case WaterColor.sand:
			water.material.SetColor("_Color",sandWaterColor);
			break;
		}
	}


	/// <summary>
	/// Rolls 1 to 100 and returns a bass count for level i. The integer Random.Range excludes its
	/// maximum, so Range(7,9) yields 7 or 8. For example, level 1 with a roll of 75 falls in the 71
	/// to 92 band and gives 7 or 8. Levels other than 1 to 5 return 0, and then no bass are
	/// spawned.
	/// </summary>
	int SetBassNum(int i)
	{
		int returnNum = 0;
		int randomNum = Random.Range(1,101);
		switch(i)
		{
		case 1:
			if(randomNum <= 40)
				returnNum = Random.Range(4,6);
			else if(randomNum > 40 &  randomNum <= 70)
				returnNum = Random.Range(5,7);
			else if(randomNum > 70 & randomNum <= 92)
				returnNum = Random.Range(7,9);
			else if(randomNum > 92 & randomNum <= 99)
				returnNum = Random.Range(8,10);
			else
				returnNum = Random.Range(9,11);
			break;
		case 2:
			if(randomNum <= 10)
				returnNum = Random.Range(4,6);
			else if(randomNum > 10 &  randomNum <= 40)
				returnNum = Random.Range(5,7);
			else if(randomNum > 40 & randomNum <= 85)
				returnNum = Random.Range(7,9);
			else if(randomNum > 85 & randomNum <= 96)
				returnNum = Random.Range(8,10);
			else
				returnNum = Random.Range(8,11);
			break;
		case 3:
			if(randomNum <= 7)
				returnNum = Random.Range(4,6);
			else if(randomNum > 7 &  randomNum <= 20)
				returnNum = Random.Range(5,7);
			else if(randomNum > 20 & randomNum <= 75)
				returnNum = Random.Range(7,9);
			else if(randomNum > 75 & randomNum <= 95)
				returnNum = Random.Range(8,10);
			else
				returnNum = Random.Range(8,11);
			break;
		case 4:
			if(randomNum <= 5)
				returnNum = Random.Range(4,6);
			else if(randomNum > 5 &  randomNum <= 20)
				returnNum = Random.Range(5,7);
			else if(randomNum > 20 & randomNum <= 60)
				returnNum = Random.Range(7,9);
			else if(randomNum > 60 & randomNum <= 85)
				returnNum = Random.Range(8,10);
			else
				returnNum = Random.Range(8,11);
			break;
		case 5:
			if(randomNum <= 1)
				returnNum = Random.Range(4,6);
			else if(randomNum > 1 &  randomNum <= 10)
				returnNum = Random.Range(5,7);
			else if(randomNum > 10 & randomNum <= 50)
				returnNum = Random.Range(7,9);
			else if(randomNum > 50 & randomNum <= 80)
				returnNum = Random.Range(8,10);
			else
				returnNum = Random.Range(8,11);
			break;
		}
		return returnNum;
	}
	
	/// <summary>
	/// Returns a base size in steps of 10 for level i from a roll of 1 to 100. Levels 4 and 5 can
	/// reach 80 to 100 through a second roll, and levels outside 1 to 5 return 0.
	/// </summary>
	float SetBassSize(int i)
	{
		float returnNum = 0;
		int randomNum = Random.Range(1,101);
		
		switch(i)
		{
		case 1:
			if(randomNum <= 30)
				returnNum = 10;
			else if(randomNum > 30 & randomNum <= 90)
				returnNum = 20;
			else if(randomNum > 90 & randomNum <= 97)
				returnNum = 30;
			else if(randomNum > 97 & randomNum <= 99)
				returnNum = 40;
			else
				returnNum = 50;
			break;
		case 2:
			if(randomNum <= 40)
				returnNum = 20;
			else if(randomNum > 40 & randomNum <= 90)
				returnNum = 30;
			else if(randomNum > 90 & randomNum <= 97)
				returnNum = 40;
			else if(randomNum > 97 & randomNum <= 99)
				returnNum = 50;
			else
				returnNum = 60;
			break;
		case 3:
			if(randomNum <= 60)
				returnNum = 30;
			else if(randomNum > 60 & randomNum <= 90)
				returnNum = 40;
			else if(randomNum > 90 & randomNum <= 97)
				returnNum = 50;
			else if(randomNum > 97 & randomNum <= 99)
				returnNum = 60;
			else
				returnNum = 70;
			
			break;
		case 4:
			if(randomNum <= 40)//40.00%
				returnNum = 30;
			else if(randomNum > 40 & randomNum <= 70)//30.00%
				returnNum = 40;
			else if(randomNum > 70 & randomNum <= 80)//10.00%
				returnNum = 50;
			else if(randomNum > 80 & randomNum <= 92)//12.00%
				returnNum = 60;
			else if(randomNum > 92 & randomNum <= 98)//6.00%
				returnNum = 70;
			else
			{
				// Each Random.Range here is a fresh roll. At level 4 a top-band roll gives 80 with
				// 79 in 100, and otherwise a new roll gives 90 with 89 in 100, else 100.
				if(Random.Range(1,101) < 80)
					returnNum = 80;
				else if(Random.Range(1,101) < 90)
					returnNum = 90;
				else
					returnNum = 100;	
		}
			break;
		case 5:
			if(randomNum <= 10)
				returnNum = 30;
			else if(randomNum > 10 & randomNum <= 30)
				returnNum = 40;
			else if(randomNum > 30 & randomNum <= 65)
				returnNum = 50;
			else if(randomNum > 65 & randomNum <= 85)
				returnNum = 60;
			else if(randomNum > 85 & randomNum <= 97)
				returnNum = 70;
			else
			{
				if(Random.Range(1,101) < 70)
					returnNum = 80;
				else if(Random.Range(1,101) < 80)
					returnNum = 90;
				else
					returnNum = 100;	
			}
			break;
		}
		
		return returnNum;
	}
	
	/// <summary>
	/// Spawns the bass, sets each one's stats, reorders them by length and assigns each a depth
	/// layer and a free anchor. It reads the saved currentPointNum rather than the pointNum field.
	/// </summary>
	public void SetBassOnPosition()
	{
		int point = ES2.Load<int>(filename + "?tag=currentPointNum");
		bool isTutoriualled = ES2.Load<bool>(filename + "?tag=isTutorialled");

		int amount = 0;
		string season = ES2.Load<string>(filename + "?tag=season");
		// Saved points outside -1 to 5 leave amount at 0, and nothing is spawned.
		switch(point)
		{
		case -1:
			amount = SetBassNum(4);
			break;
		case 0:
			// At point 0 a finished tutorial uses level 4. Before the tutorial, Spring uses level
			// 3 and other seasons use gyoei[0], which is 2.
			if(isTutoriualled)
				{
				amount = SetBassNum(4);
				}
			else
			{
				if(season == "Spring")
				{
					amount = SetBassNum(3);
				}
				else
				{
					amount = SetBassNum(gyoei[point]);
				}
			}
			break;
		case 1:
			amount = SetBassNum(gyoei[point]);
			break;
		case 2:
			amount = SetBassNum(gyoei[point]);
			break;
		case 3:
			if(season == "Summer")
			{
				amount = SetBassNum(3);
			}
			else
			{
				amount = SetBassNum(gyoei[point]);
			}
			
			break;
		case 4:
			amount = SetBassNum(gyoei[point]);
			break;
		case 5:
			amount = SetBassNum(gyoei[point]);
			break;
		}

		// New bass fill slots 0 up to amount - 1 in order, so the filled slots are contiguous from
		// the start.
		for(int i = 0;amount > i;i++)
		{
			GameObject bassObj = Instantiate(bassOBJ,Vector3.zero, Quaternion.identity) as GameObject;
			basses[i] = bassObj.GetComponent<Bass>();
		}



		// SetBassParams reads waterState and waterColor, so it must come after Init.
		foreach(Bass bass in basses)
		{
			if(bass != null)
			{
				SetBassParams(bass);
			}
		}

		// For each bass, this finds among the earlier slots the longest one that is still shorter
		// than it, and swaps the two. posNum 0 doubles as "no candidate", so swaps only happen
		// with slot 1 or later. For example, lengths 50, 20, 30 become 50, 30, 20.
		for(int i = 0;i < basses.Length;i++)
		{
			if(basses[i] != null)
			{
				int posNum = 0;
				if(i != 0)
				{
					for(int j = i - 1;j > -1;j--)
					{
						if(basses[i].length > basses[j].length)
						{
							if(posNum == 0)
							{
								posNum = j;
							}
							else
							{
								if(basses[j].length > basses[posNum].length)
								{
									posNum = j;
								}
							}
						}
					}
				}

				if(posNum != 0)
				{
					Bass bass = basses[i];
					basses[i] = basses[posNum];
					basses[posNum] = bass;
				}
			}
		}


		// A priority roll below topThreshold puts a bass in the top layer, a roll below
		// midThreshold puts it in the mid layer, and anything higher puts it at the bottom. The
		// thresholds start from the time cycle and are then shifted by rain and water clarity.
		int priority = 0;
		int topThreshold = 30;
		int midThreshold = 60;
		string timesycle = ES2.Load<string>(filename + "?tag=timesycle");
		if(timesycle == "Morning")
		{
			topThreshold = 20;
			midThreshold = 60;
		}
		else if(timesycle == "Night")
		{
			topThreshold = 35;
			midThreshold = 50;
		}
		else if(timesycle == "Noon")
		{
			// For example, Noon starts at 5 and 30, rain moves these to 20 and 35, and muddy water
			// to 30 and 45.
			topThreshold = 5;
			midThreshold = 30;
		}
		else
		{
			topThreshold = 20;
			midThreshold = 60;
		}
		
		if(currentWeather == "Rain")
		{
			topThreshold += 15;
			midThreshold += 5;
		}

		switch(waterState)
		{
		case WaterState.clear:
			topThreshold -= 10;
			midThreshold -= 10;
			break;
		case WaterState.normal:
			break;
		case WaterState.muddy:
			topThreshold += 10;
			midThreshold += 10;
			break;
		}

		// The clamp keeps Random.Range(topThreshold,101) below from starting under 1.
		if(topThreshold < 1)
			topThreshold = 1;

		// With lure level 0 at points up to 2, topThreshold becomes 70 and midThreshold rises to
		// at least 110. Priority never exceeds 100, so no bass goes to the bottom layer in that
		// case.
		if(rureLevel == 0 & pointNum <= 2)
		{
			Debug.Log("Top**********");
			topThreshold = 70;
			midThreshold +=  90;
		}


		bool[] isTop = new bool[10];
		bool[] isMid = new bool[10];
		bool[] isBot = new bool[10];

		// Percentage-like chance of taking the first free anchor in order rather than trying a
		// random one. Because the test is Random.Range(1,101) < firstTopNum, 80 gives 79 in 100.
		int firstTopNum = 80;
		if(season == "Spring")
		{
			firstTopNum = 80;
		}
		else if(season == "Summer")
		{
			firstTopNum = 75;
		}
		else
		{
			firstTopNum = 40;
		}

		int topPosNum = 0;

		// Once 5 bass (or 3 outside the level 0 case) sit in the top layer, priority is drawn from
		// topThreshold to 100. It can then no longer fall below topThreshold, so the top layer is
		// capped.
		for(int i = 0;i < basses.Length;i++)
		{
			if(basses[i] != null)
			{		


				if(rureLevel == 0 & pointNum <= 2)
				{
					if(topPosNum >= 5)
					{
						priority = Random.Range(topThreshold,101);
					}
					else
					{
						priority = Random.Range(1,101);
					}
					
				}
				else
				{
					if(topPosNum >= 3)
					{
						priority = Random.Range(topThreshold,101);
					}
					else
					{
						priority = Random.Range(1,101);
					}
				}
				



				// Before the tutorial, the first bass at point 0 is always put at the firstBassPos
				// top anchor, whatever its roll.
				if(!isTutoriualled & point == 0 & i == 0)
				{
					isTop[firstBassPos] = true;
					topPosNum++;
					basses[i].SetPos(bassTranses_Spring[firstBassPos].transform.position,true,Suimen.transform.position.y,true,false);
				}
				else
				{
					if(priority < topThreshold)
					{


						if(Random.Range(1,101) < firstTopNum)
						{
							for(int j = 0;j < 10;j++)
							{
								if(!isTop[j])
								{
									isTop[j] = true;
									topPosNum++;
									basses[i].SetPos(bassTranses_Spring[j].transform.position,true,Suimen.transform.position.y,true,false);
									break;
								}
							}
						}
						else
						{
							// A random anchor is tried first. If it is taken, the first free one
							// is used. If all ten are taken, SetPos is not called and the bass
							// stays where it was instantiated.
							int fillpos = Random.Range(0,10);
							if(isTop[fillpos])
							{
								for(int j = 0;j < 10;j++)
								{
									if(!isTop[j])
									{
										topPosNum++;
										isTop[j] = true;
										basses[i].SetPos(bassTranses_Spring[j].transform.position,true,Suimen.transform.position.y,true,false);
										break;
									}
								}
							}
							else
							{
								isTop[fillpos] = true;
								topPosNum++;
								basses[i].SetPos(bassTranses_Spring[fillpos].transform.position,true,Suimen.transform.position.y,true,false);
							}
						}
					}
					else if(priority >= topThreshold & priority < midThreshold)
					{
						if(Random.Range(1,101) < firstTopNum)
						{
							for(int j = 0;j < 10;j++)
							{
								if(!isMid[j])
								{
									isMid[j] = true;
									// The three layers call SetPos with different flag patterns
									// and all pass the water surface height from Suimen.
									basses[i].SetPos(bassTranses_Spring_Mid[j].transform.position,false,Suimen.transform.position.y,false,false);
									break;
								}
							}
						}
						else
						{
							int fillpos = Random.Range(0,10);
							if(isMid[fillpos])
							{
								for(int j = 0;j < 10;j++)
								{
									if(!isMid[j])
									{
										isMid[j] = true;
										basses[i].SetPos(bassTranses_Spring_Mid[j].transform.position,false,Suimen.transform.position.y,false,false);
										break;
									}
								}
							}
							else
							{
								isMid[fillpos] = true;
								basses[i].SetPos(bassTranses_Spring_Mid[fillpos].transform.position,false,Suimen.transform.position.y,false,false);
							}
						}
					}
					else
					{
						if(Random.Range(1,101) < firstTopNum)
						{
							for(int j = 0;j < 10;j++)
							{
								if(!isBot[j])
								{
									isBot[j] = true;
									basses[i].SetPos(bassTranses_Spring_Bottom[j].transform.position,false,Suimen.transform.position.y,false,true);
									break;
								}
							}
						}
						else
						{
							int fillpos = Random.Range(0,10);
							if(isBot[fillpos])
							{
								for(int j = 0;j < 10;j++)
								{
									if(!isBot[j])
									{
										isBot[j] = true;
										basses[i].SetPos(bassTranses_Spring_Bottom[j].transform.position,false,Suimen.transform.position.y,false,true);
										break;
									}
								}
							}
							else
							{
								isBot[fillpos] = true;
								basses[i].SetPos(bassTranses_Spring_Bottom[fillpos].transform.position,false,Suimen.transform.position.y,false,true);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Hands a target transform to the rod.
	/// </summary>
	public void SetBassTransform(Transform trans)
	{
		rod.target = trans;
	}

	/// <summary>
	/// Hides or shows every spawned bass except the one on the rod, which stays visible.
	/// </summary>
	public void HideAllBasses(bool isHide)
	{
		if(isHide)
		{
			foreach(Bass bass in basses)
			{
				if(bass != null & bass != rod.bass)
				{
					bass.GetComponent<Bass>().hide(true);
				}
			}
		}
		else
		{
			foreach(Bass bass in basses)
			{
				if(bass != null & bass != rod.bass)
				{
					bass.GetComponent<Bass>().hide(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Derives one bass's stats from the save and the current water, then applies the lure
	/// modifiers. waterState must already be set by Init.
	/// </summary>
	void SetBassParams(Bass bass)
	{
		int point = ES2.Load<int>(filename + "?tag=currentPointNum");
		string season = ES2.Load<string>(filename + "?tag=season");
		float baseSize;
		float bassSize;
		// Spring at point 0 uses size level 4. Elsewhere the level comes from oogata, and
		// Mathf.Max maps point -1 to slot 0.
		if(season == "Spring" & point == 0)
		{
			baseSize = SetBassSize(4);
			// The float Random.Range includes both ends, so a base of 30 gives a size anywhere
			// from 30 to 40.
			bassSize = Random.Range(baseSize,baseSize + 10);
		}
		else
		{
			baseSize = SetBassSize(oogata[Mathf.Max(point,0)]);
			bassSize = Random.Range(baseSize,baseSize + 10);
		}

		int eikyouNum = 1;
		int gyouNum = 1;
		int[] waterDec = ES2.LoadArray<int>(filename + "?tag=waterdec");
		// Indexed by the saved point; the -1 point reads slot 0, as Init does. The value feeds the
		// comparisons below as a water temperature in degrees.
		int wd = waterDec[Mathf.Max(point,0)];
		if(season == "Spring")
		{
			// In Spring the month on the device clock matters: March and April allow higher values
			// than other months.
			if(System.DateTime.Now.Month == 3)
			{
				if(wd <= 17)
					eikyouNum = Random.Range(1,4);
				else if(wd > 17 & wd <= 28)
				{
					if(wd > 20 & wd < 26)
					{
						if(wd == 24)
						{
							eikyouNum = Random.Range(4,7);
						}
						else
						{
							eikyouNum = Random.Range(3,5);
						}
					}
					else
					{
						eikyouNum = Random.Range(2,6);

					}

				}
				else if(wd > 28)
					eikyouNum = Random.Range(1,4);
			}

			else if(System.DateTime.Now.Month == 4)
			{
				if(wd <= 17)
					eikyouNum = Random.Range(1,4);
				else if(wd > 17 & wd <= 28)
				{
					if(wd > 20 & wd < 26)
					{
						if(wd == 24)
						{
							eikyouNum = Random.Range(5,9);
						}
						else
						{
							eikyouNum = Random.Range(4,7);
						}
					}
					else
					{
						eikyouNum = Random.Range(3,6);
						
					}
					
				}
				else if(wd > 28)
					eikyouNum = Random.Range(1,4);
			}
			else
			{
				if(wd <= 17)
					eikyouNum = Random.Range(1,3);
				else if(wd > 17 & wd <= 28)
				{
					if(wd > 20 & wd < 26)
					{
						if(wd == 24)
						{
							eikyouNum = Random.Range(2,6);
						}
						else
						{
							eikyouNum = Random.Range(1,4);
						}
					}
					else
					{
						eikyouNum = Random.Range(1,4);
					}
					
				}
				else if(wd > 28)
					eikyouNum = Random.Range(1,4);
			}
		}
		else
		{
			// Outside Spring the range depends only on the water value. For example, 24 gives
			// Random.Range(8,11), which is 8 to 10, and 27 gives 4 to 7.
			if(wd <= 16)
				eikyouNum = Random.Range(1,4);
			else if(wd > 16 & wd <= 17)
				eikyouNum = Random.Range(3,6);
			else if(wd > 17 & wd <= 28)
			{
				if(wd > 20 & wd < 26)
				{
					if(wd == 24)
					{
						eikyouNum = Random.Range(8,11);
					}
					else
					{
						eikyouNum = Random.Range(6,10);
					}
				}
				else
				{
					eikyouNum = Random.Range(4,8);
						
				}
				
			}
			else if(wd > 28 & wd <= 30)
				eikyouNum = Random.Range(3,6);
			else if(wd > 30)
				eikyouNum = Random.Range(1,4);
		}

		// The variable is reused for the time cycle. Noon gives the highest starting value (3 or
		// 4), and an unknown cycle is treated like Morning.
		season = ES2.Load<string>(filename + "?tag=timesycle");
		if(season == "Morning")
		{
			gyouNum = Random.Range(1,3);
		}
		else if(season == "Noon")
		{
			gyouNum = Random.Range(3,5);
		}
		else if(season == "Evening")
		{
			gyouNum = Random.Range(2,4);
		}
		else
		{
			gyouNum = Random.Range(1,3);
		}

		// Clear water adds to the value, muddy water can take up to 2 away, and normal water only
		// adds for green. For example, Noon in clear normal water gives 3 or 4 plus 2 or 3.
		switch(waterState)
		{
		case WaterState.clear:
			switch(waterColor)
			{
			case WaterColor.green:
				gyouNum = gyouNum + Random.Range(1,3);
				break;
			case WaterColor.normal:
				gyouNum = gyouNum + Random.Range(2,4);
				break;
			case WaterColor.sand:
				gyouNum = gyouNum + Random.Range(1,3);
				break;
			}
			break;
		case WaterState.muddy:
			switch(waterColor)
			{
			case WaterColor.green:
				gyouNum = gyouNum - Random.Range(0,3);
				break;
			case WaterColor.normal:
				gyouNum = gyouNum - Random.Range(0,2);
				break;
			case WaterColor.sand:
				gyouNum = gyouNum - Random.Range(0,3);
				break;
			}
			break;
		case  WaterState.normal:
			switch(waterColor)
			{
			case WaterColor.green:
				gyouNum = gyouNum + Random.Range(0,2);
				break;
			case WaterColor.normal:
				break;
			case WaterColor.sand:
				break;
			}
			break;
		
		}

		// The result is clamped to 1 to 10 after the water adjustment.
		if(gyouNum < 1)
			gyouNum = 1;
		if(gyouNum > 10)
			gyouNum = 10;

		// Weight is a float between bassSize and bassSize + 10, and length is bassSize rounded
		// down.
		float weight = Random.Range(bassSize,bassSize + 10);
		int length = Mathf.FloorToInt(bassSize);
		// Integer division by ten, then a range exclusive at its top. For example, a size of 47.3
		// gives 4, so Random.Range(1,7) yields 1 to 6, which the clamp then keeps within 1 to 10.
		int kass = Random.Range(Mathf.FloorToInt(bassSize) / 10 - 3,Mathf.FloorToInt(bassSize) / 10 + 3);
		if(kass > 10)
			kass = 10;
		else if(kass < 1)
			kass = 1;


		// Init receives the base stats, and SetReInitRure then applies the current lure on top of
		// them.
		bass.Init(eikyouNum,gyouNum,weight,length,kass,this);

		SetReInitRure(bass);


	}

	/// <summary>
	/// Reapplies the current lure's modifiers to every live bass, for example after the tackle
	/// screen closes with a new lure.
	/// </summary>
	public void SetAllBassParamsByRyre()
	{
		foreach(Bass bass in basses)
		{
			if(bass != null)
				SetReInitRure(bass);
		}
	}

	/// <summary>
	/// Builds the multiplier and length factor passed to ReInitByRure. Lure type sets the base:
	/// nosinker and grab also set the length factor to 4 and 3, and every other type leaves it at
	/// 1. Bibid and natural colours then adjust for water and line, while the normal colour adjusts
	/// for water only.
	/// </summary>
	void SetReInitRure(Bass bass)
	{
		float mulitNum = 0;
		float multiLength = 1;
		if(col == RureColor.bibid)
		{
			switch(currentRure)
			{
			case RureType.popper:
				mulitNum = 0.9f;
				break;
			case RureType.minor:
				mulitNum = 1.0f;
				break;
			case RureType.nosinker:
				multiLength = 4.0f;
				mulitNum = 0.8f;
				break;
			case RureType.grab:
				multiLength = 3.0f;
				mulitNum = 0.9f;
				break;
			case RureType.crank:
				mulitNum = 1.2f;
				break;
			case RureType.bigbad:
				mulitNum = 1.4f;
				break;
			}
			
			switch(waterState)
			{
			case WaterState.clear:
				mulitNum = mulitNum - 0.2f;
				break;
			case WaterState.normal:
				mulitNum = mulitNum - 0.1f;
				break;
			case WaterState.muddy:
				mulitNum = mulitNum + 0.2f;
				break;
			}
			
			// The line index is read from the save here, not from equippedLine. Indexes outside 0
			// to 7 add nothing.
			switch(ES2.Load<int>(filename + "?tag=equippedLine"))
			{
			case 0:
				mulitNum = mulitNum + 0.2f;
				break;
			case 1:
				mulitNum = mulitNum + 0.1f;
				break;
			case 2:
				mulitNum = mulitNum + 0.1f;
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				mulitNum = mulitNum - 0.1f;
				break;
			case 6:
				mulitNum = mulitNum - 0.1f;
				break;
			case 7:
				mulitNum = mulitNum - 0.2f;
				break;
				
			}
		}
		else if(col == RureColor.natural)
		{
			switch(currentRure)
			{
			case RureType.popper:
				mulitNum = 0.9f;
				break;
			case RureType.minor:
				mulitNum = 1.0f;
				break;
			case RureType.nosinker:
				multiLength = 4.0f;
				mulitNum = 0.8f;
				break;
			case RureType.grab:
				multiLength = 3.0f;
				mulitNum = 0.9f;
				break;
			case RureType.crank:
				mulitNum = 1.2f;
				break;
			case RureType.bigbad:
				mulitNum = 1.4f;
				break;
			}
			// Natural colour works the other way round: it gains 0.2 in clear water and loses 0.2
			// in muddy water.
			switch(waterState)
			{
			case WaterState.clear:
				mulitNum = mulitNum + 0.2f;
				break;
			case WaterState.normal:
				mulitNum = mulitNum - 0.1f;
				break;
			case WaterState.muddy:
				mulitNum = mulitNum - 0.2f;
				break;
			}
			
			switch(ES2.Load<int>(filename + "?tag=equippedLine"))
			{
			case 0:
				mulitNum = mulitNum + 0.1f;
				break;
			case 1:
				mulitNum = mulitNum + 0.1f;
				break;
			case 2:
				mulitNum = mulitNum + 0.1f;
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				mulitNum = mulitNum - 0.1f;
				break;
			case 7:
				mulitNum = mulitNum - 0.1f;
				break;
			}
		}
		else
		{
			switch(currentRure)
			{
			case RureType.popper:
				mulitNum = 0.9f;
				break;
			case RureType.minor:
				mulitNum = 1.0f;
				break;
			case RureType.nosinker:
				multiLength = 4.0f;
				mulitNum = 0.8f;
				break;
			case RureType.grab:
				multiLength = 3.0f;
				mulitNum = 0.9f;
				break;
			case RureType.crank:
				mulitNum = 1.2f;
				break;
			case RureType.bigbad:
				mulitNum = 1.4f;
				break;
			}
			switch(waterState)
			{
			case WaterState.clear:
				mulitNum = mulitNum - 0.1f;
				break;
			case WaterState.normal:
				mulitNum = mulitNum + 0.1f;
				break;
			case WaterState.muddy:
				mulitNum = mulitNum - 0.1f;
				break;
			}
		}

		bass.ReInitByRure(mulitNum,multiLength);
	}
	
	/// <summary>
	/// Stops the reeling sound when movement stops.
	/// </summary>
	public void OnStopMove()
	{
		AudioController.Stop("reeling");
	}
	
	/// <summary>
	/// Ends a fight or retrieve. The state is set to cast directly, and the full reset through
	/// SetState waits until the fade completes. The UI camera is off so input is blocked during the
	/// fade.
	/// </summary>
	public void OnReelingEnd(bool isBreaked)
	{
		NGUICamera.enabled = false;
		this.isBreaked = isBreaked;
		state = GameState.cast;
		if(rure.isReeling)
		{
			AudioController.Stop("reeling");
			rure.OnReeling(false);
		}
		
		if(!isBreaked)
		{
			// Only when the line did not break, a bass that was chasing or biting is sent back.
			if(rod.bass != null)
				if(rod.bass.state == Bass.BassState.chaise || rod.bass.state == Bass.BassState.bite)
				rod.bass.SetState(Bass.BassState.back);
			
		}
		
		// Fades to black over 0.5 s. OnFaded then fades back in and calls OnFaded2.
		iTween.CameraFadeTo(iTween.Hash("amount",1f,"time",0.5f,"oncomplete","OnFaded","oncompletetarget",this.gameObject));
		
	}
	
	/// <summary>
	/// Runs at full black, hides the lure's appeal effect and starts the fade back in.
	/// </summary>
	public void OnFaded()
	{
		Debug.Log("OnFaded");
		rure.HideAppeal();
		iTween.CameraFadeTo(iTween.Hash("amount",0.0f,"time",0.5f,"oncomplete","OnFaded2","oncompletetarget",this.gameObject));
	}
	
	/// <summary>
	/// Switches to landing: it hides the reel and joystick, hides the navi marker, shows all bass
	/// and hands the hooked bass to the camera. rod.bass must not be null here.
	/// </summary>
	public void OnRandingMode()
	{
		HideControll(true);
		AudioController.Stop("reeling");
		SetNavi(true,false,false,false);
		HideAllBasses(false);
		tention.EndMeter();
		camera.RandingMode(rod.bass.transform);
	}
	
	/// <summary>
	/// Last step of the OnReelingEnd fade chain. It gives input back and runs the full cast reset.
	/// </summary>
	public void OnFaded2()
	{
		Debug.Log("OnFaded 2");
		NGUICamera.enabled = true;
		PlayNatureSound();
		SetState(GameState.cast);
	}
	
	public void OnLifeEmpty()
	{
		AudioController.Play("Yes");
		ShowRandingMode(true);
	}

	/// <summary>
	/// Restores nature sound in both cases. true shows the landing prompt and hides the direction
	/// hints; false only hides the scrolling message.
	/// </summary>
	public void ShowRandingMode(bool isShow)
	{
		PlayNatureSound();
		if(isShow)
		{
			tention.ShowRandingMode();
			AudioController.Play("gettedItem");
			AudioController.Play("Splash");
			lostScroll.Scroll("RandingMode");
			gui.HideYajirusi();
			gui.ShowPiyoPiyo(false);
		}
		else
		{
			lostScroll.HideScroll();
		}


	}
	
	/// <summary>
	/// Stores the state and sets rod, reel, line and HUD for it. The bite state changes nothing
	/// beyond the field.
	/// </summary>
	void SetState(GameState state)
	{
		this.state = state;
		// The cast branch clears every per-cast flag, resets the distance label, rolls the wind
		// again and puts the lure back on the rod tip.
		if(state == GameState.cast)
		{
			reel.isSlacking = false;
			isCasting = false;
			reel.SetButtonDefault();
			camera.SetDefault();
			
			
			isEnableButon = true;
			rod.isEnable = true;
			
			meterLabel.text = "0.0ft";
			lastMeter = 0;
			isDrawing = false;
			meterLabel.transform.localScale = new Vector3(0.9662532f,0.9662532f,0.9662532f);
			meterLabel.color = Color.white;
			
			
			isStandby = true;
			rod.SetDefoultRotation(false);
			rure.isChased = false;
			
			
			reel.SetMode(false);
			SetWind(false);
			line.SetLureDefault();

			
			
			
			
			// After a line break, 80 in 100 breaks keep the lure. Otherwise a saved count of -2 or
			// less also keeps it.
			if(isBreaked)
			{
				
				isBreaked = false;
				
				int[] hasLureNumbers = ES2.LoadArray<int>(filename + "?tag=hasRure");
				int equippedRureNum = ES2.Load<int>(filename + "?tag=equippedRure");
				
				if(Random.Range(1,101) <= 80)//80%
				{
					SetRure(equippedRureNum);
				}
				else
				{
					// Counts of -2 or below are never reduced, and the search below accepts them
					// as well as positive counts.
					if(hasLureNumbers[equippedRureNum] <= -2)
					{
						SetRure(equippedRureNum);
					}
					else
					{
						// With a count of 1, it drops to 0 and is saved, and the search then picks
						// the first other lure with a positive or -2 and lower count. Counts of 0
						// or -1 are not reduced; they go straight to the search.
						lostScroll.ScrollOneshot("TextLostRure");
						
						// One copy is used up and saved; while copies are left the lure stays
						// equipped.
						if(hasLureNumbers[equippedRureNum] >= 1)
						{
							hasLureNumbers[equippedRureNum] = hasLureNumbers[equippedRureNum] - 1;
							ES2.Save<int>(hasLureNumbers,filename + "?tag=hasRure");
						}
						
						if(hasLureNumbers[equippedRureNum] >= 1)
						{
							SetRure(equippedRureNum);
						}
						else
						{
							int changNum = -1;
							
							for(int i = 0;i < hasLureNumbers.Length;i++)
							{
								if(hasLureNumbers[i] > 0)
								{
									changNum = i;
									break;
								}
								else if(hasLureNumbers[i] <=-2)
								{
									changNum = i;
									break;
								}
								
							}
							
							// With no usable lure left, the UI camera is enabled and the end-game
							// dialog opens in its break form.
							if(changNum  == -1)
							{
								
								NGUICamera.enabled = true;

								BackMessage(true);
							}
							else
							{
								if(hasLureNumbers[changNum] <= -2)
								{
									ES2.Save<int>(changNum,filename + "?tag=equippedRure");
									SetRure(changNum);
								}
								else
								{
									ES2.Save<int>(hasLureNumbers,filename + "?tag=hasRure");
									ES2.Save<int>(changNum,filename + "?tag=equippedRure");
									SetRure(changNum);
								}
							}
							
						}
					}
				}
				
				
				
			}
			
		}
		else if(state == GameState.reeling)
		{
			rod.isEnable = true;
			isEnableButon = false;
			rod.SetDefoultRotation(true);
			reel.SetMode(true);
		}
		else if(state == GameState.fishon)
		{
			rod.isEnable = true;
			isEnableButon = false;
		}
		else if(state == GameState.result)
		{
			rod.isEnable = false;
			isEnableButon = true;
			reel.SetMode(false);
		}
		else if(state == GameState.bite)
		{
		}
	}
	
	//Cast
	public void OnCastStart()
	{
		if(isCasting)
			return;
		
		isCasting = true;
		AudioController.Play("reelCover");
		rod.CastAnimation();
	}
	
	/// <summary>
	/// Releases the cast with the power computed by OnCastEvent and the current wind. Rod and reel
	/// input stay off until the lure lands and OnChakusui runs.
	/// </summary>
	public void OnCast()
	{
		rod.isEnable = false;
		reel.isEnable = false;
		line.isCastMode = true;
		
		// Casts under 1300 play the small swing sound. For example, a power of 990 plays
		// smallswing.
		if(power < 1300)
		{
			AudioController.Play("smallswing");
		}
		else
		{
			AudioController.Play("bigswing");
		}
		
		line.Cast(power,wind);
		isStandby = false;
		
	}
	
	/// <summary>
	/// Stops the line's tween and moves to the bite state directly, without SetState. The camera is
	/// zoomed back and the reel is re-enabled for the strike.
	/// </summary>
	public void CancelLineSetBite()
	{
		rod.SetDefoultRotation(true);
		reel.SetMode(true);
		line.isSlacking = false;
		rure.isSlacking = false;
		iTween.Stop(line.gameObject);
		state = GameState.bite;
		this.ZoomCamera(false);
		reel.isEnable = true;
		isEnableButon = false;
		reel.SetButtonCasted();
	}
	
	/// <summary>
	/// Called when the lure lands. It enables the rod and enters reeling.
	/// </summary>
	public void OnChakusui()
	{
		rod.isEnable = true;
		reel.SetButtonCasted();
		SetState(GameState.reeling);
	}
	
	/// <summary>
	/// Cancels line slack, but only while still in the cast state.
	/// </summary>
	public void CancelSlack()
	{
		if(state == GameState.cast)
			line.CancelSlack();
	}
	
	public void OnCastEvent(float charge)
	{
		this.power = minPower + (maxPower - minPower) * charge;
		this.power = this.power * lineGensan;
		
		rod.CastAnimation2();
	}
	
	/// <summary>
	/// Only acts during fishon and expects rod.bass to be set. Meters are converted to feet, so 10
	/// m shows as "32.81ft".
	/// </summary>
	public void SetMeter(float meter)
	{
		
		
		if(state == GameState.fishon)
		{
			
			meterLabel.text = (meter * 3.28084f).ToString("F2") + "ft";
			
			// The label turns red and grows when the distance shrinks while the bass is not
			// swimming and is being reeled. It resets once the bass swims or reeling stops.
			if(! rod.bass.isSwimming & rod.bass.isReeling)
			{
				if(meter < this.lastMeter & !isDrawing)
				{
					isDrawing = true;
					meterLabel.transform.localScale = new Vector3(1.4f,1.4f,1.4f);
					meterLabel.color = Color.red;
				}
			}
			else
			{
				if(isDrawing)
				{
					isDrawing = false;
					meterLabel.transform.localScale = new Vector3(0.9662532f,0.9662532f,0.9662532f);
					meterLabel.color = Color.white;
				}
			}
			
			
			
			this.lastMeter = meter;
		}
	}
	
	/// <summary>
	/// Rolls wind strength and direction. With isInit the result is always recomputed, using weaker
	/// values from 0.0125 to 0.2. Otherwise most calls return early and leave the current wind as
	/// it was.
	/// </summary>
	void SetWind(bool isInit)
	{
		
		int roll = Random.Range(1,101);
		int orient = 0;
		float windPow = 0f;
		
		if(!isInit)
		{
			// Later calls change strength only on a 1 from Random.Range(1,windRotationHindo),
			// using stronger values from 0.1875 to 2.
			if(Random.Range(1,windRotationHindo) == 1)
			{
				
				
				if(roll <= 60)
				{
					windPow = 0f;
					windLabel.text = "0m";
				}
				else if(roll > 60 & roll <= 75)
				{
					windPow = 0.1875f;
					windLabel.text = "1m";
				}
				else if(roll > 75 & roll <= 86)
				{
					windPow = 0.375f;
					windLabel.text = "2.5m";
				}
				else if(roll > 86 & roll <= 93)
				{
					windPow = 0.625f;
					windLabel.text = "4m";
				}
				else if(roll > 93 & roll <= 98)
				{
					windPow = 1.2f;
					windLabel.text = "6m";
				}
				else if(roll > 98)
				{
					windPow = 2f;
					windLabel.text = "9m";
				}

				// The lure's kazePower takes a share off the strength. For example, 1.2 with the
				// crank's 0.7 becomes 0.36.
				windPow = windPow - windPow * kazePower;

				if(windPow < 0)
					windPow = 0;

			}
			else
			{
				return;
			}
			
			if(Random.Range(1,windStrengthHindo) == 1)
			{
				// Range(1,10) gives 1 to 9. A 1 turns the wind one step up, a 2 turns it one step
				// down, and anything else leaves orient at 0.
				roll = Random.Range(1,10);
				if(roll <= 1)
				{
					orient = prevorient + 1;
					if(orient > 7)
						orient = 0;
				}
				else if(roll > 1 & roll <= 2)
				{
					orient = prevorient - 1;
					if(orient < 0)
						orient = 7;
				}
			}
			else
			{
				// When the direction gate fails, the previous direction is kept with the newly
				// rolled strength.
				orient = prevorient;
			}
		}
		else
		{

			if(roll <= 60)
			{
				
				windPow = 0f;
				windLabel.text = "0m";
			}
			else if(roll > 60 & roll <= 75)
			{
				windPow = 0.0125f;
				windLabel.text = "1m";
			}
			else if(roll > 75 & roll <= 86)
			{
				windPow = 0.025f;
				windLabel.text = "2.5m";
			}
			else if(roll > 86 & roll <= 93)
			{
				windPow = 0.05f;
				windLabel.text = "4m";
			}
			else if(roll > 93 & roll <= 98)
			{
				windPow = 0.1f;
				windLabel.text = "6m";
			}
			else if(roll > 98)
			{
				windPow = 0.2f;
				windLabel.text = "9m";
			}

			windPow = windPow - windPow * kazePower;
			
			if(windPow < 0)
				windPow = 0;

			
			
			// At startup the direction roll works like the later one but without a gate, so 7 in 9
			// rolls give direction 0.
			roll = Random.Range(1,10);
			if(roll <= 1)
			{
				orient = prevorient + 1;
				if(orient > 7)
					orient = 0;
			}
			else if(roll > 1 & roll <= 2)
			{
				orient = prevorient - 1;
				if(orient < 0)
					orient = 7;
			}
		}
		
		
		// Eight directions in 45 degree steps. Diagonals halve the strength on each axis, so
		// direction 1 with 0.4 gives a wind of (0.2, 0, -0.2).
		switch(orient)
		{
		case 0:
			WindOrient = new Vector3(0.0f,0.0f, 0.0f);
			windHoukou = new Vector3(1,0,0);
			if(windPow != 0)
			{
				wind = new Vector3(windPow,0,0);
			}
			else
			{
				wind = Vector3.zero;
			}
			break;
		case 1:
			WindOrient = new Vector3(0.0f,0.0f, -45.0f);
			windHoukou = new Vector3(1,0,-1);
			if(windPow != 0)
			{
				windPow = windPow/2;
				wind = new Vector3(windPow,0,-windPow);
			}
			else
			{
				wind = Vector3.zero;
			}
			break;
		case 2:
			WindOrient = new Vector3(0.0f,0.0f, -90.0f);
			windHoukou = new Vector3(0,0,-1);
			if(windPow != 0)
			{
				wind = new Vector3(0,0,-windPow);
			}
			else
			{
				wind = Vector3.zero;
			}
			break;
		case 3:
			WindOrient = new Vector3(0.0f,0.0f, -135.0f);
			windHoukou = new Vector3(-1,0,-1);
			if(windPow != 0)
			{
				windPow = windPow/2;
				wind = new Vector3(-windPow,0,-windPow);
			}
			else
			{
				wind = Vector3.zero;
			}
			break;
		case 4:
			WindOrient = new Vector3(0.0f,0.0f, -180.0f);
			windHoukou = new Vector3(-1,0,0);
			if(windPow != 0)
			{
				wind = new Vector3(-windPow,0,0);
			}
			else
			{
				wind = Vector3.zero;
			}
			break;
		case 5:
			WindOrient = new Vector3(0.0f,0.0f, -225.0f);
			windHoukou = new Vector3(-1,0,1);
			if(windPow != 0)
			{
				windPow = windPow/2;
				wind = new Vector3(-windPow,0,windPow);
			}
			else
			{
				wind = Vector3.zero;
			}
			break;
		case 6:
			WindOrient = new Vector3(0.0f,0.0f, -270.0f);
			windHoukou = new Vector3(0,0,1);
			if(windPow != 0)
			{
				wind = new Vector3(0,0,windPow);
			}
			else
			{
				wind = Vector3.zero;
			}
			break;
		case 7:
			WindOrient = new Vector3(0.0f,0.0f, -315.0f);
			windHoukou = new Vector3(1,0,1);
			if(windPow != 0)
			{
				windPow = windPow/2;
				wind = new Vector3(windPow,0,windPow);
			}
			else
			{
				wind = Vector3.zero;
			}
			break;
		}

		// Stored so the next call turns from this direction.
		prevorient = orient;
		// The arrow's angle is the direction's base rotation plus the signed angle from the wind
		// axis to the player's facing, so it reads relative to where the player looks.
		windSprite.transform.localRotation = Quaternion.Euler(new Vector3(0,0,WindOrient.z + AngleDir(windHoukou,player.forward, Vector3.up)));
	}
	
	/// <summary>
	/// Each frame, while casting, it turns the wind arrow with the player and runs the session
	/// clock.
	/// </summary>
	void Update()
	{


		if(state == GameState.cast)
		{
			windSprite.transform.localRotation = Quaternion.Euler(new Vector3(0,0,WindOrient.z + AngleDir(windHoukou,player.forward, Vector3.up)));
		}
		
		if(isGameStart)
		{
			// The clock pauses in tackle, result and timeup, and the timeStop sprite shows while
			// it is paused.
			if(state != GameState.tackle & state != GameState.result & state != GameState.timeup)
			{
				if(timeStop.enabled)
				{
					timeStop.enabled = false;
				}
				
				// TimeUp clears isGameStart, so it fires once when lasttime reaches maxTime.
				if(lasttime >= maxTime)
				{
					TimeUp();//Time Up
				}
				else
				{
					lasttime += Time.deltaTime;
					SetTime();
				}
			}
			else
			{
				if(!timeStop.enabled)
				{
					timeStop.enabled = true;
				}
			}
		}

	}
	
	/// <summary>
	/// true shows the jump alert and false clears it, passed through to the tension meter's alert.
	/// </summary>
	public void AlertJump(bool isHide)
	{
		if(isHide)
			tention.alt.SetAlert(true,false,false);
		else
			tention.alt.SetAlert(false,false,true);
	}
	
	/// <summary>
	/// Draws the remaining time and fill. For example, maxTime 240 and lasttime 75.4 leave 164.6 s,
	/// which shows "2:44" with a fill of about 0.686.
	/// </summary>
	void SetTime()
	{
		int minute = Mathf.FloorToInt((maxTime - lasttime) / 60);
		int second = Mathf.FloorToInt((maxTime - lasttime) - (minute * 60));
		
		timeLabel.text = string.Format("{0:0}:{1:00}", minute , second);
		
		timeSprite.fillAmount = (maxTime - lasttime) / maxTime;
	}
	
	
	/// <summary>
	/// Returns the unsigned angle in degrees between the vectors, signed by the side that
	/// Cross(fwd, targetDir) falls on relative to up. Parallel or exactly opposite vectors give 0.
	/// </summary>
	public float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up) {
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		
		if (dir > 0.0f) {
			return Vector3.Angle(fwd, targetDir);
		} else if (dir < 0.0f) {
			return -Vector3.Angle(fwd, targetDir);
		} else {
			return 0.0f;
		}
	}
	
	void InitHUD()
	{
		SetWind(true);
	}
	
	/// <summary>
	/// Opens the leave dialog, but only from the cast state, with rod and reel disabled behind it.
	/// </summary>
	public void OnBack()
	{
		if(state == GameState.cast)
		{
			rod.enabled = false;
			reel.enabled = false;

			BackMessage(false);
		}
	}
	
	//Time Up
	public void TimeUp()
	{
		Debug.Log("TimeUp");
		isGameStart = false;
		if(AudioController.IsPlaying("footSteps"))
		{
			AudioController.Stop("footSteps");
		}
		state = GameState.timeup;
		isEnableButon = false;
		if(rure.isReeling)
			Reeling(false);

		NGUITools.SetActive(thisPanel,false);
		line.DestroyLine();
		rod.enabled = false;
		reel.enabled = false;
		NGUITools.SetActive(timeupPanel,true);
		timeup.ShowTimeUp(houshu,chatched);
	}
	

		
	/// <summary>
	/// Re-enables controls once the dialog has closed, which it tells from isShow being false.
	/// </summary>
	public void OnScaled()
	{
		if(!isShow)
		{
			NGUITools.SetActive(YesNoMessage,false);
			isEnableButon = true;
			rod.enabled = true;
			reel.enabled = true;
		}
	}
	
	/// <summary>
	/// Removes the line, blocks UI input and fades to black; BackToMain then loads the menu.
	/// </summary>
	public void OnYes()
	{
		line.DestroyLine();
		NGUICamera.enabled = false;
		iTween.CameraFadeTo(iTween.Hash("amount",1f,"time",0.5f,"oncomplete","BackToMain","oncompletetarget",this.gameObject));
	
	}

	/// <summary>
	/// Hides the banner before leaving so it does not stay on screen over the menu scene.
	/// </summary>
	public void BackToMain()
	{
		PS_SingletonBehaviour<PS_Plugin>.Instance.banner.Hide();
		Application.LoadLevel("mainmenu");
	}
	
	/// <summary>
	/// Closes the dialog by playing its tweens in reverse. isOpen is false first so OnPositioned
	/// and OnFadedYesNo take their closing branches.
	/// </summary>
	public void OnNo()
	{
		rod.isEnable = true;
		reel.enabled = true;
		isShow = false;
		AudioController.Play("buttonYes");
		isOpen = false;
		bgAlpha.PlayReverse();
		fadeAlpha.PlayReverse();
		bgTween.PlayReverse();
		animBtn.Hide();
		animBtn2.Hide();
		NGUITools.SetActiveSelf(YesNoMessage,false);
	}
	
	/// <summary>
	/// Opens the dialog with its tweens played forward. The break form is used when no lure is
	/// left; the other form is the normal leave question.
	/// </summary>
	void BackMessage(bool isBreak)
	{
		isEnableButon = false;
		isShow = true;
		NGUITools.SetActiveSelf(YesNoMessage,true);
		
		
		isBreakMessage = isBreak;
		if(isBreak)
		{
			messageLabel.text = Localization.Get("TittleEndGameBreak");
		}
		else
		{
			messageLabel.text = Localization.Get("TittleEndGame");
		}
		
		isOpen = true;
		NGUITools.SetActive(bgOBJ,true);
		bgTween.PlayForward();
		
		NGUITools.SetActive(fadeAlpha.gameObject,true);
		
		fadeAlpha.PlayForward();
		bgAlpha.PlayForward();
		
	}
	
	/// <summary>
	/// Tween finish callback. When closing it parks and hides the background; when opening it
	/// reveals one button for the break form and two otherwise.
	/// </summary>
	public void OnPositioned()
	{
		if(!isOpen)
		{
			bgOBJ.transform.localPosition = Vector3.zero;
			
			NGUITools.SetActive(bgOBJ,false);
			bgAlpha.alpha = 0.2f;
		}
		else
		{
			if(isBreakMessage)
			{
				animBtn.Show();
			}
			else
			{
				animBtn.Show();
				animBtn2.Show();
			}
			
			AudioController.Play("buttonYes");
		}
		
	}
	
	/// <summary>
	/// Hides the fade sprite after the closing fade has finished.
	/// </summary>
	public void OnFadedYesNo()
	{
		Debug.Log("OnFaded");
		if(!isOpen)
		{
			fadeAlpha.gameObject.GetComponent<UISprite>().alpha = 0;
			
			NGUITools.SetActive(fadeAlpha.gameObject,false);
		}
	}
	
	/// <summary>
	/// Equips lure number num, which must be 0 to 15 for the sprite table. Each group of three
	/// numbers shares a type, kazePower and maxPower, and the three differ by colour normal,
	/// natural and bibid. Number 15 is the single bigbad.
	/// </summary>
	public void SetRure(int num)
	{
		col = RureColor.normal;
		rureSprite.spriteName = rureSprites[num];
		switch(num)
		{
			
		case 0:
			kazePower = 0.1f;
			maxPower = 1040;
			currentRure = RureType.popper;
			col = RureColor.normal;
			break;
			
		case 1:
			kazePower = 0.1f;
			maxPower = 1040;
			currentRure = RureType.popper;
			col = RureColor.natural;
			break;
			
		case 2:
			kazePower = 0.1f;
			maxPower = 1040;
			currentRure = RureType.popper;
			col = RureColor.bibid;
			break;
			
		case 3:
			kazePower = 0.4f;
			maxPower = 1400;
			currentRure = RureType.minor;
			col = RureColor.normal;
			break;
			
		case 4:
			kazePower = 0.4f;
			maxPower = 1400;
			currentRure = RureType.minor;
			col = RureColor.natural;
			break;
			
		case 5:
			kazePower = 0.4f;
			maxPower = 1400;
			currentRure = RureType.minor;
			col = RureColor.bibid;
			break;
			
		case 6:
			kazePower = 0.0f;
			maxPower = 700;
			currentRure = RureType.nosinker;
			col = RureColor.normal;
			break;
			
		case 7:
			kazePower = 0.0f;
			maxPower = 700;
			currentRure = RureType.nosinker;
			col = RureColor.natural;
			break;
			
		case 8:
			kazePower = 0.0f;
			maxPower = 700;
			currentRure = RureType.nosinker;
			col = RureColor.bibid;
			break;
			
		case 9:
			kazePower = 0.3f;
			maxPower = 1040;
			currentRure = RureType.grab;
			col = RureColor.normal;
  			break;
			
		case 10:
			kazePower = 0.3f;
			maxPower = 1040;
			currentRure = RureType.grab;
			col = RureColor.natural;
			break;
			
		case 11:
			kazePower = 0.3f;
			maxPower = 1040;
			currentRure = RureType.grab;
			col = RureColor.bibid;
			break;
			
		case 12:
			kazePower = 0.7f;
			maxPower = 1800;
			currentRure = RureType.crank;
			col = RureColor.normal;
			break;
			
		case 13:
			kazePower = 0.7f;
			maxPower = 1800;
			currentRure = RureType.crank;
			col = RureColor.natural;
			break;
			
		case 14:
			kazePower = 0.7f;
			maxPower = 1800;
			currentRure = RureType.crank;
			col = RureColor.bibid;
			break;
			
		case 15:
			kazePower = 0.8f;
			maxPower = 1800;
			currentRure = RureType.bigbad;
			col = RureColor.normal;
			break;
		}
		rure.SetRure(currentRure,col);
	}
	
	

	/// <summary>
	/// Starts or stops reeling on the reel, the sound, the lure and the hooked bass, if there is
	/// one.
	/// </summary>
	public void Reeling(bool isInvoke)
	{
		reel.ReelRotate(isInvoke);
		if(isInvoke)
		{
			AudioController.Play("reeling");
			rure.OnReeling(true);
			if(rod.bass != null)
				rod.bass.isReeling = true;
		}
		else
		{
			AudioController.Stop("reeling");
			rure.OnReeling(false);
			if(rod.bass != null)
				rod.bass.isReeling = false;
		}
	}

	public void SetRodBass(Bass bass)
	{
		rod.bass = bass;
	}

	public Transform GetRodTip()
	{
		return RodTip;
	}

	public Transform GetPlayer()
	{
		return player;
	}

	public RureScript GetRure()
	{
		return rure;
	}

	/// <summary>
	/// On a hook-up the lure object is hidden and parented to the bass's mouth point. Otherwise it
	/// is detached and shown again.
	/// </summary>
	public void OnFoocked(bool isOn)
	{
		if(isOn)
		{
			rureOBJ.SetActive(false);
			SetNaviByte();
			waterHundler.RemoveRure();
			rureOBJ.transform.parent = rod.bass.mousePoint;
			rureOBJ.transform.localPosition = Vector3.zero;
		}
		else
		{
			tention.EndMeter();
			rureOBJ.transform.parent = null;
			rureOBJ.SetActive(true);
		}
	}
	
	public void OnDirectionJump()
	{
		gui.HideYajirusi();
	}

	/// <summary>
	/// Sets up the tension meter from the saved line index and the hooked bass's weight and length,
	/// so rod.bass must be set.
	/// </summary>
	public void InitTention()
	{

		tention.Init(ES2.Load<int>(filename + "?tag=equippedLine"),rod.bass.weight,rod.bass.length);
	}

	/// <summary>
	/// Shows the hook-up message and sound for strength 0 to 5, then stops the session clock and
	/// switches to fight music. Other values keep the label's previous text.
	/// </summary>
	public void ShowFoockPower(int fookpow)
	{
		foockPow = fookpow;
		AudioController.PauseMusic(0f);
		NGUITools.SetActive(message1,true);
		switch(fookpow)
		{
		case 0:
			fishOnLabel.text = "Fish On!!";
			AudioController.Play("power1");
			break;
		case 1:
			fishOnLabel.text = "Fish On!!";
			AudioController.Play("power1");
			break;
		case 2:
			fishOnLabel.text = "Great!!";
			AudioController.Play("power2");
			break;
		case 3:
			fishOnLabel.text = "Great!!";
			AudioController.Play("power2");
			break;
		case 4:
			fishOnLabel.text = "Brilliant!!";
			AudioController.Play("power3");
			break;
		case 5:
			fishOnLabel.text = "Perfect!!!";
			AudioController.Play("power4");
			break;
		}
		
		
		
		
		// isShowed starts false so the next ShowedFoockePower call takes the sound branch.
		isShowed = false;
		NGUITools.SetActive(naviOBJ,true);
		gui.HideHUD(true);
		isGameStart = false;
		message1.GetComponent<TweenPosition>().Play(true);
		AudioController.PlayMusic("fight");
		tention.Show();
		
	}
	
	/// <summary>
	/// Plays the hook-up message tween in reverse to move it away.
	/// </summary>
	public void ShowTention()
	{
		message1.GetComponent<TweenPosition>().Play(false);
	}
	
	/// <summary>
	/// Alternates on isShowed. The first call plays the sound and schedules ShowTention after 1 s;
	/// the next call hides the message.
	/// </summary>
	public void ShowedFoockePower()
	{
		if(isShowed)
		{
			isShowed = false;
			NGUITools.SetActive(message1,false);
		}
		else
		{
			AudioController.Play("fishOn");
			isShowed = true;
			Invoke("ShowTention",1f);
		}
	}
	
	public void ShowByte(float time)
	{
		AudioController.Play("byte");
		SetBite(time);
	}

	/// <summary>
	/// Shows the bite UI and hides it again after num seconds through Invoke.
	/// </summary>
	public void SetBite(float num)
	{
		
		gui.OnByte();

		Invoke("HideBite",num);
	}
	
	public void HideBite()
	{
		gui.HideByte();
	}
	
	/// <summary>
	/// Runs 2.5 s after OnFookOff. It restarts the clock and ends the fight as a break, so
	/// SetState(cast) will roll for losing the lure.
	/// </summary>
	void OnBreak()
	{
		gui.HideHUD(false);
		isGameStart = true;
		Debug.Log("OnBreak");
		OnReelingEnd(true);
		tention.HideAlert();
		ShowRandingMode(false);
	}
	
	/// <summary>
	/// Shows the "Miss" text with its three tweens and hides the navi marker.
	/// </summary>
	public void OnMissFoock()
	{
		Debug.Log("OnMissFoock");
		HideNavi();
		NGUITools.SetActive(missSprites,true);
		isShowed = false;
		AudioController.Play("alertbutton");
		missLabel.text = "Miss";
		
		missSprites.GetComponent<TweenScale>().Play(true);
		missSprites.GetComponent<TweenAlpha>().Play(true);
		missSprites.GetComponent<TweenPosition>().Play(true);
	}
	
	public void HideNavi()
	{
		SetNavi(true,true,true,true);
	}

	/// <summary>
	/// Shows "Fook Off" or "Line Breaked". Both cases end in OnBreak, which treats the result as a
	/// break.
	/// </summary>
	public void OnFookOff(bool isFookOff)
	{
		HideNavi();
		playerAudio.enabled = false;
		NGUITools.SetActive(missSprites,true);
		isShowed = false;

		if(isFookOff)
		{
			AudioController.Play("alertbutton");
			missLabel.text = "Fook Off";
		}
		else
		{
			AudioController.Play("linebreak");
			missLabel.text = "Line Breaked";
		}

		

		missSprites.GetComponent<TweenScale>().Play(true);
		missSprites.GetComponent<TweenAlpha>().Play(true);
		missSprites.GetComponent<TweenPosition>().Play(true);

		HideAllBasses(false);
		
		Invoke("OnBreak",2.5f);
	}
	
	/// <summary>
	/// Plays the miss tweens in reverse, scheduled from ShowedMiss.
	/// </summary>
	void HideMiss()
	{
		
		Debug.Log("Hide Miss");
		missSprites.GetComponent<TweenAlpha>().Play(false);
		missSprites.GetComponent<TweenScale>().Play(false);
		missSprites.GetComponent<TweenPosition>().Play(false);
		
	}
	
	/// <summary>
	/// Alternates on isShowed. One call plays a sound and schedules HideMiss after 1.5 s; the next
	/// resets and hides the miss sprites.
	/// </summary>
	public void ShowedMiss()
	{
		Debug.Log("Showed Miss");
		if(isShowed)
		{
			Debug.Log("Showed Miss 1");
			isShowed = false;
			missSprites.transform.localPosition = Vector3.zero;
			NGUITools.SetActive(missSprites,false);
			
		}
		else
		{
			Debug.Log("Showed Miss 2");
			isShowed = true;
			
			
			AudioController.Play("No");
			
			
			Invoke("HideMiss",1.5f);
		}
	}
	
	/// <summary>
	/// Hides the other bass and enters fishon through SetState.
	/// </summary>
	public void OnFooked()
	{
		
		HideAllBasses(true);
		
		state = GameState.fishon;
		SetState(state);
	}
	
	public void OnBreakLine()
	{
		rod.bass.LineBreaked();
	}
	
	/// <summary>
	/// Handles a landed fish. Unlocks are checked first, while the size is at hand, and then the
	/// bass is destroyed, except at point -1 where it is reset and sent back.
	/// </summary>
	public void OnLanded(float cm,float kg,bool isReaction)
	{
		isCatched = true;
		
		joystick.GetComponent<Joystick>().DefaultCenter();
		CheckQuest(isReaction,cm);

		if(pointNum != -1)
		{
			if(rod.bass != null)
				rod.bass.DestroyMe();//Destroy bass
		}
		else
		{
			rod.bass.mover.SetDifault();
			rod.bass.SetState(Bass.BassState.back);
		}

		if(AudioController.IsPlaying("reeling"))
			AudioController.Stop("reeling");

		if(AudioController.IsPlaying("suimen"))
			AudioController.Stop("suimen");

		if(AudioController.IsPlaying("footSteps"))
			AudioController.Stop("footSteps");

		rureOBJ.SetActive(true);
		rureOBJ.transform.parent = null;
		SetNavi(true,false,false,true);
		FadeCamera(false,false);
		SetState(GameState.result);
		NGUITools.SetActive(thisPanel,false);
		// The result screen gets the size, weight, the saved line bonus for the equipped line and
		// the tension meter's difficulty.
		resultPanel.GetComponent<ResultManager>().ShowResult(cm ,kg,ES2.LoadArray<float>(filename + "?tag=LineBonus")[ES2.Load<int>(filename + "?tag=equippedLine")],TentionMeter.difficulty);
	}
	
	
	/// <summary>
	/// Opens the result screen with fixed values of 50 cm and 1.2 kg, skipping the catch logic.
	/// </summary>
	public void TestResult()
	{
		rureOBJ.SetActive(true);
		rureOBJ.transform.parent = null;
		SetNavi(true,false,false,true);
		FadeCamera(false,false);
		SetState(GameState.result);
		NGUITools.SetActive(thisPanel,false);
		resultPanel.GetComponent<ResultManager>().ShowResult(50f,1.2f,ES2.LoadArray<float>(filename + "?tag=LineBonus")[ES2.Load<int>(filename + "?tag=equippedLine")],TentionMeter.difficulty);
	}

	/// <summary>
	/// Called when the result screen closes. It shows the main panel again and runs the cast reset.
	/// </summary>
	public void OnResulted()
	{
		NGUITools.SetActive(thisPanel,true);
		SetState(GameState.cast);
	}
	
	
	/// <summary>
	/// Starts one of four fade paths. isIn true means returning to play, and isTackle picks the
	/// tackle screen over the result screen. isFadeOut keeps isIn so the oncomplete handlers know
	/// the direction.
	/// </summary>
	public  void FadeCamera(bool isIn,bool isTackle)
	{
		
		this.isTackle = isTackle;
		isFadeOut = isIn;
		if(isIn)
		{
			NGUICamera.enabled = false;
			// Returning from tackle resets the camera rotation and fades straight to
			// OnCameraFadedComp.
			if(isTackle)
			{
				MainCam.gameObject.transform.localRotation =  Quaternion.Euler(Vector3.zero);
				iTween.CameraFadeTo(iTween.Hash("amount",1f,"time",0.5f,"oncomplete","OnCameraFadedComp","oncompletetarget",this.gameObject));
			}
			else
			{
				NGUITools.SetActive(resultPanel,false);
				MainCam.enabled = true;
				iTween.CameraFadeTo(iTween.Hash("amount",1f,"time",1.5f,"oncomplete","OnCameraFaded","oncompletetarget",this.gameObject));
			}
		}
		else
		{
			NGUICamera.enabled = false;
			if(isTackle)
			{
				isGameStart = false;
				// ignoretimescale keeps this fade running even if StopTime has set the time scale
				// to 0.
				iTween.CameraFadeTo(iTween.Hash("amount",1f,"time",0.5f,"oncomplete","OnCameraFadedComp","oncompletetarget",this.gameObject,"ignoretimescale",true));
			}
			else
			{
				AudioController.Play("Splash");
				Debug.Log("isFade" + isIn);
				isGameStart = false;
				iTween.CameraFadeTo(iTween.Hash("amount",1f,"time",0.5f,"oncomplete","OnCameraFaded","oncompletetarget",this.gameObject));
			}

		}
	}
	
	/// <summary>
	/// Runs at full black on the result paths. Returning shows the main panel and HUD, and going
	/// out swaps the main panel for the result panel. Either way it fades back in and calls
	/// OnCameraFadedComp.
	/// </summary>
	public void OnCameraFaded()
	{
		if(isFadeOut)
		{
			if(isTackle)
			{
				iTween.CameraFadeTo(iTween.Hash("amount",0f,"time",0.5f,"oncomplete","OnCameraFadedComp","oncompletetarget",this.gameObject));
			}
			else
			{
				NGUITools.SetActive(Mainpanel,true);
				gui.HideHUD(false);
				iTween.CameraFadeTo(iTween.Hash("amount",0f,"time",0.5f,"oncomplete","OnCameraFadedComp","oncompletetarget",this.gameObject));
			}
			
		}
		else
		{
			if(isTackle)
			{
				NGUITools.SetActive(TackleWindow,true);
				iTween.CameraFadeTo(iTween.Hash("amount",0f,"time",0.5f,"oncomplete","OnCameraFadedComp","oncompletetarget",this.gameObject));
			}
			else
			{
				NGUITools.SetActive(Mainpanel,false);
				NGUITools.SetActive(resultPanel,true);
				iTween.CameraFadeTo(iTween.Hash("amount",0f,"time",0.5f,"oncomplete","OnCameraFadedComp","oncompletetarget",this.gameObject));
			}
		}
		
	}

	/// <summary>
	/// Plays or stops the player's drag sound, enabling the source only while it plays.
	/// </summary>
	public void AudioDrag(bool isOn)
	{
		if(isOn)
		{
			playerAudio.enabled = true;
			playerAudio.Play();
		}
		else
		{
			playerAudio.Stop();
			playerAudio.enabled = false;
		}
	}

	/// <summary>
	/// Stores the fight flags. The rod counts as correct whenever the bass is not swimming;
	/// otherwise isRodRight judges it.
	/// </summary>
	public void DamageLine(bool isSwiming,bool isReel)
	{
		isBassSwiming = isSwiming;
		isReeling = isReel;
		if(!isSwiming)
		{
			isRodRight2 = true;
		}
		else
		{
			isRodRight2 = isRodRight();
		}
	}

	/// <summary>
	/// With negative line slack, the rod must point down (rodNum.y below -0.5). Otherwise it shows
	/// the down navi and returns false.
	/// </summary>
	public bool isRodRightOnJump()
	{
		if(LineScript.lineSlack < 0)
		{
			if(RodManager.rodNum.y < -0.5f)
			{
				return true;
			}
			else return false;

		}
		else
		{
			SetNavi(false,false,false,true);
			return false;
		}
	}
	
	/// <summary>
	/// Stores the pull flags for isRodRight and forwards the change to the GUI. A stop counts as
	/// correct and hides the navi.
	/// </summary>
	public void OnDirectionChanged(bool stop,bool isJump,bool isLeft,bool isRight,bool isDown,bool isOku)
	{
		this.isLeft = isLeft;
		this.isRight = isRight;
		this.isDown = isDown;
		this.isOku = isOku;

		if(isJump)
		{
			gui.OnDirectionChanged(stop,isJump,isLeft,isRight,isDown,isOku);
		}
		else
		{
			if(stop)
			{
				isRodRight2 = true;
				HideNavi();
				gui.OnDirectionChanged(stop,isJump,isLeft,isRight,isDown,isOku);
			}
			else
			{
				isRodRight2 = isRodRight();
				gui.OnDirectionChanged(stop,isJump,isLeft,isRight,isDown,isOku);
				
			}
		}

	}

	public bool ISPlayerLeft(float inversedX)
	{
		if(inversedX < 0)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Judges the rod's stick position for the pull flags. Left needs rodNum.x above 0.2, right
	/// needs it below -0.2, and neither needs rodNum.y above 0.2 with x within ±0.4. Down narrows y
	/// to above 0.1 for the sides. The isOku branches use the same tests, except that neither, not
	/// down and not oku always fails.
	/// </summary>
	bool isRodRight()
	{
		if(isLeft)
		{
			if(isDown)
			{
				if(isOku)
				{
					if(RodManager.rodNum.x > 0.2f & RodManager.rodNum.y > 0.1f)
					{
						return true;
					}
				}
				else
				{
					if(RodManager.rodNum.x > 0.2f & RodManager.rodNum.y > 0.1f)
					{
						return true;
					}
				}
			}
			else
			{
				if(isOku)
				{
					if(RodManager.rodNum.x > 0.2f & RodManager.rodNum.y < 0.4f & RodManager.rodNum.y > -0.4f)
					{
						return true;
					}
				}
				else
				{
					if(RodManager.rodNum.x > 0.2f & RodManager.rodNum.y < 0.4f & RodManager.rodNum.y > -0.4f)
					{
						return true;
					}
				}
			}
		}
		else if(isRight)
		{
			if(isDown)
			{
				if(isOku)
				{
					if(RodManager.rodNum.x < -0.2f & RodManager.rodNum.y > 0.1f)
					{
						return true;
					}
				}
				else
				{
					if(RodManager.rodNum.x < -0.2f & RodManager.rodNum.y > 0.1f)
					{
						return true;
					}
				}
			}
			else
			{
				if(isOku)
				{
					if(RodManager.rodNum.x < -0.2f & RodManager.rodNum.y < 0.4f & RodManager.rodNum.y > -0.4f)
					{
						return true;
					}
				}
				else
				{
					if(RodManager.rodNum.x < -0.2f & RodManager.rodNum.y < 0.4f & RodManager.rodNum.y > -0.4f)
					{
						return true;
					}
				}
			}
		}
		else
		{
			if(isDown)
			{
				if(isOku)
				{
					if(RodManager.rodNum.y > 0.2f & RodManager.rodNum.x < 0.4f & RodManager.rodNum.x > -0.4f)
					{
						return true;
					}
				}
				else
				{
					if(RodManager.rodNum.y > 0.2f & RodManager.rodNum.x < 0.4f & RodManager.rodNum.x > -0.4f)
					{
						return true;
					}
				}
			}
			else
			{
				if(isOku)
				{
					if(RodManager.rodNum.y > 0.2f & RodManager.rodNum.x < 0.4f & RodManager.rodNum.x > -0.4f)
					{
						return true;
					}
				}
			}
		}



		return false;
	}

	/// <summary>
	/// Shows the navi marker at slot 6 when a fish takes the lure, starting the tween only if it is
	/// hidden or elsewhere.
	/// </summary>
	void SetNaviByte()
	{
		if(!naviOBJ.activeSelf)
		{
			NGUITools.SetActive(naviOBJ,true);
			naviPosition.to = naviPositions[6];
			currentNaviDirection = 6;
			naviTween.Play(true);
		}
		else
		{
			if(naviOBJ.transform.position != naviPositions[6])
			{
				currentNaviDirection = 6;
				naviPosition.to = naviPositions[6];
				naviTween.Play(true);
			}
		}
	}

	/// <summary>
	/// Hiding wins over every other flag. Otherwise left and not down uses slot 5, left and down
	/// slot 1, right and down slot 0, right and not down slot 4, and neither uses 2 or 3 depending
	/// on down.
	/// </summary>
	public void SetNavi(bool isHide,bool isLeft,bool isRight,bool isDown)
	{
		if(isHide)
		{
			isNaviOneshot = false;
			NGUITools.SetActive(naviOBJ,false);
			return;
		}
		Debug.Log("SetNavi" + isLeft + isRight + isDown);
		if(isLeft)
		{
			if(!isDown)
			{
				if(!naviOBJ.activeSelf)
				{
					isNaviOneshot = true;
					NGUITools.SetActive(naviOBJ,true);
					naviPosition.to = naviPositions[5];
					currentNaviDirection = 5;
					naviTween.Play(true);
				}
				else
				{
					if(naviOBJ.transform.position != naviPositions[5])
					{
						currentNaviDirection = 5;
						isNaviOneshot = true;
						naviPosition.to = naviPositions[5];
						naviTween.Play(true);
					}
				}
			}
			else
			{
				if(!naviOBJ.activeSelf)
				{
					isNaviOneshot = true;
					NGUITools.SetActive(naviOBJ,true);
					naviPosition.to = naviPositions[1];
					currentNaviDirection = 1;
					naviTween.Play(true);
				}
				else
				{
					if(naviOBJ.transform.position != naviPositions[1])
					{
						isNaviOneshot = true;
						naviPosition.to = naviPositions[1];
						currentNaviDirection = 1;
						naviTween.Play(true);
					}
				}
			}
		}
		else if(isRight)
		{
			if(isDown)
			{
				if(!naviOBJ.activeSelf)
				{
					isNaviOneshot = true;
					NGUITools.SetActive(naviOBJ,true);
					naviPosition.to = naviPositions[0];
					currentNaviDirection = 0;
					naviTween.Play(true);
				}
				else
				{
					if(naviOBJ.transform.position != naviPositions[0])
					{
						isNaviOneshot = true;
						naviPosition.to = naviPositions[0];
						currentNaviDirection = 0;
						naviTween.Play(true);
					}
				}
			}
			else
			{
				if(!naviOBJ.activeSelf)
				{
					isNaviOneshot = true;
					NGUITools.SetActive(naviOBJ,true);
					naviPosition.to = naviPositions[4];
					currentNaviDirection = 4;
					naviTween.Play(true);
				}
				else
				{
					if(naviOBJ.transform.position != naviPositions[4])
					{
						isNaviOneshot = true;
						naviPosition.to = naviPositions[4];
						currentNaviDirection = 4;
						naviTween.Play(true);
					}
				}
			}
		}
		else
		{
			if(!isDown)
			{
				if(!naviOBJ.activeSelf)
				{
					isNaviOneshot = true;
					NGUITools.SetActive(naviOBJ,true);
					naviPosition.to = naviPositions[2];
					currentNaviDirection = 2;
					naviTween.Play(true);
				}
				else
				{
					if(naviOBJ.transform.position != naviPositions[2])
					{
						isNaviOneshot = true;
						naviPosition.to = naviPositions[2];
						currentNaviDirection = 2;
						naviTween.Play(true);
					}
				}

			}
			else
			{
				if(!naviOBJ.activeSelf)
				{
					isNaviOneshot = true;
					NGUITools.SetActive(naviOBJ,true);
					naviPosition.to = naviPositions[3];
					currentNaviDirection = 3;
					naviTween.Play(true);
				}
				else
				{
					if(naviOBJ.transform.position != naviPositions[3])
					{
						isNaviOneshot = true;
						naviPosition.to = naviPositions[3];
						currentNaviDirection = 3;
						naviTween.Play(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides or shows the reel buttons and joystick together.
	/// </summary>
	public void HideControll(bool isHide)
	{
		if(isHide)
		{
			NGUITools.SetActive(reels,false);
			NGUITools.SetActive(joystick,false);
		}
		else
		{
			NGUITools.SetActive(reels,true);
			NGUITools.SetActive(joystick,true);
		}
	}

	/// <summary>
	/// Last step of every FadeCamera path, and it always re-enables UI input. Returning from tackle
	/// restarts play and reapplies the lure to all bass. Returning from a result only restarts
	/// play. Going out to tackle enters the tackle state and tilts the camera. Going out to a
	/// result turns off the main camera and shows the result screen.
	/// </summary>
	public void OnCameraFadedComp()
	{
		
		NGUICamera.enabled = true;
		if(isFadeOut)
		{
			if(isTackle)
			{
				NGUITools.SetActive(thisPanel,true);
				gui.rod.isEnable = true;
				gui.reel.isEnable = true;
				isGameStart = true;
				SetState(GameState.cast);
				SetAllBassParamsByRyre();
				
				
				iTween.CameraFadeTo(iTween.Hash("amount",0f,"time",0.1f));
			}
			else
			{
				isGameStart = true;
				HideControll(false);
				SetState(GameState.cast);
			}
		}
		else
		{
			if(isTackle)
			{
				SetState(GameState.tackle);
				NGUITools.SetActive(TackleWindow,true);
				gui.InitRure();
				
				iTween.CameraFadeTo(iTween.Hash("amount",0f,"time",0.1f));
				
				MainCam.gameObject.transform.localRotation =  Quaternion.Euler(new Vector3(48.19f,0f,0f));
			}
			else
			{
				MainCam.enabled = false;
				resultPanel.GetComponent<ResultManager>().Show();
			}
			
		}
	}
	
	/// <summary>
	/// Opens the tackle screen only when the button is enabled and no cast is running. The fade
	/// runs only from the cast state.
	/// </summary>
	public void OnTackle()
	{
		
		if(isEnableButon & !isCasting)
		{
			sky.SetNight(true);
			AudioController.Play("twinkmenu");
			AudioController.Play("buttonYes");
			tackle.Init();
			NGUITools.SetActive(thisPanel,false);
			isEnableButon = false;
			gui.rod.isEnable =false;
			gui.reel.isEnable =false;
			if(state == GameState.cast)
			{
				FadeCamera(false,true);
			}
		}
	}
	
	/// <summary>
	/// Closes the tackle screen only from the tackle state and fades back to play.
	/// </summary>
	public void OnCloseTackle()
	{
		if(state == GameState.tackle)
		{
			NGUITools.SetActive(TackleWindow,false);
			FadeCamera(true,true);

			gui.HideRure();
			sky.SetNight(false);
		}
	}
	

	
	/// <summary>
	/// Zooms the camera in, or moves it back.
	/// </summary>
	public void ZoomCamera(bool isZoom)
	{
		if(isZoom)
		{
			camera.SetZoomCamera();
		}
		else
		{
			camera.BackCamera();
		}
	}
	
	public void OnByteAudio()
	{
		AudioController.Play("byte");
	}
	
	/// <summary>
	/// A time scale of 0 also freezes Time.deltaTime, so the session clock in Update stops too.
	/// </summary>
	public static void StopTime(bool isStop)
	{
		if(isStop)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
	}
	
	

	/// <summary>
	/// id indexes the id table directly and must be within its length.
	/// </summary>
	public void UnlockAchievement(int id)
	{
		PS_SingletonBehaviour<PS_Plugin>.Instance.gpg.UnlockAchievement(achievementKey[id]);
	}

	public void UnlockAchievementLine(int id)
	{
		PS_SingletonBehaviour<PS_Plugin>.Instance.gpg.UnlockAchievement(achievementKeyLine[id]);
	}

	public void UnlockAchievementRure(int id)
	{
		PS_SingletonBehaviour<PS_Plugin>.Instance.gpg.UnlockAchievement(achievementKeyRure[id]);
	}

	/// <summary>
	/// Checks the total against a threshold for the current point and unlocks the matching flag
	/// once. Point 3 has no check. The pointEnable flags are saved whether or not anything changed.
	/// </summary>
	public void CheckHoushu()
	{
		bool[] quest = ES2.LoadArray<bool>(filename + "?tag=pointEnable");

		if(pointNum == 0)
		{
			if(houshu >= 600 && !quest[1])
			{
				quest[1] = true;
				UnlockAchievement(0);
			}
		}
		else if(pointNum == 1)
		{
			if(houshu >= 1200 && !quest[2])
			{
				quest[2] = true;
				UnlockAchievement(1);
			}
		}
		else if(pointNum == 2)
		{
			if(isYuryoban)
			{
				if(houshu >= 2700 && !quest[3])
				{
					quest[3] = true;
					UnlockAchievement(2);
				}
			}
		}
		else if(pointNum == 4)
		{

			// At point 4 a total of 10000 also unlocks line flag 4, saved at once, separately from
			// the point flags.
			if(houshu >= 10000)
			{
				bool[] lines = ES2.LoadArray<bool>(filename + "?tag=EnableLine");
				if(!lines[4])
				{
					lines[4] = true;
					UnlockAchievementLine(3);
					ES2.Save<bool>(lines,filename + "?tag=EnableLine");
				}
			}


				if(isYuryoban)
				{
					if(houshu >= 4500 && !quest[4])
					{
						quest[4] = true;
						UnlockAchievement(3);
					}
				}
		}
		else if(pointNum == 5)
		{
			if(isYuryoban)
			{
				bool[] rures = ES2.LoadArray<bool>(filename + "?tag=EnableRure");
				if(houshu >= 18000 && !rures[14])
				{
					rures[14] = true;
					UnlockAchievementRure(13);
					ES2.Save<bool>(rures,filename + "?tag=EnableRure");
				}
			}
		}

		ES2.Save<bool>(quest,filename + "?tag=pointEnable");
	}
	
	/// <summary>
	/// Unlocks line and lure flags for this catch. size is in centimetres and 0.394 converts it to
	/// inches, so 40 cm gives 15.76 and misses a 15.8 threshold while 41 cm gives 16.15 and passes.
	/// Both flag arrays are saved once at the end.
	/// </summary>
	void CheckQuest(bool isReaction,float size)
	{
		bool[] lines = ES2.LoadArray<bool>(filename + "?tag=EnableLine");
		string timesycle = ES2.Load<string>(filename + "?tag=timesycle");
		bool[] rures = ES2.LoadArray<bool>(filename + "?tag=EnableRure");
		string season= ES2.Load<string>(filename + "?tag=season");
		if(pointNum == 2)
		{
			if(isReaction)
			{
				if(!lines[1])
				{
					lines[1] = true;
					UnlockAchievementLine(0);
				}
			}

			// Lure flag k is paired with lure achievement k - 1 throughout, for example rures[6]
			// with achievement 5.
			if(size * 0.394f >= 15.8f)
			{
				if(!lines[2])
				{
					lines[2] = true;
					UnlockAchievementLine(1);
				}

				if(size * 0.394f >= 19)
				{
					if(!rures[6])
					{
						rures[6] = true;
						UnlockAchievementRure(5);
					}
				}
			}
		}
		else if(pointNum == 3)
		{
			if(size * 0.394f >= 19f)
			{
				if(!lines[3])
				{
					lines[3] = true;
					UnlockAchievementLine(2);
				}
			}
		}


		
		
		else if(pointNum == 4)
		{
			if(size * 0.394f >= 24f)
			{
				if(!rures[4])
				{
					UnlockAchievementRure(3);
					rures[4] = true;
				}
			}
		}
		else if(pointNum == 5)
		{
			if(isYuryoban)
			{
				if(chatched == 2)
				{
					if(!lines[5])
					{
						lines[5] = true;
						UnlockAchievementLine(4);
					}
				}
			}
		}


		
		// This check runs at every point. 30 cm gives 11.82 inches, which passes 11.8.
		if(size * 0.394f >= 11.8f)
		{
			if(!rures[2])
			{
				rures[2] = true;
				UnlockAchievementRure(1);
			}
		}


		// The type checked is the lure object's own, not currentRure. Grab has no unlock.
		switch(this.rure.type)
		{
		case RureType.popper:

			if(currentWeather == "Rain")
			{
				if(!rures[1])
				{
					rures[1] = true;
					UnlockAchievementRure(0);
				}
			}
			break;
		case RureType.grab:
			break;
		case RureType.minor:
			if(timesycle == "Noon")
			{
				if(size * 0.394f >= 15.8f)
				{
					if(!rures[5])
					{
						rures[5] = true;
						UnlockAchievementRure(4);
					}
				}
			}
			break;
		case RureType.crank:
			if(isYuryoban)
			{
				if(season == "Spring")
				{
					if(!rures[13])
					{
						rures[13] = true;
						UnlockAchievementRure(12);
					}
				}
				
				// The crank unlock needs saved record slot 4 to be at least 5.
				int[] records = ES2.LoadArray<int>(filename + "?tag=records");
				
				if(records[4] >= 5)
				{
					if(size * 0.394f >= 15.8f)
					{
						if(!lines[6])
						{
							lines[6] = true;
							UnlockAchievementLine(5);
						}
					}
				}
			}
			break;
		}

		ES2.Save<bool>(lines,filename + "?tag=EnableLine");
		ES2.Save<bool>(rures,filename + "?tag=EnableRure");
	}

	/// <summary>
	/// Forwards a splash request to the splash handler.
	/// </summary>
	public void SplashAT(Vector3 position,float size,float sizeScale)
	{
		splash.SetSplashAt(position,size,sizeScale);
	}



	/// <summary>
	/// Triggers time up at once.
	/// </summary>
	public void Test()
	{
		isTapped  = false;
		TimeUp();
	}
	
	/// <summary>
	/// Lands a fixed 12 cm, 0.25 kg catch through the full OnLanded path.
	/// </summary>
	void Stop()
	{
		OnLanded(12f,0.25f,false);
	}
}
