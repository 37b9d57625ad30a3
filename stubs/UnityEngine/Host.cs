// Stand-in for the Unity player's host side: it registers scene builders, loads scenes, runs the
// frame loop, delivers input, app pauses, collisions and triggers, and keeps the log of what a person
// would see or hear. Not Unity's code; written for the game's example and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;

		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double resumeAt;
			public int frame;
			public AsyncOperation op;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(string name, bool load, AsyncOperation op)> sceneOps = new List<(string, bool, AsyncOperation)>();
		static readonly List<string> log = new List<string>();
		static bool building;
		static int frame;
		static double fixedTime;

		public static string ActiveScene { get; private set; }
		public static bool Quit { get; internal set; }
		public static IReadOnlyList<string> Log { get { return log; } }

		internal static void Write(string line) { log.Add(line); }

		/// <summary>The scene objects that are active in the hierarchy.</summary>
		public static IEnumerable<GameObject> Live() { return objects.Where(go => go.InScene && go.activeInHierarchy).ToList(); }

		/// <summary>The active scene object of that name, or null.</summary>
		public static GameObject Find(string name) { return Live().FirstOrDefault(go => go.name == name); }

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		/// <summary>Makes an asset that Instantiate copies into the scene; no message reaches it.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

		public static void Start(string scene) { Load(scene); }

		internal static AsyncOperation Queue(string scene, bool load)
		{
			if (!scenes.ContainsKey(scene)) throw new ArgumentException("unknown scene " + scene);
			var op = new AsyncOperation();
			sceneOps.Add((scene, load, op));
			return op;
		}

		static void Load(string scene)
		{
			foreach (GameObject go in objects.Where(go => !go.transform.root.gameObject.kept).ToList()) DestroyNow(go);
			ActiveScene = scene;
			Write("scene " + scene);
			building = true;
			try { scenes[scene](); } finally { building = false; }
			foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToList()) AwakeTree(go);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (building || !go.InScene || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken)
				{
					b.awoken = true;
					b.Send("Awake");
				}
			foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken && b.enabled).ToList();
		}

		/// <summary>Sends the message to the enabled behaviours that have (or, for Start, have not) started; false when there were none.</summary>
		static bool SendAll(string message, bool started = true)
		{
			bool sent = false;
			foreach (MonoBehaviour b in Behaviours())
				if (b.started == started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = sent = true;
					b.Send(message);
				}
			return sent;
		}

		/// <summary>Runs one frame: Start, FixedUpdate per 0.02 s of scaled time, input messages, Update, coroutines, then destroys and scene loads.</summary>
		public static void Frame(GameObject mouseTarget = null, string mouseMessage = null)
		{
			frame++;
			Time.now += FrameTime * Time.timeScale;
			while (SendAll("Start", false)) { }
			for (fixedTime += FrameTime * Time.timeScale; fixedTime > FrameTime - 1e-6; fixedTime -= FrameTime) SendAll("FixedUpdate");
			if (mouseTarget != null && mouseTarget.InScene)
				foreach (MonoBehaviour b in mouseTarget.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) b.Send(mouseMessage);
			SendAll("Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (c.frame < frame && (c.op?.done ?? Time.now + 1e-6 >= c.resumeAt) && !Step(c)) coroutines.Remove(c);
			}
			Input.keys.Clear();
			Input.pressed = false;
			foreach (var d in destroys.Where(d => Time.now + 1e-6 >= d.due).ToList())
			{
				destroys.Remove(d);
				if (d.target is GameObject go) DestroyNow(go);
				else if (d.target is Component c) DestroyNow(c);
			}
			var ops = sceneOps.ToList();
			sceneOps.Clear();
			foreach (var op in ops)
			{
				if (op.load) Load(op.name);
				else foreach (GameObject go in objects.Where(go => go.scene == op.name && !go.transform.root.gameObject.kept).ToList()) DestroyNow(go);
				op.op.done = true;
			}
		}

		/// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
		internal static bool Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Write("exception: " + e);
				return false;
			}
			c.frame = frame;
			c.op = c.routine.Current as AsyncOperation;
			c.resumeAt = Time.now + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
			return true;
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToList()) DestroyNow(c);
			go.destroyed = true;
			go.transform.parentT?.children.Remove(go.transform);
			objects.Remove(go);
		}

		static void DestroyNow(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour b && b.awoken) b.Send("OnDestroy");
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.keys.Add(key);
			Frame();
		}

		/// <summary>One frame in which the mouse is pressed, dragged or released (message OnMouseDown, OnMouseDrag or OnMouseUp) on an object at a screen point.</summary>
		public static void Mouse(string message, GameObject target, Vector3 at)
		{
			Input.mousePosition = at;
			Input.pressed = message == "OnMouseDown";
			Frame(target, message);
		}

		/// <summary>The app loses and regains focus.</summary>
		public static void Pause()
		{
			foreach (bool paused in new[] { true, false })
				foreach (MonoBehaviour b in Behaviours()) b.Send("OnApplicationPause", paused);
		}

		/// <summary>A collision: each side is told of the other, disabled behaviours included.</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			Tell(a, "OnCollisionEnter", new Collision { gameObject = b });
			Tell(b, "OnCollisionEnter", new Collision { gameObject = a });
		}

		/// <summary>A enters the trigger collider of B; each side is told of the other's collider.</summary>
		public static void Enter(GameObject a, GameObject trigger)
		{
			Collider ca = a.GetComponent<Collider>() ?? a.AddComponent<Collider>(), cb = trigger.GetComponent<Collider>() ?? trigger.AddComponent<Collider>();
			Tell(a, "OnTriggerEnter", cb);
			Tell(trigger, "OnTriggerEnter", ca);
		}

		static void Tell(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.Send(message, arg);
		}

		public static void LoadPrefs(string path)
		{
			if (File.Exists(path))
				foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('\t')))
					PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
		}

		public static void SavePrefs(string path)
		{
			File.WriteAllLines(path, PlayerPrefs.values.Select(kv => kv.Key + "\t" + kv.Value));
		}

		/// <summary>Forgets every object, kept ones included, the prefs, the time and the log.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			destroys.Clear();
			coroutines.Clear();
			sceneOps.Clear();
			log.Clear();
			PlayerPrefs.DeleteAll();
			Input.keys.Clear();
			Input.pressed = false;
			Time.now = fixedTime = 0;
			Time.timeScale = 1f;
			Random.source = new System.Random(17);
			ActiveScene = null;
			Quit = false;
			frame = 0;
		}
	}
}
