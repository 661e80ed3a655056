/*
 * Runs a timed mini-game where the player taps eighteen coin labels in rising value order. Init
 * picks the day's starting value and time, fills coins with a strictly rising sequence, scatters
 * it over the labels through SetNumbers, and shows the description panel. BtnStart leads to
 * GameStart, and two seconds later StartGame sets isGameStart, which lets Update count down and
 * OnButton accept taps. Play ends through OnGameOver when time runs out or every coin has been
 * tapped.
 */
using UnityEngine;

public class TapTheCoin : MonoBehaviour {
	public UISlider Timeslider; //a 2D UI slider
	public UnityEngine.GameObject discObj;
	public UnityEngine.GameObject gameObj;
	public UILabel startCoinLabel;
	public UILabel daylabel;
	public GameObject backBtn;
	
	private int day;

	public int startCoin = 10;
	private float timeLimit = 10.0f;
	private float timeMax = 10.0f;
	
	public bool isOn;
	private bool isGameStart;

	public UILabel totalLabels;
	public UILabel readySprite;
	public TweenAlpha readyAlpha;

	public MenuManager menu;
	public UILabel[] coinLabels;
	public GameObject[] tapObjects;
	private int currentNumber;
	private int gettedCoins;
	/// <summary>
	/// Marks which of the 18 label slots already hold a value; SetNumbers relies on every entry
	/// being false before it places the coins.
	/// </summary>
	private bool[] isSetted = new bool[18];

	/// <summary>
	/// The 18 values in the order they must be tapped; currentNumber indexes the next one expected.
	/// </summary>
	private int[] coins = new int[]{ 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };


	public PenPenManager penpen;

	private string filename ="Bass.txt";

	public void Init(int day){
		Debug.Log ("Init");
		// Returns at once while isOn is true, so a second call does not reroll the board.
		if(isOn){
			return;
		}
		isOn = true;
		Timeslider.value = 1.0f;

		this.day = day;

		// Integer Random.Range excludes its upper bound, so day 2 gives 20 to 49. A day outside 1
		// to 8 keeps the previous startCoin and timeLimit.
		switch (day) {
			case 1:
				startCoin = 10;
				timeLimit = 10.0f;
				break;
			case 2:
				startCoin = Random.Range(20, 50);
				timeLimit = 10.0f;
				break;
			case 3:
				startCoin = Random.Range(50, 80);
				timeLimit = 15.0f;
				break;
			case 4:
				startCoin = Random.Range(80, 100);
				timeLimit = 15.0f;
				break;
			case 5:
			startCoin = Random.Range(100, 150);
				timeLimit = 20.0f;
				break;
			case 6:
				startCoin = Random.Range(150, 200);
				timeLimit = 20.0f;
				break;
			case 7:
				startCoin = Random.Range(200, 300);
				timeLimit = 25.0f;
				break;
			case 8:
				startCoin = Random.Range(300, 500);
				timeLimit = 25.0f;
				break;
		}

		// timeMax keeps the full duration so Update can turn the remaining time into a slider
		// fraction.
		timeMax = timeLimit;
		currentNumber = 0;
		isGameStart = false;
		startCoinLabel.text = startCoin.ToString ();
		daylabel.text = day.ToString ();

		NGUITools.SetActive (discObj, true);
		NGUITools.SetActive (gameObj, false);
		NGUITools.SetActive (backBtn, false);
		
		SetNumbers ();
	}

	public void BtnStart(){
		menu.ButtonSoundEnter();
		ES2.Save<bool>(true , filename + "?tag=isLoginEarned");
		GameStart ();
	}

	void Update(){
		if (isGameStart) {
			timeLimit -= Time.deltaTime;
			// With timeMax 15, six seconds in leaves 9, so the slider shows 0.6.
			Timeslider.value = timeLimit/timeMax;
			// OnGameOver clears isGameStart, so this branch fires only once.
			if(timeLimit < 0){
				OnGameOver();
			}
		}
	}

