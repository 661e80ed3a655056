/*
 * Drives one fish through its behaviour states: roaming near a home point, noticing and chasing
 * the lure, biting, the strike window, the fight after a hook, returning home and landing.
 * Repeating invokes of StateManager (while idle) and StateManager2 (while chasing) roll the dice
 * that call SetState, and SetState both switches the state and starts or cancels those invokes.
 * Update then moves and turns the fish every frame for the current state, reading line slack and
 * tension from LineScript and TentionMeter. SetDirection, SetDirectionRay2, SetSpeed and
 * GetPowerOnMoving pick direction, speed and resistance in the fight, while GameManager receives
 * callbacks for UI, sound and game state. Init, SetPos and ReInitByRure supply the size, roaming
 * box and rates that these rolls read.
 */
using System;
using UnityEngine;

// 魚プレハブ操作（行動ステート）
public class Bass : MonoBehaviour
{
    //////////////////////////////////////////
    // bassState
    //////////////////////////////////////////
    public enum BassState
    {
        /// <summary>
        /// Idle state: Update roams toward swimingPositon and StateManager polls for the lure;
        /// hide() acts only in this state.
        /// </summary>
        wait,       //待機
        /// <summary>
        /// Chase state: StateManager2 rolls give-up and bite each repeatingNum seconds while Update
        /// swims toward target in bursts.
        /// </summary>
        chaise,     //追跡
        bite,       //噛み付き
        /// <summary>
        /// fookedb is the strike window before the hook is decided; fookedc is the fight that
        /// follows a positive hook level from FookEnd.
        /// </summary>
        fookedb,    //フック
        fookedc,    //バス移動
        back,       //離す
        /// <summary>
        /// Landing state, entered through SetRandingMode; Update stops surface effects and shows
        /// the result once.
        /// </summary>
        randing,    //水面
    }


    //////////////////////////////////////////
    // GameObjectコンポーネント
    //////////////////////////////////////////
    private RureScript rure; // ルアー
    /// <summary>
    /// Set to the lure transform in Start; chase and bite steering in Update read its position
    /// every frame.
    /// </summary>
    public Transform target; // 移動先
    /// <summary>
    /// Reference frame for most distance and direction rules: InverseTransformPoint(...).z is how
    /// far ahead of the player the fish is, compared against 15, 16, 17, 20 and 50 in several
    /// places, and TransformDirection turns forward, left, right and down into world directions for
    /// the fight.
    /// </summary>
    private Transform player; // プレイヤー

    public Transform mousePoint; // マウスポイント(バスの頭の部分)
    /// <summary>
    /// Home point from SetPos; SetState(back) tweens the fish here and OnBackToInitPos turns it
    /// idle on arrival.
    /// </summary>
    public Vector3 initPositon; // 初期位置
    /// <summary>
    /// Current roaming destination while idle; Update walks toward it and draws a new random point
    /// inside the minimum/maximun box on arrival.
    /// </summary>
    public Vector3 swimingPositon; // 泳ぐ定め
    public BassState state; // ステート
    public GameManager manager; // ゲームマネージャー
    /// <summary>
    /// True from entering fookedb until FoockOff or LineBreaked ends the fight.
    /// </summary>
    public bool isBytedBass; // 水面ヒット判定
    public Animation anim; // アニメーション
    public GameObject BassObj;  //非表示用
    /// <summary>
    /// Give-up threshold for the 1..100 roll in StateManager2; ReInitByRure sets 0 to 5 by
    /// activity, and 0 means that roll can never abandon the chase.
    /// </summary>
    private int modoriritsu; // リール時、ルアーへの戻り率[20141013]
    ////////////////////////////////////////////
    // 各コンポーネント
    ////////////////////////////////////////////
    public float length = 100.0f; // 体長
    /// <summary>
    /// Replaced by Init or SetParams from the length band; it drives scale, drawPowerNotMove,
    /// yJyougen, the coast decay and the lucky-hook chance in FookEnd.
    /// </summary>
    public float weight = 10.0f; // 体重
    /// <summary>
    /// Wariness. ReInitByRure clamps it to 1..10 and ChakusuiSure caps it at 10; StateManager uses
    /// it to widen the dice range for big-lure chases.
    /// </summary>
    public int sureValue = 5; // 見切り度
    /// <summary>
    /// Expected 1..10: ChakusuiSure switches on it, and SetDirectionRay2 scales jump, feint and
    /// sideways odds by 10 - smartLevel.
    /// </summary>
    public int smartLevel = 2; // 賢さ
    /// <summary>
    /// Activity. After ReInitByRure it is 1..10 and selects that method's row of bite, short-bite,
    /// rechase and give-up rates; SetDirection also uses it for the bite-time speed tier.
    /// </summary>
    public int kassei = 2; // 活性

    /// <summary>
    /// Base per-frame chase step; Update multiplies it by dist / 5 clamped to 0.2..2.5, and the
    /// approach after the bite state starts uses 1.5 times it.
    /// </summary>
    private float chaseSpeed = 0.1f; // 微調整 追いかけ速度
    public float fookedPower = 0.1f; // 微調整　フッキング力
    public int power = 100; // 魚の元気いっぱいさ
    //////////////////////////////////////////
    // 移動場所
    //////////////////////////////////////////
    // 移動できる最大最少の座標
    private Vector3 minimum = new Vector3(0, 0, 0);
    /// <summary>
    /// Corners of the roaming box built by SetPos around initPositon; each roaming target is drawn
    /// per axis between them, and both stay zero until SetPos runs.
    /// </summary>
    private Vector3 maximun = new Vector3(0, 0, 0);

    //////////////////////////////////////////
    // 移動時間
    //////////////////////////////////////////
    public float movingTime; // movingになる時間
    /// <summary>
    /// Bounds of the random pause that SetState(chaise) and the chase branch of Update draw before
    /// the next swim burst toward the lure.
    /// </summary>
    private float movingTimeMin = 0.1f; // 微調整 最小の時間
    private float movingTimeMax = 1.5f; // 微調整 最大の時間
    private float fookingTimeMin = 0.5f; // 微調整 フッキング時間の最小値
    private float fookingTimeMax = 2.0f; // 微調整 フッキング時間の最大値

    //////////////////////////////////////////
    // 魚の状態変化
    //////////////////////////////////////////
    private float yJyougen = -0.8f; // Y軸上限
    /// <summary>
    /// Period in seconds of both the StateManager and StateManager2 repeating invokes; ReInitByRure
    /// resets it to 0.5.
    /// </summary>
    private float repeatingNum = 0.5f; // 再帰呼出し間隔[20141013]

    //////////////////////////////////////////
    // ベクトル計算用
    //////////////////////////////////////////
    Vector3 vec = new Vector3(0, 0, 0);

    //////////////////////////////////////////
    // bassState
    //////////////////////////////////////////
    private int biteriritsu = 10; // chaiseから噛みつき移行確率
    /// <summary>
    /// Vertical gap limit for lure detection in StateManager. ReInitByRure sets it together with
    /// ninshikiRureX from water state and lure colour, for example 2.7 and 10 in clear water with a
    /// natural lure.
    /// </summary>
    private float ninshikiRureY = 1.7f; // ルアーYに反応確立
    /// <summary>
    /// Compared with the full 3D distance to the lure, not only the horizontal part: a fish 1.0
    /// below and 3.4 across from the lure is 3.54 away, so with a limit of 3.5 it ignores the lure.
    /// </summary>
    private float ninshikiRureX = 3.5f; // ルアーXZに反応確立
    /// <summary>
    /// Sum of player-relative unit vectors built by SetDirectionRay2 and SetBiteDirection. It is
    /// not normalised, so forward plus right plus down has length about 1.73 and moves that much
    /// faster per frame than a single axis at the same swimingSpeed.
    /// </summary>
    public Vector3 swimingDirection = new Vector3(0, 0, 0); // 泳ぐ方向ベクトル
    /// <summary>
    /// Level target rotation set when a roaming leg ends; the idle drift in Update eases toward it
    /// while the fish is not turning.
    /// </summary>
    Quaternion wantedRotation = Quaternion.identity; // 希望する向き
    public float cast = 10.0f;   // キャストパワー

    //////////////////////////////////////////
    // 魚の方向転換機能
    //////////////////////////////////////////
    bool isTurning; // 方向転換中かを表現するフラグ
    /// <summary>
    /// Time.time stamp that fookedb compares with movingTime to end the strike window and chase
    /// compares to end a pause; in fookedc the drag branch also adds deltaTime to it.
    /// </summary>
    private float waitingTime = 0.0f; // ステート:回遊やステート:追跡のためのUnity内時間を代入
    /// <summary>
    /// Start of a rest period in the fight; once Time.time exceeds it by movingTime, fookedc Update
    /// picks a new direction for a resting fish.
    /// </summary>
    private float waitingTime2 = 0.0f; // ステート:回遊やステート:追跡のためのUnity内時間を代入

    //////////////////////////////////////////
    // 追跡速度用
    //////////////////////////////////////////
    private float dist; // 自分とtargetとの距離を求める
    private float speed; // 速度用

    //////////////////////////////////////////
    // フッキング
    //////////////////////////////////////////
    private int foockedPower;
    /// <summary>
    /// Strike strength summed by SetFook during fookedb and reset by OnFirstByte; FookEnd maps it
    /// to hook levels with cut points at 10, 100, 200, 600 and 800.
    /// </summary>
    private float foockPower; // フッキング力の累計
    private float rodPower;

    //////////////////////////////////////////
    // ジャンプ
    //////////////////////////////////////////
    private bool JumpOrder; // [20141101]
    /// <summary>
    /// Jump phases: JumpOrder hands fookedc Update to the jump sequence, isNear marks that Jump has
    /// fired at the surface, and isJumped marks the switch from rising to falling.
    /// </summary>
    private bool isJumped;  // [20141101]
    private bool isShotted; // ジャンプ中[20141101]
    /// <summary>
    /// Seconds into the current jump phase; Update adds deltaTime and resets it at each phase
    /// change, and every phase lasts half a second before moving on.
    /// </summary>
    private float jumpingTime = 2.0f;
    private float highestPoint = 2f;  // 計算用
    /// <summary>
    /// Height at the top of the rise, used as the start value of the falling ease back down to
    /// -1.6.
    /// </summary>
    private float prevY; // [20141101]
    private bool isNear; // 条件成立用 [20141101]
    /// <summary>
    /// Set when the repeating Splash invoke and surface sound start, so they are not started twice;
    /// the branches that leave the surface clear it together with CancelInvoke("Splash").
    /// </summary>
    private bool isSplashed;
    /// <summary>
    /// Companion mover whose isActioning and isInitpos flags gate the surface struggle and
    /// resistance swim started from this class.
    /// </summary>
    public BassMover mover;
    /// <summary>
    /// Coasting flag: set when the tip distance stops growing after a drag run, so the resting fish
    /// keeps drifting toward the rod tip at a decaying coastSpeed until that speed goes negative.
    /// </summary>
    private bool isKansei;

    //////////////////////////////////////////
    // 視点用
    //////////////////////////////////////////
    Vector3 LookTarget = Vector3.zero;
    /// <summary>
    /// Slerp rate for turning toward LookTarget; at 60 frames per second 3.1 × deltaTime covers
    /// about 5% of the remaining angle each frame.
    /// </summary>
    float damping = 3.1f;

    private Vector3 houkou = Vector3.up;
    private float endTime = 0.1f; // 終了時間

    /// <summary>
    /// Zero means no hook; FookEnd sets 1..5 and only a positive level moves the fish on to
    /// fookedc.
    /// </summary>
    private int fookLevel;
    /// <summary>
    /// Rod tip distance at the end of the previous fookedc frame; comparing the current distance
    /// with it tells whether the fish is taking line. Zero means not measured yet, and Drag(true)
    /// and the drag detection both wait for a value.
    /// </summary>
    private float prevLine;
    /// <summary>
    /// Stops FookEnd from running more than once per strike window; OnFirstByte clears it for each
    /// new bite.
    /// </summary>
    private bool isFoocked;
    /// <summary>
    /// Number of resistance rounds in the hold action before it must switch to run;
    /// SetTeikou(false) sets it to 1, 2 or 3 from the stamina ratio.
    /// </summary>
    private int endNum = 2; // 微調整　終了回数

    /// <summary>
    /// Marks a reaction bite started from StateManager; OnFirstByte then skips the short-bite roll,
    /// and ShowResult passes the flag to OnLanded.
    /// </summary>
    private bool isReationByted;

    private Vector3 pow = Vector3.zero;
    /// <summary>
    /// Amount taken from LineScript.L on each frame the player reels during the bite and fight
    /// states.
    /// </summary>
    private float reelingPowerLine = 0.05f; // 微調整　リール時にかかる力

    private bool isJumping;
    /// <summary>
    /// While idle it means moving toward swimingPositon, while chasing it means a swim burst, and
    /// in fookedc it means the fish is running along swimingDirection. Swim and Waite leave it
    /// alone in fookedb and fookedc, so in the fight SetDirectionRay2, JumpNow, LifeZero and the
    /// rest branch of SetDirection set it directly.
    /// </summary>
    public bool isSwimming;

    private bool isShortByte;
    private RaycastHit hit;
    public Vector3 drawDirection = new Vector3(0, 0, 1);
    /// <summary>
    /// Peak pull speed toward the rod tip for a fish that is not swimming; Init sets it to 5 + (12
    /// - weight) × 5.957, so weight 12 gives 5 and weight 2 gives about 64.6.
    /// </summary>
    public float drawPowerNotMove = 7; // 微調整 魚が何も動いていない時の、プレイヤーへの引っ張る力

    /// <summary>
    /// Per-frame step along swimingDirection; SetSpeedLow, Mid and High set 0.1, 0.15 and 0.2, and
    /// FookEnd zeroes it at the hook until the next speed pick.
    /// </summary>
    private float swimingSpeed = 0.1f;     // 微調整 泳ぐ速度
    /// <summary>
    /// Direction flags from the last pick; GetPowerOnMoving reads them to decide whether the fish
    /// keeps full speed once tension passes the break point.
    /// </summary>
    private bool isLeft; //
    private bool isRight; //
    private bool isDown; //
    private bool isOku; //
    /// <summary>
    /// Percent chance, after a dropped bite, that the fish comes back for the lure through ReChase
    /// three seconds later.
    /// </summary>
    private int reChaseRitsu = 20; // 微調整 
    /// <summary>
    /// Percent chance that a bite is short: the fish stays in bite and lets go after a short timer
    /// instead of entering fookedb.
    /// </summary>
    private int shortByteRitsu = 40; // bite噛み付き比率
    /// <summary>
    /// When true, SetDirection runs LifeZero instead of picking a direction, and a resting fish in
    /// fookedc is landed once it is within 15 ahead of the player.
    /// </summary>
    public bool isLifeZero; // LifeZero

