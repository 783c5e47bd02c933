// Unity エンジンの代わり(stand-in): ゲームのスクリプトが呼ぶものだけを持つ。描画はしない。
// フレームは Engine(Unity のプレイヤーループの代わり)が回す。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T FindObjectOfType<T>() where T : class {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
		public static Object Instantiate(Object original) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.localPosition = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			// Only the top object's components are shallow-copied with MemberwiseClone; child
			// objects are not cloned, unlike Unity, which copies the whole hierarchy.
			foreach (Component component in source.components.Where(c => !(c is Transform))) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		/// <summary>
		/// Removes the object from the list at once and accepts only a GameObject, while Unity
		/// destroys at the end of the frame and also accepts a component.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.objects.Remove((GameObject)obj);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { activeSelf = value; }
		/// <summary>
		/// Awake waits for the next RunFrame here, while Unity calls it during AddComponent on an
		/// active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		/// <summary>
		/// Matches the whole name only, while Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}
	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
	}
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;
		/// <summary>子の位置は親の位置に自分のずれを足したもの</summary>
		public Vector3 position {
			// Parent rotation and scale are ignored, unlike Unity, which applies them.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 world = position;
			this.parent = parent;
			if (worldPositionStays) position = world;
		}
	}
	public class SpriteRenderer : Component {
		public Color color;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) => ((Vector3)a - b).magnitude;
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = (target - current).magnitude;
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}
	/// <summary>
	/// Has no fields, so stored rotations have no effect.
	/// </summary>
	public struct Quaternion { }
	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp(Color a, Color b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
	}

	public static class Mathf {
		public static int Clamp(int value, int min, int max) => Math.Min(Math.Max(value, min), max);
		public static int Max(int a, int b) => Math.Max(a, b);
	}
	public static class Random {
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}
	public static class Time {
		public static float deltaTime { get; internal set; }
	}
	public static class QualitySettings {
		public static int vSyncCount { get; set; }
	}
	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
	public enum SystemLanguage { Chinese, English, Japanese }

	/// <summary>保存データ: persistentDataPath の下のテキストファイルに「キー タブ 値」で一行ずつ</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;
		static string loadedFile;
		static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Load() {
			if (loadedFile != file) {
				loadedFile = file;
				prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return prefs;
		}
		static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}
		public static int GetInt(string key, int defaultValue = 0) => Load().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Load().TryGetValue(key, out string value) ? value : defaultValue;
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		/// <summary>
		/// Writes the file on every set, while Unity writes on Save or on quit.
		/// </summary>
		public static void SetString(string key, string value) { Load()[key] = value; Save(); }
		public static void DeleteAll() { Load().Clear(); Save(); }
	}

	public static class Application {
		/// <summary>LANG が ja なら日本語、zh なら中国語、それ以外は英語</summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("ja") ? SystemLanguage.Japanese : lang.StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
			}
		}
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
		public static void OpenURL(string url) { Debug.Log("OPEN URL: " + url); }
		public static int loadedLevel => 0;
		/// <summary>
		/// Ignores the index and rebuilds the scene at once, while Unity loads the given level at
		/// the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) { Engine.LoadScene(Engine.sceneBuilder); }
	}

	/// <summary>
	/// プレイヤーループの代わり(このスタンドインの小さなドライバ): ホストがシーンを組み立てる関数を登録し、
	/// 1 フレームずつ Awake、Start、Update、コルーチンを回す。メッセージは名前で探す(private も)。
	/// </summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Action sceneBuilder;
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static List<(MonoBehaviour owner, IEnumerator routine, float resumeTime)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		static float time;

		/// <summary>今のシーンを全部消して、builder でシーンを組み立てる(LoadLevel も同じ builder を使う)</summary>
		public static void LoadScene(Action builder) {
			sceneBuilder = builder;
			objects.Clear();
			coroutines.Clear();
			builder();
		}
		/// <summary>1 フレーム進める</summary>
		public static void RunFrame(float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (MonoBehaviour behaviour in Live()) if (awoken.Add(behaviour)) Send(behaviour, "Awake");
			foreach (MonoBehaviour behaviour in Live()) if (started.Add(behaviour)) Send(behaviour, "Start");
			foreach (MonoBehaviour behaviour in Live()) Send(behaviour, "Update");
			foreach (var coroutine in coroutines.Where(c => c.resumeTime <= time).ToList()) {
				coroutines.Remove(coroutine);
				if (objects.Contains(coroutine.owner.gameObject)) Step(coroutine.owner, coroutine.routine);
			}
		}
		/// <summary>seconds 秒分のフレームを 60 fps で回す</summary>
		public static void Run(float seconds) {
			for (int frame = 0; frame < Math.Round(seconds * 60); frame++) RunFrame(1f / 60f);
		}
		/// <summary>OnApplicationPause を全員に送る</summary>
		public static void Pause(bool pauseStatus) {
			foreach (MonoBehaviour behaviour in Live()) Send(behaviour, "OnApplicationPause", pauseStatus);
		}
		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) coroutines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}
		static List<MonoBehaviour> Live() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}
		static void Send(MonoBehaviour behaviour, string message, params object[] args) {
			if (objects.Contains(behaviour.gameObject) && behaviour.gameObject.activeInHierarchy) {
				behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