	private void OnGameOver(){
		Debug.Log ("On Game Over");
		isGameStart = false;
		readySprite.text = "TIME UP";
		readyAlpha.Play (false);
		// Each tap already added its coin to menu.coinNum (AddCoinGraduallySet); the balance is saved.
		ES2.Save(menu.coinNum , filename +"?tag=currentPoint");
		NGUITools.SetActive (backBtn, true);
	}

	private void SetNumbers(){
		int lastNum = 0;
		lastNum = startCoin;
		for (int i = 0; i < coins.Length; i++) {
			if(i == 0){
				coins[i] = startCoin;
				lastNum = startCoin;
			}
			else{
				switch(day){
				case 1:
					// Random.Range(1, 101) gives 1 to 100, so "< 5" is a 4% chance of a larger
					// jump; the chance grows with the day. The upper bound multiplier is 1 or 2
					// here, and 1 gives the same range as a normal step.
					if(Random.Range(1, 101) < 5){
						coins[i] = Random.Range(lastNum + 1, (lastNum + 3) * Random.Range(1,3));
					}
					else{
						// A normal step gives lastNum + 1 or lastNum + 2, so after 10 comes 11 or
						// 12. Because every value is above the last, no two labels show the same
						// text, which OnButton's text match depends on.
						coins[i] = Random.Range(lastNum + 1, lastNum + 3); 
					}	
					break;
				case 2:
					if(Random.Range(1, 101) < 10){
						coins[i] = Random.Range(lastNum + 1, (lastNum + 3) * Random.Range(1,3));
					}
					else{
						coins[i] = Random.Range(lastNum + 1, lastNum + 3); 
					}	
					break;
				case 3:
					if(Random.Range(1, 101) < 20){
						coins[i] = Random.Range(lastNum + 1, (lastNum + 3) * Random.Range(1,3));
					}
					else{
						coins[i] = Random.Range(lastNum + 1, lastNum + 3); 
					}	
					break;
				case 4:
					if(Random.Range(1, 101) < 30){
						coins[i] = Random.Range(lastNum + 1, (lastNum + 3) * Random.Range(1,3));
					}
					else{
						coins[i] = Random.Range(lastNum + 1, lastNum + 3); 
					}	
					break;
				case 5:
					if(Random.Range(1, 101) < 40){
						coins[i] = Random.Range(lastNum + 1, (lastNum + 3) * Random.Range(1,3));
					}
					else{
						coins[i] = Random.Range(lastNum + 1, lastNum + 3); 
					}	
					break;
				case 6:
					if(Random.Range(1, 101) < 50){
						coins[i] = Random.Range(lastNum + 1, (lastNum + 3) * Random.Range(1,3));
					}
					else{
						coins[i] = Random.Range(lastNum + 1, lastNum + 3); 
					}	
					break;
				case 7:
					if(Random.Range(1, 101) < 50){
						coins[i] = Random.Range(lastNum + 1, (lastNum + 3) * Random.Range(1,4));
					}
					else{
						coins[i] = Random.Range(lastNum + 1, lastNum + 3); 
					}	
					break;
				case 8:
					if(Random.Range(1, 101) < 65){
						coins[i] = Random.Range(lastNum + 1, (lastNum + 3) * Random.Range(1,5));
					}
					else{
						coins[i] = Random.Range(lastNum + 1, lastNum + 3); 
					}	
					break;
				}
				lastNum = coins[i];
			}
		}
		// Each coins[j] goes into a free label: up to four random slot picks, then the first free
		// slot found by a scan. With 18 values and 18 free slots, each slot receives exactly one
		// value.
		int random = 0;
		for (int j = 0; j < coins.Length; j++) {
			Debug.Log ("set " + j);
			int s = 0;
			Debug.Log ("isSetted");
			// Only logs the filled slot indices and has no effect on placement.
			foreach (bool o in isSetted) {
				if(o){
					Debug.Log (string.Empty + s);
				}	
				s++;	
			}
			random = Random.Range(0, 18);
			if(!isSetted[random]){
				isSetted[random] = true;
				coinLabels[random].text = coins[j].ToString();
				Debug.Log ("setText " + random);
			}
			else{
				random = Random.Range(0, 18);
				if(!isSetted[random]){
					isSetted[random] = true;
					coinLabels[random].text = coins[j].ToString();
					Debug.Log ("setText " + random);
				}
				else{
					random = Random.Range(0, 18);
					if(!isSetted[random]){
						isSetted[random] = true;
						coinLabels[random].text = coins[j].ToString();
						Debug.Log ("setText " + random);
					}
					else{
						random = Random.Range(0, 18);
						if(!isSetted[random]){
							isSetted[random] = true;
							coinLabels[random].text = coins[j].ToString();
							Debug.Log ("setText " + random);
						}
						else{
							for (int k = 0; k < isSetted.Length; k++) {
								if(!isSetted[k]){
									isSetted[k] = true;
									coinLabels[k].text = coins[j].ToString();
									Debug.Log ("setTextFind " + random);
									break;
								}
							}
						}
					}
				}
			}

		}
	} 

