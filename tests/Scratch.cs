using System.IO;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

public class Scratch : GameTest
{
	[Fact]
	public void Explore()
	{
		ToMenu();
		GameManager gm = ToSpot();
		gm.OnLanded(50f, 1.2f, false);
		Wait(15);
		log.WriteLine("BOARD " + string.Join(",", Singleton<GooglePlayManager>.Instance.GetLeaderBoard(APPDATA.LEADERBOAD.IDS[0]).best));
		log.WriteLine("ACH " + string.Join(",", Singleton<GooglePlayManager>.Instance.unlockedAchievements));
		Do("tap ResultClose\nwait 3\ntap BackBtn\nwait 2\ntap Yes\nwait 3\nshow");
		File.WriteAllText("/tmp/scratch/log.txt", log.ToString());
	}
}
