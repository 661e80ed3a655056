/*
 * Runs the tackle screen of a menu, with two tabs: 16 rure entries and 8 line entries. Init loads
 * every stat, price-state and ownership array from tags in the ES2 save file "Bass.txt" into
 * fields, so it must run before any method that indexes them. SetPointMarker is the single refresh
 * path: for the index in currentSelected and the tab picked by isRure, it fills the labels and
 * stars, sets button states via SetButtons and previews the item. Purchase handlers reload the
 * balance from the save, subtract the price, and write the balance and ownership arrays back.
 * Equipping only saves the index.
 */
using UnityEngine;

public class TackleMenu : MonoBehaviour {
	private bool isSupport = true;
	private int currentGems;
	public UILabel inchLabel;
	private int equippedRure;
	private int equippedLine;
	public UILabel ltLable;
	private int currentPoint;
	/// <summary>
	/// Count held per rure. A value of -2 or lower is the unlimited state that a ruby purchase
	/// writes. Init replaces all these initial arrays with the saved ones.
	/// </summary>
	[HideInInspector] public int[] haveRures = new int[16];
	[HideInInspector] public bool[] enableRures = new bool[16];
	[HideInInspector] public bool[] enableLines = new bool[8];
	[HideInInspector] public bool[] haveLines = new bool[8];
	private string filename="Bass.txt";
	/// <summary>
	/// Shown in ltLable for line index 0..7, with "in" as the unit; lineBonusJ is shown with "cm"
	/// when the language is Japanese. Each value here is the matching cm value in inches, e.g. 10
	/// cm is 3.94 in.
	/// </summary>
	private string [] lineBonus = new string[]{"3.94","7.88","11.82","15.76","19.7","23.64","27.58","31.52"};
	private string [] lineBonusJ = new string[]{"10","20","30","40","50","60","70","80"};
	public LineMain line;
	public Rotate rot;
	public DepthOfField dof;
	public GameObject[] rures = new GameObject[16];
	public UISprite equipSprite;
	public UILabel equipLabel;
	public int[] priceRubyRure;
	public int[] priceRubyLine;

	/// <summary>
	/// Set by SetButtons for the current entry. Of these three flags, only isEnableEquip is read
	/// elsewhere, by OnEquip.
	/// </summary>
	private bool isEnableBuyCoin;
	private bool isEnableBuyRuby;
	private bool isEnableEquip;
	private float[] lineWidth = new float[8];
	private bool isRure=true;
	public GameObject unlockSprite;
	public UIWidget rubyBG;
	public UIWidget coinBG;
	public MenuManager menu;
	/// <summary>
	/// Index into whichever tab is active, so it ranges over 0..15 for rures and 0..7 for lines.
	/// SelectChange resets it to 0.
	/// </summary>
	private int currentSelected;
	/// <summary>
	/// Text keys scrolled instead of the description while the matching rure is locked;
	/// achieveKeyLine does the same for lines.
	/// </summary>
	private string[] achieveKeyRure = new string[]{"RureJyouken1","RureJyouken2","RureJyouken3","RureJyouken4",
		"RureJyouken5","RureJyouken6","RureJyouken7","RureJyouken8",
		"RureJyouken9","RureJyouken10","RureJyouken11","RureJyouken12",
			"RureJyouken13","RureJyouken14","RureJyouken15","RureJyouken16"};
	private string[] achieveKeyLine = new string[]{"LineJyouken1","LineJyouken2","LineJyouken3","LineJyouken4",
		"LineJyouken5","LineJyouken6","LineJyouken7","LineJyouken8"};
	public UILabel haveNumLabel;
	public UILabel gemPriceLabel;
	public GameObject Achivement;
	public GameObject mugenOBJ;
	private Color[] lineCols = new Color[8];
	public string [] rureDiscs = new string[16];
	public string [] lineDiscs = new string[8];
	public string[] jyoukenKeyRure = new string[2];
	public string[] jyoukenKeyLine = new string[2];
	public string[] rureNameKeys = new string[16];
	public string[] lineNameKeys = new string[16];
	public GameObject nameLabel;
	
