/*
 * Starts every test in level 1 with the first ball at its stop, through Play(1) in the
 * constructor, then replays a short sequence of throws, hits and floor entries to check that the
 * last crate clears the stage rather than ending the game, that the bonus total is saved as the
 * best, that slow motion ends, and that Next starts a fresh score board.
 */
using UnityEngine;
using Xunit;

/// <summary>The slips of play that were mended, each as the player meets it.</summary>
public class SlipTests : GameTest
{
	public SlipTests()
	{
		Play(1);
	}

	[Fact]
	public void TheLastBallKnockingTheLastCrateInClearsTheStageInsteadOfEndingTheGame()
	{
		// The barrel and the only crate go with the last ball, so after 2.1 seconds the stage is
		// cleared and the game is not over.
		Do("throw", "hit thrown CrateBlast", "throw", "throw", "hit thrown Crate 1", "enter Crate 1 ScoreFloor", "wait 2.1");
		Assert.False(VariableManager.instance.IsGameOver);
		Assert.True(Active("StageClearPanel"));
	}

	[Fact]
	public void TheFinalTotalWithItsBonusIsSavedAsTheBestAfterARecordInPlay()
	{
		Do("throw", "hit thrown CrateBlast", "enter Crate 1 ScoreFloor", "wait 1.6");
		// Above 2200 means the level and ball bonuses were added; the saved best must equal this
		// final total, and NewRecord sounds only once.
		Assert.True(VariableManager.instance.GameplayScore > 2200);
		Assert.Equal(VariableManager.instance.GameplayScore, PlayerPrefs.GetInt("Level1"));
		Assert.Single(Host.Log, line => line == "sound NewRecord");
	}

	[Fact]
	public void TimeSlowsToHalfShortlyAfterTheLastBallIsThrownAndThenRecovers()
	{
		Do("throw", "throw", "throw", "wait 0.12");
		// 0.12 seconds after the third throw time runs at half speed, and a second later it is
		// back to 1.
		Assert.Equal(0.5f, Time.timeScale);
		Do("wait 1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void NextStartsTheNewStageWithAFreshScoreBoardThatCanShowItsOwnRecord()
	{
		Do("throw", "enter Crate 1 ScoreFloor", "hit thrown CrateBlast", "wait 8", "click Next", "wait 2");
		Assert.Equal("0", Text("Score"));
		int mark = Host.Log.Count;
		Do("enter ball BallStop", "throw", "enter Crate 1 ScoreFloor");
		Assert.True(Active("Record"));
		Assert.Contains("sound NewRecord", LogSince(mark));
	}
}
