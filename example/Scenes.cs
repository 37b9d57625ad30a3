using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What each scene holds: the objects, names, tags and field values the game's scripts use, with
/// blank placeholders for art. Registered with the host, which builds a scene when the game loads it.
/// </summary>
public static class Scenes
{
	static readonly string[] SoundNames = { "Click", "CanHit", "WoodHit", "Blast", "ExtraBall", "GameOver", "LevelComplete", "LevelStart", "NewRecord", "BallThrow", "Paused", "Star" };

	public static void Register()
	{
		Host.Register("Splash", Splash);
		Host.Register("MainMenu", MainMenu);
		Host.Register("LevelScene", LevelScene);
		Host.Register("LoadingScene", LoadingScene);
		Host.Register("GamePlay_BallBased", GamePlay);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>Adds a component and sets its fields, private serialized ones included.</summary>
	static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		foreach (var (field, value) in fields)
			typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
		return c;
	}

	static Material Mat(string name) { return new Material { name = name }; }
	static Material[] Mats(params string[] names) { return names.Select(Mat).ToArray(); }
	static AudioClip[] Clips(string name, int count) { return Enumerable.Range(1, count).Select(i => new AudioClip { name = name + " " + i }).ToArray(); }
	static AnimationClip Clip(string name, float length) { return new AnimationClip { name = name, length = length }; }

	static Camera MainCamera()
	{
		GameObject go = Make("Main Camera", tag: "MainCamera");
		go.transform.position = new Vector3(0, 1, -10);
		return go.AddComponent<Camera>();
	}

	static void Sound(GameObject soundButton = null, GameObject musicButton = null)
	{
		GameObject go = Make("SoundManager");
		AudioSource Source(string name) { return Make(name, go).AddComponent<AudioSource>(); }
		Add<SoundManager>(go, ("BGMusic", Source("BGMusic")), ("Sounds", SoundNames.Select(Source).ToArray()),
			("LevelCompleteClip", Clips("LevelComplete", 3)), ("GameOverClip", Clips("GameOver", 2)), ("BallThrowClip", Clips("BallThrow", 2)),
			("WoodHitClip", Clips("WoodHit", 2)), ("CanHitClip", Clips("CanHit", 2)),
			("SoundButton", soundButton), ("MusicButton", musicButton), ("SoundMaterial", Mats("SoundOff", "SoundOn")), ("MusicMaterial", Mats("MusicOff", "MusicOn")));
	}

	/// <summary>A 3D button: a body that jumps when pressed, with the script that reads its name.</summary>
	static GameObject Button<T>(string name, GameObject parent, bool body = true) where T : MonoBehaviour, new()
	{
		GameObject go = Make(name, parent);
		go.AddComponent<T>();
		if (body) go.AddComponent<Rigidbody>().useGravity = false;
		return go;
	}

	static void Splash()
	{
		GameObject game = Make("TheGameController");
		game.AddComponent<TheGameController>();
		game.AddComponent<AndroidSetting>();
		Image bar = Make("SplashScrollbar").AddComponent<Image>();
		bar.fillAmount = 0;
		Add<SplashScript>(Make("Splash"), ("SplashScrollbar", bar));
		Make("InterstitialAdForLoding").AddComponent<InterstitialAdForLoding>();
	}

	static void MainMenu()
	{
		Camera camera = MainCamera();
		GameObject main = Make("MainPanel"), exit = Make("ExitPanel", active: false), more = Make("MoreGamePanel", active: false);
		foreach (string name in new[] { "Play", "MoreGame", "Sound", "Music", "Share" }) Button<ButtonClickController>(name, main);
		Button<ButtonClickController>("Collider", Button<ButtonClickController>("Logo", main), false);
		GameObject sound = main.transform.GetChild(2).gameObject, music = main.transform.GetChild(3).gameObject;
		sound.AddComponent<Renderer>();
		music.AddComponent<Renderer>();
		foreach (string name in new[] { "QuitGame", "CancelQuitGame" }) Button<ButtonClickController>(name, exit, false);
		foreach (string name in new[] { "JungleBird", "CanShoot", "TomDance" }) Button<ButtonClickController>(name, more, false);
		Add<MenuController>(Make("MenuController"), ("MainPanel", main), ("ExitPanel", exit), ("MoreGamePanel", more), ("Spark", Host.Prefab("Spark")), ("mainCamera", camera));
		Sound(sound, music);
		Make("InterstitialAdForPlay").AddComponent<InterstitialAdForPlay>();
	}

