/*
 * Runs the line-tension gauge and the two stamina bars during a hooked-fish fight, and can end the
 * fight through the manager's OnBreakLine. Init reads the manager that Start finds, so Start must
 * run first. Init turns line, weight and length into a difficulty, the fish stamina and the tuning
 * fields. Show then sets isEnable, and from then on Update drains stamina each frame and maps
 * LineScript.lineSlack to a base tension. It passes that tension to SetTentionMeter, which adds
 * extra kasan tension chosen from the manager's reel, rod and swim flags, then raises alerts,
 * costs life, or breaks the line or unhooks the fish at random.
 */
using System;
using Vectrosity;
using UnityEngine;

public class TentionMeter : MonoBehaviour
{
  /// <summary>
  /// Its fillAmount shows the summed tension num + kasan, capped at 1. SetTentionColor sets its
  /// alpha, starting from the colour Start copies into col.
  /// </summary>
  public UISprite tention;
  /// <summary>
  /// Its fill shows currentLife / maxLife, and Show resets it to full.
  /// </summary>
  public UISprite strength;
  public GameObject strentg;

  public GameObject tentionMeter;
  public GameObject alert;
  public Alert alt;
  public GameObject silentHatena;


  public Transform bottom ;

  public GUIController gui;



  /// <summary>
  /// SetKansan(int) sets both to the same multiple of bassTiryoku. Update takes 1 per second off
  /// currentLife until bass stamina is gone, and each frame above 0.95 tension takes lineDamage.
  /// The line breaks when the ratio reaches 0.
  /// </summary>
  private float maxLife;
  private float currentLife;
  private float weight;
  private bool isEnable;

  /// <summary>
  /// Static and shared by every instance. MaxBassTairyoku keeps the starting stamina so the slider
  /// can show bassTiryoku as a ratio.
  /// </summary>
  public static float MaxBassTairyoku;
  public static float bassTiryoku;

  /// <summary>
  /// Init sets this from the drag pairs below by difficulty and weight, and also sets the player
  /// audio pitch to 0.7 + (1 - this value).
  /// </summary>
  public static float swimingGensanAfterBP = 0.7f;
  /// <summary>
  /// This is the pair used at difficulty 7. The *3 pair is reached at difficulty 0 and the *1 pair
  /// at difficulty 16, and Init interpolates linearly between them.
  /// </summary>
  public float maxDragOnMoving = 0.7F;
  public float minDragOnMoving = 0.85F;

  public float maxDragOnMoving1 = 0.5F;
  public float minDragOnMoving1 = 0.75F;

  public float maxDragOnMoving3 = 0.85F;
  public float minDragOnMoving3 = 0.95F;


  /// <summary>
  /// Init sets it to 8 - (line + 2 - baseLine), which can reach 17 for SetKansan(int).
  /// </summary>
  public static int difficulty = 7;


  private float lineStrength = 1;

  /// <summary>
  /// Slope from slack to tension, (maxJirikiMeter - 0.5) / breakPoint. A taut slack of breakPoint
  /// therefore gives exactly maxJirikiMeter.
  /// </summary>
  public float lineMax;

  /// <summary>
  /// Init sets it to 3 + 0.4 * baseLine, for example 4.2 when baseLine is 3.
  /// </summary>
  public static float breakPoint;

  private GameManager manager;

  /// <summary>
  /// Extra tension stacked on the slack-based value. It grows by kasanS, kasanM or kasanB per call
  /// and shrinks by gensanNum, and the shrinking path floors it at 0.
  /// </summary>
  private float kasan;


  //加算する数字
  private float gensanNum = 0.01F;
  /// <summary>
  /// Per-call increments for powers 0, 1 and 2. Init recomputes kasanS from weight, and
  /// SetKansan(int) sets the other two.
  /// </summary>
  private float kasanS = 0.005F;
  private float kasanM = 0.01F;
  private float kasanB = 0.02F;

  /// <summary>
  /// Cap on the slack-based tension. Init sets a base per length band, and SetKansan(int) shifts it
  /// by difficulty and then clamps it to 0.65..0.85.
  /// </summary>
  private float maxJirikiMeter;

  /// <summary>
  /// Builds up while the meter is pushed past full, and the line breaks once it exceeds
  /// maxOverKasan. It resets to 0 only when SetTentionMeter eases kasan off.
  /// </summary>
  private float kasanOnkasan;

  private float maxOverKasan = 0.4F;

