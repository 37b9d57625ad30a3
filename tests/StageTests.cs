/*
 * Clears, pauses, restarts and leaves levels from a fresh Play, checking the stage-clear tally,
 * stars and best scores, unlocking, pause freezing, escape handling, the leave confirmation and
 * the loading screen's promo counter. Clear throws the given number of balls, lets the last one
 * hit the barrel, drops each numbered crate onto the score floor and waits 2.5 seconds for the
 * stage-clear panel. Tests with several cases call Begin to restart the game between them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	static bool Kinematic(string name) { return Find(name).GetComponent<Rigidbody>().isKinematic; }

	/// <summary>The level's crates and barrel cleared with the given number of throws, the last of them hitting.</summary>
	static void Clear(int throws, int crates = 1)
	{
		// The crates count must match the level: 1 for level 1, 2 for level 2 and 5 for level 100
		// in these tests.
		for (int i = 0; i < throws; i++) Do("throw");
		Do("hit thrown CrateBlast");
		for (int i = 1; i <= crates; i++) Do("enter Crate " + i + " ScoreFloor");
		Do("wait 2.5");
	}

	[Fact]
	public void StageClearShowsStarsAndBonusesCountsTheTotalUpAndNextBuildsTheNextLevel()
	{
		Play(1);
		Clear(1);
		// One throw earns 3 stars.
		Assert.Equal(3, PlayerPrefs.GetInt("Level1star"));
		Assert.Equal(new[] { "200", "2000" }, new[] { Text("LevelPoint"), Text("BallPoint") });
		// Score is 2200 plus the time bonus shown: with TimePoint 600 it must read 2800.
		Assert.Equal((2200 + int.Parse(Text("TimePoint"))).ToString(), Text("Score"));
		Do("wait 3");
		// Three seconds later the counted-up total equals the score.
		Assert.Equal(Text("Score"), Text("TotalPoint"));
		Assert.True(Active("Star 3") && Active("StageClearButtons"));
		Assert.Equal("ad shown", Host.Log.Last(l => l.StartsWith("ad")));
		Assert.False(Active("Lights"));
		Do("click Next", "wait 1.1");
		Assert.Equal(2, PlayerPrefs.GetInt("Unlocked Level"));
		Assert.True(Active("Level 2(Clone)") && Active("Lights"));
		// The old level, the panel and a third crate are gone; level 2's build has fewer than
		// three crates.
		Assert.False(Active("Level 1(Clone)") || Active("StageClearPanel") || Active("Crate 3"));
		Assert.Equal(3, TheGameController.instance.TotalBarrels);
		Assert.Equal("Balls 3", Material("LeftBalls"));
		Assert.Equal(0, VariableManager.instance.GameplayScore);
		// The new stage starts with 3 barrels, 3 balls, a score of 0 and one ball in Balls.
		Assert.Single(VariableManager.instance.Balls);
		// The first stage's countdown was still running: one tick a frame all the same.
		int ticks = GamePlayController.instance.TimePointCount;
		Do("wait 1");
		Assert.Equal(ticks - 50, GamePlayController.instance.TimePointCount);
	}

	[Fact]
	public void StarsFollowTheBallsLeftAndStarsAndBestScoreAreOnlyRaised()
	{
		// Each case is throws, stars shown, stars kept: with 2 stars saved, 1 throw raises to 3, 2
		// throws keeps 2, and 3 throws shows 1 but keeps 2.
		foreach (var (throws, shown, kept) in new[] { (1, 3, 3), (2, 2, 2), (3, 1, 2) })
		{
			Begin();
			Play(1, ("Level1star", 2), ("Level1", 99999));
			Clear(throws);
			Do("wait 2");
			// Counts the stars live in a row from Star 1.
			Assert.Equal(shown, new[] { 1, 2, 3, 4 }.TakeWhile(n => Active("Star " + n)).Count());
			Assert.Equal(kept, PlayerPrefs.GetInt("Level1star"));
			// 99999 is never beaten, so the best stays and no Record shows.
			Assert.Equal(99999, PlayerPrefs.GetInt("Level1"));
			Assert.False(Active("Record"));
		}
	}

	[Fact]
	public void NextUnlocksOnlyFromTheHighestUnlockedLevelAndAfterTheLastOpensComingSoon()
	{
		Play(2, ("Unlocked Level", 3));
		Clear(1, 2);
		Do("wait 2", "click Next");
		// Clearing level 2 with Unlocked Level already 3 leaves it at 3, and Next loads level 3.
		Assert.Equal(3, PlayerPrefs.GetInt("Unlocked Level"));
		Assert.Equal(3, LevelManager.instance.LoadedLevelNumber);

		Begin();
		Play(100);
		Clear(1, 5);
		Do("wait 2.5", "click Next", "key escape", "wait 0.1");
		// After level 100, Next opens the coming-soon panel and escape does not pause behind it.
		Assert.True(Active("ComingSoonPanel"));
		Assert.False(Active("PausePanel"));
		Do("click Home", "wait 0.02");
		Assert.Equal("MainMenu", Host.ActiveScene);
	}

	[Fact]
	public void PauseFreezesBodiesAndHalosUntilResumeByButtonEscapeOrFocus()
	{
		Play(1);
		Do("wait 1");
		// After a second of play Crate 1 is movable, so the kinematic check below shows the pause.
		Assert.False(Kinematic("Crate 1"));
		Do("click Pause", "wait 0.02");
		Assert.True(Active("PausePanel") && VariableManager.instance.isPaused && Kinematic("Crate 1"));
		Assert.False(Find("Lamp").GetComponent<Halo>().enabled);
		// Pausing also stops the lamp's halo and sets the obstacle's animator to playback.
		Assert.True(Find("Obstacle").GetComponent<Animator>().playback);
		Do("key escape", "wait 0.02");
		Assert.False(Active("PausePanel") || Kinematic("Crate 1") || Find("Obstacle").GetComponent<Animator>().playback);
		Assert.True(Find("Lamp").GetComponent<Halo>().enabled);
		// The bare pause command pauses in the same way as the button.
		Do("pause", "wait 0.02");
		Assert.True(Active("PausePanel") && Kinematic("Crate 1"));
		Do("click Resume", "wait 0.02");
		Assert.False(Active("PausePanel") || VariableManager.instance.isPaused);
	}

	[Fact]
	public void ThePausePanelSwitchesSoundAndMusic()
	{
		Play(1);
		Do("click Pause", "wait 0.02", "click Sound", "click Music", "wait 0.02");
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music") });
		Assert.Equal(new[] { "SoundOff", "MusicOff" }, new[] { Material("Sound"), Material("Music") });
		Assert.All(SoundManager.instance.Sounds.Append(SoundManager.instance.BGMusic), s => Assert.True(s.mute));
	}

	[Fact]
	public void EscapePausesResumesAndClosesTheConfirmationButNotBehindAnEndPanel()
	{
		Play(1);
		Do("key escape", "wait 0.02");
		Assert.True(Active("PausePanel"));
		Do("key escape", "wait 0.02");
		Assert.False(Active("PausePanel"));
		Do("click Pause", "wait 0.02", "click BackFromPause", "wait 0.02");
		Assert.True(Active("Confirmation"));
		Do("key escape", "wait 0.02");
		// Escape on the confirmation closes it and the pause panel with it.
		Assert.False(Active("Confirmation") || Active("PausePanel"));
		Do("enter Danger DangerFloor", "key escape", "wait 0.02");
		// After game over, escape no longer opens the pause panel.
		Assert.False(Active("PausePanel"));

		Begin();
		Play(1);
		Clear(1);
		Do("key escape", "wait 0.02");
		// The stage-clear panel also blocks escape from pausing.
		Assert.False(Active("PausePanel"));
	}

	[Fact]
	public void LeavingAsksFirstAndRestartReplaysTheSameLevelWithThreeBalls()
	{
		Play(2);
		Do("click Pause", "wait 0.02", "click BackFromPause", "wait 0.02");
		// The countdown holds while the confirmation is open.
		int ticks = GamePlayController.instance.TimePointCount;
		Do("wait 1");
		// The countdown must not change during a second with the confirmation open.
		Assert.Equal(ticks, GamePlayController.instance.TimePointCount);
		Do("click No", "wait 0.02");
		Assert.False(Active("Confirmation"));
		Do("throw", "click Pause", "wait 0.02", "click Restart", "wait 0.1");
		Assert.Equal(new[] { "scene LoadingScene", "scene GamePlay_BallBased" }, Host.Log.Where(l => l.StartsWith("scene")).TakeLast(2));
		Assert.True(Active("Level 2(Clone)"));
		// Restart after a throw reloads through the loading scene and gives back 3 balls.
		Assert.Equal(3, TheGameController.instance.NumberOfBalls);
		Do("enter Danger DangerFloor", "click Retry", "wait 0.1");
		// Retry from game over rebuilds level 2 with its 3 barrels.
		Assert.Equal(3, TheGameController.instance.TotalBarrels);
		Do("enter Danger DangerFloor", "click Home", "wait 0.02");
		Assert.Equal("MainMenu", Host.ActiveScene);

		Begin();
		Play(1);
		Do("click Pause", "wait 0.02", "click BackFromPause", "wait 0.02", "click Yes", "wait 0.02");
		// Yes on the confirmation goes straight to the main menu.
		Assert.Equal("MainMenu", Host.ActiveScene);

		Begin();
		Play(1);
		Clear(1);
		int mark = Host.Log.Count;
		Do("wait 2", "click Menu", "wait 0.02");
		// With sound lines left out, Menu from the stage-clear panel shows an ad and then opens
		// the level select.
		Assert.Equal(new[] { "ad shown", "scene LevelScene" }, LogSince(mark).Where(l => !l.StartsWith("sound")).TakeLast(2));
	}

	[Fact]
	public void EachVisitToTheLoadingScreenMovesThePromoOnOneToFourAndRound()
	{
		Play(1);
		var seen = new List<int> { PlayerPrefs.GetInt("MoreGame") };
		for (int i = 0; i < 4; i++)
		{
			Do("click Pause", "wait 0.02", "click Restart", "wait 0.1");
			seen.Add(PlayerPrefs.GetInt("MoreGame"));
		}
		// Each Restart passes the loading screen once, moving the counter from 2 to 4 and then
		// back round to 1.
		Assert.Equal(new[] { 2, 3, 4, 1, 2 }, seen);
	}

	[Fact]
	public void LevelObjectsMoveAndTheSwitchFlipsThemOnce()
	{
		Play(1);
		// The current ball's animator and the lights start off.
		Assert.False(VariableManager.instance.CurrentPlayer.GetComponent<Animator>().enabled);
		Assert.False(Active("Lights"));
		Vector3 mover = Find("Mover").transform.position;
		Do("wait 0.1");
		// In 0.1 seconds the mover goes 0.5 to the left, 5 units a second.
		Assert.Equal(mover.x - 0.5f, Find("Mover").transform.position.x, 3);
		// The belt's texture offset runs at -3 times the game time.
		Assert.Equal(Time.time * -3f, Find("Belt").GetComponent<Renderer>().sharedMaterial.mainTextureOffset.x, 3);
		Assert.NotEqual(0, Find("Fan").transform.rotation.z);
		Do("enter Mover EndPoint");
		// The mover reaching its end point is put back at the start point's x.
		Assert.Equal(Find("StartPoint").transform.position.x, Find("Mover").transform.position.x);
		Assert.True(Kinematic("Crate 1"));
		Do("wait 0.8");
		// Crate 1 is kinematic just after the mover's reset and free again 0.8 seconds later, when
		// the pusher has an upward velocity of 5.
		Assert.False(Kinematic("Crate 1"));
		Assert.Equal(5, Find("Pusher").GetComponent<Rigidbody>().velocity.y);
		// The switch is hit twice, but it flips only once.
		Do("throw", "hit thrown Switch", "throw", "hit thrown Switch");
		Assert.Equal("GreenSwitch", Material("Switch"));
		Assert.True(Find("Obstacle").GetComponent<Animator>().enabled);
		// The flip turns the switch green, starts the obstacle's animator and stops the belt and
		// the mover.
		Assert.False(Find("Belt").GetComponent<ParallaxObject>().enabled || Find("Mover").GetComponent<TransformCrateX>().enabled);
	}
}