	static void LevelScene()
	{
		Camera camera = MainCamera();
		GameObject canvas = Make("Levels");
		var buttons = Enumerable.Range(1, 100).Select(n =>
		{
			Button button = Make("Level " + n, canvas).AddComponent<Button>();
			button.interactable = false;
			GameObject face = Make("Face", button.gameObject, false);
			foreach (string name in new[] { "Number", "Frame", "Shine", "Star 1", "Star 2", "Star 3" }) Make(name, face, !name.StartsWith("Star"));
			Make("Unlocked", button.gameObject, false);
			return button;
		}).ToArray();
		Add<LevelManager>(Make("LevelManager"), ("LevelButtons", buttons));
		Make("LevelClickController").AddComponent<LevelClickController>();
		Make("LevelSceneController").AddComponent<LevelSceneController>();
		Add<SparkController>(Make("SparkController"), ("Spark", Host.Prefab("Spark")), ("mainCamera", camera));
		Sound();
		Make("InterstitialAdForLevel").AddComponent<InterstitialAdForLevel>();
	}

	static void LoadingScene()
	{
		Add<LoadingController>(Make("LoadingController"), ("panel1", Make("MoreGame 1", active: false)), ("panel2", Make("MoreGame 2", active: false)),
			("panel3", Make("MoreGame 3", active: false)), ("panel4", Make("MoreGame 4", active: false)));
	}

	static void GamePlay()
	{
		MainCamera();
		GameObject board = Make("PointBoard");
		Button<PointBoardController>("Pause", board);
		GameObject pause = Make("PausePanel", active: false);
		foreach (string name in new[] { "Resume", "Restart", "Sound", "Music", "BackFromPause" }) Button<PointBoardController>(name, pause);
		GameObject sound = pause.transform.GetChild(2).gameObject, music = pause.transform.GetChild(3).gameObject;
		sound.AddComponent<Renderer>();
		music.AddComponent<Renderer>();
		GameObject confirmation = Make("Confirmation", active: false), over = Make("GameOverPanel", active: false), soon = Make("ComingSoonPanel", active: false);
		Button<PointBoardController>("Yes", confirmation);
		Button<PointBoardController>("No", confirmation);
		Button<PointBoardController>("Retry", over);
		Button<PointBoardController>("Home", over);
		Button<PointBoardController>("Home", soon);
		GameObject clear = Make("StageClearPanel", active: false), clearButtons = Make("StageClearButtons", clear, false);
		foreach (string name in new[] { "Next", "Menu", "Retry" }) Button<PointBoardController>(name, clearButtons);
		TextMesh Text(string name, GameObject parent = null, bool active = true) { return Make(name, parent, active).AddComponent<TextMesh>(); }
		GameObject extraBall = Make("ExtraBallBoard", board, false);
		GameObject leftBalls = Make("LeftBalls", board);
		leftBalls.AddComponent<Renderer>();

		GameObject game = Make("GameController"), blast = Host.Prefab("BlastObject");
		blast.AddComponent<SphereCollider>();
		Add<VariableManager>(game, ("ScoreText", Text("Score", board).gameObject), ("HighScoreText", Text("HighScore", board).gameObject),
			("ExtraBallInBoardText", Text("ExtraBalls", extraBall).gameObject), ("LeftBalls", leftBalls), ("NewRecord", Make("Record", board, false)),
			("ExtraBallObject", extraBall), ("LeftBallMaterial", Mats("Balls 0", "Balls 1", "Balls 2", "Balls 3")),
			("ExtraBallParticle", Host.Prefab("ExtraBallParticle")), ("BlastBarrelParticle", Host.Prefab("BlastBarrelParticle")), ("CylinderParticle", Host.Prefab("CylinderParticle")),
			("ExtraBallText", Host.Prefab("ExtraBallText")), ("BlastObject", blast), ("ExtraBallMaterial", Mat("ExtraBallUsed")),
			("Hand_Obj", Make("Hand", active: false)), ("PausePanel", pause), ("Lights", Make("Lights", tag: "Lights")));
		Add<GamePlayController>(game, ("GameOverPanel", over), ("Confirmation", confirmation), ("StageClearPanel", clear), ("StageClearButtons", clearButtons),
			("EnableStars", Enumerable.Range(1, 3).Select(i => Make("Star " + i, clear, false)).ToArray()),
			("LevelPoint", Text("LevelPoint", clear)), ("BallPoint", Text("BallPoint", clear)), ("TimePoint", Text("TimePoint", clear)),
			("TotalPoint", Text("TotalPoint", clear, false)), ("ComingSoonPanel", soon));
		Add<SpawnController>(game, ("BallPrefab", Ball()), ("BarrelsPrefab", Enumerable.Range(1, 100).Select(Level).ToArray()),
			("FinalBallMaterial", Mat("FinalBall")), ("NormalBallMaterial", Mat("NormalBall")), ("Fader", Make("Fader", active: false)), ("FrontPanelClip", Clip("FrontPanel", 1f)));
		game.AddComponent<BallSpeedManager>();
		Sound(sound, music);
		game.AddComponent<SetLightToOff>();

		GameObject lamp = Make("Lamp");
		lamp.AddComponent<LightManager>();
		lamp.AddComponent<Halo>();
		Make("Wall", tag: "Wall");
		Make("ScoreFloor", tag: "ScoreFloor");
		Make("DangerFloor", tag: "DangerFloor");
		Make("BallStop", tag: "BallStop");
		Make("BallFloor");
		Make("InterstitialAdForNextLevel").AddComponent<InterstitialAdForNextLevel>();
	}