  /// <summary>
  /// Silent mode hides both bass stamina sprites, shows silentHatena instead, and makes Update skip
  /// the stamina slider.
  /// </summary>
  private void SetSilent(bool isOn)
  {
    this.isSilent = isOn;
    if (isOn) {
      NGUITools.SetActive(this.bassSlider1.gameObject, false);
      NGUITools.SetActive(this.bassSlider2.gameObject, false);
    }
    else {
      NGUITools.SetActive(this.bassSlider1.gameObject, true);
      NGUITools.SetActive(this.bassSlider2.gameObject, true);
    }
    NGUITools.SetActive(this.silentHatena, isOn);
  }
  /// <summary>
  /// Clearing isEnable stops Update. It then clears the low-life blink and the damage effect, hides
  /// the meter objects and the alert, and re-enables the slider sprites that ShowRandingMode
  /// disabled.
  /// </summary>
  public void EndMeter()
  {
    isEnable = false;
    this.OnLifeZero(false);
    this.manager.ShowRandingMode(false);
    this.gui.ShowPiyoPiyo(true);
    this.gui.HideYajirusi();
    this.alt.HideAlert();
    NGUITools.SetActive(this.tentionMeter, false);
    NGUITools.SetActive(this.strentg, false);
    NGUITools.SetActive(this.bassLife, false);
    this.SetDamagePartickle(false);
    NGUITools.SetActive(this.alert, false);
    this.bassSlider1.enabled =true;
    this.bassSlider2.enabled =true;
  }

  public void HideBiteSprite()
  {
  }

  public float lineDamage = 0.02F;

  public GameObject damage;
  private bool isDamaging;

  public TweenAlpha damageAlpha;

  public Shaker shake;

  private Color col;

  private bool isAlertEnter;
  private float time;

  public GameObject bassLife;
  public UISlider bassTairyokuSlider;

  public UISprite bassSlider1;
  public UISprite bassSlider2;
  private bool isSilent;

  public UISprite lifeBG;
  public TweenAlpha lifeAlpha;
  private bool isLifeZero;

  private bool isBassLifeEmpty;

