// Stand-in for the engine's runtime: the frame loop and coroutines, time, input, levels, resources,
// preferences, logging and web requests. Host is the part that the engine's own player drives
// (run a frame, quit, register an asset or a scene, set input); the example plays that part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int pendingLevel = -1, loadedLevel = -1, frame;

		// A prefab is an inactive object that the host built; it stays out of every scene.
		public static void RegisterAsset(string name, Object asset)
		{
			GameObject prefab = asset as GameObject;
			if (prefab != null) RemoveFromScene(prefab);
			assets[name] = asset;
		}

		static void RemoveFromScene(GameObject o)
		{
			objects.Remove(o);
			foreach (Transform child in o.transform) RemoveFromScene(child.gameObject);
		}

		internal static Object Load(string name, Type type)
		{
			Object asset;
			return assets.TryGetValue(name, out asset) && type.IsInstanceOfType(asset) ? asset : null;
		}

		// Scenes are numbered in the order that they are first registered.
		public static void RegisterScene(string name, Action build)
		{
			int index = SceneIndex(name);
			if (index < 0) scenes.Add(new KeyValuePair<string, Action>(name, build));
			else scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
		internal static string SceneName(int index) { return index < 0 ? null : scenes[index].Key; }

		// One frame: a requested level loads, then Start, Update, coroutines, LateUpdate, the
		// end-of-frame coroutines, and the destruction of what was destroyed.
		public static void Frame(float deltaTime)
		{
			if (pendingLevel >= 0) LoadLevel();
			frame++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			// Unlike Unity, the frame never sends FixedUpdate or OnGUI; scripts relying on them
			// get no calls.
			foreach (Behaviour b in Behaviours())
				if (!b.started && b.enabled && Live(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			Broadcast("Update");
			Resume(c => !(c.waitingFor is WaitForEndOfFrame));
			Broadcast("LateUpdate");
			Resume(c => c.waitingFor is WaitForEndOfFrame);
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			Input.NextFrame();
		}

		// Quitting sends OnApplicationQuit to every behaviour.
		public static void Quit()
		{
			foreach (Behaviour b in Behaviours())
				if (Live(b)) Send(b, "OnApplicationQuit");
		}

		static void LoadLevel()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject o in objects.ToArray()) DestroyNow(o);
			loadedLevel = level;
			scenes[level].Value();
		}

		static Behaviour[] Behaviours() { return objects.ToArray().SelectMany(o => o.components.OfType<Behaviour>()).ToArray(); }
		static bool Live(Component c) { return c && c.awoken && c.gameObject.activeInHierarchy; }

		internal static IEnumerable<Component> LiveComponents() { return objects.ToArray().SelectMany(o => o.components.ToArray()).Where(Live); }

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Behaviours())
				if (Live(b) && b.enabled && b.started) Send(b, message);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			return method;
		}

		// Calls a message on a component if its script has it; a Start that returns IEnumerator runs
		// as a coroutine.
		internal static void Send(Component c, string message)
		{
			MethodInfo method = Method(c.GetType(), message);
			if (method == null) return;
			object result;
			try { result = method.Invoke(c, null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = frame;
			if (!c.routine.MoveNext())
			{
				coroutines.Remove(c);
				return;
			}
			c.waitingFor = c.routine.Current;
			if (c.waitingFor is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.waitingFor).seconds;
		}

		// A coroutine goes on from the frame after its last step, while its object is active; WaitForSeconds
		// counts scaled time and a WWW waits until it is done.
		static void Resume(Func<Coroutine, bool> phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (phase(c) && (c.frame < frame || c.waitingFor is WaitForEndOfFrame) && Ready(c)) Step(c);
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitingFor is WaitForSeconds) return Time.time >= c.resumeAt;
			if (c.waitingFor is WWW) return ((WWW)c.waitingFor).isDone;
			// Any other yielded value, including a Coroutine, resumes on the next frame, whereas
			// Unity waits until a yielded Coroutine has finished.
			return true;
		}

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (!o) return;
			if (go != null)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (component != null)
			{
				if (component.awoken) Send(component, "OnDestroy");
				component.gameObject.components.Remove(component);
			}
			o.destroyed = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Mouse0 = 323 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// The host sets the input for the coming frame; presses, releases, the scroll wheel and touches
	// last that one frame.
	public static class Input
	{
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetKeyUp(KeyCode key) { return up[key - KeyCode.Mouse0]; }
		public static float GetAxis(string axisName) { float value; axes.TryGetValue(axisName, out value); return value; }

		public static void SetMouseButton(int button, bool pressed)
		{
			down[button] = pressed && !held[button];
			up[button] = !pressed && held[button];
			held[button] = pressed;
		}

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void NextFrame()
		{
			Array.Clear(down, 0, 3);
			Array.Clear(up, 0, 3);
			axes.Clear();
			touches = new Touch[0];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1024 by 768 unless changed, while Unity reports the real screen or
		/// window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Data");
		/// <summary>
		/// Here this is the same folder as dataPath; in Unity the two are separate locations.
		/// </summary>
		public static string persistentDataPath { get { return dataPath; } }
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever machine it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get { return Host.loadedLevel; } }
		public static string loadedLevelName { get { return Host.SceneName(Host.loadedLevel); } }

		// The level loads when the next frame begins; the current scene's objects go.
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		public static void LoadLevel(string name) { LoadLevel(Host.SceneIndex(name)); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the life of the process, whereas Unity stores PlayerPrefs
		/// on disk across runs.
		/// </summary>
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		public static string GetString(string key) { string value; return strings.TryGetValue(key, out value) ? value : string.Empty; }
		public static void SetString(string key, string value) { strings[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return Host.Load(path, systemTypeInstance); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// A real HTTP request: a GET, or a form POST; a coroutine that yields it waits until it is done.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }

		public WWW(string url) : this(url, null) {}
		public WWW(string url, WWWForm form) { request = Send(url, form); }

		async Task Send(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
				text = string.Empty;
			}
		}
	}
}
