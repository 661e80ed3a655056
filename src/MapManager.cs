/*
 * Runs a map screen that lets the player step through six points, showing each point's name,
 * marker position, stars, price and unlock state. Init and MapInit load the unlock flags and gem
 * count from an ES2 save file under tagged keys. OnNext and OnBack move currentPoint and call
 * SetPointMarker, which refreshes every widget and records the point in shownPoint. OnGo and
 * OnBuyRubyComplete then act on shownPoint, so a point must be shown before it can be entered or
 * bought. The per-point arrays are all indexed by the same point number, so each must have an
 * entry for every reachable index.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {
		
	public UILabel yesterday;
	public UILabel tomorrow;
	public UILabel after;
	public UILabel before;
	
	public UISprite todayweth;
	public UISprite tomorrowweth;
	public UISprite afterweth;
	public UISprite yesterdayweth;
	public UISprite beforeweth;

	/// <summary>
	/// Gem count cached from the gemNums tag. SetPointMarker and MapInit compare it with prices to
	/// decide whether the buy button is usable.
	/// </summary>
	private int currentGems;
	
	/// <summary>
	/// Localization keys for point names, looked up with Localization.Get by point index.
	/// </summary>
	public string[] pointNameString = new string[]{
		"PointName1","PointName2", "PointName3", "PointName4", "PointName5", "PointName6"
	};
	
	/// <summary>
	/// Scroll text keys, shown for unlocked points in SetPointMarker and SetScroll.
	/// </summary>
	private string[] pointDiscString = new string[]{
		"PointDisc1","PointDisc2","PointDisc3","PointDisc4","PointDisc5","PointDisc6"
	};
	
	/// <summary>
	/// Local position of the marker object for each point index.
	/// </summary>
	private Vector3[] pointPosition = new Vector3[]{
		new Vector3(-130.9f,-183.13f,-109.7746f), 
		new Vector3(10.5f,-174f,-109.7746f), 
		new Vector3(-98.2f,-140.4f,-109.7746f), 
		new Vector3(75.4f,-134f,-109.7746f),
		new Vector3(19.4f,-127.2f,-109.7746f),
		new Vector3(-44.2f,-127.2f,-109.7746f)		
	};
	
	/// <summary>
	/// This default, with only the first point unlocked, is replaced by whatever Init or MapInit
	/// loads. The loaded array's length also sets the last index that OnNext and OnBack allow.
	/// </summary>
	private bool[] pointnable = new bool[]{
		true, false, false, false, false, false
	};
	public GameObject pointNameOBJ;
	
	public UIButton goBtn;
	
	/// <summary>
	/// Every ES2 call in this class appends "?tag=..." to this name, so all tagged values are read
	/// from and written to one file.
	/// </summary>
	private string filename = "Bass.txt";
	public GameObject pointMarkerOBJ;
	public UILabel pointName;
	public UILabel suion;
	/// <summary>
	/// Number of stars shown in the first star row for each point. SetStars reads this value
	/// together with oogata for the second row.
	/// </summary>
	public int[] gyoei = new int[]
	{
		1, 1, 1, 1, 1, 1
	};
	
	public int[] oogata = new int[]
	{
		1, 1, 1, 1, 1, 1
	};
	
	public UISprite[] starSprite1 = new UISprite[5];
	public UISprite[] starSprite2 = new UISprite[5];
	
	public ScrollLabel scroll;
	
	public MenuManager menu;

	public void Init()
	{
		// Overwrites the default flags, so the saved array decides which points are unlocked and
		// how many points can be navigated.
		pointnable = ES2.LoadArray<bool>(filename + "?tag=pointEnable");
		
		// The days array is read at indices 0, 1, 3 and 4. Index 2 is the today slot, which has a
		// weather icon but none of these four labels.
		before.text = TimeAndWheaterManager.days[0];
		yesterday.text = TimeAndWheaterManager.days[1];
		tomorrow.text = TimeAndWheaterManager.days[3];
		after.text = TimeAndWheaterManager.days[4];
		
		SetWeather();
		
		currentGems = ES2.Load<int>(filename + "?tag=gemNums");
			
		Debug.Log ("Init Map Menu " + currentGems);
	}
	
	public UILabel pricelabel;
	public int[] prices;
	public string[] jyoukenKeys;
	public UIButton BuyRubyButton;
	public UILabel timeLabel;
	public string[] timeKeys;

	/// <summary>
	/// Index 0 to 4 maps to before, yesterday, today, tomorrow, after. Any weather other than sunny
	/// or cloudy shows the rainy icon, and each icon gets its own pixel size.
	/// </summary>
	private void SetWeather()
	{
		// Reads five forecast entries, so forcastWeathers needs at least five.
		for (int i = 0; i < 5; i++) {
			if(TimeAndWheaterManager.forcastWeathers[i] == Weather.sunny) {
				switch(i) {
					case 0:
						beforeweth.spriteName = "weater_sunny";
						beforeweth.width = 36;
						beforeweth.height = 36;
						break;
					case 1:
						yesterdayweth.spriteName = "weater_sunny";
						yesterdayweth.width = 36;
						yesterdayweth.height = 36;
						break;
					case 2:
						todayweth.spriteName = "weater_sunny";
						todayweth.width = 36;
						todayweth.height = 36;
						break;
					case 3:
						tomorrowweth.spriteName = "weater_sunny";
						tomorrowweth.width = 36;
						tomorrowweth.height = 36;
						break;
					case 4:
						afterweth.spriteName = "weater_sunny";
						afterweth.width = 36;
						afterweth.height = 36;
						break;
				}
			}
			else if(TimeAndWheaterManager.forcastWeathers[i] == Weather.cloudy) {
				switch(i) {
					case 0:
						beforeweth.spriteName = "weater_croundy";
						beforeweth.width = 36;
						beforeweth.height = 25;
						break;
					case 1:
						yesterdayweth.spriteName = "weater_croundy";
						yesterdayweth.width = 36;
						yesterdayweth.height = 25;
						break;
					case 2:
						todayweth.spriteName = "weater_croundy";
						todayweth.width = 36;
						todayweth.height = 25;
						break;
					case 3:
						tomorrowweth.spriteName = "weater_croundy";
						tomorrowweth.width = 36;
						tomorrowweth.height = 25;
						break;
					case 4:
						afterweth.spriteName = "weater_croundy";
						afterweth.width = 36;
						afterweth.height = 25;
						break;
				}
			}
			else {
				switch(i) {
					case 0:
						beforeweth.spriteName = "weater_rainy";
						beforeweth.width = 38;
						beforeweth.height = 32;
						break;
					case 1:
						yesterdayweth.spriteName = "weater_rainy";
						yesterdayweth.width = 38;
						yesterdayweth.height = 32;
						break;
					case 2:
						todayweth.spriteName = "weater_rainy";
						todayweth.width = 38;
						todayweth.height = 32;
						break;
					case 3:
						tomorrowweth.spriteName = "weater_rainy";
						tomorrowweth.width = 38;
						tomorrowweth.height = 32;
						break;
					case 4:
						afterweth.spriteName = "weater_rainy";
						afterweth.width = 38;
						afterweth.height = 32;
						break;
				}
			}
				
		}
		
	}
	
	/// <summary>
	/// Index moved by the next and back buttons. The point acted on by OnGo and the purchase code
	/// is shownPoint, which SetPointMarker sets.
	/// </summary>
	private int currentPoint;
	public UIButton nextBtn;
	public UIButton backBtn;
	
	private void ResetBtns()
	{
		backBtn.isEnabled = false;
		nextBtn.isEnabled = true;
	}
	
	/// <summary>
	/// Example with six flags: at point 4 the next button is disabled and the marker moves to 5. At
	/// point 5 the method returns with no change. Leaving point 0 enables back.
	/// </summary>
	public void OnNext()
	{
		if(currentPoint == 0) {
			backBtn.isEnabled = true;
		}
		
		if(currentPoint ==  pointnable.Length - 1) {
			return;
		}
		
		if(currentPoint == pointnable.Length - 2) {
			nextBtn.isEnabled = false;
		}
		
		currentPoint++;
		SetPointMarker(currentPoint);
	}
	
	/// <summary>
	/// The next button is re-enabled before the index-0 early return. Stepping from 1 to 0 disables
	/// back.
	/// </summary>
	public void OnBack()
	{	
		if(currentPoint == pointnable.Length - 1) {
			nextBtn.isEnabled = true;
		}
		
		if(currentPoint == 0) {
			return;
		}
		
		if(currentPoint == 1) {
			backBtn.isEnabled = false;
		}
		
		
		currentPoint--;
		SetPointMarker(currentPoint);
	}
	
	/// <summary>
	/// menu.OnSelected is called only while the menu is in the Map state. The remaining steps run
	/// in any state.
	/// </summary>
	public void SetPointMarker(int num)
	{
		shownPoint = num;
		if(MenuManager.currentState == MenuState.Map) {
			menu.OnSelected();
		}
		
		pointName.text =  Localization.Get(pointNameString[num]);	
				
		pointMarkerOBJ.transform.localPosition = pointPosition[num];
		
		pointNameOBJ.AddComponent<TypewriterEffect>().charsPerSecond = 10;
		
		suion.text = TimeAndWheaterManager.waterDecs[num].ToString();
		
		timeLabel.text = Localization.Get(timeKeys[num]);
		
		SetStars(num);
		pricelabel.text = prices[num].ToString();
		
		if(pointnable[num]) {
			Debug.Log("SetPointMarker have point");
			SetAcuevement(num, true);
			goBtn.isEnabled = true;
			BuyRubyButton.isEnabled = false;
			buyRubyBG.alpha = 0.5f;
			scroll.Scroll(pointDiscString[num]);
		}
		else {
			Debug.Log("SetPointMarker not have point");
			
			// With quests disabled, locked points 3 and above show the TextOnlyFullMap text. Other
			// locked points show their own condition key. The & operator evaluates both operands.
			if(!menu.isQuestEnabled & num >= 3) {
				scroll.Scroll("TextOnlyFullMap");
			}
			else {
				scroll.Scroll(jyoukenKeys[num]);
			}
			
			// Point 0 never shows the Achivement object, even when it is locked.
			if(num == 0) {
				SetAcuevement(num, true);
			}
			else {
				SetAcuevement(num, false);
			}
			
			goBtn.isEnabled = false;
			
			// Example: a price of 100 with 120 gems enables buying at full alpha. With 80 gems the
			// button is disabled and its background dimmed to 0.5.
			if(prices[num] <= currentGems) {
				Debug.Log("SetPointMarker have ruby");
				BuyRubyButton.isEnabled = true;
				buyRubyBG.alpha = 1;
			}
			else {
				Debug.Log("SetPointMarker no ruby");
				BuyRubyButton.isEnabled = false;
				buyRubyBG.alpha = 0.5f;
			}
		}
	}
	
	public void SetScroll(int num)
	{
 		scroll.Scroll(pointDiscString[num]);
	}
	
	public GameObject Achivement;
	/// <summary>
	/// Passing true always hides the object. Passing false activates it only when it is not already
	/// active itself.
	/// </summary>
	private void SetAcuevement(int  num, bool shouldHide)
	{
		if(shouldHide) {
			NGUITools.SetActive(Achivement, false);
		}
		else if(!Achivement.activeSelf) {
			NGUITools.SetActive(Achivement, true);
		}
	}
	
	/// <summary>
	/// Example: gyoei[num] = 3 enables star sprites 0 to 2 and disables 3 and 4. Any count of 5 or
	/// more shows all five stars, and 0 or less shows none.
	/// </summary>
	private void SetStars(int num)
	{
		for(int ii = 0; ii < 5; ii++) 
		{
			if(ii < gyoei[num]) {
				starSprite1[ii].enabled = true;
			}
			else {
				starSprite1[ii].enabled = false;
			}
		}
		for(int ii = 0; ii < 5; ii++) 
		{
			if(ii < oogata[num]) {
				starSprite2[ii].enabled = true;
			}
			else {
				starSprite2[ii].enabled = false;
			}
		}
	}
		
	/// <summary>
	/// Requires the Map state and an unlocked shown point before loading that point's scene.
	/// </summary>
	public void OnGo()
	{
		if(MenuManager.currentState == MenuState.Map && pointnable[shownPoint]) {
			menu.ButtonSoundEnter();
			menu.SceneLoad(shownPoint);	
		}
	}
	
	/// <summary>
	/// Resets to point 0 and reloads the saved state. Unlike SetPointMarker, it starts no scroll
	/// text or typewriter effect and does not call menu.OnSelected. It ends by resetting the
	/// navigation buttons.
	/// </summary>
	public void MapInit()
	{
		currentPoint = 0;
		int point = currentPoint;
		shownPoint = point;
		currentGems = ES2.Load<int>(filename + "?tag=gemNums");
		pointnable = ES2.LoadArray<bool>(filename + "?tag=pointEnable");
		
		pointName.text = Localization.Get(pointNameString[point]);
		
		pointMarkerOBJ.transform.localPosition = pointPosition[point];
		
		suion.text = TimeAndWheaterManager.waterDecs[point].ToString();	
		
		timeLabel.text = Localization.Get(timeKeys[point]);

		SetStars(point);
		pricelabel.text = prices[point].ToString();

		if(pointnable[point]) {
			SetAcuevement(point, true);
			goBtn.isEnabled = true;
			BuyRubyButton.isEnabled = false;
			buyRubyBG.alpha = 0.5f;
		}
		else {
			if(point == 0) {
				SetAcuevement(point, true);
			}
			else {
				SetAcuevement(point, false);
			}
			goBtn.isEnabled = false;
			if(prices[point] <= currentGems) {
				BuyRubyButton.isEnabled = true;
				buyRubyBG.alpha = 1;
			}
			else {
				BuyRubyButton.isEnabled = false;
				buyRubyBG.alpha = 0.5f;
			}
		}
		
		ResetBtns();
	}
	
	public void OnClose()
	{
		if(MenuManager.currentState == MenuState.Map && menu.isBtnEnabled) {
			menu.ButtonSoundCancel();
			scroll.HideScroll();
			// Clears the menu's button flag before closing, so OnClose and OnBuy do nothing until
			// the menu enables buttons again.
			menu.isBtnEnabled = false;
			menu.OnMapClose();
		}
	}
	
	public UIWidget buyRubyBG;
	public YesNoManager yesNo;
	
	/// <summary>
	/// Only opens the buy confirmation dialog. The purchase itself is applied in OnBuyRubyComplete.
	/// </summary>
	public void OnBuy()
	{
		if(MenuManager.currentState == MenuState.Map && menu.isBtnEnabled) {
			menu.ButtonSoundEnter();
			yesNo.ShowYesNo(MessgaeType.buyPoint);
		}
	}
	
	private int shownPoint;
	
	/// <summary>
	/// Runs after the yes/no confirmation for the spot in shownPoint. The unlock is saved before the gem
	/// deduction, and the new gem total is read back from the file so currentGems matches what was
	/// stored.
	/// </summary>
	public void OnBuyRubyComplete()
	{
		Debug.Log("OnBuyRubyComplete");
		if(Achivement.activeSelf) {
			NGUITools.SetActive(Achivement, false);
		}
		// Unlocks the point in memory. The next line saves the whole flag array back under the
		// same tag.
		pointnable[shownPoint] = true;

		Debug.Log("OnBuyRubyComplete" + shownPoint);
		ES2.Save<bool>(pointnable,filename +"?tag=pointEnable");
			
		menu.SetGemGradually(prices[shownPoint]);
		
                menu.OnEquipSound();
		
		goBtn.isEnabled = true;
		BuyRubyButton.isEnabled = false;
		
		// The new total is computed from the saved value, not from currentGems. Example: a saved
		// total of 300 and a price of 100 store 200, which the next line then reads back into
		// currentGems.
		ES2.Save<int>(ES2.Load<int>(filename + "?tag=gemNums") - prices[shownPoint], filename + "?tag=gemNums");
		currentGems = ES2.Load<int>(filename + "?tag=gemNums");
	}
}