    /// フッキングコンポーネント
    private float ByteTimeMin = 1f; // 
    private float ByteTimeMax = 3f; // 
    /// <summary>
    /// Range of the short bite timer after which OnDropOut fires; ReInitByRure leaves this pair
    /// unchanged.
    /// </summary>
    private float ShortByteTimeMin = 0.9f; // 
    private float ShortByteTimeMax = 1.5f; // 


    /// 戦闘コンポーネント
    public int sureVal;

    /// <summary>
    /// Set when manager.isRodRightOnJump() reports true during a jump; if it is still false at
    /// splash-down, a roll of 0.01 + 0.059 × difficulty may shake the hook.
    /// </summary>
    private bool isRodDowned;

    /// <summary>
    /// Marks that lure contact in the current bite has been handled; OnCollisionEnter only reacts
    /// while it is false, and the bite branch of Update switches from approaching to holding once
    /// it is true.
    /// </summary>
    private bool isByte;

    /// <summary>
    /// While true, fookedc Update returns before moving the fish, and SetDirection skips the rest
    /// roll of SetSpeed and goes straight to SetDirectionRay2; every return path of
    /// SetDirectionRay2 and SetBiteDirection clears it.
    /// </summary>
    public bool DontMove;

    /// <summary>
    /// Activity and wariness as given to Init; ReInitByRure scales these bases rather than the
    /// current values, so repeated calls do not compound.
    /// </summary>
    private int kasseiIni = 0;
    private int sureIni = 0;
    /// <summary>
    /// Guard so SwimFight plays the head-shake clip once; Swim clears it.
    /// </summary>
    private bool isKubiFuri;
    //@New[20141013]
    public void SetParams(float length)
    {
        // Weight comes from a random range for the length's 10-unit band, then the model scales
        // linearly with weight: 1.5 - 0.0973 × (12 - weight), so weight 12 gives 1.5 and weight
        // 0.3 about 0.36.
        this.length = length;
        // Bands are half-open, so length 20 falls in the 20 to 30 band; neighbouring weight ranges
        // overlap, for example 0.5 to 0.55 appears in both the 20 and 30 bands.
        if (length < 20.0f)
        {
            weight = UnityEngine.Random.Range(0.25f, 0.4f);
        }
        else if (length >= 20.0f && length < 30.0f)
        {
            weight = UnityEngine.Random.Range(0.5f, 0.55f);
        }
        else if (length >= 30.0f && length < 40.0f)
        {
            weight = UnityEngine.Random.Range(0.5f, 0.8f);
        }
        else if (length >= 40.0f && length < 50.0f)
        {
            weight = UnityEngine.Random.Range(1.0f, 1.5f);
        }
        else if (length >= 50.0f && length < 60.0f)
        {
            weight = UnityEngine.Random.Range(2.0f, 3.5f);
        }
        else if (length >= 60.0f && length < 70.0f)
        {
            weight = UnityEngine.Random.Range(3.0f, 5.0f);
        }
        else if (length >= 70.0f && length < 80.0f)
        {
            weight = UnityEngine.Random.Range(6.0f, 9.0f);
        }
        else if (length >= 80.0f && length < 90.0f)
        {
            weight = UnityEngine.Random.Range(8.0f, 10.0f);
        }
        else if (length >= 90.0f && length < 100.0f)
        {
            weight = UnityEngine.Random.Range(9.0f, 12.0f);
        }
        else if (length >= 100.0f)
        {
            weight = UnityEngine.Random.Range(10.0f, 12.0f);
        }
        /////////////////////////////////////////////////
        float scale = 1.5f - (0.0973f * (12 - weight));
        this.gameObject.transform.localScale = new Vector3(scale, scale, scale);
    }

    //** 見切り度を賢さに応じて加算
    public void ChakusuiSure()
    {
        // Adds a random amount whose range grows with smartLevel, using Unity's integer Range
        // whose upper bound is excluded, then caps at 10. Example: smartLevel 8 adds 3, 4 or 5, so
        // sureValue 5 becomes 8, 9 or 10. A smartLevel outside 1..10 adds nothing. SetState(back)
        // calls this when a chase or hook ends, so each failed approach raises sureValue.
        int ramdomNum = 0;
        switch (smartLevel)
        {
            case 1:
                ramdomNum = UnityEngine.Random.Range(0, 2);
                break;
            case 2:
                ramdomNum = UnityEngine.Random.Range(0, 2);
                break;
            case 3:
                ramdomNum = UnityEngine.Random.Range(0, 3);
                break;
            case 4:
                ramdomNum = UnityEngine.Random.Range(1, 4);
                break;
            case 5:
                ramdomNum = UnityEngine.Random.Range(1, 5);
                break;
            case 6:
                ramdomNum = UnityEngine.Random.Range(1, 5);
                break;
            case 7:
                ramdomNum = UnityEngine.Random.Range(3, 5);
                break;
            case 8:
                ramdomNum = UnityEngine.Random.Range(3, 6);
                break;
            case 9:
                ramdomNum = UnityEngine.Random.Range(3, 7);
                break;
            case 10:
                ramdomNum = UnityEngine.Random.Range(3, 8);
                break;
        }
        sureValue += ramdomNum;
        if (sureValue >= 10)
        {
            sureValue = 10;
        }
    }

    //////////////////////////////////////////
    // シーン開始時に処理する記述
    //////////////////////////////////////////

    void Start()
    {
        // The swim clip speed set here is also restored in SetState(back) and OnBackToInitPos,
        // since the fight speed tiers change it to 8 or 12.
        anim["bass_swim"].speed = 4;
        anim["bass_stay"].speed = 2;
        anim["bass_bite"].speed = 8;
        
        // Start overwrites any manager passed to Init with the tagged GameManager, then takes the
        // lure and player from it and aims target at the lure.
        manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>(); // TagがManagerのオブジェクトからGameManagerを取得
        rure = manager.GetRure(); // ルアー取得
        // Kinematic, so physics forces do not move the fish; every movement comes from Translate,
        // MoveTowards, direct position writes or iTween.
        rigidbody.isKinematic = true;
        target = rure.transform;
        player = manager.GetPlayer(); // プレイヤー取得
        ActiveBassBrain();
    }
    //////////////////////////////////////////
    // 魚の脳を起動
    //////////////////////////////////////////

    public void ActiveBassBrain()
    {
        // Shows the model if hidden, re-enables Update and starts StateManager every repeatingNum
        // seconds after 0.2 s. InvokeRepeating adds another schedule if one is already running,
        // which is why hide(false) cancels StateManager before calling this.
        if (!BassObj.activeSelf)
        {
            NGUITools.SetActive(BassObj, true); // 表示用
        }
        this.enabled = true;
        isByte = false;
        isSwimming = false;
        InvokeRepeating("StateManager", 0.2f, repeatingNum); // 0.2秒後から、repeatingNum間隔でStateManagerを繰り返す
    }

    void Hide()
    {
        // Only an idle fish is hidden; a fish in any other state stays visible.
        if (state == BassState.wait)
        {
            isByte = false;
            isSwimming = false;
            state = BassState.wait;
            NGUITools.SetActive(BassObj, false);
        }
    }
    void HideVisible()
    {
        // Runs three seconds after VisbleBass(true); it drops the fish back to wait without
        // cancelling tweens and leaves the model visible.
        if (state != BassState.wait)
        {
            state = BassState.wait;
            isByte = false;
            isSwimming = false;
        }
    }
    public void VisbleBass(bool isHide)
    {
        // Hiding stops polling now and resets the state after three seconds; showing resets to
        // wait and restarts polling.
        if (isHide)
        {
            CancelInvoke("StateManager");
			Invoke("HideVisible",3f);
        }
        else
        {
            isSwimming = false;
            SetState(BassState.wait);
            ActiveBassBrain(); // 表示を戻す
           
        }
    }
    public void hide(bool isHide)
    {
        // Ignored unless the fish is idle, so a chasing or hooked fish cannot be hidden this way.
        if (state != BassState.wait)
        {
            return;
        }
        // Disabling the component stops Update, but invokes keep running on a disabled
        // MonoBehaviour, so StateManager is cancelled separately.
        if (isHide)
        {
            isByte = false;
            isSwimming = false;
			isSwimming = false;
			state = BassState.wait;
            CancelInvoke("StateManager");
            this.enabled = false;
        }
        else
        {
            CancelInvoke("StateManager");
            SetState(BassState.wait);
            ActiveBassBrain(); // 表示を戻す
        }
    }

    //////////////////////////////////////////
    // bassState用
    //////////////////////////////////////////
    public void SetState(BassState state)
    {
        /// fix[20141013]
        switch (state)
        {
            // Waite runs before the state field changes, so it checks the old state: coming from
            // fookedb or fookedc, isSwimming keeps its value.
            case BassState.wait:
                ///////////////////////////////////////
                Waite();
                this.state = BassState.wait;
                break;
            // Clearing isEbnableByte stops StateManager, in this or any fish sharing the lure,
            // from starting another approach; StateManager2 then starts at once and repeats every
            // repeatingNum seconds.
            case BassState.chaise:
                //////////////////////////////////////////
                if (rure != null)
                {
                    rure.isEbnableByte = false;
                    rure.OnChased();
                }
                InvokeRepeating("StateManager2", 0f, repeatingNum);
                isReationByted = false; // reationByte fold
                // player and RodTip are fetched again here because the chase and later fight code
                // read both.
                player = manager.GetPlayer(); // nullに備えて
                RodTip = manager.GetRodTip();
                ///////////////////////////////////////
                Waite();
                // First pause before a swim burst; the chase branch of Update compares Time.time -
                // waitingTime with it.
                movingTime = UnityEngine.Random.Range(movingTimeMin, movingTimeMax); // movingManger行動時間
                this.state = BassState.chaise;
                break;
            case BassState.bite:
                //////////////////////////////////////////
                if (rure != null)
                {
                    rure.isEbnableByte = false;
                    rure.OnChased();
                }
                ///////////////////////////////////////
                if (player == null)
                {
                    player = manager.GetPlayer();
                }
                if (RodTip == null)
                {
                    RodTip = manager.GetRodTip();
                }
                // Hands this transform to the manager; the bite branch of Update then steers
                // straight at the lure until OnCollisionEnter sets isByte.
                manager.SetBassTransform(this.gameObject.transform);
                this.state = BassState.bite;
                break;
            case BassState.fookedb:
                // Strike window: fookedb Update runs until waitingTime + movingTime, SetFook
                // collects strike power meanwhile, and then FookEnd decides the hook.
                isBytedBass = true;
                manager.SetBassTransform(this.gameObject.transform);

                this.state = BassState.fookedb;
                manager.state = GameState.bite;
                manager.SetRodBass(this);
                break;

            // Reached from FookEnd after a positive hook level; fookedc Update runs the fight each
            // frame from here on.
            case BassState.fookedc:
                Swim();
                manager.OnFooked();
                this.state = BassState.fookedc;
                break;

            // Resets fight speed, clip speed and jump flags, stops whichever poll the old state
            // ran, raises wariness after a failed approach or fight, and tweens home after a
            // random 0.5 to 2 second delay; arrival calls OnBackToInitPos.
            case BassState.back:
                isLifeZero = false;
                Swim();
                swimingSpeed = 0.1f;
                JumpOrder = false;
                isJumping = false;
                anim["bass_swim"].speed = 4;
                // These branches read the state the fish leaves; it becomes back after them.
                if (this.state == BassState.chaise)
                {
                    ChakusuiSure();
                    CancelInvoke("StateManager2");
                }
                else if (this.state == BassState.fookedb)
                {
                    ChakusuiSure();
                    CancelInvoke("StateManager2");
                }
                else if (this.state == BassState.fookedc)
                {
                    ChakusuiSure();
                    CancelInvoke("StateManager2");
                    manager.OnFoocked(false);
                }
                else
                {
                    CancelInvoke("StateManager");
                }
                this.state = BassState.back;

                isJumping = false;
                // The tween faces initPositon on the way, moves at a speed drawn from 0.5 to 1.0,
                // and calls OnBackToInitPos on this object when it arrives.
                iTween.MoveTo(gameObject, iTween.Hash("delay", (UnityEngine.Random.Range(0.5f, 2f)), "position",
                        initPositon, "looktarget", initPositon, "looktime", 1.0f, "easetype", iTween.EaseType.easeOutQuad, "speed", UnityEngine.Random.Range(0.5f, 1.0f), "oncomplete", "OnBackToInitPos", "oncompletetarget", this.gameObject));
                anim.Play("bass_swim");

                break;
        }
    }
    public void OnGroundTrigger()
    {
        // Ground contact makes a hooked fish pick a new direction; SetDirection(true) marks it
        // grounded, so SetDirectionRay2 skips the jump roll, while a fish in the strike window
        // uses SetBiteDirection.
        if (state == BassState.fookedc)
        {
            SetDirection(true);
        }
        else if (state == BassState.fookedb)
        {
            Debug.Log("OnGroundTrigger");
            SetBiteDirection();
        }
    }
    //////////////////////////////////////////
    // Initポジション辺に戻った時に使われる
    //////////////////////////////////////////
    public void OnBackToInitPos()
    {
        isReationByted = false; // isReationByteFrag off [*20141024*]
        isSwimming = false;
        JumpOrder = false;
        isByte = false;
        SetState(BassState.wait);
        anim["bass_swim"].speed = 4;
    }