  public bool isShowedRandingMode;
  /// <summary>
  /// Resets the per-fish flags and kasan, then picks a band by length. The bands are half-open, so
  /// a length of 20 falls in the second. The chosen band feeds drag, pitch, breakPoint and the
  /// SetKansan(int) tuning.
  /// </summary>
  public void Init(int line ,float weight, float length)
  {
    this.isLifeZero = false;
    this.isBassLifeEmpty = false;
    isShowedRandingMode = false;

    this.kasanOnkasan = 0f;
    this.kasan = 0f;
    int baseLine = 0;
    if (length < 20f) {
      // Range(1, 101) returns 1..100, so < 2 is a 1% chance of silent mode. The later bands give
      // 4%, 9%, 19%, 29%, 49%, 69%, 79% and 98%, and a length of 100 or more is always silent.
      if (UnityEngine.Random.Range(1, 101) < 2) {
        SetSilent(true);
      }
      else {
        SetSilent(false);
      }
      baseLine = 1;
      // Like the other bands it derives difficulty from the line, then lowers it by 2 when it is 7
      // or more.
      difficulty = 8-(line+2-baseLine);
      if (TentionMeter.difficulty >= 7) {
        TentionMeter.difficulty -= 2;
      }
      bassTiryoku = UnityEngine.Random.Range(20f, 50f);
      maxJirikiMeter = 0.65f;
      breakRitsu = 0.001f;
    }
    else if (length >= 20F & length < 30F) {
      if (UnityEngine.Random.Range(1, 101) < 5) {
        SetSilent(true);
      }
      else {
        SetSilent(false);
      }
      baseLine = 2;
      difficulty = 8-(line+2-baseLine);
      if (TentionMeter.difficulty >= 7) {
        TentionMeter.difficulty--;
      }
      bassTiryoku = UnityEngine.Random.Range(30f, 70f);
      maxJirikiMeter = 0.66f;
      breakRitsu = 0.0012f;
    }
    else if (length >= 30F & length < 40F) {
      if (UnityEngine.Random.Range(1, 101) < 10) {
        SetSilent(true);
      }
      else {
        SetSilent(false);
      }
      baseLine = 3;
      difficulty = 8-(line+2-baseLine);
      bassTiryoku = UnityEngine.Random.Range(50f, 90f);
      maxJirikiMeter = 0.67f;
      breakRitsu = 0.0015f;
    }
    else if (length >= 40F & length < 50F) {
      if (UnityEngine.Random.Range(1, 101) < 20) {
        SetSilent(true);
      }
      else {
        SetSilent(false);
      }
      baseLine = 4;
      difficulty = 8-(line+2-baseLine);
      bassTiryoku = UnityEngine.Random.Range(70f, 110f);
      maxJirikiMeter = 0.68f;
      breakRitsu = 0.0009f;
    }
    else if (length >= 50F & length < 60F) {
      if (UnityEngine.Random.Range(1, 101) < 30) {
        SetSilent(true);
      }
      else {
        SetSilent(false);
      }
      baseLine = 5;
      difficulty = 8-(line+2-baseLine);
      bassTiryoku = UnityEngine.Random.Range(90f, 130f);
      maxJirikiMeter = 0.69f;
      breakRitsu = 0.0009f;
    }
    else if (length >= 60F & length < 70F) {
      if (UnityEngine.Random.Range(1, 101) < 50) {
        SetSilent(true);
      }
      else {
        SetSilent(false);
      }
      baseLine = 6;
      difficulty = 8-(line+2-baseLine);
      bassTiryoku = UnityEngine.Random.Range(100f, 140f);
      maxJirikiMeter = 0.7f;
      breakRitsu = 0.0009f;
    }
    else if (length >= 70F & length < 80F) {
      if (UnityEngine.Random.Range(1, 101) < 70) {
        SetSilent(true);
      }
      else {
        SetSilent(false);
      }
      baseLine = 7;
      difficulty = 8-(line+2-baseLine);
      bassTiryoku = UnityEngine.Random.Range(120f, 160f);
      maxJirikiMeter = 0.71f;
      breakRitsu = 0.0008f;
    }
    else if (length >= 80F & length < 90F) {
      if (UnityEngine.Random.Range(1, 101) < 80) {
        SetSilent(true);
      }
      else {
        SetSilent(false);
      }
      baseLine = 8;
      difficulty = 8-(line+2-baseLine);
      bassTiryoku = UnityEngine.Random.Range(140f, 180f);
      maxJirikiMeter = 0.72f;
      breakRitsu = 0.0007f;
    }
    else if (length >= 90F & length < 100F) {
      if (UnityEngine.Random.Range(1, 101) < 99) {
        SetSilent(true);
      }
      else {
        SetSilent(false);
      }
      baseLine = 9;
      difficulty = 8-(line+2-baseLine);
      bassTiryoku = UnityEngine.Random.Range(160f, 200f);
      maxJirikiMeter = 0.73f;
      breakRitsu = 0.0006f;
    }
    else if (length >= 100F) {
      SetSilent(true);
      // baseLine is 11 here, so breakPoint is 7.4.
      baseLine = 11;
      difficulty = 8-(line+2-baseLine);
      bassTiryoku = UnityEngine.Random.Range(180f, 220f);
      maxJirikiMeter = 0.75f;
      breakRitsu = 0.0005f;
    }

    // Lighter fish add less per call: weight 12 gives 0.003 and weight 2 gives 0.0009. Cases 9 to
    // 17 of SetKansan(int) add to this value, so it must be set before that call.
    this.kasanS = 0.003F - 0.00021F * (12f - weight);
    if (difficulty < 7) {
      // Moves from the base pair toward the *3 pair as difficulty drops, so difficulty 0 with the
      // defaults uses 0.85 and 0.95.
      float maxD = maxDragOnMoving + (7 - difficulty) * ((maxDragOnMoving3 - maxDragOnMoving) / 7f);
      float minD = minDragOnMoving + (7 - difficulty) * ((minDragOnMoving3 - minDragOnMoving) / 7f);
      // When the pair has no positive spread, weight has no effect.
      if (minD - maxD <= 0) {
        swimingGensanAfterBP = maxD;
      }
      else {
        // Weight 12 yields maxD and weight 0.25 yields minD, since 12 - 0.25 = 11.75.
        swimingGensanAfterBP = maxD + (12F - weight) * ((minD - maxD) / 11.75F);
      }
    }
    else if (difficulty == 7) {
      // With the defaults, weight 12 gives 0.7 and weight 6 gives about 0.777.
      swimingGensanAfterBP = maxDragOnMoving + (12F - weight) * ((minDragOnMoving - maxDragOnMoving) / 11.75F);
    }
    else {
      // The factor at difficulty 7 would be 9/9 and give the base pair, so this branch continues
      // the difficulty 7 curve. Difficulty 16 reaches 0.5 and 0.75.
      float maxD = maxDragOnMoving1 + (16 - difficulty) * ((maxDragOnMoving - maxDragOnMoving1) / 9f);
      float minD = minDragOnMoving1 + (16 - difficulty) * ((minDragOnMoving - minDragOnMoving1) / 9f);
      swimingGensanAfterBP = maxD + (12F - weight) * ((minD - maxD) / 11.75F);
    }

    // A drag of 0.7 gives pitch 1.0, and a drag of 0.85 gives pitch 0.85.
    this.manager.playerAudio.pitch = 0.7f + (1f - swimingGensanAfterBP);

    TentionMeter.breakPoint = 3f + 0.4f * baseLine;
    // Runs after breakPoint and kasanS are set, because it reads breakPoint for lineMax and adds
    // to kasanS.
    this.SetKansan(difficulty);
    TentionMeter.MaxBassTairyoku = TentionMeter.bassTiryoku;
    this.weight = weight;
  }

