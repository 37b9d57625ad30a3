using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartUpFillsTheBarSavesDefaultsAndShowsTheAdBeforeTheMenu()
	{
		Do("wait 5");
		Assert.Equal("Splash", Host.ActiveScene);
		Assert.InRange(Find("SplashScrollbar").GetComponent<Image>().fillAmount, 0.45f, 0.55f);
		Do("wait 5.2");
		Assert.Equal("MainMenu", Host.ActiveScene);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "Music", "Sound", "Unlocked Level" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(new[] { "scene Splash", "ad shown", "scene MainMenu" }, Host.Log.Select(l => l.Split(" ca-")[0]));
	}

	[Fact]
	public void PlayShowsTheAdThenTheLevelSelectWithLevelOneOpen()
	{
		Do("wait 11");
		int mark = Host.Log.Count;
		Do("click Play", "wait 0.1");
		Assert.Equal("LevelScene", Host.ActiveScene);
		Assert.Contains(LogSince(mark), l => l.StartsWith("ad shown"));
		Assert.True(Find("Level 1").GetComponent<Button>().interactable);
		Assert.False(Find("Level 2").GetComponent<Button>().interactable);
	}
}
