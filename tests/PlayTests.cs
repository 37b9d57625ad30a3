/*
 * Plays single levels from a fresh start, mostly through Play, which saves any given prefs and
 * leaves the first ball at its stop, then checks the level's build and intro, dragging and
 * throwing, scoring and best scores, the barrel's blast, the extra-ball can, how hits change a
 * ball's velocity, and the end of the game. Ball and Balls read the game's current ball and its
 * count of balls left. A test that needs a second case calls Begin and Play again to restart the
 * whole game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	static GameObject Ball { get { return VariableManager.instance.CurrentPlayer; } }
	static int Balls { get { return TheGameController.instance.NumberOfBalls; } }

	[Fact]
	public void ALevelClickShowsTheAdAndLoadingThenBuildsThatLevelAndItsIntro()
	{
		ToLevelSelect();
		// A saved best of 700 for level 3 must appear as HighScore and be copied into initMS.
		PlayerPrefs.SetInt("Level3", 700);
		int mark = Host.Log.Count;
		Do("call LevelClickController.OnLevelClick 3", "wait 0.04");
		// The first visit to the loading screen leaves the MoreGame promo counter at 2; StageTests
		// follows it on from there.
		Assert.Equal(2, PlayerPrefs.GetInt("MoreGame"));
		// Within 0.04 seconds the click sound, the ad, the loading scene and the gameplay scene
		// follow in this order, with nothing between them.
		Assert.Equal(new[] { "sound Click", "ad shown", "scene LoadingScene", "scene GamePlay_BallBased" }, LogSince(mark));
		Do("wait 0.02");
		Assert.Equal(4, TheGameController.instance.TotalBarrels);
		Assert.Equal("700", Text("HighScore"));
		Assert.True(Active("Fader"));
		// No ball exists while the fader is up.
		Assert.Null(VariableManager.instance.CurrentPlayer);
		Do("wait 1");
		Assert.False(Active("Fader"));
		Assert.Equal("sound LevelStart", Host.Log.Last());
		Assert.Equal("NormalBall", Material("Ball(Clone)"));
		Assert.Equal(700, VariableManager.instance.initMS);
		Do("wait 1");
		// One second later the countdown reads 650; it loses one tick a frame, 50 a second.
		Assert.Equal(650, GamePlayController.instance.TimePointCount);
		Assert.False(Active("Hand"));
		Do("wait 6");
		// The hand hint is still hidden 2 seconds after the intro but shown after 8 more idle
		// seconds.
		Assert.True(Active("Hand"));
	}

	[Fact]
	public void DraggingMovesTheBallSidewaysWithinThreeAndTiltsItAndOnlyARiseOfFiftyPixelsArmsTheThrow()
	{
		Play(1);
		GameObject ball = Ball;
		// Drags are given in screen pixels relative to the ball's own screen point.
		Vector3 p = Camera.main.WorldToScreenPoint(ball.transform.position);
		Host.Mouse("OnMouseDown", ball, p);
		Host.Mouse("OnMouseDrag", ball, new Vector3(p.x + 1000, p.y, 0));
		// A drag 1000 pixels to the right stops the ball at x = 3, and the rightward drag tilts it
		// to a negative z rotation.
		Assert.Equal(3f, ball.transform.position.x, 3);
		Assert.True(ball.transform.rotation.z < 0);
		Host.Mouse("OnMouseDrag", ball, new Vector3(p.x - 1000, p.y + 50, 0));
		Assert.Equal(-3f, ball.transform.position.x, 3);
		// A rise of exactly 50 pixels does not arm the throw; the next drag rises 51, which does.
		Assert.False(ball.GetComponent<BallController>().ThrowStarted);
		Host.Mouse("OnMouseDrag", ball, new Vector3(p.x - 1000, p.y + 51, 0));
		Host.Mouse("OnMouseUp", ball, new Vector3(p.x - 1000, p.y + 100, 0));
		Rigidbody body = ball.GetComponent<Rigidbody>();
		// The release gives the ball gravity and a forward and upward velocity.
		Assert.True(body.useGravity && body.velocity.z > 0 && body.velocity.y > 0);
		// The thrown ball loses its controller, the board drops to 2 balls and a new current ball
		// takes its place.
		Assert.Null(ball.GetComponent<BallController>());
		Assert.Equal("Balls 2", Material("LeftBalls"));
		Assert.NotSame(ball, Ball);
		Do("throw");
		// After two throws, the third ball is the final one, with its own material and tag.
		Assert.Equal("FinalBall", Ball.GetComponent<Renderer>().sharedMaterial.name);
		Assert.Equal("FinalPlayer", Ball.tag);
		Do("throw");
		Assert.Equal("Balls 0", Material("LeftBalls"));
		// Three throws make three BallThrow sounds.
		Assert.Equal(3, Host.Log.Count(l => l.StartsWith("sound BallThrow")));
	}

	[Fact]
	public void ACrateOnTheScoreFloorScoresOnceSavesTheBestAndTheLastCrateClearsTheStage()
	{
		Play(2, ("Level2", 150));
		// The same crate entering the score floor twice scores 100 only once.
		Do("throw", "enter Crate 1 ScoreFloor", "enter Crate 1 ScoreFloor");
		Assert.Equal("100", Text("Score"));
		// 100 is below the saved best of 150, so the best stays 150 and no Record shows.
		Assert.Equal(150, PlayerPrefs.GetInt("Level2"));
		Assert.False(Active("Record"));
		Do("enter Crate 2 ScoreFloor", "hit thrown CrateBlast");
		Assert.Equal("300", Text("Score"));
		// The second crate and the barrel bring 300, which beats 150, so it is saved at once,
		// Record shows and NewRecord sounds only once.
		Assert.Equal(300, PlayerPrefs.GetInt("Level2"));
		Assert.True(Active("Record"));
		Assert.Equal(1, Host.Log.Count(l => l == "sound NewRecord"));
		Do("wait 1.46");
		// The stage-clear panel appears between 1.46 and 1.5 seconds after the last crate.
		Assert.False(Active("StageClearPanel"));
		Do("wait 0.04");
		Assert.True(Active("StageClearPanel"));
	}

	[Fact]
	public void TheBallBlowsUpTheBarrelUnlessACrateHitItFirst()
	{
		Play(1);
		int mark = Host.Log.Count;
		Do("throw", "hit thrown CrateBlast");
		Assert.Contains("sound Blast", LogSince(mark));
		Assert.Equal("100", Text("Score"));
		// After the blast, NumberOfBarrels and TotalBarrels both read 1.
		Assert.Equal(new[] { 1, 1 }, new[] { TheGameController.instance.NumberOfBarrels, TheGameController.instance.TotalBarrels });
		// The blast's sphere collider radius must fall between 0.9 and 2.
		Assert.InRange(Find("BlastObject(Clone)").GetComponent<SphereCollider>().radius, 0.9f, 2f);
		Do("wait 0.02");
		Assert.False(Active("CrateBlast"));
		Assert.True(Active("BlastBarrelParticle(Clone)"));
		// A frame later the barrel is gone, its particle is live and only one body is left in
		// BarrelRB.
		Assert.Single(VariableManager.instance.BarrelRB);

		Begin();
		Play(1);
		// A crate hits the barrel first, so the ball's hit scores nothing and a wall hit plays
		// WoodHit.
		Do("hit Crate 1 CrateBlast", "throw", "hit thrown CrateBlast", "hit thrown Wall");
		// The barrel is left Untagged, and the ball's hit on it scores nothing.
		Assert.Equal("Untagged", Find("CrateBlast").tag);
		Assert.Equal("0", Text("Score"));
		Assert.StartsWith("sound WoodHit", Host.Log.Last());
		// The barrel still scores 100 like a crate when it reaches the score floor.
		Do("enter CrateBlast ScoreFloor");
		Assert.Equal("100", Text("Score"));
	}

	[Fact]
	public void TheCanGivesABallOnceAndALastBallEarnsASpare()
	{
		Play(1);
		// Two hits on the can give only one extra ball: 3 becomes 4.
		Do("hit ExtraBallCan ball", "hit ExtraBallCan ball");
		Assert.Equal(4, Balls);
		Assert.Equal("Balls 3", Material("LeftBalls"));
		Assert.Equal("ExtraBallUsed", Material("ExtraBallCan"));
		Assert.True(Active("ExtraBallText(Clone)") && Active("ExtraBallParticle(Clone)"));
		Assert.Equal(1, Host.Log.Count(l => l == "sound ExtraBall"));

		Begin();
		Play(1);
		Do("throw", "throw", "throw");
		Assert.Equal(0, Balls);
		GameObject last = VariableManager.instance.Balls.Last();
		Do("hit ExtraBallCan thrown");
		Assert.Equal(1, Balls);
		// With no balls left, the last thrown ball hitting the can is tagged Player again, yet a
		// different object becomes the current ball and the count goes back to 1.
		Assert.Equal("Player", last.tag);
		Assert.NotSame(last, Ball);
		Assert.Equal("Balls 1", Material("LeftBalls"));
	}

	[Fact]
	public void ABallHittingACrateOrTheSwingBallIsReshapedByThePointersSideWithSoundAndParticleAndFreesTheSwingBall()
	{
		Play(1);
		// The swing ball starts with constraints set.
		Assert.NotEqual(RigidbodyConstraints.None, Find("SwingBall").GetComponent<Rigidbody>().constraints);
		// The pointer is left where the throw released it: x 60, then 660, then the middle.
		foreach (var (throwCommand, hit, factor, index) in new[] { ("throw -300", "SwingBall", 1.5f, 0), ("throw 300", "Crate 1", -1.5f, 1), ("throw", "Crate 1", 0f, 2) })
		{
			Do(throwCommand);
			GameObject ball = VariableManager.instance.Balls[index];
			Vector3 v = ball.GetComponent<Rigidbody>().velocity;
			Do("hit thrown " + hit);
			Assert.StartsWith("sound CanHit", Host.Log.Last());
			Vector3 after = ball.GetComponent<Rigidbody>().velocity;
			// Only x is kept, times the factor: with v.x = 2 a hit with the pointer on the left
			// gives 3, on the right -3, and in the middle 0; y and z become 0.
			Assert.Equal((v.x * factor, 0f, 0f), (after.x, after.y, after.z));
		}
		// The swing ball's hit cleared its constraints.
		Assert.Equal(RigidbodyConstraints.None, Find("SwingBall").GetComponent<Rigidbody>().constraints);
		// Each of the three hits leaves its own CylinderParticle.
		Assert.Equal(3, Host.Live().Count(go => go.name == "CylinderParticle(Clone)"));
		// The last ball's slow motion stretches the particles' 1.5 s.
		Do("wait 2");
		Assert.False(Active("CylinderParticle(Clone)"));
	}

	[Fact]
	public void TheLastBallLeavingCratesAtRestOrADangerCrateFallingEndsTheGameWithSoundAndAd()
	{
		Play(1);
		// The last ball hits a crate and one frame later the game-over panel is up with its sound.
		Do("throw", "throw", "throw", "hit thrown Crate 1", "wait 0.02");
		Assert.True(Active("GameOverPanel"));
		Assert.StartsWith("sound GameOver", Host.Log.Last());
		Do("wait 2");
		// The ad follows two seconds later.
		Assert.Equal("ad shown", Host.Log.Last());

		Begin();
		Play(1);
		// A danger crate reaching the danger floor ends the game at once, with balls still left.
		Do("enter Danger DangerFloor");
		Assert.True(Active("GameOverPanel"));
		Assert.True(VariableManager.instance.IsGameOver);
	}
}