  public void Show()
  {
    NGUITools.SetActive(this.tentionMeter, true);
    NGUITools.SetActive(this.bassLife, true);
    this.gui.ShowPiyoPiyo(true);
    this.strength.fillAmount = 1;
    this.isEnable = true;
    NGUITools.SetActive(this.strentg, true);
    this.bassSlider1.enabled =true;
    this.bassSlider2.enabled =true;
  }

  void Start()
  {
    this.manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
    this.col = this.tention.color;
  }

  private void SetKansan(int diff)
  {
    // 17, a fish of 100 and more on line 0, takes the hardest case. A difficulty outside 0..17
    // matches no case. The kasan, life and damage fields then keep whatever values the previous
    // fish left, and currentLife is not reset.
    switch (diff) {
    case 0:
      this.kasanM = 0.0009F;
      this.kasanB = 0.007F;
      this.gensanNum = this.kasanB * 1.4F;
      this.maxJirikiMeter -= 0.2f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.7f;
      this.maxOverKasan = this.kasanB * 120F;
      this.currentLife = this.maxLife;
      break;
    case 1:
      this.kasanM = 0.001F;
      this.kasanB = 0.007F;
      this.gensanNum = this.kasanB * 1.4F;
      this.maxJirikiMeter -= 0.2f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.6f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 120F;
      break;
    case 2:
      this.kasanM = 0.001F;
      this.kasanB = 0.007F;
      this.gensanNum = this.kasanB * 1.35F;
      this.maxJirikiMeter -= 0.15f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.5f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 120F;
      break;
    case 3:
      this.kasanM = 0.001F;
      this.kasanB = 0.008F;
      this.gensanNum = this.kasanB * 1.35F;
      this.maxJirikiMeter -= 0.1f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.5f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 110F;
      break;

    case 4:
      this.kasanM = 0.002F;
      this.kasanB = 0.008F;
      this.gensanNum = this.kasanB * 1.3F;
      this.maxJirikiMeter -= 0.08f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.2f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 100F;
      break;

    case 5:
      this.kasanM = 0.002F;
      this.kasanB = 0.009F;
      this.gensanNum = this.kasanB * 1.3F;
      this.maxJirikiMeter -= 0.05f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.2f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 90F;
      break;

    case 6:
      this.kasanM = 0.003F;
      this.kasanB = 0.009F;
      this.gensanNum = this.kasanB * 1.28F;
      this.maxJirikiMeter -= 0.02f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.1f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 80F;
      break;

    case 7:
      this.kasanM = 0.003F;
      this.kasanB = 0.010F;
      this.gensanNum = this.kasanB * 1.2F;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.1f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 70F;
      break;

    case 8:
      this.kasanM = 0.003F;
      this.kasanB = 0.010F;
      this.gensanNum = this.kasanB * 1.1F;
      this.maxJirikiMeter += 0.05f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.05f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 60F;
      break;

    case 9:
      this.kasanS += 0.0005F;
      this.kasanM = 0.004F;
      this.kasanB = 0.010F;
      this.gensanNum = this.kasanB * 1.1F;
      this.maxJirikiMeter += 0.08f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.05f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 50F;
      break;

    case 10:
      this.kasanS += 0.0007F;
      this.kasanM = 0.004F;
      this.kasanB = 0.010F;
      this.gensanNum = this.kasanB * 1.0F;
      this.maxJirikiMeter += 0.1f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1.0f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 50F;
      break;

    case 11:
      this.kasanS += 0.0008F;
      this.kasanM = 0.006F;
      this.kasanB = 0.015F;
      this.gensanNum = this.kasanB * 1.0F;
      this.maxJirikiMeter += 0.13f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 1f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 40F;
      break;

    case 12:
      this.kasanS += 0.0009F;
      this.kasanM = 0.010F;
      this.kasanB = 0.020F;
      this.gensanNum = this.kasanB * 1.0F;
      this.maxJirikiMeter += 0.15f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 0.9f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 30F;
      break;

    case 13:
      this.kasanS += 0.0010F;
      this.kasanM = 0.010F;
      this.kasanB = 0.020F;
      this.gensanNum = this.kasanB * 1.0F;
      this.maxJirikiMeter += 0.2f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 0.9f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 20F;
      break;

    case 14:
      this.kasanS += 0.0010F;
      this.kasanM = 0.010F;
      this.kasanB = 0.020F;
      this.gensanNum = this.kasanB * 0.9F;
      this.maxJirikiMeter += 0.2f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 0.7f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 10F;
      break;

    case 15:
      this.kasanS += 0.0020F;
      this.kasanM = 0.020F;
      this.kasanB = 0.05F;
      this.gensanNum = this.kasanB * 0.6F;
      this.maxJirikiMeter += 0.2f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 0.7f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 10F;
      break;

    case 16:
    case 17:
      this.kasanS += 0.0030F;
      this.kasanM = 0.020F;
      this.kasanB = 0.05F;
      this.gensanNum = this.kasanB * 0.6F;
      this.maxJirikiMeter += 0.2f;
      this.lineDamage = this.kasanB;
      this.maxLife = bassTiryoku * 0.5f;
      this.currentLife = this.maxLife;
      this.maxOverKasan = this.kasanB * 10F;
      break;
    }

    // For example, case 0 with a band base of 0.65 drops to 0.45 and is raised back to 0.65 here.
    if (this.maxJirikiMeter > 0.85f) {
      this.maxJirikiMeter = 0.85f;
    }

    if (this.maxJirikiMeter < 0.65f) {
      this.maxJirikiMeter = 0.65F;
    }

    // For example, a cap of 0.67 and breakPoint 4.2 give about 0.0405 per unit of slack.
    this.lineMax = (this.maxJirikiMeter - 0.5f) / TentionMeter.breakPoint;
  }

