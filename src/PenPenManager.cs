using UnityEngine;

/// <summary>
/// The bonus window. The bonus day goes up by one on each day the window is shown, up to 8, and
/// sets how rich the coin game is.
/// </summary>
public class PenPenManager : MonoBehaviour {
	public TapTheCoin coinGame;
	public ParticleSystem coinParticle;
	private string filename = "Bass.txt";

	public void Show(){
		int day = 0;
		if(ES2.Exists(filename + "?tag=bonusDay")){
			day = ES2.Load<int>(filename + "?tag=bonusDay");
		}
		string today = System.DateTime.Today.ToString("yyyyMMdd");
		if(!ES2.Exists(filename + "?tag=bonusDate") || ES2.Load<string>(filename + "?tag=bonusDate") != today){
			if(day < 8){
				day++;
			}
			ES2.Save<int>(day, filename + "?tag=bonusDay");
			ES2.Save<string>(today, filename + "?tag=bonusDate");
		}
		coinGame.Init(day);
	}

	public void OnSuccessAudio(){
		AudioController.Play("count");
	}

	public void OnMissAudio(){
		AudioController.Play("alertbutton");
	}

	public void OnCoinParticle(){
		coinParticle.Play();
	}
}