    //////////////////////////////////////////
    // 追跡中の判定
    //////////////////////////////////////////
    void StateManager2()
    {
        // Runs every repeatingNum seconds while chasing; while the lure is out of the water it
        // does nothing and the chase simply continues.
        if (state == BassState.chaise) // bassのstateがchaiseの時
        {
            if (manager.rure.isOnWater)
            {
                // Ra is rolled once per tick and serves both the give-up test and the bite test.
                // With modoriritsu 3 and biteriritsu 4, values 1..3 abandon and 4..7 bite.
                int Ra = UnityEngine.Random.Range(1, 101);
                if (Ra <= modoriritsu)
                {
                    // Before GameManager.isCatched is set, fish shorter than 60 skip the give-up
                    // roll entirely.
                    if (GameManager.isCatched == false & length < 60)
                    {
                        return;
                    }
                    Debug.Log("state2 back");
                    manager.rure.isChased = false;
                    SetState(BassState.back);
                }
                else
                {
                    // With an isDekabass lure only fish longer than 50 may bite: Ra above the
                    // give-up range but within modoriritsu + biteriritsu bites, otherwise a
                    // separate 1-in-500 roll still can; fish of 50 or less keep chasing.
                    if (rure.isDekabass)
                    {
                        if (length > 50)
                        {
                            if (Ra <= modoriritsu + biteriritsu)
                            {
                                Debug.Log("state2 bite");
                                CancelInvoke("StateManager2");
                                SetState(BassState.bite);
                            }
                            else
                            {
                                if (UnityEngine.Random.Range(1, 501) == 1)
                                {
                                    CancelInvoke("StateManager2");
                                    SetState(BassState.bite);
                                }

                            }
                        }

                    }
                    else
                    {
                        // Before the first catch, fish shorter than 60 use a flat 10% bite roll
                        // per tick instead of Ra and return either way.
                        if (GameManager.isCatched == false & length < 60)
                        {
                            if (UnityEngine.Random.Range(1, 101) <= 10)
                            {
                                Debug.Log("state2 support");
                                CancelInvoke("StateManager2");
                                SetState(BassState.bite);
                            }
                            return;
                        }
                        if (Ra <= modoriritsu + biteriritsu)
                        {
                            Debug.Log("state2 bite" + biteriritsu);
                            CancelInvoke("StateManager2");
                            SetState(BassState.bite);
                        }
                    }
                }
            }

        }
    }

    //////////////////////////////////////////
    // 魚が回遊している時に使われる
    //////////////////////////////////////////
    void StateManager()
    {
        // Polls while idle. With the lure in the water and available, a fish inside the detection
        // range may start a chase or, for a reaction lure, a bite. With the lure out of the water,
        // the tick instead rolls a 1-in-31 chance to turn toward a new point in the roaming box.
        if (state == BassState.wait)
        {
            if (manager.rure.isOnWater)
            {
                if (rure.isEbnableByte && rure.isChased == false)
                {
                    if (Mathf.Abs(transform.position.y - rure.gameObject.transform.position.y) > ninshikiRureY)
                    {
                        return;
                    }
                    if (Vector3.Distance(transform.position, rure.gameObject.transform.position) > ninshikiRureX)
                    {
                        return;
                    }
                    // Same first-catch rule as StateManager2: before isCatched is set, any
                    // detected fish under 60 chases without a roll.
                    if (GameManager.isCatched == false & length < 60)
                    {
                        CancelInvoke("StateManager");
                        SetState(BassState.chaise);
                        return;
                    }
                    // Reaction lures skip the chase: a 1-in-5 roll goes straight to bite and marks
                    // it as a reaction bite.
                    if (rure.isReactionByte)
                    {
                        if (UnityEngine.Random.Range(1, 6) == 1)
                        {
                            isReationByted = true; // リアクションバイト [20141024]
                            CancelInvoke("StateManager");
                            SetState(BassState.bite);
                        }
                    }
                    else if (rure.isAppealing)
                    {
                        if (rure.isDekabass)
                        {
                            if (length > 50)
                            {
                                // The upper bound is excluded, so the chance is 1 in 3 × sureValue
                                // - 1; sureValue 4 gives Range(1, 12), a 1-in-11 chance per tick.
                                if (UnityEngine.Random.Range(1, (3 * sureValue)) == 1)
                                {
                                    CancelInvoke("StateManager");
                                    SetState(BassState.chaise);
                                }

                            }
                            else
                            {
                                // Fish of length 50 or less still chase an isDekabass lure, but
                                // only on a 1-in-500 roll per tick.
                                if (UnityEngine.Random.Range(1, 501) == 1)
                                {
                                    CancelInvoke("StateManager");
                                    SetState(BassState.chaise);
                                }

                            }
                        }
                        else
                        {
                            // With sureVal 8 the bound is 50 - 3 × 2 = 44, so 44 of the 100
                            // possible rolls start a chase.
                            if (UnityEngine.Random.Range(1, 101) <= 50f - (3 * (10 - sureVal)))
                            {
                                CancelInvoke("StateManager");
                                SetState(BassState.chaise);
                            }
                        }
                    }
                }
            }
            else
            {
                // Roaming only happens while the lure is out of the water and the fish is neither
                // swimming a leg nor turning.
                if (!isSwimming & !isTurning) // バスが泳いでいない & 方向転換中ではないなら
                {
                    if (UnityEngine.Random.Range(1, 32) == 1)
                    {
                        isTurning = true;
                        // Near the surface, above y -2, the new point keeps the current depth;
                        // deeper fish also draw a depth inside the box.
                        if (this.gameObject.transform.position.y > -2.0f)
                        {
                            swimingPositon = new Vector3(UnityEngine.Random.Range(minimum.x, maximun.x), transform.position.y, UnityEngine.Random.Range(minimum.z, maximun.z));
                        }
                        else
                        {
                            swimingPositon = new Vector3(UnityEngine.Random.Range(minimum.x, maximun.x), UnityEngine.Random.Range(minimum.y, maximun.y), UnityEngine.Random.Range(minimum.z, maximun.z));
                        }
                        SwimRandom();
                    }
                }
            }
        }//bassSate0
    }

    void SwimRandom()
    {
        // Turns toward swimingPositon over 0.5 s; isTurning blocks new roam picks and the idle
        // drift rotation until AfterLook clears it and starts the swim.
        isTurning = true;
        iTween.LookTo(this.gameObject, iTween.Hash("looktarget", swimingPositon, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc, "oncomplete", "AfterLook", "oncompletetarget", this.gameObject));
    }
    public void AfterLook()
    {
        isTurning = false;
        Swim();
    }

    public void SetFook(Vector2 idou, float strength)
    {
        // Counts strike input only in the strike window and while lineSlack is below -0.002, which
        // this class treats as tension. Vertical input counts fully when the fish heads straight
        // along the player's forward axis and half otherwise; sideways input adds half only when
        // it points the way the fish swims in player space. Example: strength 1, idou (0.2, 0.4),
        // fish heading right: 0.4 / 2 × 50 = 10 plus 0.2 / 2 × 50 = 5, so 15.
        if ((state == BassState.fookedb) && LineScript.lineSlack < -0.002f)
        {
            if (player.InverseTransformDirection(swimingDirection).x == 0)
            {
                if (idou.y != 0)
                {
                    foockPower += Mathf.Abs(idou.y) * strength * 50f;
                }
            }
            else
            {
                foockPower += ((Mathf.Abs(idou.y) / 2) * strength * 50f);

                if (idou.x != 0)
                {
                    if (player.InverseTransformDirection(swimingDirection).x < 0)
                    {
                        if (idou.x < 0)
                        {
                            foockPower += ((Mathf.Abs(idou.x) / 2f) * strength * 50f);
                        }
                    }
                    else
                    {
                        if (idou.x > 0)
                        {
                            foockPower += ((Mathf.Abs(idou.x) / 2f) * strength * 50f);
                        }
                    }
                }
            }
        }

    }