  /// <summary>
  /// Clears isEnable so Update stops its work, then hands the break to the manager and hides the
  /// alert.
  /// </summary>
  private void OnBreakLine()
  {
    this.isEnable = false;
    this.manager.OnBreakLine();
    this.alt.HideAlert();
  }

  /// <summary>
  /// Power 0, 1 or 2 adds kasanS, kasanM or kasanB while num + kasan stays at or below 1. Past 1,
  /// kasan stops growing and kasanOnkasan climbs by kasanM instead, breaking the line once it
  /// exceeds maxOverKasan. At difficulty 7 that is 0.003 per call against 0.7, about 234 over-full
  /// frames. Any other power does nothing.
  /// </summary>
  public void SetKansan(bool isGensan, int power, float num)
  {
    if (isGensan) {
      if (this.kasan > 0F) {
        this.kasan -= this.gensanNum;
      }
      if (this.kasan < 0F) {
        this.kasan = 0F;
      }
    }
    else {
      switch (power) {
      case 0:
        if (num + this.kasan > 1f) {
          this.kasanOnkasan+= this.kasanM;
          if (this.kasanOnkasan > this.maxOverKasan) {
            Debug.Log("*******Break Over Miss1");
            this.OnBreakLine();
          }
        }
        else {
          this.kasan += this.kasanS;
        }
        break;
      case 1:
        if (num + this.kasan > 1f) {
          this.kasanOnkasan+= this.kasanM;
          if (this.kasanOnkasan > this.maxOverKasan) {
            Debug.Log("*******Break Over Miss2");
            this.OnBreakLine();
          }
        }
        else {
          this.kasan += this.kasanM;
        }
        break;
      case 2:
        if (num + this.kasan > 1f) {
          this.kasanOnkasan+= this.kasanM;
          if (this.kasanOnkasan > this.maxOverKasan) {
            Debug.Log("*******Break Over Miss3");
            this.OnBreakLine();
          }
        }
        else {
          this.kasan += this.kasanB;
        }
        break;
      }
    }
  }