	private void GameStart(){
		Debug.Log ("GameStart launch");
		NGUITools.SetActive (discObj, false);
		NGUITools.SetActive (gameObj, true);

		readySprite.text = "READY?";
		// Invoke finds the method by its name, so the string must match StartGame.
		Invoke ("StartGame", 2.0f);
	}

	private void StartGame(){
		Debug.Log ("GameStart");
		readySprite.text = "GO";
		readyAlpha.Play (true);
		isGameStart = true;
	}

	public void OnButton(int num){
		if (isGameStart) {
			// Only the label that shows the next expected value counts. A wrong tap plays the miss
			// sound and leaves currentNumber unchanged.
			if(coinLabels[num].text == coins[currentNumber].ToString()){
				int coin = coins[currentNumber];
				currentNumber++;
				penpen.OnSuccessAudio();
				penpen.OnCoinParticle();
				menu.AddCoinGraduallySet(coin ,0.5f);
				// Hiding the tapped object keeps the same coin from being tapped again.
				HideButton (num);
				gettedCoins += coin;
				totalLabels.text = "TOTAL:" + gettedCoins.ToString();
				// The eighteenth correct tap ends the round before the timer runs out.
				if(currentNumber >= coins.Length){
					OnGameOver ();
				}
			}
			else{
				penpen.OnMissAudio();
			}
		}
	}

	public void HideButton(int num){
		NGUITools.SetActive (tapObjects [num], false);
	}

	
	/// <summary>
	/// Button callbacks 1 to 18 map to zero-based slot indices 0 to 17.
	/// </summary>
	public void OnBtn1(){
		OnButton (0);
	}

	public void OnBtn2(){
		OnButton (1);
	}

	public void OnBtn3(){
		OnButton (2);
	}

	public void OnBtn4(){
		OnButton (3);
	}

	public void OnBtn5(){
		OnButton (4);
	}

	public void OnBtn6(){
		OnButton (5);
	}

	public void OnBtn7(){
		OnButton (6);
	}

	public void OnBtn8(){
		OnButton (7);
	}

	public void OnBtn9(){
		OnButton (8);
	}

	public void OnBtn10(){
		OnButton (9);
	}

	public void OnBtn11(){
		OnButton (10);
	}

	public void OnBtn12(){
		OnButton (11);
	}

	public void OnBtn13(){
		OnButton (12);
	}

	public void OnBtn14(){
		OnButton (13);
	}

	public void OnBtn15(){
		OnButton (14);
	}

	public void OnBtn16(){
		OnButton (15);
	}

	public void OnBtn17(){
		OnButton (16);
	}

	public void OnBtn18(){
		OnButton (17);
	}
}
