/*
 * Drives the splash, main menu and level select from a fresh start through the command runner,
 * checking the active scene, saved prefs, which panels are live, button states and the exact lines
 * the host logs. MenuTests begins at the splash. FromTheMenuTests waits 11 seconds in its
 * constructor, so each of its tests starts on the main menu; the first test shows the splash still
 * active at 5 seconds and the menu by 10.2. Log marks taken with Host.Log.Count limit a check to
 * the lines written after a step.
 */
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
		// Five seconds in, the loading bar's fill must sit near half, between 0.45 and 0.55.
		Assert.InRange(Find("SplashScrollbar").GetComponent<Image>().fillAmount, 0.45f, 0.55f);
		Do("wait 5.2");
		Assert.Equal("MainMenu", Host.ActiveScene);
		// Begin cleared every pref, so these three 1s can only have been written during the
		// splash.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "Music", "Sound", "Unlocked Level" }.Select(PlayerPrefs.GetInt));
		// The whole log is compared, so any extra sound, ad or scene line during start-up fails
		// this check.
		Assert.Equal(new[] { "scene Splash", "ad shown", "scene MainMenu" }, Host.Log);
	}

	[Fact]
	public void PlayShowsTheAdThenTheLevelSelectWithLevelOneOpen()
	{
		Do("wait 11");
		int mark = Host.Log.Count;
		Do("click Play", "wait 0.1");
		Assert.Equal("LevelScene", Host.ActiveScene);
		Assert.Contains("ad shown", LogSince(mark));
		// With fresh prefs, Unlocked Level is 1, so only the first level button is interactable.
		Assert.True(Find("Level 1").GetComponent<Button>().interactable);
		Assert.False(Find("Level 2").GetComponent<Button>().interactable);
	}
}

public class FromTheMenuTests : GameTest
{
	public FromTheMenuTests()
	{
		Do("wait 11");
	}

	[Fact]
	public void MoreGamesPanelOpensWithItsStoreLinksAndClosesByButtonOrEscape()
	{
		// Opening More Games must also hide the main panel.
		Do("click MoreGame");
		Assert.True(Active("MoreGamePanel"));
		Assert.False(Active("MainPanel"));
		int mark = Host.Log.Count;
		Do("click JungleBird", "click CanShoot", "click TomDance", "call MenuController.OpenPrivacyPolicy");
		// Three store links plus the privacy policy make exactly four "open " lines.
		Assert.Equal(4, LogSince(mark).Count(l => l.StartsWith("open ")));
		Assert.Contains("open https://privacy-policy.example/pub", LogSince(mark));
		Do("call MenuController.HideMoreGame");
		Assert.True(Active("MainPanel"));
		// Escape first closes the open More Games panel; it must not fall through to the exit
		// prompt.
		Do("click MoreGame", "key escape");
		Assert.False(Active("MoreGamePanel"));
		Assert.False(Active("ExitPanel"));
	}

	[Fact]
	public void TheLoadingScreenOpensTheLinkItsPanelPasses()
	{
		// The 0.02 second wait stops while the loading scene is active; PlayTests finds the
		// gameplay scene already logged after 0.04.
		Do("click Play", "wait 0.1", "call LevelClickController.OnLevelClick 1", "wait 0.02");
		Assert.Equal("LoadingScene", Host.ActiveScene);
		Do("call LoadingController.MoreGameClick market://details?id=promo");
		Assert.Equal("open market://details?id=promo", Host.Log.Last());
	}

	[Fact]
	public void SoundAndMusicSwitchesAreSavedShownAndMuteTheSourcesEveryFrame()
	{
		// The wait runs a frame so the switched state reaches the sources; only the sound effects
		// mute, not the background music.
		Do("click Sound", "wait 0.02");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("SoundOff", Material("Sound"));
		Assert.All(SoundManager.instance.Sounds, s => Assert.True(s.mute));
		Assert.False(SoundManager.instance.BGMusic.mute);
		Do("click Music", "wait 0.02");
		Assert.Equal("MusicOff", Material("Music"));
		Assert.True(SoundManager.instance.BGMusic.mute);
		SoundManager.instance.Sounds[3].mute = false;
		Do("click Sound", "click Music", "wait 0.02");
		// Two more clicks turn both switches back to 1.
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music") });
		Assert.Equal("SoundOn", Material("Sound"));
		Assert.All(SoundManager.instance.Sounds.Append(SoundManager.instance.BGMusic), s => Assert.False(s.mute));
	}

	[Fact]
	public void ExitAsksFirstEscapeOrCancelClosesItAndQuitQuits()
	{
		Do("call MenuController.Exit");
		Assert.True(Active("ExitPanel"));
		Do("key escape");
		Assert.False(Active("ExitPanel"));
		Assert.True(Active("MainPanel"));
		Do("key escape");
		Assert.True(Active("ExitPanel"));
		Do("click CancelQuitGame");
		Assert.False(Active("ExitPanel"));
		Assert.StartsWith("open market://", Host.Log.Last());
		Do("key escape", "click QuitGame");
		// Host.Quit is the flag Application.Quit raises.
		Assert.True(Host.Quit);
	}

	[Fact]
	public void PressedButtonsJumpAndEveryClickMakesASparkThatLastsOneSecond()
	{
		Do("click Share", "click Collider");
		// Each click gives the pressed object an upward velocity of 1; clicking Collider makes the
		// Logo jump.
		Assert.Equal(1, Find("Share").GetComponent<Rigidbody>().velocity.y);
		Assert.Equal(1, Find("Logo").GetComponent<Rigidbody>().velocity.y);
		// One spark per click, so two live clones.
		Assert.Equal(2, Host.Live().Count(go => go.name == "Spark(Clone)"));
		Do("wait 0.94");
		// After 0.94 seconds one spark is gone and one is left, and 0.04 seconds later neither is
		// live, so each lasts about a second from its own click.
		Assert.Single(Host.Live(), go => go.name == "Spark(Clone)");
		Do("wait 0.04");
		Assert.False(Active("Spark(Clone)"));
	}

	[Fact]
	public void LevelSelectOpensUnlockedLevelsWithTheirStarsAndEscapeGoesBack()
	{
		// Prefs are set before Play so the level select reads them when it is built.
		PlayerPrefs.SetInt("Unlocked Level", 3);
		PlayerPrefs.SetInt("Level2star", 2);
		Do("click Play", "wait 0.1");
		// Unlocked Level 3 opens buttons 1 to 3 and leaves 4 locked.
		Assert.Equal(new[] { true, true, true, false }, new[] { 1, 2, 3, 4 }.Select(n => Find("Level " + n).GetComponent<Button>().interactable));
		Transform face = Find("Level 2").transform.GetChild(0);
		// Children 3 to 5 of the button's first child are the stars; Level2star 2 shows the first
		// two and hides the third.
		Assert.Equal(new[] { true, true, false }, new[] { 3, 4, 5 }.Select(i => face.GetChild(i).gameObject.activeSelf));
		Assert.False(Find("Level 4").transform.GetChild(0).gameObject.activeSelf);
		Do("click Level 4");
		// A locked level still makes a spark when clicked.
		Assert.True(Active("Spark(Clone)"));
		Do("key escape", "wait 0.02");
		Assert.Equal("MainMenu", Host.ActiveScene);
	}
}
