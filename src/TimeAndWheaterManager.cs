using UnityEngine;

/// <summary>
/// Today's season, time of day, weather and water from the date and clock. Each day's forecast and
/// water come from a seed of that day's date, so they stay the same all day long.
/// </summary>
public class TimeAndWheaterManager : MonoBehaviour {
	public static string[] days = new string[5];
	public static Weather[] forcastWeathers = new Weather[5];
	public static int[] waterDecs = new int[6];
	public bool isCampagn;
	private string filename = "Bass.txt";
	private string[] weatherNames = new string[]{ "Sunny", "Cloudy", "Rain" };

	void Awake(){
		System.DateTime today = System.DateTime.Today;
		// Index 0 to 4: the day before yesterday, yesterday, today, tomorrow, the day after.
		for(int i = 0; i < 5; i++){
			System.DateTime day = today.AddDays(i - 2);
			days[i] = day.Month + "/" + day.Day;
			int roll = DayRandom(day).Next(10);
			if(roll < 5){
				forcastWeathers[i] = Weather.sunny;
			}else if(roll < 8){
				forcastWeathers[i] = Weather.cloudy;
			}else{
				forcastWeathers[i] = Weather.rain;
			}
		}

		string season = "Autumn";
		if(today.Month <= 5){
			season = "Spring";
		}else if(today.Month <= 8){
			season = "Summer";
		}
		int baseDec = 20;
		if(season == "Spring"){
			baseDec = 18;
		}else if(season == "Summer"){
			baseDec = 27;
		}
		System.Random random = DayRandom(today);
		int[] nigoris = new int[6];
		for(int i = 0; i < 6; i++){
			waterDecs[i] = baseDec + random.Next(-4, 5);
			nigoris[i] = random.Next(5);
		}

		int hour = System.DateTime.Now.Hour;
		string timesycle = "Night";
		if(hour >= 5 && hour < 10){
			timesycle = "Morning";
		}else if(hour >= 10 && hour < 16){
			timesycle = "Noon";
		}else if(hour >= 16 && hour < 19){
			timesycle = "Evening";
		}

		ES2.Save<string>(season, filename + "?tag=season");
		ES2.Save<string>(timesycle, filename + "?tag=timesycle");
		ES2.Save<string>(weatherNames[(int)forcastWeathers[2]], filename + "?tag=weather");
		ES2.Save<int>(waterDecs, filename + "?tag=waterdec");
		ES2.Save<int>(nigoris, filename + "?tag=pointnigori");
		ES2.Save<bool>(season == "Autumn" && random.Next(5) == 0, filename + "?tag=isTurnOver");

		string dayKey = today.ToString("yyyyMMdd");
		if(!ES2.Exists(filename + "?tag=lastDay") || ES2.Load<string>(filename + "?tag=lastDay") != dayKey){
			ES2.Save<bool>(false, filename + "?tag=isDailyEarned");
			ES2.Save<bool>(false, filename + "?tag=isLoginEarned");
			ES2.Save<string>(dayKey, filename + "?tag=lastDay");
		}
	}

	void Start(){
		// Whichever Start runs first, the saved flag keeps the login bonus to once a day.
		if(!ES2.Load<bool>(filename + "?tag=isDailyEarned")){
			PS_SingletonBehaviour<MenuManager>.Instance.EarnDailyLogin();
		}
	}

	private System.Random DayRandom(System.DateTime day){
		int seed = day.Year * 10000 + day.Month * 100 + day.Day;
		return new System.Random(unchecked(seed * -1640531535));
	}
}