	/// <summary>
	/// Star counts per item, loaded in Init. SetStars lights that many of five sprites, so any
	/// value above 5 still shows five stars.
	/// </summary>
	private int[] RureKyori = new int[16];
	private int[] RureSure = new int[16];
	private int[] RureApeal = new int[16];
	private int[] LineStrength =new int[16];
	private int[] LineApeal = new int[16];
	private int[] LineKyori = new int[16];
	
	public UISprite [] stars;
	public UISprite [] stars1;
	public UISprite [] stars2;
	public GameObject sureLabel;
	public UISprite selecSpriteRure;
	public UISprite selecSpriteLine;
	
	public int[] priceLine = new int[8];
	public int[] priceRure = new int[16];
	public UILabel priceLabel;
	public GameObject checkMark;
	public UILabel checkTxt;
	public YesNoManager yesNo;
	public Animation btnAnim;
	public ScrollLabel scroll;
	public UIButton backBtn;
	public UIButton nextBtn;

	/// <summary>
	/// Reads the whole saved state, then shows the rure tab at index 0 with its navigation buttons
	/// reset.
	/// </summary>
	public void Init(){
		Debug.Log ("Tackle init");
		lineWidth=ES2.LoadArray<float>(filename+"?tag=LineWidth");
		lineCols=ES2.LoadArray<Color>(filename+"?tag=LineColors");
		LineStrength=ES2.LoadArray<int>(filename+"?tag=LineStrength");
		LineApeal=ES2.LoadArray<int>(filename+"?tag=LineAppeal");		
		LineKyori=ES2.LoadArray<int>(filename+"?tag=LineKyori");		
		RureApeal=ES2.LoadArray<int>(filename+"?tag=RureAppeal");		
		RureKyori=ES2.LoadArray<int>(filename+"?tag=RureKyori");
		RureSure=ES2.LoadArray<int>(filename+"?tag=RureSure");
		currentGems=ES2.Load<int>(filename+"?tag=gemNums");
		currentPoint=ES2.Load<int>(filename+"?tag=currentPoint");
		enableRures=ES2.LoadArray<bool>(filename+"?tag=EnableRure");
		enableLines=ES2.LoadArray<bool>(filename+"?tag=EnableLine");		
		haveRures=ES2.LoadArray<int>(filename+"?tag=hasRure");
		haveLines=ES2.LoadArray<bool>(filename+"?tag=HaveLines");		
		isRure=true;
		selecSpriteRure.spriteName="Tab_selected";
		selecSpriteLine.spriteName="Tab_unselected";
		currentSelected=0;
		// The saved lure is read first, so the buttons of selection 0 show whether it is equipped.
		equippedRure=ES2.Load<int>(filename+"?tag=equippedRure");
		// SetPointMarker previews entry 0 through SetRureMesh(0), so the next call puts the
		// equipped rure back in view.
		ResetBtns();
		SetPointMarker(currentSelected);
		SetRureMesh(equippedRure);
		// Loaded after the rure refresh; the rure branch of SetButtons never reads equippedLine.
		equippedLine=ES2.Load<int>(filename+"?tag=equippedLine");
		line.SetLineWidth(lineWidth[equippedLine],lineCols[equippedLine]);

	}
	/// <summary>
	/// Only plays a sound and persists the index. The caller must also update the equippedRure
	/// field.
	/// </summary>
	private void SetEquippedRure(int rure){
		if(MenuManager.currentState==MenuState.Tacle){
			menu.OnEquipSound();
		}
		ES2.Save(rure,filename+"?tag=equippedRure");
	}
	
	private void SetEquippedLine(int lineNum){
		if(MenuManager.currentState==MenuState.Tacle){
			menu.OnEquipSound();
		}
		ES2.Save(lineNum,filename+"?tag=equippedLine");
	}
	/// <summary>
	/// Makes rures[num] the one visible model and points the line end, the rotator tip and the
	/// depth-of-field focus at it. The loop is fixed at 16, so num must be 0..15.
	/// </summary>
	public void SetRureMesh(int num){
		rures[num].SetActive(true);
		line.T2=rures[num].transform;
		rot.rureTip=rures[num];
		for(int i=0;i<16;i++){
			if(i==num){continue;}
			if(rures[i].activeSelf){
				rures[i].SetActive(false);
			}
		}
		dof.focus=rures[num].transform;
	}

