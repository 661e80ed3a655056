using UnityEngine;

/// <summary>
/// Script of the first scene "title": writes the initial save on the first run, starts the plug-in
/// hub and opens the main menu once the hub reports complete.
/// </summary>
public class TitleManager : MonoBehaviour
{
	private string filename = PS_Plugin.filename;

	void Start()
	{
		if (!ES2.Exists(filename)) {
			InitSave();
		}
		PS_SingletonBehaviour<PS_Plugin>.Instance.Init(OnInitComplete);
	}

	void OnInitComplete(string log, bool isSucess)
	{
		Application.LoadLevel("mainmenu");
	}

	/// <summary>
	/// Every tag that the menu and the session load before anything writes it: 16 lures, 8 lines
	/// and 6 spots. Lure 0 (one) and line 0 are owned, unlocked and equipped, spot 0 is open; star
	/// stats rise 1 to 5 with the item's rank.
	/// </summary>
	void InitSave()
	{
		bool[] enableRure = new bool[16];
		int[] hasRure = new int[16];
		int[] rureStats = new int[16];
		for (int i = 0; i < 16; i++) {
			rureStats[i] = 1 + i * 4 / 15;
		}
		enableRure[0] = true;
		hasRure[0] = 1;

		bool[] enableLine = new bool[8];
		int[] lineStats = new int[8];
		float[] lineWidth = new float[8];
		Color[] lineColors = new Color[8];
		float[] lineBonus = new float[8];
		for (int i = 0; i < 8; i++) {
			lineStats[i] = 1 + i * 4 / 7;
			lineWidth[i] = 1f + 0.5f * i;
			float c = (3 + i) / 10f;
			lineColors[i] = new Color(c, c, c);
			lineBonus[i] = (i + 1) / 10f;
		}
		enableLine[0] = true;

		bool[] pointEnable = new bool[6];
		pointEnable[0] = true;

		ES2.Save(enableRure, filename + "?tag=EnableRure");
		ES2.Save(enableLine, filename + "?tag=EnableLine");
		ES2.Save(enableLine, filename + "?tag=HaveLines");
		ES2.Save(hasRure, filename + "?tag=hasRure");
		ES2.Save(rureStats, filename + "?tag=RureAppeal");
		ES2.Save(rureStats, filename + "?tag=RureKyori");
		ES2.Save(rureStats, filename + "?tag=RureSure");
		ES2.Save(lineStats, filename + "?tag=LineAppeal");
		ES2.Save(lineStats, filename + "?tag=LineKyori");
		ES2.Save(lineStats, filename + "?tag=LineStrength");
		ES2.Save(lineWidth, filename + "?tag=LineWidth");
		ES2.Save(lineColors, filename + "?tag=LineColors");
		ES2.Save(lineBonus, filename + "?tag=LineBonus");
		ES2.Save(pointEnable, filename + "?tag=pointEnable");
		ES2.Save(new int[6], filename + "?tag=records");
		ES2.Save(0f, filename + "?tag=bestRec");
		ES2.Save(0, filename + "?tag=currentPoint");
		ES2.Save(0, filename + "?tag=gemNums");
		ES2.Save(0, filename + "?tag=gettedGems");
		ES2.Save(0, filename + "?tag=equippedRure");
		ES2.Save(0, filename + "?tag=equippedLine");
		ES2.Save(0, filename + "?tag=currentPointNum");
		ES2.Save(180f, filename + "?tag=lastTime");
		ES2.Save(false, filename + "?tag=isAdFree");
		ES2.Save(false, filename + "?tag=isQuestEnabled");
		ES2.Save(false, filename + "?tag=isLoginEarned");
		ES2.Save(false, filename + "?tag=isDailyEarned");
		ES2.Save(false, filename + "?tag=isTutorialled");
		ES2.Save(false, filename + "?tag=isTwitterEarned");
	}
}
