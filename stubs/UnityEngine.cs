// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms): objects, components,
// time, input, saved prefs, scenes, sound, animation and rays, only the members the game's scripts call.
// Host plays the part of Unity's player loop: it runs frames, presses keys and delivers messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		public bool activeSelf { get; private set; } = true;
		public int layer;
		public string tag = "Untagged";
		public readonly Transform transform;
		public GameObject gameObject => this;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// This only sets the flag; OnEnable and OnDisable run at the next Host.Frame, where Unity
		/// calls them during SetActive.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Awake waits for the next Host.Frame, where Unity calls it inside AddComponent on an
		/// active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is TextMesh) AddComponent<Renderer>();
			return c;
		}
		string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;
		// A name, or a path of names from a parent down ("store/Coins video"); active objects only.
		public static GameObject Find(string name) =>
			all.FirstOrDefault(g => g.activeInHierarchy && (g.path == name || g.path.EndsWith("/" + name)));
		/// <summary>
		/// A method that no component has is skipped silently here, where Unity's default options
		/// log an error for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Send(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoke, started, onEnabled;
		public static void print(object message) => Console.WriteLine(message);
		public void Invoke(string methodName, float time) => Host.timers.Add(new Host.Timer { owner = this, invoke = methodName, due = Time.time + time });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.timers.Add(new Host.Timer { owner = this, invoke = methodName, due = Time.time + time, repeat = repeatRate });
		public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.owner == this && t.invoke == methodName);
		/// <summary>
		/// This returns nothing, where Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Method(methodName).Invoke(this, null));

		MethodInfo Method(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// Calls a message method by name, private ones too, as Unity does.
		internal void Send(string methodName, object value = null)
		{
			MethodInfo m = Method(methodName);
			try { m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent
		{
			get => parentTransform;
			set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
		}
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public void Translate(Vector3 v) => position += rotation * v;
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude == 0) return;
			double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
		}
	}

	public class RectTransform : Component { public Vector2 anchoredPosition; }

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Screen { public static int sleepTimeout; }

	// A key/value store; Save writes it to a file that the next run reads back.
	public static class PlayerPrefs
	{
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-playerprefs.txt");
		static Dictionary<string, object> values;
		public static string path { get => file; set { file = value; values = null; } }
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t', 3)))
						values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[2];
				return values;
			}
		}
		public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		/// <summary>
		/// Unity also writes prefs when the application quits; here only this call writes them, so
		/// values set without Save are gone when the process ends.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, Values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value));
		}
	}

	public class AsyncOperation
	{
		internal string level;
		public float progress;
		public bool isDone;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		static readonly List<string> levels = new List<string>();
		internal static List<AsyncOperation> loading = new List<AsyncOperation>();
		/// <summary>
		/// The index is the order in which level names were first loaded here, not the scene's
		/// build index as in Unity.
		/// </summary>
		public static int loadedLevel => levels.IndexOf(loadedLevelName);
		public static bool isEditor => false;
		public static void LoadLevel(int index) => LoadLevel(levels[index]);
		// Scenes are not written: loading records the level and drops every object not kept.
		public static void LoadLevel(string name)
		{
			// Unlike Unity, any name is accepted and the swap happens inside the call, with no
			// OnDisable or OnDestroy for the dropped objects; Unity finishes the load in the next
			// frame.
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevelName = name;
			foreach (GameObject g in GameObject.all.Where(g => !Kept(g.transform)).ToArray())
			{
				g.destroyed = true;
				GameObject.all.Remove(g);
			}
			Console.WriteLine("level loaded: " + name);
		}
		static bool Kept(Transform t) => t.gameObject.kept || (t.parent != null && Kept(t.parent));
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { level = name };
			loading.Add(op);
			return op;
		}
		public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
		public static void Quit()
		{
			Console.WriteLine("application quit");
			Host.quit = true;
		}
	}

	public class AudioClip : Object { }

	public static class AudioListener { public static float volume = 1; }

	public class AudioSource : Behaviour
	{
		bool playing;
		public bool loop;
		public bool isPlaying => playing && enabled && gameObject.activeInHierarchy;
		public void Play() => playing = true;
		public void Pause() => playing = false;
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip clip) { } // a one-shot leaves the source's own clip as it is; there is no sound device
	}

	public enum PlayMode { StopAll }
	public class AnimationClip : Object { public float length = 1; }
	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationState this[string clip] => states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState();
		public bool Play(string clip, PlayMode mode) { playing = clip; return true; }
		public void CrossFade(string clip) => playing = clip;
		/// <summary>
		/// This stays true until another clip is played, where in Unity it turns false when a clip
		/// that does not loop ends.
		/// </summary>
		public bool IsPlaying(string clip) => playing == clip;
	}

	// A sphere of the given radius around its object.
	public class Collider : Component { public float radius = 0.5f; }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		// The nearest active collider on the mask's layers that the ray enters within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			Vector3 d = direction * (1 / direction.magnitude);
			foreach (Collider c in GameObject.all.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<Collider>()))
			{
				Vector3 oc = origin - c.transform.position;
				float b = Vector3.Dot(oc, d), disc = b * b - oc.sqrMagnitude + c.radius * c.radius;
				float t = disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
				if (t >= 0 && t <= maxDistance && t < hit.distance)
					hit = new RaycastHit { collider = c, point = origin + d * t, distance = t };
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour { public float farClipPlane = 1000, nearClipPlane = 0.3f; }
	public struct Bounds { public Vector3 extents; }
	public class Renderer : Component { public Bounds bounds; }
	public class TextMesh : Component { public string text; }
	public class Texture2D : Object { }
	public class Sprite : Object
	{
		Texture2D image;
		public Texture2D texture => image ??= new Texture2D { name = name };
	}
	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class SerializeField : Attribute { }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { } // draws nothing: no renderer
	}

	// Social hands every call to the active platform (set by the Play Games stand-in).
	public static class Social
	{
		/// <summary>
		/// This is null until PlayGamesPlatform.Activate sets it, so every call below throws before
		/// that; Unity starts with a local platform.
		/// </summary>
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ReportProgress(string id, double progress, Action<bool> callback) => Active.ReportProgress(id, progress, callback);
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}

	// Unity's part: runs frames (Awake, OnEnable/OnDisable, Start, Update, LateUpdate, then Invokes and
	// coroutines), presses keys, and starts a new run.
	public static class Host
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string invoke;
			public IEnumerator routine;
			public float due, repeat;
			public AsyncOperation wait;
		}
		internal static List<Timer> timers = new List<Timer>();
		public static bool quit;

		public static void Press(KeyCode key) => Input.pressed.Add(key);

		public static void Reset()
		{
			GameObject.all.Clear();
			timers.Clear();
			Application.loading.Clear();
			Input.pressed.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			AudioListener.volume = 1;
			quit = false;
		}

		public static void Frame(float seconds)
		{
			Input.down = Input.pressed;
			Input.pressed = new HashSet<KeyCode>();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				bool active = b.gameObject.activeInHierarchy;
				if (active && !b.awoke) { b.awoke = true; b.Send("Awake"); }
				if ((active && b.enabled) != b.onEnabled)
				{
					b.onEnabled = !b.onEnabled;
					b.Send(b.onEnabled ? "OnEnable" : "OnDisable");
				}
			}
			foreach (MonoBehaviour b in Running().Where(b => !b.started)) { b.started = true; b.Send("Start"); }
			foreach (MonoBehaviour b in Running()) b.Send("Update");
			foreach (MonoBehaviour b in Running()) b.Send("LateUpdate");
			// Invokes and coroutines resume after LateUpdate here, while Unity resumes coroutines
			// between Update and LateUpdate; a timer is dropped only when its object is destroyed,
			// so a coroutine on a deactivated object goes on, where Unity stops it.
			foreach (Timer t in timers.ToArray())
			{
				if (t.owner.gameObject.destroyed) timers.Remove(t);
				else if (t.due <= Time.time && (t.wait == null || t.wait.isDone))
				{
					if (t.repeat > 0) t.due += t.repeat; else timers.Remove(t);
					if (t.invoke != null) t.owner.Send(t.invoke); else Step(t.owner, t.routine);
				}
			}
			foreach (AsyncOperation op in Application.loading.ToArray())
			{
				op.progress = Math.Min(0.9f, op.progress + seconds * 0.5f);
				if (op.progress < 0.9f) continue;
				Application.loading.Remove(op);
				Application.LoadLevel(op.level);
				op.progress = 1;
				op.isDone = true;
			}
		}

		static MonoBehaviour[] Behaviours() => GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		static IEnumerable<MonoBehaviour> Running() => Behaviours().Where(b => b.enabled && b.gameObject.activeInHierarchy);

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				timers.Add(new Timer { owner = owner, routine = routine, due = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), wait = routine.Current as AsyncOperation });
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
	public class RawImage : Behaviour { public Texture2D texture; }
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		Texture2D image { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string id, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}
