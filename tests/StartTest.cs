using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void FirstRunWritesTheSaveStartsThePluginsInOrderAndOpensTheMenu()
	{
		ToMenu();
		string text = log.ToString();
		Assert.True(text.IndexOf("InitPlugins 2") < text.IndexOf("InitPlugins 3") && text.IndexOf("InitPlugins 4") < text.IndexOf("InitPlugins 5"));
		Assert.Equal(new bool[] { true, false, false, false, false, false }, SavedArray<bool>("pointEnable"));
		Assert.Equal(1, SavedArray<int>("hasRure")[0]);
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}
}
