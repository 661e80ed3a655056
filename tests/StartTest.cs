using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void FirstRunWritesTheSaveStartsThePluginsInOrderAndOpensTheMenu()
	{
		ToMenu();
		string text = log.ToString();
		// Each plug-in's own line: billing lists the products, Play Games signs in, AdMob makes the
		// banner, Tapjoy connects; the hub reports complete only after the last.
		int store = text.IndexOf("OnRetrieveProductsFinised True");
		int games = text.IndexOf("Play Games: signed in as Player");
		int ads = text.IndexOf("AdMob: banner BANNER created at UpperCenter");
		int tapjoy = text.IndexOf("Tapjoy: connected");
		Assert.True(store >= 0 && store < games && games < ads && ads < tapjoy && tapjoy < text.IndexOf("InitPlugins 5"), text);
		Assert.Equal(new bool[] { true, false, false, false, false, false }, SavedArray<bool>("pointEnable"));
		Assert.Equal(1, SavedArray<int>("hasRure")[0]);
		Assert.False(Saved<bool>("isAdFree"));
		Assert.Equal("mainmenu", Application.loadedLevelName);
		// a second start keeps the progress
		Save(250, "currentPoint");
		Host.Start();
		ToMenu();
		Assert.Equal(250, Saved<int>("currentPoint"));
	}
}
