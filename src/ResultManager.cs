/*
 * Presents the end-of-catch result screen and awards coins for the catch. ShowResult must run
 * first: it converts the catch length from centimetres to inches, picks a rank tier and base coin
 * amount, and maps difficulty to a coin multiplier. It also updates the per-tier catch counts,
 * best record and achievement flags in ES2 storage. Show then starts an iTween chain: BigBass
 * grows the fish model and counts up the labels, and its completion calls OnScaled, which runs
 * Punched and then OnScaled3 to apply the multiplier. OnScaled4 finishes with effects, buttons and
 * a leaderboard submit, while Close and post/OnPost handle leaving the screen and sharing a
 * screenshot.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour {
    public UILabel sizeLabel;
    public UILabel weightLabel;
    public UILabel totalLabel;
    public UILabel rankSprite;
    public GameObject bass;
    public Animation bassAnim;
    public GUIController gui;
    public GameObject lightTackeLabel;
    public GameObject noSupportLabel;
    public TweenScale hudScale;
    public GameObject rankLabel;
    public GameObject btnA, btnB;
    public GameObject labelsup;
    public ParticleSystem coinParticle;
    public GameObject bestLabel, dateLabel;
    bool isTaking;
    bool isShow;
    bool isTwt;
    /// <summary>
    /// ES2 file name; every persisted value below is read or written as a tag inside this file.
    /// </summary>
    string filename = "Bass.txt";
    float size;
    float recSize;
    float weight;
    int totalCoin;
    float ltBonus;
    string message = string.Empty;
    bool isOpen = true;
    bool isEarned;
    bool isRecordOver;
    /// <summary>
    /// Reference scale the bass grows toward in BigBass, shrunk according to how far the catch is
    /// below 120 cm.
    /// </summary>
    Vector3 bassDefaultScale = new Vector3(320,320,320);
    void Start()
    {
        // Plays the swim clip at four times normal speed whenever BigBass starts it.
        bassAnim["bass_swim"].speed = 4;
    }
    public void ShowResult(float cm, float kg, float LightBonus, int difficulty)
    {

        NGUITools.SetActive(bestLabel, false);
        // Collapses the HUD on Y and Z so that hudScale.PlayForward in OnScaled can open it from
        // nothing.
        hudScale.gameObject.transform.localScale = new Vector3(1, 0, 0);
        // Maps difficulty to a coin multiplier: 4 gives 0.5, 5 to 12 give 1 to 8 (difficulty 5
        // gives 1, 7 gives 3), anything above 12 gives 8, and anything below 4 gives 0, which
        // OnScaled3 treats as no bonus.
        switch (difficulty)
        {
            case 7:
                ltBonus = 3f;
        	    break;
            case 6:
                ltBonus = 2f;
        	    break;
            case 5:
                ltBonus = 1f;
                break;
            case 4:
                ltBonus = 0.5f;
                break;
            case 8:
                ltBonus = 4f;
    	        break;
            case 9:
                ltBonus = 5f;
                break;
            case 10:
                ltBonus = 6f;
                break;
            case 11:
                ltBonus = 7f;
                break;
            case 12:
                ltBonus = 8f;
                break;
            default:
                ltBonus = difficulty > 7 ? 8f : 0f;
	            break;
        }

        // OnScaled4 shows the buttons again once the award finishes.
        HideBtn(true);
        // Starts the fish small; BigBass tweens it up from this scale.
        bass.transform.localScale = new Vector3(55, 55, 55);
        isOpen = true;
        message = string.Empty;
        // Builds the share text that post() sends later; size and weight are shown with two
        // decimals.
        message += Localization.Get("TittleResult1") + cm.ToString("F2") + Localization.Get("TittleResult2") + kg.ToString("F2") + Localization.Get("TittleResult3");
	    message += Localization.Get("TittleResult4");

	    if(gui==null)
	    {
	        Debug.Log("GUI ==null");
	    }
        gui.manager.chatched++;

        this.size = cm;
        // Whether the one-time sharing reward was already granted; OnPost checks this before
        // adding gems.
        isEarned = ES2.Load<bool>(filename + "?tag=isTwitterEarned");
        NGUITools.SetActive(lightTackeLabel, false);
        NGUITools.SetActive(labelsup, false);
        NGUITools.SetActive(noSupportLabel, false);
        NGUITools.SetActive(rankLabel, false);
        this.weight = kg;
        this.totalCoin = 0;

        int coin = 0;
        // Six per-tier catch counters, indices 0 to 5 for E, D, C, B, A, and AA or larger; each
        // counter stops at 5.
        int[] records = ES2.LoadArray<int>(filename + "?tag=records");
	    // Tiers are chosen by length in inches (cm times 0.394) in 4-inch steps up to 24, and a
	    // value exactly on a boundary goes to the lower tier. For example, 40 cm is 15.76 in, so
	    // the catch is rank C with 200 coins.
	    if (size * 0.394f <= 8f)
	    {
	        if(records[0] + 1 <= 5)
	        {
                records[0] = records[0] + 1;
	        }
            coin = 50;
            rankSprite.text = "E";
            rankSprite.color = Color.gray;
	    }
        else if (size * 0.394f > 8f & size * 0.394f <= 12f)
        {
            if (records[1] + 1 <= 5)
            {
                records[1] = records[1] + 1;
            }
            coin = 100;
            rankSprite.text = "D";
            rankSprite.color = Color.blue;
        }
        else if (size * 0.394f > 12f & size * 0.394f <= 16f)
        {
            if (records[2] + 1 <= 5)
            {
                records[2] = records[2] + 1;
            }
            coin = 200;
            rankSprite.text = "C";
            rankSprite.color = Color.yellow;
	    }
	    else if (size * 0.394f > 16f & size * 0.394f <= 20f)
	    {
            if (records[3] + 1 <= 5)
            {
                records[3] = records[3] + 1;
            }
            coin = 300;
            rankSprite.text = "B";
            rankSprite.color = Color.yellow;
	    }
	    else if (size * 0.394f > 20f & size * 0.394f <= 24f)
	    {
            rankSprite.text = "A";
            rankSprite.color = Color.green;
            coin = 400;
            // The achievement check sits inside the counter test, so it only runs while fewer than
            // five A catches have been counted.
            if (records[4] + 1 <= 5)
            {
                records[4] = records[4] + 1;
                bool[] rures = ES2.LoadArray<bool>(filename + "?tag=EnableRure");
                if (!rures[9])
                {
                    rures[9] = true;
                    gui.manager.UnlockAchievementRure(8);
                    ES2.Save(rures, filename + "?tag=EnableRure");
                }
            }
	    }
        else
        {
            // AA, S, SS and SSS all share counter 5; the ranks below are split further only for
            // coins and achievements.
            if(records[5] + 1 <= 5)
            {
                records[5] = records[5] + 1;
            }
            if (size * 0.394f > 24f & size * 0.394f <= 28f)
            {
                // Achievement flags in these larger tiers are set only when GameManager.isYuryoban
                // is set, and each flag index is checked first so its unlock call happens once.
                if (GameManager.isYuryoban)
                {
                    bool[] rures = ES2.LoadArray<bool>(filename + "?tag=EnableRure");
                    if (!rures[11])
                    {
                        rures[11] = true;
                        gui.manager.UnlockAchievementRure(10);
                        ES2.Save(rures, filename + "?tag=EnableRure");
                    }
                }
                coin = 500;
                rankSprite.text = "AA";
                rankSprite.color = Color.green;
            }       
            else if (size * 0.394f > 28f & size * 0.394f <= 31.5f)
            {
                rankSprite.text = "S";
                rankSprite.color = Color.red;
                if (GameManager.isYuryoban)
                {
                    bool[] rures = ES2.LoadArray<bool>(filename + "?tag=EnableRure");
                    if (!rures[15])
                    {
                        rures[15] = true;
                        gui.manager.UnlockAchievementRure(14);
                    }
                    ES2.Save(rures, filename + "?tag=EnableRure");
                }
                coin = 800;
                if (GameManager.isYuryoban)
                {
                    bool[] quest = ES2.LoadArray<bool>(filename + "?tag=pointEnable");
                    if (!quest[5])
                    {
                        quest[5] = true;
                        gui.manager.UnlockAchievement(4);
                    }
                    ES2.Save(quest, filename + "?tag=pointEnable");
                }
            }
            else if (size * 0.394f >= 31.5f&size * 0.394f <= 35.5f)
            {
                rankSprite.text = "SS";
                rankSprite.color = Color.red;
                if (GameManager.isYuryoban)
                {
                    bool[] quest = ES2.LoadArray<bool>(filename + "?tag=pointEnable");
                    if (!quest[5])
                    {
                        quest[5] = true;
                        gui.manager.UnlockAchievement(4);
                    }
                    ES2.Save(quest, filename + "?tag=pointEnable");
                }
                coin = 1500;
            }            
            else
            {
                coin = 2000;
                rankSprite.text = "SSS";
                rankSprite.color = Color.red;
                if (GameManager.isYuryoban)
                {
                    bool[] quest = ES2.LoadArray<bool>(filename + "?tag=pointEnable");
                    if (!quest[5])
                    {
                        quest[5] = true;
                        gui.manager.UnlockAchievement(4);
                    }
                    ES2.Save(quest, filename + "?tag=pointEnable");
                }
                if (GameManager.isYuryoban)
                {
                    bool[] rures = ES2.LoadArray<bool>(filename + "?tag=EnableRure");
                    if (!rures[12])
                    {
                        rures[12] = true;
                        gui.manager.UnlockAchievementRure(11);
                        ES2.Save(rures, filename + "?tag=EnableRure");
                    }
                }
            }
        }

        // Once every tier has reached its cap of five catches, line achievement 6 unlocks a single
        // time, tracked by flag 7.
        if (GameManager.isYuryoban && records[0] >= 5 & records[1] >= 5 & records[2] >= 5 & records[3] >= 5 & records[4] >= 5 & records[5] >= 5 )
        {
            bool[] lines = ES2.LoadArray<bool>(filename + "?tag=EnableLine");
            if (!lines[7])
            {
                lines[7] = true;
                gui.manager.UnlockAchievementLine(6);
                ES2.Save(lines, filename + "?tag=EnableLine");
            }
        }
        // Only the base tier coins are stored here; the difficulty multiplier is applied later in
        // OnScaled3.
        this.totalCoin = coin;
        Debug.Log("totalCoin=" + coin);
        Debug.Log("ltBonus=" + ltBonus);
        ES2.Save(records, filename + "?tag=records");
        isRecordOver = false;
        // A new best length is saved and flagged so that OnScaled4 shows bestLabel after a delay.
        if(ES2.Load<float>(filename + "?tag=bestRec") < size)
        {
            isRecordOver = true;
            ES2.Save(size, filename + "?tag=bestRec");
        }
        // Kept for the leaderboard submit in OnScaled4.
        recSize = size;
    }
    /// <summary>
    /// Must follow ShowResult, which sets the size, weight and ltBonus that the whole animation
    /// chain uses.
    /// </summary>
    public void Show()
    {
        Debug.Log("totalCoin 1=" + totalCoin);
        Debug.Log("ltBonus 1=" + ltBonus);
        this.BigBass();
    }
	void BigBass () {
        bassAnim.Play("bass_swim");
        // The target scale factor is 1 - (120 - cm) * 0.0075 and the duration is cm / 10 * 1.5
        // seconds; for 40 cm that gives 0.4 of 320, so 128, over 6 seconds. The counting tweens
        // below use the same duration so that all of them end together.
        iTween.ScaleTo(bass, iTween.Hash("scale", this.bassDefaultScale * (1 - (120f - size) * 0.0075f), "time",(this.size / 10f) * 1.5f,"oncomplete","OnScaled","oncompletetarget",gameObject));

        Debug.Log("scaled");
        AudioController.Play("count");
        // Japanese shows cm and kg directly; other languages show inches through SetSize and
        // pounds as kg times 2.2.
        if(Localization.language == "Japanese")
        {
            Debug.Log("scaled 1");
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", this.size, "delay", 0f, "time", (this.size / 10f) * 1.5f, "onupdate", "SetSizeJ", "onupdatetarget", this.gameObject));
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", this.weight, "delay", 0f, "time", (this.size / 10f) * 1.5f, "onupdate", "SetWeightJ", "onupdatetarget", this.gameObject));
        }
        else
        {
            Debug.Log("scaled 2");
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", this.size, "delay", 0f, "time", (this.size / 10f) * 1.5f, "onupdate", "SetSize", "onupdatetarget", this.gameObject));
	        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to",this.weight*2.2f, "delay", 0f, "time", (this.size / 10f) * 1.5f, "onupdate", "SetWeight", "onupdatetarget", this.gameObject));
        }
        Debug.Log("totalCoin 2=" + totalCoin);
        Debug.Log("ltBonus 2=" + ltBonus);
    }
    void StartScale()
    {
        audio.Play();
    }
    void StopScale()
    {
        audio.Stop();
    }
    void SetSize(float val)
    {
        // Converts the tweened centimetre value to inches for display.
        sizeLabel.text = (val * 0.394f).ToString("F2") + "in";
    }
    void SetSizeJ(float val)
    {
        sizeLabel.text = val.ToString("F2") + "cm";
    }
    void SetWeight(float val)
    {
        weightLabel.text = val.ToString("F2") + "lb.";
    }
    void SetWeightJ(float val)
    {
        weightLabel.text = val.ToString("F2") + "kg";
    }
    void SetTotal(float num)
    {
        // Called on every tween step in OnScaled3, so totalCoin follows the shown value and ends
        // at the floored multiplied total.
        this.totalCoin = Mathf.FloorToInt(num);
        totalLabel.text = totalCoin.ToString();
    }
    public void Punched()
    {
        Debug.Log("totalCoin 4=" + totalCoin);
        Debug.Log("ltBonus 4=" + ltBonus);
        AudioController.Stop("jumpbass");
        OnScaled3();
    }
    /// <summary>
    /// iTween completion callback from the bass scale tween in BigBass.
    /// </summary>
    void OnScaled()
    {
        Debug.Log("totalCoin 3=" + totalCoin);
        Debug.Log("ltBonus 3=" + ltBonus);
        AudioController.Stop("count");
        hudScale.PlayForward();
        this.Punched();
    }
    void OnScaled3()
    {
        // With a zero multiplier, the award label shows 0 after the localized prefix and control
        // goes straight to OnScaled4, so nothing is added to houshu or to the saved points.
        if(this.ltBonus == 0)
        {
            NGUITools.SetActive(noSupportLabel, true);
            NGUITools.SetActive(labelsup, true);
            noSupportLabel.GetComponent<UILabel>().text = Localization.Get("TittleKakeru") + " " + "0";
            OnScaled4();
        }
        else
        {
            Debug.Log("totalCoin 5=" + totalCoin);
            Debug.Log("ltBonus 5=" + ltBonus);
            NGUITools.SetActive(noSupportLabel, true);
            NGUITools.SetActive(labelsup, true);
	        AudioController.Play("count2");
            noSupportLabel.GetComponent<UILabel>().text = Localization.Get("TittleKakeru") + " " + ltBonus.ToString();
            // The label counts up from the base amount to floor(base * ltBonus) over half a
            // second, and then OnScaled4 runs; for example, 200 coins with a bonus of 3 reaches
            // 600.
            iTween.ValueTo(gameObject, iTween.Hash("from", (float)totalCoin, "to", Mathf.Floor(totalCoin * ltBonus), "delay", 0f, "time", 0.5f, "onupdate", "SetTotal", "onupdatetarget", gameObject, "oncomplete", "OnScaled4", "oncompletetarget", gameObject));
            // The final amount is computed and stored right away instead of after the tween: it is
            // added to gui.manager.houshu and to the saved currentPoint total.
            totalCoin = Mathf.FloorToInt(totalCoin * ltBonus);
            gui.manager.houshu += totalCoin;
            ES2.Save(ES2.Load<int>(filename + "?tag=currentPoint") + totalCoin, filename + "?tag=currentPoint");
        }
    }
    void HideBtn(bool shouldHide)
    {
        if(shouldHide)
        {
            NGUITools.SetActive(btnA, false);
            NGUITools.SetActive(btnB, false);
        }
        else
        {
            NGUITools.SetActive(btnA, true);
            NGUITools.SetActive(btnB, true);
        }
    }
    void OnScaled4()
    {
        
        // Stops the count-up sound from OnScaled3 if it is still playing; on the zero-bonus path
        // it was never started.
        if(AudioController.IsPlaying("count2"))
        {
            AudioController.Stop("count2");
        }
        AudioController.Play("success");
        if (isRecordOver)
        {
            Invoke("ShowBest",1.8f);
        }
        NGUITools.SetActive(rankLabel, true);
	
	    coinParticle.Play();
        HideBtn(false);
        // Submits the recorded length in whole inches; Convert.ToInt64 rounds to the nearest
        // integer, so 15.76 in becomes 16.
        long score = System.Convert.ToInt64(recSize * 0.394f);
        PS_Plugin.Instance.SubmitScore(APPDATA.LEADERBOAD.IDS[0], score);
    }
    void ShowBest()
    {
        NGUITools.SetActive(bestLabel, true);
        AudioController.Play("success2");
    }
    /// <summary>
    /// Stops the presentation, hides the buttons and hands control back to gui.manager to check
    /// houshu and fade the camera.
    /// </summary>
    public void Close()
    {
        AudioController.Play("buttonNo");
        bass.animation.Stop();
        isOpen = false;
        coinParticle.Stop();
        HideBtn(true);
        gui.manager.CheckHoushu();
        gui.manager.FadeCamera(true, false);
    }
    void ShowButtons()
    {
        HideBtn(false);
    }
    public void post()
    {
        // isTaking blocks a second post until OnPost reports back.
        if (isTaking)
        {
            return;
        }
        isTaking = true;
        AudioController.Play("camera");
        PS_Plugin.Instance.PostSS(OnPost, string.Format("Post To"), message);
    }
    public void OnPost(string log, bool isSuccess)
    {
        isTaking = false;
        if (isSuccess)
        {
            // Two gems are granted only on the first successful post, since isEarned is saved
            // right after and reloaded in ShowResult.
            if(!isEarned)
            {
                ES2.Save(ES2.Load<int>(filename + "?tag=gemNums") + 2, filename + "?tag=gemNums");
            }
            isEarned = true;
            ES2.Save(isEarned, filename + "?tag=isTwitterEarned");
        }
    }
    public void OnToukouBtn()
    {
        AudioController.Play("buttonYes");
        post();
    }
}