  private float breakRitsu = 0.0005f;
  /// <summary>
  /// Damages the bass on every reeling call, but toggles the effect and shaker only when the state
  /// changes, using isDamaging as the last state.
  /// </summary>
  private void SetDamagePartickle(bool isReeling)
  {
    if (isReeling) {
      this.DamageBass();
      if (!this.isDamaging) {
        NGUITools.SetActive(this.damage, true);
        this.damageAlpha.enabled = true;
        this.shake.Shake(false);
      }
    }
    else if (this.isDamaging) {
      NGUITools.SetActive(this.damage, false);
      this.damageAlpha.enabled = false;
      this.shake.Shake(true);
    }
    this.isDamaging = isReeling;
  }


  /// <summary>
  /// num is the slack-based tension from Update, while the value shown and tested is num + kasan.
  /// </summary>
  private void SetTentionMeter(float num)
  {
    // Only num is capped, so kasan can push the sum higher.
    if (num > this.maxJirikiMeter) {
      num = this.maxJirikiMeter;
    }
    // While the bass jumps, kasan and the damage effect stay frozen, but the threshold checks
    // below still run.
    if (manager.isBassJumping) {
    }
    else {
      if (!this.isBassLifeEmpty) {
        this.SetDamagePartickle(this.manager.isReeling);
      }

      // Taut or zero slack picks an increment power. Positive slack eases kasan off and restarts
      // the over-full count.
      if (LineScript.lineSlack <= 0f) {
        if (this.manager.isBassSwiming) {
          // With the bass swimming: rod flag plus reeling adds kasanM, the rod flag alone eases
          // off, reeling without it adds kasanB, and neither adds kasanM.
          if (this.manager.isRodRight2) {
            if (this.manager.isReeling) {
              this.SetKansan(false, 1, num);
            }
            else if (this.kasan > 0F) {
              this.kasanOnkasan = 0f;
              this.SetKansan(true, 0, num);
            }
          }
          else if (this.manager.isReeling) {
            this.SetKansan(false, 2, num);
          }
          else {
            this.SetKansan(false, 1, num);
          }
        }
        else if (this.manager.isReeling) {
          this.SetKansan(false, 1, num);
        }
        else {
          this.SetKansan(false, 0, num);
        }
      }
      else if (this.kasan > 0F) {
        this.kasanOnkasan = 0f;
        this.SetKansan(true, 0, num);
      }
    }

    // Each frame above 0.95 costs lineDamage of life. The high alert appears after 0.8 s in this
    // zone, and the line breaks with chance breakRitsu per frame, for example 0.0015 for a 30 to
    // 40 fish.
    if (num + this.kasan > 0.95f) {
      this.currentLife-=this.lineDamage;
      if (!isAlertEnter) {
        this.isAlertEnter = true;
      }
      if (!Alert.isAlerting && isAlertEnter) {
        this.time += Time.deltaTime;
        if (this.time > 0.8f && !Alert.isAlerting) {
          this.alt.SetAlert(false, true, false);
        }
      }
      if(UnityEngine.Random.value <= breakRitsu) {
        Debug.Log("******Break by breakRitsu");
        if(!manager.isBassJumping){
          this.OnBreakLine();
        }
      }
    }
    else if (num < 0.3f) {
      if (!this.isAlertEnter) {
        this.isAlertEnter = true;
      }
      if (!Alert.isAlerting && isAlertEnter) {
        this.time += Time.deltaTime;
        if (this.time > 0.8f && !Alert.isAlerting) {
          this.alt.SetAlert(false, false, false);
        }
      }
    }
    else {
      // Back in range, the timer clears, so the next alert needs another 0.8 s, and any alert
      // showing is turned off.
      this.isAlertEnter = false;
      time = 0f;
      if (Alert.isAlerting) {
        this.alt.SetAlert(true, true, false);
      }
    }

    this.SetTentionColor(num + this.kasan);
    if (num + this.kasan > 1f) {
      this.tention.fillAmount = 1f;
    }
    else {
      // The ±0.01 jitter makes the bar flicker.
      this.tention.fillAmount = num + this.kasan + UnityEngine.Random.Range(-0.01f, 0.01f);
      // Below 0.2 fill, the fish may unhook with chance (5 - foockPow) * 0.0009 per frame, for
      // example 0.0018 at foockPow 3. From foockPow 5 upward it never happens.
      if(!isBassLifeEmpty && this.tention.fillAmount < 0.2f && UnityEngine.Random.value < (5-manager.foockPow)*0.0009f){
        Debug.Log("foock off by foockpow");
        if(!manager.isBassJumping)
          manager.rod.bass.FoockOff(false);
      }
    }
  }