	/// <summary>
	/// Fades unusable buttons to alpha 0.5 and sets the matching flags. For a rure that is not
	/// unlimited, equipping needs a positive count. A coin purchase needs the entry unlocked and a
	/// price that is nonzero and no more than currentPoint, e.g. price 0 with 100 points stays
	/// disabled. A ruby purchase only needs enough gems, even when the entry is locked.
	/// </summary>
	private void SetButtons(int num){
		Debug.Log ("Tackle SetButtons="+num);
		if(isRure){
			if(equippedRure == num){
				Debug.Log ("装備中のルアー");
				OnCheck(false);
			}
			else{
				Debug.Log ("非装備中のルアー");
				OnCheck(true);
			}
			// Unlimited rure: equip on, both purchases off, whatever the prices.
			if(haveRures[num]<=-2){
				Debug.Log ("無限");
				NGUITools.SetActive(unlockSprite,false);
				NGUITools.SetActive(mugenOBJ,true);
				equipSprite.alpha=1f;
				equipLabel.alpha=1f;
				isEnableEquip=true;
				rubyBG.alpha=0.5f;
				coinBG.alpha=0.5f;
				isEnableBuyCoin=false;
				isEnableBuyRuby=false;
			}else{
				Debug.Log ("無限ではない");
				if(haveRures[num]>0){
					Debug.Log ("持っている");
					equipSprite.alpha=1f;
					equipLabel.alpha=1f;
					isEnableEquip=true;
				}else{
					Debug.Log ("持っていない");				
					equipSprite.alpha=0.5f;
					equipLabel.alpha=0.5f;
					isEnableEquip=false;
				}
				if(enableRures[num]){
					Debug.Log ("アンロック済み");
					NGUITools.SetActive(unlockSprite,false);
					NGUITools.SetActive(mugenOBJ,true);
					if(priceRure[num]<=currentPoint){
						Debug.Log ("SetButtons 7");
						if(priceRure[num]==0){
							Debug.Log ("SetButtons 8");
							coinBG.alpha=0.5f;
							isEnableBuyCoin=false;
						}else{
							Debug.Log ("SetButtons 9");
							coinBG.alpha=1f;
							isEnableBuyCoin=true;
						}
					}else{
						Debug.Log ("SetButtons 10");
						coinBG.alpha=0.5f;
						isEnableBuyCoin=false;
					}
					
					if(priceRubyRure[num]<=currentGems){
						Debug.Log ("SetButtons 11");
						rubyBG.alpha=1f;
						isEnableBuyRuby=true;
					}else{
						Debug.Log ("SetButtons 12");
						rubyBG.alpha=0.5f;
						isEnableBuyRuby=false;
					}
				}else{
					Debug.Log ("ロック"+priceRubyRure[num]+" "+currentGems);
					NGUITools.SetActive(unlockSprite,true);
					NGUITools.SetActive(mugenOBJ,false);
					coinBG.alpha=0.5f;
					isEnableBuyCoin=false;
					if(priceRubyRure[num]<=currentGems){
						Debug.Log ("SetButtons 14");
						rubyBG.alpha=1f;
						isEnableBuyRuby=true;
					}else{
						Debug.Log ("SetButtons 15");
						rubyBG.alpha=0.5f;
						isEnableBuyRuby=false;
					}
				}
			}
		}else{
			if(equippedLine == num){
				OnCheck(false);
			}else{
				OnCheck(true);
			}
			// An owned line can only be equipped, so both purchase backgrounds fade.
			if(haveLines[num]){
					Debug.Log ("Tackle SetButtons have");
					coinBG.alpha=0.5f;
					rubyBG.alpha=0.5f;
					NGUITools.SetActive(unlockSprite,false);
					NGUITools.SetActive(mugenOBJ,true);
					equipSprite.alpha=1f;
					equipLabel.alpha=1f;
					isEnableEquip=true;
					isEnableBuyCoin=false;
					isEnableBuyRuby=false;
			}else{
				Debug.Log ("Tackle SetButtons not have");
				equipSprite.alpha=0.5f;
				equipLabel.alpha=0.5f;
				isEnableEquip=false;
				if(enableLines[num]){
					NGUITools.SetActive(unlockSprite,false);
					NGUITools.SetActive(mugenOBJ,true);
					if(priceLine[num]<=currentPoint){
						if(priceLine[num]==0){
							coinBG.alpha=0.5f;
							isEnableBuyCoin=false;
						}else{
							coinBG.alpha=1f;
							isEnableBuyCoin=true;
						}
					}else{
						coinBG.alpha=0.5f;
						isEnableBuyCoin=false;
					}
					
					if(priceRubyLine[num]<=currentGems){
						rubyBG.alpha=1f;
						isEnableBuyRuby=true;
					}else{
						rubyBG.alpha=0.5f;
						isEnableBuyRuby=false;
					}
				}else{
					NGUITools.SetActive(unlockSprite,true);
					NGUITools.SetActive(mugenOBJ,false);
					coinBG.alpha=0.5f;
					isEnableBuyCoin=false;
					if(priceRubyLine[num]<=currentGems){
						rubyBG.alpha=1f;
						isEnableBuyRuby=true;
					}else{
						rubyBG.alpha=0.5f;
						isEnableBuyRuby=false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The num argument is ignored. Passing true hides the Achivement object, so the object is
	/// shown only for locked entries.
	/// </summary>
	private void SetAcuevement(int num,bool shouldHide){
		if(shouldHide){
			NGUITools.SetActive(Achivement,false);
		}else{
			NGUITools.SetActive(Achivement,true);
		}
	}
	
	/// <summary>
	/// Records num as the selection, then refreshes every element of the screen for it. The sound
	/// and the scroll text run only while the menu is in the Tacle state, so a call from Init stays
	/// silent. The final preview step means browsing changes the shown rure or line; Close and
	/// SelectChange restore the equipped one.
	/// </summary>
	public void SetPointMarker(int num){
		currentSelected=num;
		if(MenuManager.currentState==MenuState.Tacle){
			menu.OnSelected();
		}
		if(isRure){
			SetName(num);
			if(priceRure[num]==0){
				priceLabel.text="--";
			}else{
			priceLabel.text=priceRure[num].ToString();
			}
			gemPriceLabel.text=priceRubyRure[num].ToString();
			// Three label cases: unlimited, locked ("--"), or an owned count shown after the
			// TittleKakeru text.
			if(haveRures[num]<=-2){
				SetAcuevement(num,true);
				haveNumLabel.text=Localization.Get("TittleMugen");
			}
			else if(!enableRures[num]){
				haveNumLabel.text="--";
				SetAcuevement(num,false);
			}else{
				SetAcuevement(num,true);
				haveNumLabel.text=Localization.Get("TittleKakeru")+haveRures[num];
			}
			SetStars(num);
			SetButtons(num);
			if(MenuManager.currentState==MenuState.Tacle){
			SetScrollDisc(num,enableRures[num]);
			}
			SetRureMesh(num);
		}else{
			SetName(num);
			if(priceLine[num]==0){
				priceLabel.text="--";
			}else{
			priceLabel.text=priceLine[num].ToString();
			}
			gemPriceLabel.text=priceRubyLine[num].ToString();
			if(haveLines[num]){
				Debug.Log ("Tackle SetPoint line have");
				SetAcuevement(num,true);
				haveNumLabel.text=Localization.Get("LineHave");
			}
			else if(enableLines[num]){
				Debug.Log ("Tackle SetPoint line enabled");
				SetAcuevement(num,true);
				if(haveLines[num]){
					haveNumLabel.text=Localization.Get("LineHave");
				}
				else{
					haveNumLabel.text=Localization.Get("LineNotHave");
				}
			}else{
				Debug.Log ("Tackle SetPoint line not enabled");
				SetAcuevement(num,false);
				haveNumLabel.text="--";
			}
			// The unit label follows the current localization language, checked on every refresh.
			if(Localization.language == "Japanese"){
				ltLable.text=lineBonusJ[num];
				inchLabel.text="cm";
			}else{
				ltLable.text=lineBonus[num];
				inchLabel.text="in";
			}
			
			SetStars(num);
			SetButtons(num);
			if(MenuManager.currentState==MenuState.Tacle){
			SetScrollDisc(num,enableLines[num]);
			}
			SetLineWidth(num);
		}
	}
	
	/// <summary>
	/// Always passes the rure unlock flag. SetScrollDisc still picks its texts by the current tab.
	/// </summary>
	public void SetScroll(int num){
		SetScrollDisc(num,enableRures[num]);
	}
	
	/// <summary>
	/// Previews line num's width and color on the shared LineMain; the equipped line is not
	/// changed.
	/// </summary>
	public void SetLineWidth(int num){
		line.SetLineWidth(lineWidth[num],lineCols[num]);

	}
	
	/// <summary>
	/// Sets both the UILocalize key and the current text, so the label also updates when the
	/// language changes later.
	/// </summary>
	private void SetName(int num){
		if(isRure){
			nameLabel.GetComponent<UILocalize>().key=rureNameKeys[num];
			nameLabel.GetComponent<UILabel>().text=Localization.Get(rureNameKeys[num]);
		}else{
			nameLabel.GetComponent<UILocalize>().key=lineNameKeys[num];
			nameLabel.GetComponent<UILabel>().text=Localization.Get(lineNameKeys[num]);
		}
	}
	
	/// <summary>
	/// When menu.isQuestEnabled is false, rure indices 11 and up and line indices 5 and up show
	/// "TextOnlyFull" whether or not they are unlocked. Otherwise an unlocked entry shows its
	/// description and a locked one shows its achievement key.
	/// </summary>
	private void SetScrollDisc(int num,bool isUnlocked){
		if(isRure){
			if(!menu.isQuestEnabled & num>=11){
				scroll.Scroll("TextOnlyFull");
			}
			else if(isUnlocked){
				scroll.Scroll(rureDiscs[num]);
			}else{
				scroll.Scroll(achieveKeyRure[num]);
			}
		}else{
			if(!menu.isQuestEnabled & num>=5){
				scroll.Scroll("TextOnlyFull");
			}
			else if(isUnlocked){
				scroll.Scroll(lineDiscs[num]);
			}else{
				scroll.Scroll(achieveKeyLine[num]);
			}
		}
	}
	/// <summary>
	/// Each star array needs at least five sprites. Example: RureKyori[num] = 3 lights stars1[0..2]
	/// and hides stars1[3] and stars1[4]. The stars2 row means sure for rures and strength for
	/// lines, which is why ChangeSelect relabels sureLabel.
	/// </summary>
	private void SetStars(int num){
		if(isRure){
			for(int i=0;i<5;i++){
				if(i<RureKyori[num]){
					stars1[i].enabled=true;
				}else{
					stars1[i].enabled=false;
				}
			}
			
			for(int i=0;i<5;i++){
				if(i<RureApeal[num]){
					stars[i].enabled=true;
				}else{
					stars[i].enabled=false;
				}
			}
			
			for(int i=0;i<5;i++){
				if(i<RureSure[num]){
					stars2[i].enabled=true;
				}else{
					stars2[i].enabled=false;
				}
			}
		}else{
			for(int i=0;i<5;i++){
				if(i<LineKyori[num]){
					stars1[i].enabled=true;
				}else{
					stars1[i].enabled=false;
				}
			}
			
			for(int i=0;i<5;i++){
				if(i<LineStrength[num]){
					stars2[i].enabled=true;
				}else{
					stars2[i].enabled=false;
				}
			}
			for(int i=0;i<5;i++){
				if(i<LineApeal[num]){
					stars[i].enabled=true;
				}else{
					stars[i].enabled=false;
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only in the Tacle state while menu buttons are enabled. SetPointMarker(equippedRure)
	/// also sets currentSelected, so the ChangeSelect refresh that follows stays on the equipped
	/// rure. HideScroll comes last, so any text those refreshes scrolled is cleared.
	/// </summary>
	public void Close(){
		if(MenuManager.currentState==MenuState.Tacle && menu.isBtnEnabled)
		{
			isRure=true;
			SetPointMarker(equippedRure);			
			menu.isBtnEnabled=false;
			ChangeSelect(true);
			menu.OnTackleClose();
			scroll.HideScroll();
		}
	}
	
	/// <summary>
	/// Shows or hides the whole GameObject of the shared line.
	/// </summary>
	public void ActiveRures(bool isActive){
		if(isActive){
			NGUITools.SetActive(line.gameObject,true);
		}else{
			NGUITools.SetActive(line.gameObject,false);
		}
	}
	
	/// <summary>
	/// Coin purchase of the current entry, with no affordability check of its own. Points are
	/// reloaded from the save, not taken from the field, then reduced and saved. A rure count rises
	/// by one and the whole array is saved, e.g. 3 becomes 4, unless it holds the -2 unlimited
	/// mark. A line just becomes owned.
	/// </summary>
	public void OnBuyComplete(){
		if(MenuManager.currentState==MenuState.Tacle){
			menu.OnEquipSound();
		}
		if(isRure){
			
			if(Achivement.activeSelf){
				NGUITools.SetActive(Achivement, false);
			}
			currentPoint=ES2.Load<int>(filename+"?tag=currentPoint")-priceRure[currentSelected];
			ES2.Save(currentPoint,filename+"?tag=currentPoint");
			menu.SetCoinGradually(priceRure[currentSelected]);
			if(haveRures[currentSelected]!=-2){
				haveRures[currentSelected]+=1;
				ES2.Save(haveRures,filename+"?tag=hasRure");
			}
			haveNumLabel.text=Localization.Get("TittleKakeru")+haveRures[currentSelected];
			SetButtons(currentSelected);
		}else{
			if(Achivement.activeSelf){
				NGUITools.SetActive(Achivement, false);	
			}
			currentPoint=ES2.Load<int>(filename+"?tag=currentPoint")-priceLine[currentSelected];
			ES2.Save(currentPoint,filename+"?tag=currentPoint");
			menu.SetCoinGradually(priceLine[currentSelected]);
			haveLines[currentSelected]=true;
			ES2.Save(haveLines,filename+"?tag=HaveLines");
			haveNumLabel.text=Localization.Get("LineHave");
			SetButtons(currentSelected);
		}
	}
	
	/// <summary>
	/// Ruby purchase of the current entry; it also unlocks a locked entry, and the unlock array is
	/// saved. A rure becomes unlimited (-2) and a line becomes owned. Gems are reloaded from the
	/// save before the price is subtracted.
	/// </summary>
	public void OnBuyRubyComplete(){
		if(MenuManager.currentState==MenuState.Tacle){
			menu.OnEquipSound();
		}
		Debug.Log("OnBuyRuby gem="+ES2.Load<int>(filename+"?tag=gemNums"));
		if(isRure){
			if(!enableRures[currentSelected]){
				enableRures[currentSelected]=true;
				
			}
			ES2.Save(enableRures,filename+"?tag=EnableRure");
			
			if(Achivement.activeSelf){
				NGUITools.SetActive(Achivement, false);
			}
			currentGems=ES2.Load<int>(filename+"?tag=gemNums")-priceRubyRure[currentSelected];
			Debug.Log("OnBuyRuby gem after buy="+currentGems);
			ES2.Save(currentGems,filename+"?tag=gemNums");
			menu.SetGemGradually(priceRubyRure[currentSelected]);			
			haveRures[currentSelected]=-2;
			ES2.Save(haveRures,filename+"?tag=hasRure");
			haveNumLabel.text=Localization.Get("TittleKakeru")+Localization.Get("TittleMugen");
			SetButtons(currentSelected);
		}else{
			if(Achivement.activeSelf){
				NGUITools.SetActive(Achivement, false);
			}
			Debug.Log("OnBuyRuby price="+priceRubyLine[currentSelected]);
			currentGems=ES2.Load<int>(filename+"?tag=gemNums")-priceRubyLine[currentSelected];
			Debug.Log("OnBuyRuby gem after buy="+currentGems);
			ES2.Save(currentGems,filename+"?tag=gemNums");
			menu.SetGemGradually(priceRubyLine[currentSelected]);
			if(!enableLines[currentSelected]){
				enableLines[currentSelected]=true;

			}		
			ES2.Save(enableLines,filename+"?tag=EnableLine");
			haveLines[currentSelected]=true;
			ES2.Save(haveLines,filename+"?tag=HaveLines");
			Debug.Log ("OnBuyRuby"+currentSelected);
			haveNumLabel.text=Localization.Get("LineHave");
			SetButtons(currentSelected);
		}
	}
	
	/// <summary>
	/// Passing true means the entry is not equipped: no checkmark and "Equip". The texts are
	/// literal, not localized.
	/// </summary>
	private void OnCheck(bool shouldHide){
		if(shouldHide){
			NGUITools.SetActive(checkMark,false);
			checkTxt.text="Equip";
		}else{
			NGUITools.SetActive(checkMark,true);
			checkTxt.text="Equipped";
		}
	}
	
	/// <summary>
	/// Depends on isEnableEquip from the last SetButtons call for currentSelected. Equipping does
	/// not change a rure's held count.
	/// </summary>
	public void OnEquip(){
		if(MenuManager.currentState==MenuState.Tacle && menu.isBtnEnabled){
		if(isRure){
			if(isEnableEquip){
				if(haveRures[currentSelected]<=-2){
					equippedRure=currentSelected;
					SetEquippedRure(currentSelected);
					OnCheck(false);
				}else{
					equippedRure=currentSelected;
					SetEquippedRure(currentSelected);
					OnCheck(false);
				}					
			}
		}else{
			if(isEnableEquip){
				equippedLine=currentSelected;
				SetEquippedLine(currentSelected);		
				OnCheck(false);
					}
			}
		}
	}
	
	/// <summary>
	/// Checks in order: already unlimited or owned, then unlocked with enough points, then locked.
	/// Only the affordable unlocked case opens the buy dialog; the other cases show a one-shot
	/// message.
	/// </summary>
	public void OnBuy(){
		if(MenuManager.currentState==MenuState.Tacle && menu.isBtnEnabled){
		menu.ButtonSoundEnter();
		if(isRure){
			if(haveRures[currentSelected]<=-2){
				scroll.ScrollOneshot("TackleScrollAlreadyHave");
				menu.OnYesNoSound();
			}
			else if(enableRures[currentSelected]){
				if(priceRure[currentSelected]<=currentPoint){
					yesNo.ShowYesNo(MessgaeType.buy);
				}else{
					scroll.ScrollOneshot("TackleScrollNoCoins");
					menu.OnYesNoSound();
					btnAnim.Play();
				}
			}
			else{
				scroll.ScrollOneshot("TackleScrollNotEnable");
				menu.OnYesNoSound();
			}
		}
		else{
			if(haveLines[currentSelected]){
				scroll.ScrollOneshot("TackleScrollAlreadyHave");
				menu.OnYesNoSound();
			}
			else if(enableLines[currentSelected]){
				if(priceLine[currentSelected]<=currentPoint){
					yesNo.ShowYesNo(MessgaeType.buy);
				}else{
					scroll.ScrollOneshot("TackleScrollNoCoins");
					menu.OnYesNoSound();
					btnAnim.Play();
				}
			}
			else{
				scroll.ScrollOneshot("TackleScrollNotEnable");
				menu.OnYesNoSound();
			}
		}
		}
	}
	
	/// <summary>
	/// No unlock check: rubies may buy a locked entry, as SetButtons allows. Only unlimited rures
	/// and owned lines are refused.
	/// </summary>
	public void OnBuyRuby(){
		if(MenuManager.currentState==MenuState.Tacle && menu.isBtnEnabled){
		menu.ButtonSoundEnter();
		if(isRure){
			if(haveRures[currentSelected]<=-2){
				scroll.ScrollOneshot("TackleScrollAlreadyHave");
				menu.OnYesNoSound();
			}
			else if(priceRubyRure[currentSelected]<=currentGems){
				yesNo.ShowYesNo(MessgaeType.buyRuby);
			}else{
				scroll.ScrollOneshot("TackleScrollNoRuby");
				menu.OnYesNoSound();
				btnAnim.Play();
			}
		}
		else{
			if(haveLines[currentSelected]){
				scroll.ScrollOneshot("TackleScrollAlreadyHave");
				menu.OnYesNoSound();
			}
			else if(priceRubyLine[currentSelected]<=currentGems){
				yesNo.ShowYesNo(MessgaeType.buyRuby);
			}else{
				scroll.ScrollOneshot("TackleScrollNoRuby");
				menu.OnYesNoSound();
				btnAnim.Play();
			}
		}
		}
	}
	/// <summary>
	/// The caller must set currentSelected first, because the refresh at the end uses it. ResetBtns
	/// assumes that index is 0 for its button states.
	/// </summary>
	private void ChangeSelect(bool Rure){
		isRure=Rure;
		if(isRure){
			sureLabel.GetComponent<UILabel>().text=Localization.Get("TittleSure");
		}else{
			sureLabel.GetComponent<UILabel>().text=Localization.Get("TittleKyoudo");
		}
		ResetBtns ();
		SetPointMarker(currentSelected);
	}
	/// <summary>
	/// Before leaving the rure tab it restores the equipped rure model, and before leaving the line
	/// tab it restores the equipped line look. That way the tab not being browsed shows equipped
	/// gear. The ChangeSelect refresh then previews entry 0 of the new tab.
	/// </summary>
	public void SelectChange(){
		AudioController.Play("buttonNo");
		currentSelected=0;
		if(isRure){
			SetRureMesh(equippedRure);
			isRure=false;
			ChangeSelect(false);
			selecSpriteRure.spriteName="Tab_unselected";
			selecSpriteLine.spriteName="Tab_selected";
		}else{
			line.SetLineWidth(lineWidth[equippedLine],lineCols[equippedLine]);		
			isRure=true;
			ChangeSelect(true);
			selecSpriteRure.spriteName="Tab_selected";
			selecSpriteLine.spriteName="Tab_unselected";
		}
	}
	/// <summary>
	/// Button states for index 0: back disabled, next enabled.
	/// </summary>
	private void ResetBtns(){
		nextBtn.isEnabled=true;
		backBtn.isEnabled=false;
	}
	/// <summary>
	/// Counts come from the lengths of the loaded unlock arrays. Example with 16 rures: at 0, back
	/// is enabled before moving to 1; at 14, next is disabled before moving to 15; at 15, nothing
	/// happens.
	/// </summary>
	public void OnNext(){
		Debug.Log("OnNext"+currentSelected);
		if(isRure){
			if(currentSelected==0){
				backBtn.isEnabled=true;
			}
			if (currentSelected==enableRures.Length-1) {
				return;
			}
			if (currentSelected == enableRures.Length - 2) {
				nextBtn.isEnabled=false;
			}
		}
		else
		{
			if(currentSelected==0){
				backBtn.isEnabled=true;
			}
			if (currentSelected==enableLines.Length-1) {
				return;
			}
			if (currentSelected == enableLines.Length - 2) {
				nextBtn.isEnabled=false;
			}
		}
		currentSelected++;
		SetPointMarker(currentSelected);
	}
	/// <summary>
	/// The last-index check runs before the index-0 guard, so leaving the end re-enables next.
	/// Moving from 1 to 0 disables back, and at 0 nothing happens.
	/// </summary>
	public void OnBack(){
		if(isRure){
			if(currentSelected==enableRures.Length-1){
				nextBtn.isEnabled=true;
			}
		}else{
			if(currentSelected==enableLines.Length-1){
				nextBtn.isEnabled=true;
			}
		}
		if (currentSelected==0) {
			return;
		}
		if (currentSelected == 1) {
			backBtn.isEnabled=false;
		}
		currentSelected--;
		SetPointMarker(currentSelected);
	}
}
