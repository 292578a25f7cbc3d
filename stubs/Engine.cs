// Stand-in for the Unity engine's core (UnityEngine): objects, components, behaviours with their
// messages, coroutines and Invoke, scene loads, time, input, prefs, and the player loop that the
// host (example/) drives a frame at a time. It renders nothing; what a player would see or hear
// is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object obj) => PlayerLoop.destroys.Add(obj);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var from = original as GameObject ?? ((Component)original).gameObject;
			var clone = new GameObject(from.name + "(Clone)") { tag = from.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in from.components.Skip(1))
				clone.components.Add(c.Copy(clone));
			// The clone is always active and woken here, even from an inactive prefab; Unity gives
			// an inactive clone of an inactive original and calls no Awake on it.
			clone.Wake();
			return original == from ? clone : clone.components[from.components.IndexOf((Component)original)];
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool awake;
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public bool activeSelf => active;

		public void SetActive(bool value) {
			if (value == active)
				return;
			active = value;
			if (!awake) {
				if (value)
					Wake();
			} else if (value) {
				Call("OnEnable");
			} else {
				foreach (var b in components.OfType<MonoBehaviour>().ToArray())
					b.Disable();
			}
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public bool CompareTag(string tag) => this.tag == tag;

		/// <summary>
		/// A message no method takes is dropped silently here; Unity's default SendMessage logs an
		/// error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			if (this && active)
				Call(methodName, value);
		}

		public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.active && o.name == name);

		internal void Wake() {
			awake = true;
			Call("Awake");
			Call("OnEnable");
		}

		void Call(string message, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				PlayerLoop.Send(b, message, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);

		internal virtual Component Copy(GameObject to) {
			var c = (Component)MemberwiseClone();
			c.gameObject = to;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Component {
		class Routine {
			public IEnumerator steps;
			public string name;
			public int frame;
			public float time;
		}

		internal bool started;
		List<Routine> routines = new List<Routine>();
		List<(string method, float time)> invokes = new List<(string, float)>();

		public void StartCoroutine(IEnumerator routine) => Begin(routine, null);

		public void StartCoroutine(string methodName) =>
			Begin((IEnumerator)PlayerLoop.Find(GetType(), methodName, false).Invoke(this, null), methodName);

		public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

		public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(r => r.steps == routine);

		public void StopAllCoroutines() => routines.Clear();

		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time));

		void Begin(IEnumerator steps, string name) {
			var r = new Routine { steps = steps, name = name };
			routines.Add(r);
			Step(r);
		}

		void Step(Routine r) {
			if (!r.steps.MoveNext()) {
				routines.Remove(r);
				return;
			}
			r.frame = PlayerLoop.frame;
			r.time = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		internal void RunDue() {
			foreach (var r in routines.ToArray())
				if (routines.Contains(r) && r.frame < PlayerLoop.frame && Time.time >= r.time)
					Step(r);
			foreach (var i in invokes.ToArray())
				if (invokes.Contains(i) && Time.time >= i.time) {
					invokes.Remove(i);
					PlayerLoop.Send(this, i.method);
				}
		}

		internal void Disable() {
			PlayerLoop.Send(this, "OnDisable");
			routines.Clear();
			invokes.Clear();
		}

		internal override Component Copy(GameObject to) {
			var b = (MonoBehaviour)base.Copy(to);
			b.started = false;
			b.routines = new List<Routine>();
			b.invokes = new List<(string, float)>();
			return b;
		}
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public struct Touch {
		public Vector2 position;
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		// host: the touch and the keys held in this frame
		public static Touch touch;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();

		/// <summary>
		/// Every index returns the one host touch; Unity throws for an index with no touch.
		/// </summary>
		public static Touch GetTouch(int index) => touch;

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);
	}

	public static class Screen {
		/// <summary>
		/// Fixed portrait size here; in Unity these come from the device or window.
		/// </summary>
		public static int width = 720, height = 1280;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live in memory for this run only; Unity keeps PlayerPrefs on the device between
		/// runs.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";

		public static void SetString(string key, string value) => values[key] = value;

		public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;

		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Application {
		public static void LoadLevel(int index) => PlayerLoop.loads.Add((index, false));

		public static void LoadLevel(string name) => LoadLevel(PlayerLoop.scenes.FindIndex(s => s.name == name));

		/// <summary>
		/// The additive load is done at the end of the current frame; Unity's async load can take
		/// several frames.
		/// </summary>
		public static void LoadLevelAdditiveAsync(int index) => PlayerLoop.loads.Add((index, true));

		public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class SystemInfo {
		/// <summary>
		/// Always true here; Unity reports whether the device can vibrate.
		/// </summary>
		public static bool supportsVibration = true;
	}

	public static class Handheld {
		public static void Vibrate() => Console.WriteLine("[vibrate]");
	}

	// host: the scenes the host builds, and the loop that runs one frame of every live behaviour
	public static class PlayerLoop {
		public static List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static List<string> loaded = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroys = new List<Object>();
		internal static List<(int index, bool additive)> loads = new List<(int, bool)>();
		internal static int frame;
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		public static void Frame(Action during = null) {
			frame++;
			// Every frame is exactly 0.02 s before scaling; in Unity deltaTime is the measured
			// length of the frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Physics.Step(Time.deltaTime);
			Each(b => {
				if (!b.started) {
					b.started = true;
					Send(b, "Start");
				}
			});
			Each(b => { if (b.started) Send(b, "Update"); });
			during?.Invoke();
			Each(b => b.RunDue());
			Each(b => { if (b.started) Send(b, "LateUpdate"); });
			Input.keysBefore = new HashSet<KeyCode>(Input.keys);
			var gone = destroys.ToArray();
			destroys.Clear();
			foreach (var o in gone)
				Kill(o);
			var asked = loads.ToArray();
			loads.Clear();
			foreach (var (index, additive) in asked)
				Load(index, additive);
		}

		internal static IEnumerable<GameObject> Live() => objects.ToArray().Where(o => o.activeSelf && o.awake);

		static void Each(Action<MonoBehaviour> act) {
			foreach (var b in Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
				if (b && b.gameObject.activeSelf)
					act(b);
		}

		static void Load(int index, bool additive) {
			if (!additive) {
				foreach (var o in objects.ToArray())
					Kill(o);
				loaded.Clear();
			}
			var first = objects.Count;
			loaded.Add(scenes[index].name);
			scenes[index].build();
			foreach (var o in objects.Skip(first).ToArray())
				if (o.activeSelf && !o.awake)
					o.Wake();
		}

		static void Kill(Object o) {
			if (!o)
				return;
			var go = o as GameObject ?? ((Component)o).gameObject;
			var parts = o == go ? go.components.ToArray() : new[] { (Component)o };
			if (go.activeSelf && go.awake)
				foreach (var b in parts.OfType<MonoBehaviour>())
					b.Disable();
			foreach (var c in parts)
				c.destroyed = true;
			if (o == go)
				objects.Remove(go);
			else
				go.components.Remove((Component)o);
			o.destroyed = true;
		}

		internal static void Send(MonoBehaviour b, string message, object value = null) {
			var m = Find(b.GetType(), message, value != null);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		// A message reaches a method of that name at any access level, the one that takes the value
		// first, else the one that takes nothing.
		internal static MethodInfo Find(Type type, string name, bool withValue) {
			if (methods.TryGetValue((type, name, withValue), out var found))
				return found;
			for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).ToArray();
				found = all.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? all.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			return methods[(type, name, withValue)] = found;
		}
	}
}