  /// <summary>
  /// Alpha is 0.7 from 0.1 to just under 0.5 and from 0.9 up. Between 0.5 and 0.9 it rises from 0.1
  /// to 0.7, for example 0.4 at 0.7. Below 0.1 it rises again, reaching 0.85 at 0.
  /// </summary>
  public void SetTentionColor(float num)
  {
    if (num >= 0.5f) {
      if (num >= 0.9f) {
        this.col.a = 0.7f;
      }
      else {
        this.col.a = 0.7f - (0.9f - num) * 1.5f;
      }
    }
    else if (num >= 0.1f) {
      this.col.a = 0.7f;
    }
    else {
      this.col.a = 0.1f + (0.5f - num) * 1.5f;
    }
    this.tention.color = this.col;
  }

  /// <summary>
  /// Acts only while enabled, taking the same lineDamage amount that SetTentionMeter takes from
  /// currentLife.
  /// </summary>
  public void DamageBass()
  {
    if (this.isEnable) {
      bassTiryoku -= this.lineDamage;
    }
  }

  void Update()
  {
    if (isEnable) {
      // Bass stamina drains 1 per second whatever the input.
      bassTiryoku-= Time.deltaTime;
      if (!isSilent) {
        this.bassTairyokuSlider.value = bassTiryoku / MaxBassTairyoku;
      }
      // The flag is cleared only by Init. Once it is set, currentLife stops decaying and the
      // damage effect no longer toggles.
      if (bassTiryoku <= 0f) {
        isBassLifeEmpty = true;
      }
      // Places the bassLife panel over the bass by shifting screen coordinates so the centre is
      // the origin, moving it 60 left and 30 up, and holding y at or above bottom.
      Vector3 bassScreenPoint = Camera.mainCamera.WorldToScreenPoint(manager.rod.bass.transform.position);
      float y = bassScreenPoint.y - Screen.height / 2f + 30f;
      if(y < bottom.localPosition.y){
        y = bottom.localPosition.y;
      }
      bassLife.transform.localPosition = new Vector3(bassScreenPoint.x-60-Screen.width / 2f,
                                                     y,
                                                     1f);

      // When taut, tension rises from 0.5 by lineMax per unit of slack. When slack, it falls from
      // 0.5 by 0.0804 per unit.
      if (LineScript.lineSlack <= 0f) {
        this.SetTentionMeter(0.5F + this.lineMax * Mathf.Abs(LineScript.lineSlack));
      }
      else {
        this.SetTentionMeter(0.5F - 0.0804F * LineScript.lineSlack);
      }

      if (!isBassLifeEmpty) {
        this.currentLife -= Time.deltaTime;
      }
      else if (!this.isShowedRandingMode) {
        manager.rod.bass.isLifeZero = true;
      }

      // Returning here skips the strength bar update after the break.
      if (this.currentLife / this.maxLife <= 0f) {
        Debug.Log("*************Break No Life");
        this.OnBreakLine();
        return;
      }
      // At 25% life the blink tween starts once, guarded by isLifeZero, and EndMeter stops it.
      if (!isLifeZero && this.currentLife / this.maxLife <= 0.25f) {
        this.OnLifeZero(true);
      }
      this.strength.fillAmount = this.currentLife / this.maxLife;
    }
  }

  /// <summary>
  /// Passing false stops the tween and restores lifeBG to full alpha.
  /// </summary>
  private void OnLifeZero(bool isZero)
  {
    if (isZero) {
      this.isLifeZero = true;
      this.lifeAlpha.enabled = true;
    }
    else {
      lifeAlpha.enabled = false;
      lifeBG.alpha = 1f;
      isLifeZero = false;
    }
  }

  /// <summary>
  /// Disables only the sprite components and leaves the objects active. Show and EndMeter enable
  /// them again.
  /// </summary>
  public void ShowRandingMode()
  {
    bassSlider1.enabled = false;
    bassSlider2.enabled = false;
  }

  public void HideAlert()
  {
    this.alt.HideAlert();
  }
}