	static GameObject Ball()
	{
		GameObject ball = Host.Prefab("Ball");
		ball.tag = "Player";
		ball.transform.position = new Vector3(0, 0.5f, 0);
		ball.AddComponent<BallController>();
		ball.AddComponent<BlastBarrel>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<Renderer>();
		ball.AddComponent<Animator>();
		return ball;
	}

	/// <summary>Level n: 1 to 5 crates, a blast barrel, a danger crate, an extra-ball can, a switch over its obstacles, a fan, a pusher and a swing ball.</summary>
	static GameObject Level(int n)
	{
		GameObject level = Host.Prefab("Level " + n);
		level.transform.position = new Vector3(0, 1, 10);
		GameObject Body(string name, string tag = "Untagged")
		{
			GameObject go = Make(name, level, tag: tag);
			go.AddComponent<Rigidbody>();
			go.AddComponent<Renderer>().sharedMaterial = Mat("Wood");
			return go;
		}
		for (int i = 1; i <= 1 + (n - 1) % 5; i++)
		{
			GameObject crate = Body("Crate " + i);
			crate.transform.position = new Vector3(i - 3, 1, 10);
			crate.GetComponent<Rigidbody>().isKinematic = true;
			crate.AddComponent<RBController>();
			crate.AddComponent<RBManager>();
			crate.AddComponent<BallDirection>();
			crate.AddComponent<HitController>();
			crate.AddComponent<BallCollision>();
		}
		Body("CrateBlast", "BlastBarrel").AddComponent<HitController>().enabled = false;
		Body("Danger").AddComponent<HitDangerCrate>();
		Body("ExtraBallCan").AddComponent<ExtraBallCanHitController>();
		GameObject obstacle = Body("Obstacle");
		obstacle.AddComponent<Animator>().enabled = false;
		obstacle.AddComponent<AnimationController>();
		GameObject belt = Body("Belt");
		belt.AddComponent<ParallaxObject>();
		GameObject mover = Body("Mover");
		Add<TransformCrateX>(mover, ("StartPoint", Make("StartPoint", level).transform));
		Make("EndPoint", level);
		Add<SwitchController>(Body("Switch"), ("ObsAnim", new[] { obstacle.GetComponent<Animator>() }), ("Parallax", new[] { belt }),
			("Transformx", new[] { mover }), ("GreenSwitch", Mat("GreenSwitch")));
		Body("Fan").AddComponent<RotationController>();
		Add<VelocityController>(Body("Pusher"), ("ObjClip", Clip("Push", 2f)));
		GameObject swingBall = Body("SwingBall");
		swingBall.transform.parent = Make("Swing", level).transform;
		swingBall.AddComponent<BallDirection>();
		return level;
	}
}