    //////////////////////////////////////////
    // ルアーに当たった時に使われる
    //////////////////////////////////////////
    void OnCollisionEnter(Collision collision)
    {
        // First contact with an object tagged Rure during bite starts the bite sequence once;
        // isByte keeps later contacts from restarting it.
        if (collision.gameObject.tag == "Rure")
        {
            Debug.Log("On Collide Rure");
            if (state == BassState.bite && !isByte)
            {
                isByte = true;
                OnFirstByte();
                if (rure.isFloating)
                {
                    manager.OnByteAudio();

                }
            }
        }
    }
    void Update()
    {
        // Per-state movement and facing each frame; all state changes come through SetState,
        // SetRandingMode or the invoked methods.
        switch (state)
        {
            case BassState.wait:
                {
                    // A roaming leg moves 0.05 per frame, slowing to 0.01 within 0.3 so it
                    // settles, and ends within 0.01: the fish levels its pitch, draws the next
                    // point and stops until StateManager turns it again.
                    if (isSwimming)
                    {
                        dist = Vector3.Distance(this.gameObject.transform.position, swimingPositon);
                        if (dist > 0.01f)
                        {
                            if (dist >= 0.3f)
                            {
                                speed = 0.05f;
                            }//dist0.3f
                            else
                            {
                                speed = 0.01f;
                            }
                            transform.Translate((swimingPositon - this.gameObject.transform.position).normalized * speed, Space.World);
                        }
                        else
                        {
                            wantedRotation = Quaternion.Euler(new Vector3(0f, this.transform.rotation.eulerAngles.y, this.transform.rotation.eulerAngles.z));
                            if (this.gameObject.transform.position.y < -3.3f)
                            {
                                swimingPositon = new Vector3(UnityEngine.Random.Range(minimum.x, maximun.x), transform.position.y, UnityEngine.Random.Range(minimum.z, maximun.z)); // 水底だったら次の移動位置のY軸は現在の高さのまま
                            }
                            else if (this.gameObject.transform.position.y > -2.0f)
                            {
                                swimingPositon = new Vector3(UnityEngine.Random.Range(minimum.x, maximun.x), transform.position.y, UnityEngine.Random.Range(minimum.z, maximun.z)); // 水面だったら次の移動位置のY軸は現在の高さのまま
                            }
                            else
                            {
                                swimingPositon = new Vector3(UnityEngine.Random.Range(minimum.x, maximun.x), UnityEngine.Random.Range(minimum.y, maximun.y), UnityEngine.Random.Range(minimum.z, maximun.z));
                            }
                            Waite();
                        }
                    }
                    else
                    {
                        // Between legs the fish drifts 0.001 per frame toward the last point and
                        // eases toward wantedRotation; the Lerp factor is Time.time × 0.0001, so
                        // it reaches 1 after 10,000 seconds.
                        if (wantedRotation != Quaternion.identity & !isTurning)
                        {
                            transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotation, (Time.time) * 0.0001f);
                        }
                        transform.Translate((swimingPositon - this.gameObject.transform.position).normalized * 0.001f, Space.World);
                    }
                    break;
                }
            case BassState.chaise:
                {
                    // The chase is driven only while target is set; Start aims it at the lure.
                    if (target != null)
                    {
                        LookTarget = target.position; // 視点
                        dist = Vector3.Distance(this.gameObject.transform.position, target.position);
                        Debug.Log("chase dist" + dist);
                        // The stop distance grows with body scale: 1.5 + 1.34 × (scale - 0.3), so
                        // scale 1.0 stops about 2.44 from the lure. Inside it the fish waits and
                        // waitingTime is refreshed, so the next burst starts movingTime after it
                        // leaves that zone.
                        if (dist > (1.5f + (1.34f * (transform.localScale.x - 0.3f))))
                        {
                            // Speed follows distance as chaseSpeed × dist / 5, clamped to 0.2 to
                            // 2.5 times chaseSpeed; at distance 6 that is 0.1 × 1.2 = 0.12 per
                            // frame.
                            if (dist / 5.0f > 2.5f)
                            {
                                speed = chaseSpeed * 2.5f;
                            }
                            else if (dist / 5.0f < 0.2f)
                            {
                                speed = chaseSpeed * 0.2f;
                            }
                            else
                            {
                                speed = chaseSpeed * (dist / 5.0f);
                            }
                            if (isSwimming)
                            {
                                // Aims slightly below the target, by 0.234 without a lure script
                                // and by 0.6 under a floating lure, so the fish approaches from
                                // underneath.
                                if (rure == null)
                                {
                                    vec.x = target.position.x;   //目的の方向ベクトルを入れて,バスを移動する
                                    vec.y = target.position.y - 0.234f;
                                    vec.z = target.position.z;
                                    transform.Translate((vec - this.gameObject.transform.position).normalized * speed, Space.World);
                                }// isSwim if
                                else
                                {
                                    // A fish that follows the lure to within 16 ahead of the
                                    // player turns for home; the rest of this frame's move and
                                    // turn still run.
                                    if (player.InverseTransformPoint(this.gameObject.transform.position).z < 16.0f)
                                    {
                                        SetState(BassState.back);
                                    }
                                    if (rure.isFloating)
                                    {
                                        vec.x = target.position.x;   //目的の方向ベクトルを入れて,バスを移動する
                                        vec.y = target.position.y - 0.6f;
                                        vec.z = target.position.z;
                                        transform.Translate((vec - this.gameObject.transform.position).normalized * speed, Space.World);

                                    }
                                    else
                                    {
                                        transform.Translate((target.transform.position - this.gameObject.transform.position).normalized * speed, Space.World);
                                    }


                                }
                            }
                            else
                            {
                                // The chase moves in bursts: after each pause of movingTime, Swim
                                // sets isSwimming and the fish moves every frame until the near
                                // branch calls Waite.
                                if ((Time.time - waitingTime) > movingTime) // movingTimeが過ぎたら泳ぎ始める
                                {
                                    movingTime = UnityEngine.Random.Range(movingTimeMin, movingTimeMax);
                                    Swim();
                                }
                            }
                        }//if dist isnear
                        else
                        {
                            Debug.Log("chase dist near");
                            waitingTime = Time.time;
                            Waite();
                        }
                        transform.rotation = Quaternion.Slerp(transform.rotation,
											Quaternion.LookRotation(LookTarget - transform.position), Time.deltaTime * damping);
                    } // targetがNULLだったら何もしない
                    break;
                }
            case BassState.bite:
                // Before contact the fish closes on the lure at 1.5 × chaseSpeed and turns home
                // within 16 of the player. After contact, which here means a short bite since full
                // and reaction bites switch to fookedb, it holds on while the line is checked.
                if (!isByte)
                {
                    Debug.Log("bite near");
                    if ((player.InverseTransformPoint(this.gameObject.transform.position).z < 16.0f))
                    {
                        SetState(BassState.back);
                    }
                    // 視点
                    LookTarget = target.transform.position;
                    vec = target.transform.position;
                    transform.Translate((vec - this.gameObject.transform.position).normalized * (chaseSpeed * 1.5f), Space.World);
                }
                else
                {
                    if (this.gameObject.transform.position.y > yJyougen)
                    {
                        drawDirection.y = 0;
                    }
                    // During a short bite, slack below -1.5 while reeling ends the bite at once
                    // through OnDropOut, cancelling the timed drop scheduled by SetByteTime.
                    if (LineScript.lineSlack < -1.5f)
                    {
                        if (isReeling)
                        {
                            CancelInvoke("OnDropOut");
                            OnDropOut();
                        }

                    }
                    else
                    {
                        if (isReeling)
                        {
                            LineScript.L -= reelingPowerLine;
                        }
                    }

                    LookTarget = this.gameObject.transform.position + 10.0f * swimingDirection;
                    this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, swimingDirection, 0.2f * Time.deltaTime);

                }
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(LookTarget - transform.position), Time.deltaTime * damping);
                break;

            // Strike window. Below -4.5 a downward heading is flattened. When the window ends
            // FookEnd runs once; before that, tension hands movement to GetPowerOnMoving, and
            // slack lets the fish swim along swimingDirection.
            case BassState.fookedb:
                if (this.gameObject.transform.position.y < -4.5f && isDown)
                {
                    swimingDirection.y = 0;
                }

                if ((Time.time - waitingTime) > movingTime)
                {
                    if (!isFoocked)
                    {
                        FookEnd(); // バイト時間が過ぎたらフッキング判定
                    }

                }
                else
                {
                    if (LineScript.lineSlack < 0)
                    {
                        if (isReeling)
                        {
                            GetPowerOnMoving(drawDirection);

                        }
                        else
                        {
                            GetPowerOnMoving(drawDirection);
                        }
                    }
                    else
                    {
                        LookTarget = this.gameObject.transform.position + 10.0f * swimingDirection;
                        transform.Translate(swimingDirection * swimingSpeed, Space.World);
                        this.transform.rotation = Quaternion.Slerp(this.transform.rotation,
												Quaternion.LookRotation(LookTarget - this.transform.position), Time.deltaTime * damping);
                    }
                }
                break;

            // Fight loop. A jump order takes priority; otherwise DontMove freezes the fish, and
            // the rest splits on isSwimming: a running fish fights the line and may trigger the
            // drag, a resting fish is pulled toward the rod tip or coasts after a drag run.
            // prevLine and the facing slerp at the end run for every branch except DontMove.
            case BassState.fookedc:
                {
                    if (JumpOrder)
                    {
                        if (isReeling)
                        {
                            LineScript.L -= reelingPowerLine;
                        }
                        // After Jump fires at the surface, the rise runs for half a second on
                        // Equations.EaseOutCubic, then the fall eases from prevY back to -1.6;
                        // splash-down restores swimming, may shake the hook and picks a new
                        // direction.
                        if (isNear)
                        {
                            if (isJumped)
                            {
                                if (this.transform.position.y > -1.6f)
                                {
                                    this.transform.position = new Vector3(this.transform.position.x, Equations.EaseInCubic(jumpingTime, prevY, -1.6f, 0.5f), this.transform.position.z);
                                }
                                if (manager.isRodRightOnJump())
                                {
                                    manager.AlertJump(true);
                                    isRodDowned = true;
                                }
                                if (this.gameObject.transform.position.y < -1.6f)
                                {
                                    manager.SetNavi(true, false, false, true);
                                    manager.SplashAT(new Vector3(this.transform.position.x, 0, this.transform.position.z), 0.75f, this.transform.localScale.x);
                                    this.transform.rotation = Quaternion.Euler(Vector3.zero);
                                    AudioController.Play("jumpbass", this.transform.position); // ジャンプ着水音
                                    Swim();
                                    JumpOrder = false;
                                    isSplashed = false;
                                    jumpingTime = 0f;
                                    if (isRodDowned == false)
                                    {
                                        // The shake chance grows with difficulty as 0.01 + 0.059 ×
                                        // difficulty, so difficulty 5 gives about 0.305.
                                        if (UnityEngine.Random.value < 0.01f + 0.059f * TentionMeter.difficulty)
                                        {
                                            FoockOff(false);
                                        }
                                    }
                                    Debug.Log("Jump finish");
                                    manager.isBassJumping = false;
                                    SetDirection(false);
                                    manager.AlertJump(true);
                                }
                            }
                            else
                            {
                                this.transform.position = new Vector3(this.transform.position.x, Equations.EaseOutCubic(jumpingTime, 0, 1, 0.5f), this.transform.position.z);
                                if (jumpingTime > 0.5f)
                                {
                                    prevY = this.transform.position.y;
                                    isJumped = true;
                                    anim.Play("bass_jump2");
                                    jumpingTime = 0.0f;
                                }
                                if (manager.isRodRightOnJump())
                                {
                                    isRodDowned = true;
                                    manager.AlertJump(true);
                                }
                            }
                            jumpingTime += Time.deltaTime;
                        }
                        else
                        {
                            // Before the jump the fish rises at 2 per second; once above y 0 it
                            // starts surface splashes and, after half a second up there, calls
                            // Jump, which sets isNear.
                            if (this.gameObject.transform.position.y > 0)
                            {
                                if (Alert.isAlerting)
                                {
                                    manager.AlertJump(true);
                                }
                                if (!isSplashed)
                                {
                                    isSplashed = true;
                                    InvokeRepeating("Splash", 0.1f, 0.3f); // スプラッシュ
                                }
                                if (jumpingTime > 0.5f)
                                {
                                    manager.AlertJump(false);
                                    Jump();
                                }
                                jumpingTime += Time.deltaTime;
                            }else{
                                LookTarget = this.gameObject.transform.position + 10.0f * Vector3.up;
                                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, LookTarget,
								                                                    Time.deltaTime * 2);
                                transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(LookTarget - transform.position), Time.deltaTime * damping);
                            }
                        }

                    }
                    else
                    {
                        if(DontMove)
                        {
                          Debug.Log("DontMove");
                            return;
                        }
                        if (isLifeZero)
                        {
                            SetDirection(false);
                        }
                        manager.DamageLine(isSwimming, isReeling);
                        // A downward heading is flattened below -4.5, so a running fish does not
                        // dive deeper than that.
                        if (this.gameObject.transform.position.y < -4.5f && isDown)
                        {
                            swimingDirection.y = 0;
                        }
                        if (isSwimming)
                        {
                            isDragging = false;
                            isKansei = false;
                            // Under tension near the surface a running fish starts the surface
                            // sound and splashes unless mover.isInitpos is set; sinking below
                            // yJyougen stops them again.
                            if (LineScript.lineSlack < 0)
                            {
                                if (this.gameObject.transform.position.y > yJyougen)
                                {
                                    if (!isSplashed & !mover.isInitpos)
                                    {
                                        isSplashed = true;
                                        if (AudioController.IsPlaying("suimen") == false)
                                        {
                                            AudioController.Play("suimen");
                                        }

                                        InvokeRepeating("Splash", 0.1f, 0.3f); // スプラッシュ
                                    }

                                }
                                else
                                {
                                    if (isSplashed)
                                    {
                                        isSplashed = false;
                                        if (AudioController.IsPlaying("suimen"))
                                        {
                                            AudioController.Stop("suimen");
                                        }

                                        CancelInvoke("Splash");
                                    }


                                }
                                // Past the break point the drag engages only beyond 110% of it:
                                // with breakPoint 2, slack at -2.2 or below turns it on, between
                                // -2 and -2.2 it stays as it was, and above -2 it is released.
                                if (LineScript.lineSlack <= -TentionMeter.breakPoint)
                                {
                                    if (LineScript.lineSlack <= -(TentionMeter.breakPoint + (TentionMeter.breakPoint / 10)))
                                    {
                                        Drag(true);
                                    }
                                    if (isReeling)
                                    {
                                        GetPowerOnMoving(drawDirection);
                                        LineScript.L -= reelingPowerLine;
                                    }
                                    else
                                    {
                                        GetPowerOnMoving(drawDirection);
                                    }
                                }else{
                                    Drag(false);
                                    if (isReeling)
                                    {
                                        GetPowerOnMoving(drawDirection);
                                        LineScript.L -= reelingPowerLine;
                                    }
                                    else
                                    {
                                        GetPowerOnMoving(drawDirection);
                                    }
                                }
                            }
                            else
                            {
                                // Slack line: the fish swims freely along swimingDirection, with
                                // upward motion removed above yJyougen, and a zero direction below
                                // it triggers a new pick.
                                if (isSplashed)
                                {
                                    isSplashed = false;
                                    if (AudioController.IsPlaying("suimen"))
                                    {
                                        AudioController.Stop("suimen");
                                    }
                                    CancelInvoke("Splash");
                                }
                                Drag(false);
                                manager.SetNavi(true, false, false, false);
                                if (this.gameObject.transform.position.y > yJyougen)
                                {
									if(swimingDirection.y>0){
										swimingDirection.y=0;
									}
                                    transform.Translate(swimingDirection * swimingSpeed, Space.World);
                                }
                                else
                                {
                                    if (swimingDirection == Vector3.zero)
                                    {
                                        SetDirection(false);
                                    }
                                    transform.Translate(swimingDirection * swimingSpeed, Space.World);
                                }
                                LookTarget = this.gameObject.transform.position + 10.0f * swimingDirection;
                                if (isReeling)
                                {
                                    LineScript.L -= reelingPowerLine;
                                }
                            }
                            // While the drag is on, LineScript.L grows by however much the tip
                            // distance grew since the last frame, and the reel gets the same value
                            // as its drag speed; a shrinking distance adds nothing.
                            if (isDrag)
                            {
                                waitingTime += Time.deltaTime;
                                float distanceGain = (manager.RodTip.position - gameObject.transform.position).magnitude - prevLine;
                                if (distanceGain >= 0f)
                                {
                                    LineScript.L += distanceGain;
                                    manager.reel.SetDragSpeed(distanceGain);
                                }
                            }

                        }
                        else
                        {
                            // Resting fish: with stamina out it runs LifeZero and is landed within
                            // 15 of the player, otherwise it picks a new direction once movingTime
                            // has passed since waitingTime2.
                            manager.gui.ShowPiyoPiyo(false);
                            if (isLifeZero)
                            {
                                LifeZero();
                                if ((player.InverseTransformPoint(this.gameObject.transform.position).z < 15.0f))
                                {
                                    SetRandingMode();
                                }

                            }
                            else if ((Time.time - waitingTime2) > movingTime)
                            {
                                SetDirection(false);
                            }
                            Drag(false);
                            // At the surface a resting fish starts mover.StartTeiou and, once
                            // mover.isInitpos is set, the splashes; below the surface the mover is
                            // reset.
                            if (this.gameObject.transform.position.y > yJyougen)
                            {
                                if (!mover.isActioning)
                                {
                                    mover.StartTeiou();
                                }
                                if (!isSplashed & mover.isInitpos)
                                {
                                    isSplashed = true;
                                    if (AudioController.IsPlaying("suimen") == false)
                                    {
                                        AudioController.Play("suimen");
                                    }

                                    InvokeRepeating("Splash", 0.1f, 0.3f); // スプラッシュ
                                }
                            }
                            else
                            {
                                if (mover.isActioning)
                                {
                                    mover.SetDifault();
                                }
                                if (isSplashed)
                                {
                                    isSplashed = false;
                                    if (AudioController.IsPlaying("suimen"))
                                    {
                                        AudioController.Stop("suimen");
                                    }
                                    CancelInvoke("Splash");
                                }
                            }
                            // Under tension a resting fish is pulled toward the rod tip: while
                            // reeling at GetPower speed directly, otherwise through drag detection
                            // and coasting.
                            if (LineScript.lineSlack < 0)
                            {
                                if (isReeling)
                                {
                                    isDragging = false;
                                    drawDirection = RodTip.position;
                                    if (this.gameObject.transform.position.y > yJyougen)
                                    {
                                        drawDirection.y = 0;
                                    }
                                    LookTarget = drawDirection;
                                    gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, drawDirection,
                                                                                        GetPower(-LineScript.lineSlack) * Time.deltaTime);
                                    LineScript.L -= reelingPowerLine;
                                }
                                else
                                {
                                	// A growing tip distance marks the fish as taking line; the
                                	// first frame it stops growing after that switches to
                                	// coasting, starting from the last coastSpeed.
                                	if(prevLine !=0){
                                    	if((manager.RodTip.position - gameObject.transform.position).magnitude > prevLine){
                                        	isDragging = true;
                                        	isKansei = false;
                                    	}else if(isDragging){
                                        	isDragging = false;
                                        	isKansei = true;
                                    	}else{
                                        	isDragging = false;
                                    	}
                                	}

                                    if (this.gameObject.transform.position.y > yJyougen)
                                    {
                                        if (UnityEngine.Random.value < 0.07f && !mover.isInitpos)
                                        {
                                            manager.SplashAT(new Vector3(this.transform.position.x, 0, this.transform.position.z), this.transform.localScale.x / 2f, this.transform.localScale.x / 3f);
                                        }
                                        // At the surface the pull target stays at the yJyougen
                                        // depth, so the fish is drawn along the surface instead of
                                        // out of the water.
                                        drawDirection = new Vector3(RodTip.position.x, yJyougen, RodTip.position.z);
                                    }
                                    else
                                    {
                                        drawDirection = RodTip.position;
                                    }
                                    if (isKansei)
                                    {
                                        // The coasting speed decays every frame, faster for light
                                        // fish. Weight 12 loses 0.002 per frame and weight 0 loses
                                        // about 0.0102.
                                        coastSpeed -= (0.002f + (12 - weight) * 0.00068f);
                                        if (coastSpeed < 0)
                                        {
                                            isKansei = false;
                                        }
                                        LookTarget = drawDirection;
                                        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, drawDirection,
                                                                                            coastSpeed * Time.deltaTime);
                                    }
                                    else
                                    {
                                        // While not coasting, coastSpeed tracks the current pull
                                        // speed, so a later coast starts from the last pull speed.
                                        coastSpeed = GetPower(-LineScript.lineSlack);
                                        LookTarget = drawDirection;
                                        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, drawDirection,
                                                                                            coastSpeed * Time.deltaTime);
                                    }
                                }
                            }
                            else
                            {
                                // Slack while resting: coasting continues toward the tip; without
                                // it a fish below yJyougen drifts up at 0.2 per second.
                                Debug.Log("Not Swim No Tention");
                                if (isKansei)
                                {
                                    coastSpeed -= (0.002f + (12 - weight) * 0.00068f);
                                    if (coastSpeed < 0)
                                    {
                                        isKansei = false;
                                    }
                                    drawDirection = RodTip.position;
                                    if (this.gameObject.transform.position.y > yJyougen)
                                    {
                                        if (UnityEngine.Random.value < 0.07f && !mover.isInitpos)
                                        {
                                            manager.SplashAT(new Vector3(this.transform.position.x, 0, this.transform.position.z), this.transform.localScale.x / 2f, this.transform.localScale.x / 3f);
                                        }
                                        drawDirection.y = 0;
                                    }
                                    else
                                    {

                                    }
                                    LookTarget = drawDirection;
                                    gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, drawDirection, coastSpeed * Time.deltaTime);
                                }
                                else if (this.gameObject.transform.position.y < yJyougen)
                                {
                                    drawDirection = this.transform.position + Vector3.up * 15f;
                                    gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, drawDirection,
                                                                                        0.2f * Time.deltaTime);
                                }
                                if (isReeling)
                                {
                                    LineScript.L -= reelingPowerLine;
                                }
                            }
                        }
                    }
                    // Stored after every fight frame that moves the fish, so the next frame can
                    // tell whether the tip distance grew.
                    prevLine = (manager.RodTip.position - gameObject.transform.position).magnitude;
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(LookTarget - transform.position), Time.deltaTime * damping);
                    break;
                }
            case BassState.randing:

                // Landing stops any surface splashing and sound and resets the mover before the
                // result shows.
                if (isSplashed)
                {
                    mover.SetDifault();
                    isSplashed = false;
                    if (AudioController.IsPlaying("suimen"))
                    {
                        AudioController.Stop("suimen");
                    }
                    CancelInvoke("Splash");
                }


                // ShowResult runs once per landing; SetRandingMode clears isShowed before entering
                // this state.
                if (isShowed == false)
                {
                    isShowed = true;

                    ShowResult();
                }
                break;
        }

    }

	private bool isDragging;
	private bool isDrag = false;
    /// <summary>
    /// Switches the drag only on change, so the reel and drag sound get one call per transition;
    /// turning it on is refused until prevLine has a value.
    /// </summary>
    public void Drag (bool isOn){
        if (isOn) {
            if (prevLine==0)
                return;
			if (isDrag == false) {
								isDrag = isOn;
								manager.reel.SetDrag (isDrag);
								manager.AudioDrag (isOn);
						}
				} else {
						if (isDrag) {
							isDrag = false;
							manager.reel.SetDrag (isDrag);
							manager.AudioDrag (isOn);
						}
				}

    }
	/// <summary>
	/// Speed of the coast toward the rod tip; fookedc Update lowers it each frame by 0.002 + (12 -
	/// weight) × 0.00068 until it goes negative.
	/// </summary>
	private float coastSpeed;
    public void SetRandingMode()
    {
        // Stops reeling, enters randing and points the fish back away from the player; Update then
        // shows the result once.
        isReeling = false;
        state = BassState.randing;
        swimingDirection = player.TransformDirection(Vector3.back);
        LookTarget = this.gameObject.transform.position + 10.0f * swimingDirection;
        isShowed = false;

        manager.OnRandingMode();
    }
    private bool isShowed;
    void Splash()
    {
        // Repeated every 0.3 s by InvokeRepeating while the fish splashes at the surface, and
        // called directly on a floating-lure bite.
        manager.SplashAT(this.gameObject.transform.position, 0, this.transform.localScale.x);
    }
    public void ShowResult()
    {
        manager.OnLanded(length, weight, isReationByted);
    }



    //////////////////////////////////////////
    // 魚が動くときの動き
    //////////////////////////////////////////

    private Transform RodTip;
    /// <summary>
    /// Seconds spent in the current resistance action; reset when a new action starts and on each
    /// frame the fish is let through at full speed past the break point.
    /// </summary>
    private float TeikouTime;
    private int teikouNum;
    /// <summary>
    /// taeru holds and backs off at a tenth of swim speed with the head-shake clip; run swims on
    /// with speed reduced by tension.
    /// </summary>
    enum bassAction
    {
        taeru,
        run
    }
    private bassAction action;
    public bool isReeling;

    void GetPowerOnMoving(Vector3 drawDirectionPow)
    {
        // Moves a running fish against a tight line in the fight. Past the break point some
        // direction combinations keep full speed and return early; the others start the mover's
        // resistance swim and fall through to the hold/run cycle, where each action lasts endTime
        // and then rolls the next. Below the break point the fish runs on with speed reduced by
        // tension.
        if (state == BassState.fookedc)
        {
            // Full speed is kept when heading down above -4, or while manager.ISPlayerLeft for the
            // fish's player-space x still matches the side it is heading away from; for example an
            // isRight fish keeps moving while ISPlayerLeft still reports true.
            if (-LineScript.lineSlack >= TentionMeter.breakPoint)
            {
                if (isRight)
                {
                    if (isDown)
                    {
                        if (transform.position.y > -4)
                        {
                            TeikouTime = 0;
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;
                        }
                        else
                        {
                            if (manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x))
                            {
                                TeikouTime = 0;
                                pow = (swimingDirection * swimingSpeed);
                                transform.Translate(pow, Space.World);
                                return;

                            }
                            else
                            {
                                if (!mover.isActioning)
                                {
                                    mover.StartTeiouSwim();
                                }
                            }
                        }
                    }else{
                        if (manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x))
                        {
                            TeikouTime = 0;
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;

                        }else{
                            if (!mover.isActioning)
                            {
                                mover.StartTeiouSwim();
                            }
                        }
                    }
                }
                else if (isLeft)
                {
                    if (isDown)
                    {
                        if (transform.position.y > -4)
                        {
                            TeikouTime = 0;
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;


                        }
                        else
                        {
                            if (!manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x))
                            {
                                TeikouTime = 0;
                                pow = (swimingDirection * swimingSpeed);
                                transform.Translate(pow, Space.World);
                                return;

                            }
                            else
                            {
                                if (!mover.isActioning)
                                {
                                    mover.StartTeiouSwim();
                                }
                            }
                        }
                    }else{
                        if (!manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x))
                        {
                            TeikouTime = 0;
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;

                        }else{
                            if (!mover.isActioning)
                            {
                                mover.StartTeiouSwim();
                            }
                        }
                    }
                }
                else
                {
                    if (isDown)
                    {
                        if (transform.position.y > -4)
                        {
                            TeikouTime = 0;
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;
                        }
                        else
                        {
                            if (!mover.isActioning)
                            {
                                mover.StartTeiouSwim();
                            }
                        }

                    }else{
                        if (!mover.isActioning)
                        {
                            mover.StartTeiouSwim();
                        }
                    }
                }
                TeikouTime += Time.deltaTime;
                // When endTime passes the round counter advances; the hold action switches to run
                // after endNum rounds or within 17 of the player, and otherwise the length band
                // sets the odds of hold, run or a new direction.
                if (TeikouTime > endTime)
                {
                    teikouNum++;
                    switch (action)
                    {
                        case bassAction.taeru:
                            if (teikouNum >= endNum)
                            {
                                SetAction(bassAction.run);
                            }
                            else
                            {
                                if (player.InverseTransformPoint(this.gameObject.transform.position).z <= 17f)
                                {
                                    SetAction(bassAction.run);
                                }
                                else
                                {
                                    // Example for length 45: a roll up to 0.45 holds, 0.45 to 0.65
                                    // runs, and above 0.65 picks a new direction through
                                    // SetDirection.
                                    float actionRoll = UnityEngine.Random.value;
                                    if (length < 20)
                                    {
                                        if (actionRoll <= 0.8f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.8f & actionRoll <= 0.85f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.85f & actionRoll <= 0.87f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                    else if (length >= 20.0f && length < 30.0f)
                                    {
                                        if (actionRoll <= 0.8f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.8f & actionRoll <= 0.83f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.83f & actionRoll <= 0.84f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                    else if (length >= 30.0f && length < 40.0f)
                                    {
                                        if (actionRoll <= 0.5f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.5f & actionRoll <= 0.6f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.6f & actionRoll <= 0.65f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                    else if (length >= 40.0f && length < 50.0f)
                                    {
                                        if (actionRoll <= 0.4f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.4f & actionRoll <= 0.45f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.45f & actionRoll <= 0.65f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                    else if (length >= 50.0f && length < 60.0f)
                                    {
                                        if (actionRoll <= 0.4f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.4f & actionRoll <= 0.45f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.45f & actionRoll <= 0.7f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                    else if (length >= 60.0f && length < 70.0f)
                                    {
                                        if (actionRoll <= 0.35f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.35f & actionRoll <= 0.45f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.45f & actionRoll <= 0.7f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                    else if (length >= 70.0f && length < 80.0f)
                                    {
                                        if (actionRoll <= 0.3f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.3f & actionRoll <= 0.4f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.4f & actionRoll <= 0.7f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                    else if (length >= 80.0f && length < 90.0f)
                                    {
                                        if (actionRoll <= 0.3f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.3f & actionRoll <= 0.35f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.35f & actionRoll <= 0.8f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                    else if (length >= 90.0f && length < 100.0f)
                                    {
                                        if (actionRoll <= 0.2f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.2f & actionRoll <= 0.25f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.25f & actionRoll <= 0.8f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                    else if (length >= 100.0f)
                                    {
                                        if (actionRoll <= 0.2f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.2f & actionRoll <= 0.25f)
                                        {
                                            SetAction(bassAction.taeru);
                                        }
                                        else if (actionRoll > 0.25f & actionRoll <= 0.7f)
                                        {
                                            SetAction(bassAction.run);
                                        }
                                        else
                                        {
                                            SetDirection(false);
                                        }
                                    }
                                }
                            }
                            break;
                        // A run that outlasts its endTime ends in a new direction pick.
                        case bassAction.run:
                            SetDirection(false);
                            break;
                    }

                }//teiuTime
                switch (action)
                {
                    case bassAction.taeru:

                        pow = (swimingDirection * (swimingSpeed * -0.1f));
                        // 視点
                        this.transform.LookAt(this.transform.position + 10.0f * swimingDirection);
                        break;
                    case bassAction.run:
                        pow = (swimingDirection * (swimingSpeed * (1 - Equations.EaseInQuad(-TentionMeter.breakPoint, 0f,
                                                                                            TentionMeter.swimingGensanAfterBP, TentionMeter.breakPoint))));
                        // 視点
                        this.transform.LookAt(this.transform.position + 10.0f * swimingDirection);
                        break;
                }
            }
            else
            {
                if (-LineScript.lineSlack >= TentionMeter.breakPoint)
                {
                    pow = (swimingDirection * (swimingSpeed * (1 - Equations.EaseInQuad(TentionMeter.breakPoint, 0f,
                                                                                        TentionMeter.swimingGensanAfterBP, TentionMeter.breakPoint))));
                }
                else
                {
                    // Below the break point the swim speed is scaled by one minus
                    // Equations.EaseInQuad of the current tension, with swimingGensanAfterBP and
                    // breakPoint as its range.
                    pow = (swimingDirection * (swimingSpeed * (1 - Equations.EaseInQuad(-LineScript.lineSlack, 0f,
                                                                                        TentionMeter.swimingGensanAfterBP, TentionMeter.breakPoint))));
                }
                // 視点
                this.transform.LookAt(this.transform.position + 10.0f * swimingDirection);

            }

        }
        else
        {
            // Outside the fight the same full-speed checks apply past the break point, but with no
            // hold/run cycle: the fish just backs off at a tenth of swim speed.
            if (-LineScript.lineSlack >= TentionMeter.breakPoint)
            {
                if (isRight)
                {
                    if (isDown)
                    {
                        if (transform.position.y > -4)
                        {
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;
                        }
                        else
                        {
                            if (manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x))
                            {
                                pow = (swimingDirection * swimingSpeed);
                                transform.Translate(pow, Space.World);
                                return;
                            }
                            else
                            {
                                if (!mover.isActioning)
                                {
                                    mover.StartTeiouSwim();
                                }
                            }
                        }
                    }else{
                        if (manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x))
                        {
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;
                        }else{
                            if (!mover.isActioning)
                            {
                                mover.StartTeiouSwim();
                            }
                        }
                    }
                }
                else if (isLeft)
                {
                    if (isDown)
                    {
                        if (transform.position.y > -4)
                        {
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;
                        }
                        else
                        {
                            if (!manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x))
                            {
                                pow = (swimingDirection * swimingSpeed);
                                transform.Translate(pow, Space.World);
                                return;
                            }
                            else
                            {
                                if (!mover.isActioning)
                                {
                                    mover.StartTeiouSwim();
                                }
                            }
                        }
                    }else{
                        if (!manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x))
                        {
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;
                        }else{
                            if (!mover.isActioning)
                            {
                                mover.StartTeiouSwim();
                            }
                        }
                    }
                }
                else
                {
                    if (isDown)
                    {
                        if (transform.position.y > -4)
                        {
                            pow = (swimingDirection * swimingSpeed);
                            transform.Translate(pow, Space.World);
                            return;


                        }
                        else
                        {
                            if (!mover.isActioning)
                            {
                                mover.StartTeiouSwim();
                            }
                        }
                    }else{
                        if (!mover.isActioning)
                        {
                            mover.StartTeiouSwim();
                        }
                    }
                }

                pow = (swimingDirection * (swimingSpeed * (-0.1f)));
                this.transform.LookAt(this.transform.position + 10.0f * swimingDirection);
            }
            else
            {
                if (-LineScript.lineSlack >= TentionMeter.breakPoint)
                {
                    pow = (swimingDirection * (swimingSpeed * (1 - Equations.EaseInQuad(TentionMeter.breakPoint, 0f,
                                                                                        TentionMeter.swimingGensanAfterBP, TentionMeter.breakPoint))));
                }
                else
                {
                    pow = (swimingDirection * (swimingSpeed * (1 - Equations.EaseInQuad(-LineScript.lineSlack, 0f,
                                                                                        TentionMeter.swimingGensanAfterBP, TentionMeter.breakPoint))));
                }
                // 視点
                this.transform.LookAt(this.transform.position + 10.0f * swimingDirection);
            }
        }
        // Near the surface upward motion is dropped and a small splash is spawned on 7% of calls.
        if (this.gameObject.transform.position.y > yJyougen)
        {
            if (UnityEngine.Random.value < 0.07f)
            {
                manager.SplashAT(new Vector3(this.transform.position.x, 0, this.transform.position.z), this.transform.localScale.x / 2f, this.transform.localScale.x / 3f);
            }
            if (pow.y > 0f)
            {
                pow.y = 0f;
            }
        }
        transform.Translate(pow, Space.World);

    }

    void SetAction(bassAction act)
    {
        // Resets the action timer and draws its length: run lasts 0.5 to 1.2 s with the swim clip,
        // hold 0.1 to 0.9 s with the head-shake clip.
        TeikouTime = 0;
        switch (act)
        {
            case bassAction.run:
                mover.SetDifault();
                action = bassAction.run;
                anim.Play("bass_swim");
                endTime = UnityEngine.Random.Range(0.5f, 1.2f);
	
                break;
            case bassAction.taeru:
                action = bassAction.taeru;
                anim.Play("bass_kubi2");
                endTime = UnityEngine.Random.Range(0.1f, 0.9f);
                break;
        }
    }


    void SetTeikou(bool isOn)
    {
        // With isOn only the hold action restarts. Otherwise endNum comes from the stamina ratio,
        // below 0.3 giving 3 rounds, 0.3 to 0.6 giving 2 and higher giving 1, and the round
        // counter resets.
        if (isOn)
        {
            SetAction(bassAction.taeru);
        }
        else
        {
            float staminaRatio = TentionMeter.bassTiryoku / TentionMeter.MaxBassTairyoku;
            if (staminaRatio < 0.3f)
            {
                endNum = 3;
            }
            else if (staminaRatio >= 0.3f & staminaRatio < 0.6f)
            {
                endNum = 2;
            }
            else
            {
                endNum = 1;
            }
            teikouNum = 0;
            SetAction(bassAction.taeru);
        }

    }
    float GetPower(float tention)
    {
        // Pull speed from tension clamped to breakPoint, passed through Equations.EaseInQuart
        // scaled to drawPowerNotMove over 3.4; heavier fish have a lower drawPowerNotMove and so
        // come in slower.
        if (tention > TentionMeter.breakPoint)
        {
            tention = TentionMeter.breakPoint;
        }
        if (tention > TentionMeter.breakPoint)
        {
            return Equations.EaseInQuart(3.4f, 0, drawPowerNotMove, 3.4f);
        }
        else
        {
            return Equations.EaseInQuart(tention, 0, drawPowerNotMove, 3.4f);
        }
    }
    void FookEnd()
    {
        // Maps foockPower to hook level 1 to 5; below 10 a lighter fish can still hook on a roll
        // of 0.05 + 0.063 × (12 - weight), so weight 2 gives 0.68. A positive level enters
        // fookedc, hides the lure and picks a first direction; zero misses and sends the fish
        // home.
        isFoocked = true;
        Debug.Log("Foock End");
        if (foockPower >= 10 & foockPower < 100)
        {
            fookLevel = 1;
        }
        else if (foockPower >= 100 & foockPower < 200)
        {
            fookLevel = 2;
        }
        else if (foockPower >= 200 & foockPower < 600)
        {
            fookLevel = 3;
        }
        else if (foockPower >= 600 & foockPower < 800)
        {
            fookLevel = 4;
        }
        else if (foockPower >= 800)
        {
            fookLevel = 5;
        }
        else
        {
            if (UnityEngine.Random.value < (0.05f + (0.063f * (12 - weight))))
            {
                fookLevel = 1;
            }
        }
        SetTeikou(false);
        if (fookLevel > 0)
        {
            swimingSpeed = 0.0f;
            Swim();
            manager.ShowFoockPower(fookLevel);
            SetState(BassState.fookedc);
            manager.gui.HideRure();
            TeikouTime = 0;
            rure.isChased = false;
            action = bassAction.taeru;
            anim.Play("bass_kubi2");
            SetDirection(false);

            // The first hold action after the hook lasts at most 0.1 s, so the fish starts moving
            // almost at once.
            endTime = UnityEngine.Random.Range(0f, 0.1f);

        }
        else
        {

            TeikouTime = 0;
            swimingSpeed = 0.0f;
            rure.isChased = false;

            Debug.Log("Foock Off");
            FoockOff(true);
        }
    }


    //////////////////////////////////////////
    // バイト中に外れた時
    //////////////////////////////////////////
    void OnDropOut()
    {
        // Ends a bite without a hook: clears the manager's bite state and the lure's chase flag
        // and always sends the fish home; a reChaseRitsu roll also schedules ReChase three seconds
        // later.
        Debug.Log("OnDropOut");
        manager.OnFoocked(false); // any MissFook
        manager.HideNavi();
        manager.state = GameState.reeling;

        isByte = false;
        manager.rure.isChased = false;
        if ((UnityEngine.Random.Range(1, 101)) <= reChaseRitsu)
        {
            Debug.Log("OnDropOut reByte");
            SetState(BassState.back);
            Invoke("ReChase", 3f);

        }
        else
        {
            Debug.Log("OnDropOut back");
            SetState(BassState.back);
        }
    }
    public void ReChase()
    {
        // Resumes the chase only if the lure is in the water and not flagged as chased.
        if ((manager.rure.isChased == false & manager.rure.isOnWater) == true)
        {
            // The return to the start point ends here, so its arrival does not idle the chase.
            iTween.Stop(gameObject);
            SetState(BassState.chaise);
        }
    }
    void OnFirstByte()
    {
        // First lure contact: resets strike data and hands this fish to the manager for the
        // tension meter. A reaction bite goes straight into a 3 second strike window; otherwise
        // the shortByteRitsu roll decides between a short and a full bite, and in the editor every
        // bite is short.
        Debug.Log("OnFirstByte");
        isFoocked = false;
        // Each bite is judged on its own strike.
        foockPower = 0f;
        fookLevel = 0;
        Bite();
        manager.gui.Appeal(false);
        manager.SetRodBass(this);//TensionMeterでつかう
        manager.OnFoocked(true);
        manager.CancelLineSetBite();
        manager.state = GameState.bite;

        manager.InitTention();

        anim.Play("bass_stay");
        if (rure.isFloating)
        {
            AudioController.Play("jumpbass", this.transform.position);
            Splash();
        }


        if (isReationByted)
        {
            Debug.Log("REactionByte");
            SetDirection(false);
            waitingTime = Time.time;
            movingTime = 3f;
            SetState(BassState.fookedb);
            rure.isChased = false;
            manager.ShowByte(movingTime);
        }
        else
        {
            if (Application.isEditor)
            {
                SetByteTime(false, UnityEngine.Random.Range(ShortByteTimeMin, ShortByteTimeMax));
            }
            else
            {
                if ((UnityEngine.Random.Range(1, 101)) <= shortByteRitsu)
                {
                    SetByteTime(false, UnityEngine.Random.Range(ShortByteTimeMin, ShortByteTimeMax));

                }
                else
                {
                    SetByteTime(true, UnityEngine.Random.Range(ByteTimeMin, ByteTimeMax));
                }
            }
        }


    }
    void SetByteTime(bool isRun, float movingTime)
    {
        // A full bite opens the strike window for movingTime seconds in fookedb; a short bite
        // stays in bite and drops out through OnDropOut after that time.
        waitingTime = Time.time;

        if (isRun)
        {
            Debug.Log("SetByteTime");
            isShortByte = false;
            SetDirection(false);
            this.movingTime = movingTime;
            manager.state = GameState.bite;
            SetState(BassState.fookedb);
            rure.isChased = false;
            manager.CancelLineSetBite();
            manager.ShowByte(movingTime);
        }
        else
        {
            isShortByte = true;
            Debug.Log("SetByteTime short");
            isReationByted = false;
            manager.ShowByte(movingTime);
            Invoke("OnDropOut", movingTime);
        }
    }
    void OnByte()
    {
        // Starts a strike window of a fixed 1.5 s with endNum 1 or 2; the first hold action lasts
        // 0 to 0.1 s for a reaction bite and 0.3 s otherwise.
        foockPower = 0f;
        endNum = UnityEngine.Random.Range(1, 3);
        SetDirection(false);

        movingTime = 1.5f;
        manager.state = GameState.bite;
        SetState(BassState.fookedb);

        TeikouTime = 0;
        teikouNum = 0;
        if (isReationByted)
        {
            rure.isChased = false;
            action = bassAction.taeru;
            endTime = UnityEngine.Random.Range(0f, 0.1f);

        }
        else
        {
            rure.isChased = false;
            action = bassAction.taeru;
            endTime = 0.3f;
        }
        manager.CancelLineSetBite();
        manager.OnFoocked(true);
        manager.ShowByte(movingTime);
    }


    //////////////////////////////////////////
    // ジャンプさせるとき
    //////////////////////////////////////////
    private void JumpNow()
    {
        // Starts a jump: drag off, resistance reset, heading straight up, and JumpOrder hands
        // fookedc Update to the jump sequence, which first rises to the surface.
        isDragging = false;
        isSwimming = true;
        Drag(false);
        SetTeikou(false);
        swimingDirection = Vector3.up;
        manager.OnDirectionJump();

        isShotted = true;
        jumpingTime = 0;
        anim.Play("bass_kubi2");
        JumpOrder = true;
        isNear = false; //
        isSplashed = false;
        isJumped = false;
    }

    void SetDirectionRay2(bool isGrounded)
    {
        // Builds a new fight direction. It clears the flags and stops swimming, then may jump
        // unless grounded, may head away from the player (always within 20, 20% up to 50, and
        // beyond 50 may rest 4 to 6 s instead), adds a sideways part toward the far side, may
        // schedule a feint, and above -3 adds a downward part with odds that fall as stamina
        // drops.
        teikouNum = 0;
        isLeft = false;
        isRight = false;
        isDown = false;
        isOku = false;
        isSwimming = false; // 泳ぐのをやめる
        bool isJumpTenyori = false;

        SetTeikou(false);
        swimingDirection = Vector3.zero;
        if (!isGrounded)
        {
            if (LineScript.lineSlack > 0)
            {
                // ジャンプ判定
                if (UnityEngine.Random.value <= 0.05f - 0.011f * (10 - smartLevel))
                {
                    isJumpTenyori = true;
                }
            }
            else
            {
                if (UnityEngine.Random.value <= 0.05f - 0.011f * (10 - smartLevel))
                {
                    isJumpTenyori = true;
                }

            }
        }
        if (isJumpTenyori)
        {
            JumpNow();
            DontMove=false;
            return;
        }
        else
        {
            if (player.InverseTransformPoint(this.gameObject.transform.position).z <= 20f)
            {
                isOku = true;
                swimingDirection += player.TransformDirection(Vector3.forward);
                Debug.Log("setDirection ray=Oku");
            }
            else if (!(player.InverseTransformPoint(this.gameObject.transform.position).z > 50f))
            {
                if (UnityEngine.Random.value <= 0.2f)
                {
                    isOku = true;
                    Debug.Log("setDirection ray=Oku");
                    swimingDirection += player.TransformDirection(Vector3.forward);
                }
            }
            else
            {
                // Rest odds fall with length as 0.8 - (length - 20) × 0.01, so a fish of length 50
                // rests with chance 0.5.
                if (UnityEngine.Random.value <= 0.8f - ((length - 20) * 0.01f))
                {
                    mover.SetDifault();
                    SetTeikou(false);
                    isSwimming = false;
                    swimingDirection = new Vector3(0, 0, 0);
                    JumpOrder = false;
                    waitingTime2 = Time.time;
                    movingTime = UnityEngine.Random.Range(4f, 6f);
                    manager.OnDirectionChanged(true, false, false, false, false, false);
                    DontMove=false;
                    Debug.Log("setDirection zero"+isSwimming);
                    return;
                }
            }

            bool isLeftOfPlayer = manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x);
            // A fish with no away component always gets a sideways one, to the right when
            // ISPlayerLeft reports it on the left and to the left otherwise.
            if (swimingDirection == Vector3.zero)
            {
                if (isLeftOfPlayer)
                {
                    isRight = true;
                    swimingDirection += player.TransformDirection(Vector3.right);
                    Debug.Log("setDirection ray=right");
                }
                else
                {
                    isLeft = true;
                    swimingDirection += player.TransformDirection(Vector3.left);
                    Debug.Log("setDirection ray=left");
                }
            }
            else
            {
                if (isOku)
                {
                    // From smartLevel 8 down this bound is zero or negative, so the sideways part
                    // is practically always added; level 9 skips it with chance 0.05 and level 10
                    // with 0.1, adding one then only if DontMove is set.
                    if (UnityEngine.Random.value <= 0.1f - (0.05f * (10 - smartLevel)))
                    {
                        if(DontMove)
                        {
                            if (isLeftOfPlayer)
                            {
                                swimingDirection += player.TransformDirection(Vector3.right);
                                Debug.Log("setDirection ray=right");
                            }
                            else
                            {
                                swimingDirection += player.TransformDirection(Vector3.left);
                                Debug.Log("setDirection ray=left");
                            }
                        }

                    }
                    else
                    {
                        if (isLeftOfPlayer)
                        {
                            isRight = true;
                            swimingDirection += player.TransformDirection(Vector3.right);
                            Debug.Log("setDirection ray=right");
                        }
                        else
                        {
                            isLeft = true;
                            swimingDirection += player.TransformDirection(Vector3.left);
                            Debug.Log("setDirection ray=left");
                        }
                    }
                }
                else
                {
                    if (isLeftOfPlayer)
                    {
                        isRight = true;
                        swimingDirection += player.TransformDirection(Vector3.right);
                        Debug.Log("setDirection ray=right");
                    }
                    else
                    {
                        isLeft = true;
                        swimingDirection += player.TransformDirection(Vector3.left);
                        Debug.Log("setDirection ray=left");
                    }
                }
            }//else backOku

            // Feint odds are 0.25 - 0.027 × (10 - smartLevel): 0.25 at level 10, about 0.142 at
            // level 6; a feint re-picks the direction 0.3 to 0.7 s later.
            if (UnityEngine.Random.value <= 0.25f - 0.027f * (10 - smartLevel))
            {
                Invoke("Feignt", UnityEngine.Random.Range(0.3f, 0.7f));//フェイント
            }

            if (this.gameObject.transform.position.y > -3)
            {
                // Example: at a stamina ratio of 0.25 a downward part is added half the time, and
                // above 0.5 it is always added.
                if (TentionMeter.bassTiryoku / TentionMeter.MaxBassTairyoku <= 0.1f)
                {
                    if (UnityEngine.Random.value < 0.05f)
                    {
                        isDown = true;
                        Debug.Log("setDirection ray=Down");
                        swimingDirection += player.TransformDirection(Vector3.down);
                    }
                }
                else if (TentionMeter.bassTiryoku / TentionMeter.MaxBassTairyoku <= 0.3f)
                {
                    if (UnityEngine.Random.value < 0.5f)
                    {
                        isDown = true;
                        Debug.Log("setDirection ray=Down");
                        swimingDirection += player.TransformDirection(Vector3.down);
                    }
                }
                else if (TentionMeter.bassTiryoku / TentionMeter.MaxBassTairyoku <= 0.5f)
                {
                    if (UnityEngine.Random.value < 0.8f)
                    {
                        isDown = true;
                        Debug.Log("setDirection ray=Down");
                        swimingDirection += player.TransformDirection(Vector3.down);
                    }
                }
                else
                {
                    isDown = true;
                    Debug.Log("setDirection ray=Down");
                    swimingDirection += player.TransformDirection(Vector3.down);
                }
            }

            isSwimming = true;
            JumpOrder = false;
            manager.OnDirectionChanged(false, false, isLeft, isRight, isDown, isOku);
            DontMove=false;
        }
    }
    void Feignt()
    {
        // Skipped once a jump has started; otherwise re-picks the direction as grounded, so it
        // cannot turn into a jump.
        if (!JumpOrder)
        {
            SetDirection(true);
        }
    }
    void SetSpeedLow()
    {
        // The three speed tiers pair the swim clip speed with the per-frame step: 4 with 0.1, 8
        // with 0.15 and 12 with 0.2.
        anim["bass_swim"].speed = 4;
        swimingSpeed = 0.1f;
    }
    void SetSpeedMid()
    {
        anim["bass_swim"].speed = 8;
        swimingSpeed = 0.15f;
    }
    void SetSpeedHigh()
    {
        anim["bass_swim"].speed = 12;
        swimingSpeed = 0.2f;
    }
    bool SetSpeed()
    {
        // Returns true when the fish should rest instead of swimming, otherwise sets a speed tier
        // and returns false. Under tension with an existing direction there is first a rest chance
        // of 0.3 - 0.018 × difficulty. Then the stamina ratio picks a table and length a row: low
        // stamina rests or swims slowly, high stamina mixes slow, mid and rarer fast runs.
        float rand = UnityEngine.Random.value;
		if (LineScript.lineSlack <= 0 & swimingDirection != Vector3.zero) {
						// 泳がない率
						if (UnityEngine.Random.value < (0.3f - TentionMeter.difficulty*0.018f)) {
								return true;
						}
				}
        // Example: stamina ratio 0.05 and length 45 set the slow tier when rand is at most 0.65
        // and rest otherwise.
        if (TentionMeter.bassTiryoku / TentionMeter.MaxBassTairyoku <= 0.1f)
        {
            if (length < 20.0f)
            {
                if (rand <= 0.4f)
                {
                    SetSpeedLow();
                    return false;

                }
                else
                {
                    return true;
                }
            }
            else if (length >= 20.0f && length < 30.0f)
            {
                if (rand <= 0.5f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 30.0f && length < 40.0f)
            {
                if (rand <= 0.65f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 40.0f && length < 50.0f)
            {
                if (rand <= 0.65f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 50.0f && length < 60.0f)
            {
                if (rand <= 0.7f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 60.0f && length < 70.0f)
            {
                if (rand <= 0.7f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 70.0f && length < 80.0f)
            {
                if (rand <= 0.75f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 80.0f && length < 90.0f)
            {
                if (rand <= 0.8f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 90.0f && length < 100.0f)
            {
                if (rand <= 0.85f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 100.0f)
            {
                if (rand <= 0.9f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            SetSpeedLow();
            return false;

        }
        else if (TentionMeter.bassTiryoku / TentionMeter.MaxBassTairyoku <= 0.2f)
        {
            if (length < 20.0f)
            {
                if (rand <= 0.4f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.4f && rand <= 0.7f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 20.0f && length < 30.0f)
            {
                if (rand <= 0.45f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.45f && rand <= 0.7f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 30.0f && length < 40.0f)
            {
                if (rand <= 0.4f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.4f && rand <= 0.75f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 40.0f && length < 50.0f)
            {
                if (rand <= 0.45f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.45f && rand <= 0.75f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 50.0f && length < 60.0f)
            {
                if (rand <= 0.5f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.5f && rand <= 0.8f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 60.0f && length < 70.0f)
            {
                if (rand <= 0.5f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.5f && rand <= 0.85f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 70.0f && length < 80.0f)
            {
                if (rand <= 0.5f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.5f && rand <= 0.9f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 80.0f && length < 90.0f)
            {
                if (rand <= 0.55f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.55f && rand <= 0.9f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 90.0f && length < 100.0f)
            {
                if (rand <= 0.55f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.55f && rand <= 0.95f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (length >= 100.0f)
            {
                if (rand <= 0.6f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.6f && rand <= 0.95f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            SetSpeedMid();
            return false;
        }
        else if (TentionMeter.bassTiryoku / TentionMeter.MaxBassTairyoku <= 0.3f)
        {
            // Between 0.2 and 0.3 of stamina the fish never rests here; it only chooses slow or
            // mid, with longer fish favouring mid.
            if (length < 20.0f)
            {
                if (rand <= 0.7f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else if (length >= 20.0f && length < 30.0f)
            {
                if (rand <= 0.6f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else if (length >= 30.0f && length < 40.0f)
            {
                if (rand <= 0.55f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else if (length >= 40.0f && length < 50.0f)
            {
                if (rand <= 0.56f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else if (length >= 50.0f && length < 60.0f)
            {
                if (rand <= 0.4f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else if (length >= 60.0f && length < 70.0f)
            {
                if (rand <= 0.3f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else if (length >= 70.0f && length < 80.0f)
            {
                if (rand <= 0.1f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else if (length >= 80.0f && length < 90.0f)
            {

                if (rand <= 0.1f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else if (length >= 90.0f && length < 100.0f)
            {

                if (rand <= 0.05f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else if (length >= 100.0f)
            {

                if (rand <= 0.01f)
                {
                    SetSpeedLow();
                    return false;
                }
                else
                {
                    SetSpeedMid();
                    return false;
                }
            }
            else
                return true;
        }
        else if (TentionMeter.bassTiryoku / TentionMeter.MaxBassTairyoku <= 0.5f)
        {
            // Example for length 75 at stamina ratio 0.4: slow up to 0.1, mid up to 0.9 and fast
            // above that.
            if (length < 20.0f)
            {
                if (rand <= 0.7f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.7f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 20.0f && length < 30.0f)
            {
                if (rand <= 0.6f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.6f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 30.0f && length < 40.0f)
            {
                if (rand <= 0.5f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.5f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 40.0f && length < 50.0f)
            {

                if (rand <= 0.2f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.2f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 50.0f && length < 60.0f)
            {
                if (rand <= 0.2f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.2f && rand <= 0.95f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 60.0f && length < 70.0f)
            {
                if (rand <= 0.2f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.2f && rand <= 0.95f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 70.0f && length < 80.0f)
            {

                if (rand <= 0.1f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.1f && rand <= 0.9f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 80.0f && length < 90.0f)
            {
                if (rand <= 0.1f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.1f && rand <= 0.9f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 90.0f && length < 100.0f)
            {

                if (rand <= 0.1f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.1f && rand <= 0.85f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 100.0f)
            {

                if (rand <= 0.08f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.08f && rand <= 0.85f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            SetSpeedMid();
            return false;

        }
        else
        {
            if (length < 20.0f)
            {
                if (rand <= 0.4f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.4f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 20.0f && length < 30.0f)
            {
                if (rand <= 0.4f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.4f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 30.0f && length < 40.0f)
            {
                if (rand <= 0.3f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.3f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 40.0f && length < 50.0f)
            {
                if (rand <= 0.3f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.3f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 50.0f && length < 60.0f)
            {
                if (rand <= 0.2f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.2f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 60.0f && length < 70.0f)
            {
                if (rand <= 0.1f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.1f && rand <= 0.99f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 70.0f && length < 80.0f)
            {
                if (rand <= 0.08f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.08f && rand <= 0.85f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 80.0f && length < 90.0f)
            {
                if (rand <= 0.08f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.08f && rand <= 0.8f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 90.0f && length < 100.0f)
            {
                if (rand <= 0.08f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.08f && rand <= 0.75f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            else if (length >= 100.0f)
            {
                if (rand <= 0.08f)
                {
                    SetSpeedLow();
                    return false;
                }
                else if (rand > 0.08f && rand <= 0.7f)
                {
                    SetSpeedMid();
                    return false;
                }
                else
                {
                    SetSpeedHigh();
                    return false;
                }
            }
            SetSpeedLow();
            return false;
        }

    }
    void SetBiteDirection()
    {
        // Direction pick for the strike window and for ground contact in fookedb: away from the
        // player within 20 or with 20% chance below 50, a sideways part toward the far side
        // (skipped 30% of the time when heading away unless DontMove is set), and a downward part
        // above -2. Unlike SetDirectionRay2 it never jumps or rests.
        Debug.Log("SetBiteDirection");
        SetTeikou(false);
        isLeft = false;
        isRight = false;
        isDown = false;
        isOku = false;
        swimingDirection = Vector3.zero;
        if (player.InverseTransformPoint(this.gameObject.transform.position).z <= 20f)
        {
            isOku = true;
            swimingDirection += player.TransformDirection(Vector3.forward);
            Debug.Log("setDirection ray=Oku");
        }
        else if (!(player.InverseTransformPoint(this.gameObject.transform.position).z >= 50f))
        {
            if (UnityEngine.Random.value <= 0.2f)
            {
                isOku = true;
                Debug.Log("setDirection ray=Oku");
                swimingDirection += player.TransformDirection(Vector3.forward);
            }
        }
        else
        {

        }

        bool isLeftOfPlayer = manager.ISPlayerLeft(player.InverseTransformPoint(this.gameObject.transform.position).x);
        if (isOku)
        {
            if (UnityEngine.Random.value <= 0.3f)
            {
               
                if(DontMove)
                {
                    if (isLeftOfPlayer)
                    {
                        isRight = true;
                        swimingDirection += player.TransformDirection(Vector3.right);
                        Debug.Log("setDirection ray=right");
                    }
                    else
                    {
                        isLeft = true;
                        swimingDirection += player.TransformDirection(Vector3.left);
                        Debug.Log("setDirection ray=left");
                    }
                }

            }
            else
            {
                if (isLeftOfPlayer)
                {
                    isRight = true;
                    swimingDirection += player.TransformDirection(Vector3.right);
                    Debug.Log("setDirection ray=right");
                }
                else
                {
                    isLeft = true;
                    swimingDirection += player.TransformDirection(Vector3.left);
                    Debug.Log("setDirection ray=left");
                }
            }
        }
        else
        {
            if (isLeftOfPlayer)
            {
                isRight = true;
                swimingDirection += player.TransformDirection(Vector3.right);
                Debug.Log("setDirection ray=right");
            }
            else
            {
                isLeft = true;
                swimingDirection += player.TransformDirection(Vector3.left);
                Debug.Log("setDirection ray=left");
            }
        }

        if (this.gameObject.transform.position.y > -2)
        {

            Debug.Log("setDirection down");
            isDown = true;
            swimingDirection += player.TransformDirection(Vector3.down);
        }
        
        Debug.Log("setDirection" + swimingDirection);
        DontMove = false;
    }

    //////////////////////////////////////////
    // 魚の泳ぐ方向を決める
    //////////////////////////////////////////
    private void SetDirection(bool isGrounded)
    {
        // Stops surface splashes and resets drag and coast state, then either runs LifeZero, picks
        // a strike-window direction with an activity-based speed, or asks SetSpeed whether to rest
        // 4 to 7 s or swim a new direction from SetDirectionRay2.
        if (isSplashed)
        {
            isSplashed = false;
            if (AudioController.IsPlaying("suimen"))
            {
                AudioController.Stop("suimen");
            }
            CancelInvoke("Splash");
        }
        isDragging = false;
        isKansei = false;
        if (isLifeZero)
        {
            LifeZero();
        }
        else
        {
            mover.SetDifault();
            // During the bite-to-strike handover the state is still bite. Speed then follows
            // activity: above 7 always fast, 5 to 7 fast 80% of the time, otherwise mid 60% and
            // fast 40%.
            if (state == BassState.bite)
            {
                SetBiteDirection();
                int speedRoll = UnityEngine.Random.Range(1, 101);
                if (kassei > 7)
                {
                    SetSpeedHigh();
                }
                else if (kassei <= 7 & kassei > 4)
                {
                    if (speedRoll <= 20)
                    {
                        SetSpeedMid();
                    }
                    else
                    {
                        SetSpeedHigh();
                    }
                }
                else
                {
                    if (speedRoll <= 60)
                    {
                        SetSpeedMid();
                    }
                    else
                    {
                        SetSpeedHigh();
                    }
                }
                Swim();
                DontMove=false;
            }
            else
            {
                // DontMove forces a new direction without the rest roll of SetSpeed, keeping the
                // current speed tier.
                if(DontMove)
                {
                    Debug.Log("setDirection dontMove");
                    SetDirectionRay2(isGrounded);
                    Swim();
                }else if (SetSpeed())
                {
                    Debug.Log("setDirection zero");
                    isSwimming = false;
                    JumpOrder = false;
                    SetTeikou(false);
                    waitingTime2 = Time.time;
                    movingTime = UnityEngine.Random.Range(4f, 7f);
                    swimingDirection = Vector3.zero;
                    manager.OnDirectionChanged(true, false, false, false, false, false);
                    DontMove=false;
                }
                else
                {
                    Debug.Log("setDirection ");
                    SetDirectionRay2(isGrounded);
                    Swim();
                }
            
                Debug.Log("SetDirection"+isSwimming);
            }
        }
    }





    private void LifeZero()
    {
        // Runs once per landing sequence, guarded by the tension meter's isShowedRandingMode flag:
        // it stops the fish, plays the landing clip and reports empty stamina to the manager.
        if (!manager.tention.isShowedRandingMode)
        {
            Debug.Log("************Life Zero");
            manager.tention.isShowedRandingMode = true;
            manager.tention.alt.HideAlert();
            isDragging = false;
            isKansei = false;
					anim.Play ("bass_randing"); // [*20141024*]
            SetTeikou(false);
            isSwimming = false;
            manager.OnLifeEmpty();
            swimingDirection = new Vector3(0, 0, 0);
        }

    }


    //////////////////////////////////////////
    // バスのポジションを調整
    //////////////////////////////////////////
    public void SetInitBass()
    {
        // Resets the manager's hook and reel state, drops the fish to wait and places it at fixed
        // scene coordinates.
        manager.OnFoocked(false); // any MissFook
        manager.OnReelingEnd(false);

        SetState(BassState.wait);

        gameObject.transform.position = new Vector3(-17.85045f, -0.6409636f, -38.26129f);
    }

    //////////////////////////////////////////
    // ジャンプ開始
    //////////////////////////////////////////

    void Jump()
    {
        // Fires after half a second above the surface: announces the jump, tilts the fish nose up
        // by 60.7 degrees, plays the sound and sets isNear so fookedc Update runs the airborne
        // phases; the repeating surface splash stops here.
        isRodDowned = false;
        manager.isBassJumping = true;
        manager.OnDirectionChanged(false, true, false, false, false, true);
        manager.SetNavi(false, false, false, true);
        highestPoint = this.transform.position.y + highestPoint;
        manager.SplashAT(new Vector3(this.transform.position.x, 0, this.transform.position.z), 0.75f, this.transform.localScale.x);
        jumpingTime = 0;
        this.transform.rotation = Quaternion.Euler(new Vector3(-60.7f, 0, 0));
        AudioController.Play("jumpbass", this.transform.position); // ジャンプ音
        isNear = true;
        anim.Play("bass_kubi2");

        CancelInvoke("Splash");

    }

    //////////////////////////////
    // フッキングオフ
    //////////////////////////////
    public void FoockOff(bool isFoockMiss)
    {
        // Ends the fight without a catch: undoes any jump in progress, reports a missed strike
        // (true) or a thrown hook (false) to the manager, sends the fish home and stops the meter,
        // surface sound, splashes and mover.
        isBytedBass = false;
        manager.rure.isChased = false;
        if (manager.isBassJumping)
        {
            manager.isBassJumping = false;
            JumpOrder = false;
            isSplashed = false;
            jumpingTime = 0f;
            CancelInvoke("Splash");
        }
        if (isFoockMiss)
        {
            manager.state = GameState.reeling; // [20141024]
            manager.SetNavi(true, false, false, false);
            manager.OnFoocked(false); // any MissFook
            manager.OnMissFoock();
            SetState(BassState.back);
        }
        else
        {
            manager.state = GameState.reeling; // [20141024]
            manager.SetNavi(true, false, false, false);
            manager.OnFoocked(false); // any MissFook
            manager.OnFookOff(true);
            SetState(BassState.back);
        }
        manager.SetNavi(true, false, false, false);
        manager.tention.EndMeter();
        manager.rure.isChased = false;
        isSplashed = false;
        if (AudioController.IsPlaying("suimen"))
        {
            AudioController.Stop("suimen");
        }
        CancelInvoke("Splash");
        mover.SetDifault();
    }

    //ライン切れ----20141024----
    public void LineBreaked()
    {
        // Same teardown as FoockOff, reported to the manager as OnFookOff(false).
        Debug.Log("Bass LineBreaked");
        if (manager.isBassJumping)
        {
            manager.isBassJumping = false;
            JumpOrder = false;
            isSplashed = false;
            jumpingTime = 0f;
            CancelInvoke("Splash");
        }
        isBytedBass = false;
        manager.state = GameState.reeling; // [20141024]
        manager.SetNavi(true, false, false, false);
        manager.OnFoocked(false); // any MissFook
        manager.OnFookOff(false);
        SetState(BassState.back);
        manager.SetNavi(true, false, false, false);
        manager.tention.EndMeter();
        manager.rure.isChased = false;
        isSplashed = false;
        if (AudioController.IsPlaying("suimen"))
        {
            AudioController.Stop("suimen");
        }
        CancelInvoke("Splash");
        mover.SetDifault();
    }
    //////////////////////////////////////////
    // バスポジ座標更新
    //////////////////////////////////////////
    public void SetPos(Vector3 pos, bool isVisible, float suimenY, bool isSuimen, bool isBottom)
    {
        // Sets home and the roaming box. A surface fish's home height becomes suimenY - (0.65 -
        // (100 - length) × 0.005), so length 40 sits 0.35 below the surface, with a box of ±1 in x
        // and z and 0.1 below home. Bottom fish may rise 0.1 above home; mid-water fish roam 0.1
        // to 0.2 below it.
        if (isSuimen) // 水面の場合
        {
            initPositon = new Vector3(pos.x, pos.y - 0.15f, pos.z);
        }
        else
        {
            initPositon = pos;
        }
        swimingPositon = initPositon;
        if (isSuimen)
        {
            initPositon.y = suimenY - (0.65f - ((100f - length) * 0.005f));
            maximun = new Vector3(initPositon.x + 1.0f, initPositon.y, initPositon.z + 1.0f);
            minimum = new Vector3(initPositon.x - 1.0f, initPositon.y - 0.1f, initPositon.z - 1.0f);
        }
        else if (isBottom)
        {
            maximun = new Vector3(initPositon.x + 1.0f, initPositon.y + 0.1f, initPositon.z + 1.0f);
            minimum = new Vector3(initPositon.x - 1.0f, initPositon.y, initPositon.z - 1.0f);
        }
        else
        {
            maximun = new Vector3(initPositon.x + 1.0f, initPositon.y - 0.1f, initPositon.z + 1.0f);
            minimum = new Vector3(initPositon.x - 1.0f, initPositon.y - 0.2f, initPositon.z - 1.0f);
        }
        // For surface fish this position differs from the swimingPositon set above, which keeps
        // the 0.15 offset instead of the length-based height.
        this.gameObject.transform.position = initPositon;
        NGUITools.SetActive(this.gameObject, true); // 表示
    }

    //////////////////////////////////////////
    // バス初期化
    //////////////////////////////////////////
    public void Init(int kassei, int sureValue, float length, int power, int smartVal, GameManager manager)
    {
		// Sets stats and size from length: weight from the length band, then drawPowerNotMove,
		// scale and yJyougen all follow 12 - weight linearly. Example weight 2: pull about 64.6,
		// scale about 0.53, yJyougen about -0.284.
		this.manager = manager;
        isLifeZero = false;
        this.length = length;
        if (length < 20.0f)
        {
            weight = UnityEngine.Random.Range(0.25f, 0.4f);
        }
        else if (length >= 20.0f && length < 30.0f)
        {
            weight = UnityEngine.Random.Range(0.5f, 0.55f);
        }
        else if (length >= 30.0f && length < 40.0f)
        {
            weight = UnityEngine.Random.Range(0.5f, 0.8f);
        }
        else if (length >= 40.0f && length < 50.0f)
        {
            weight = UnityEngine.Random.Range(1.0f, 1.5f);
        }
        else if (length >= 50.0f && length < 60.0f)
        {
            weight = UnityEngine.Random.Range(2.0f, 3.5f);
        }
        else if (length >= 60.0f && length < 70.0f)
        {
            weight = UnityEngine.Random.Range(3.0f, 5.0f);
        }
        else if (length >= 70.0f && length < 80.0f)
        {
            weight = UnityEngine.Random.Range(6.0f, 9.0f);
        }
        else if (length >= 80.0f && length < 90.0f)
        {
            weight = UnityEngine.Random.Range(8.0f, 10.0f);
        }
        else if (length >= 90.0f && length < 100.0f)
        {
            weight = UnityEngine.Random.Range(9.0f, 12.0f);
        }
        else if (length >= 100.0f)
        {
            weight = UnityEngine.Random.Range(10.0f, 12.0f);
        }
        drawPowerNotMove = 5 + ((12 - weight)*5.957f);
        /////////////////////////////////////////////////
        float scale = 1.5f - (0.0973f * (12 - weight));
        yJyougen = -(0.784f - (0.04995f * (12 - weight)));
        this.gameObject.transform.localScale = new Vector3(scale, scale, scale);
        this.power = power; // 魚元気さ
        this.kassei = kassei;
        kasseiIni = kassei;
        this.sureValue = sureValue;
        sureIni = sureValue;
        smartLevel = smartVal;

        // The first roaming point uses the box from SetPos; before SetPos runs both corners are
        // zero, so the point lands at zero in x and z.
        if (this.gameObject.transform.position.y < -3.3f)
        {
            swimingPositon = new Vector3(UnityEngine.Random.Range(minimum.x, maximun.x), transform.position.y, UnityEngine.Random.Range(minimum.z, maximun.z)); // 水底だったら次の移動位置のY軸は現在の高さのまま
        }
        else
        {
            swimingPositon = new Vector3(UnityEngine.Random.Range(minimum.x, maximun.x), UnityEngine.Random.Range(minimum.y, maximun.y), UnityEngine.Random.Range(minimum.z, maximun.z));
        }
    }


    public void ReInitByRure(float plusKassei, float plusSure)
    {
        // Rescales activity and wariness from the Init values by the lure's factors, gives fish
        // under 20 4 or 5 extra activity, clamps both to 1..10 and loads the activity row of
        // rates. Example: kasseiIni 4 with plusKassei 1.3 floors to 5, giving bite rate 5, short
        // bites 30%, bites of 1.2 to 2.5 s, rechase 30% and give-up 3.
        kassei = Mathf.FloorToInt(kasseiIni * plusKassei);
				if (length < 20.0f) {
						kassei += UnityEngine.Random.Range (4, 6);
				}
        if (kassei < 1)
        {
            kassei = 1;
           
        }
        if (kassei > 10)
        {
            kassei = 10;
        }
        sureValue = Mathf.FloorToInt(sureIni * plusSure);
        if (sureValue < 1)
        {
            sureValue = 1;
        }
        if (sureValue > 10)
        {
            sureValue = 10;
        }
        repeatingNum = 0.5f;
        switch (kassei)
        {
            case 1:
                biteriritsu = 2;
                shortByteRitsu = 70;
                ByteTimeMax = 2;
                ByteTimeMin = 0.7f;
                reChaseRitsu = 2;
                modoriritsu = 5;
                break;
            case 2:
                biteriritsu = 2;
                shortByteRitsu = 65;
                ByteTimeMax = 2.2f;
                ByteTimeMin = 0.8f;
                reChaseRitsu = 10;
                modoriritsu = 5;
                break;
            case 3:
                biteriritsu = 3;
                shortByteRitsu = 60;
                ByteTimeMax = 2.2f;
                ByteTimeMin = 0.9f;
                reChaseRitsu = 20;
                modoriritsu = 4;
                break;
            case 4:
                biteriritsu = 4;
                shortByteRitsu = 50;
                ByteTimeMax = 2.2f;
                ByteTimeMin = 1.2f;
                reChaseRitsu = 20;
                modoriritsu = 3;
                break;
            case 5:
                biteriritsu = 5;
                shortByteRitsu = 30;
                ByteTimeMax = 2.5f;
                ByteTimeMin = 1.2f;
                reChaseRitsu = 30;
                modoriritsu = 3;
                break;
            case 6:
                biteriritsu = 6;
                shortByteRitsu = 20;
                ByteTimeMax = 2.5f;
                ByteTimeMin = 1.5f;
                reChaseRitsu = 30;
                modoriritsu = 1;
                break;
            case 7:
                biteriritsu = 7;
                shortByteRitsu = 10;
                ByteTimeMax = 2.5f;
                ByteTimeMin = 1.5f;
                reChaseRitsu = 40;
                modoriritsu = 1;
                break;
            case 8:
                biteriritsu = 8;
                shortByteRitsu = 8;
                ByteTimeMax = 3;
                ByteTimeMin = 2.2f;
                reChaseRitsu = 50;
                modoriritsu = 1;
                break;
            case 9:
                biteriritsu = 9;
                shortByteRitsu = 5;
                ByteTimeMax = 3.5f;
                ByteTimeMin = 2.2f;
                reChaseRitsu = 60;
                modoriritsu = 0;
                break;
            case 10:
                biteriritsu = 10;
                shortByteRitsu = 1;
                ByteTimeMax = 3.5f;
                ByteTimeMin = 2.5f;
                reChaseRitsu = 70;
                modoriritsu = 0;
                break;
        }//kassei

        // Detection range from water clarity and lure colour: clear water with a natural lure is
        // seen farthest, 2.7 vertically and 10 in distance, and muddy water with a natural lure is
        // shortest vertically at 0.5; a water state outside these three keeps the previous values.
        switch(manager.waterState){
        case GameManager.WaterState.clear:
            if(manager.col == RureColor.bibid){
                ninshikiRureY = 1.7f;
                ninshikiRureX = 4.5f;
            }else if(manager.col ==RureColor.natural){
                ninshikiRureY = 2.7f;
                ninshikiRureX = 10;
            }else{
                ninshikiRureY = 1.7f;
                ninshikiRureX = 7.5f;
            }
            break;
        case GameManager.WaterState.muddy:
			if(manager.col == RureColor.bibid){
				ninshikiRureY = 1.7f;
				ninshikiRureX = 4.5f;
			}else if(manager.col ==RureColor.natural){
				ninshikiRureY = 0.5f;
				ninshikiRureX = 5.5f;
			}else{
				ninshikiRureY = 1f;
				ninshikiRureX = 6.5f;
			}
            break;
        case GameManager.WaterState.normal:
            ninshikiRureY = 1.7f;
            ninshikiRureX = 7.5f;
            break;
        }
    }

    //////////////////////////////////////////
    // 泳ぐFlag
    //////////////////////////////////////////
    void Swim()
    {
				// Sets isSwimming only outside fookedb and fookedc, where the fight code owns that
				// flag; it also resets the head-shake guard and plays the swim clip.
				if (!(state == BassState.fookedb) & !(state == BassState.fookedc)) {
						isSwimming = true;
				}
        isKubiFuri = false;
        anim.Play("bass_swim");
    }
    void SwimFight()
    {
        // Plays the head-shake clip once until Swim clears the guard.
        if (!isKubiFuri)
        {
            isKubiFuri = true;
            anim.Play("bass_kubi2");
        }
    }
    void Waite()
    {

				// Counterpart of Swim: clears isSwimming outside the hooked states and plays the
				// idle clip.
				if (!(state == BassState.fookedb) & !(state == BassState.fookedc)  && isSwimming) {
						isSwimming = false;
				}
        anim.Play("bass_stay");
    }
    void Bite()
    {
        anim.Play("bass_bite");
    }

    //////////////////////////////////////////
    // 魚破棄メソッド
    //////////////////////////////////////////
    public void DestroyMe()
    {
        Destroy(this.gameObject);
    }
}
