// Stand-in for the Unity engine, which can't be had here. It runs the scripts as the engine does (Awake,
// Start, OnDestroy, coroutines, Invoke, animation end events) over frames of game time that the host
// lets pass, and acts as the device's screen. It holds only the members that the game and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: the scene's objects, game time and its frames.
	/// </summary>
	public static class Engine
	{
		internal static long ms;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(long at, Component owner, Action act)> timers = new List<(long, Component, Action)>();

		class Routine { public MonoBehaviour owner; public IEnumerator e; public Func<bool> ready; }

		internal static long Ms(float seconds) => (long)Math.Round(seconds * 1000);

		/// <summary>
		/// Lets game time pass in frames of 20 ms: Start for new scripts, then due Invokes and animation
		/// events, then the coroutines whose wait is over.
		/// </summary>
		public static void Run(float seconds)
		{
			for (long end = ms + Ms(seconds); ms < end;) {
				ms += 20;
				foreach (var b in objects.ToArray().Where(o => o.activeSelf).SelectMany(o => o.Scripts()))
					if (!b.started && b != null) {
						b.started = true;
						Call(b, "Start");
					}
				foreach (var t in timers.Where(t => t.at <= ms).ToArray()) {
					timers.Remove(t);
					if (t.owner != null) t.act();
				}
				foreach (var r in routines.ToArray())
					if (r.owner == null) routines.Remove(r);
					else if (r.ready()) {
						routines.Remove(r);
						Step(r);
					}
			}
		}

		/// <summary>
		/// Destroys every object of the scene, as leaving the game or unloading the scene does.
		/// </summary>
		public static void Clear()
		{
			foreach (var o in objects.ToArray()) Object.Destroy(o);
		}

		internal static void Call(object target, string method)
		{
			try {
				target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
			}
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Later(Component owner, float seconds, Action act) => timers.Add((ms + Ms(seconds), owner, act));

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator e) => Step(new Routine { owner = owner, e = e });

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time, a WWW its answer.
		static void Step(Routine r)
		{
			try {
				if (!r.e.MoveNext()) return;
			}
			catch (Exception e) {
				Debug.LogError(e);
				return;
			}
			long at = ms + (r.e.Current is WaitForSeconds w ? w.ms : 1);
			var www = r.e.Current as WWW;
			r.ready = () => www?.isDone ?? ms >= at;
			routines.Add(r);
		}
	}

	public class Object
	{
		bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// The object leaves the scene; OnDestroy runs, and its coroutines and pending Invokes stop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			obj.destroyed = true;
			if (obj is GameObject g) {
				Engine.objects.Remove(g);
				foreach (var c in g.components) Destroy(c);
			}
			else if (obj is MonoBehaviour) Engine.Call(obj, "OnDestroy");
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform;

		public GameObject()
		{
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (activeSelf && c is MonoBehaviour b) b.Wake();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// As in Unity, the scripts of an object built inactive wake when it is first activated.
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) foreach (var b in Scripts()) b.Wake();
		}

		public void SendMessage(string methodName)
		{
			foreach (var b in Scripts()) Engine.Call(b, methodName);
		}

		internal MonoBehaviour[] Scripts() => components.OfType<MonoBehaviour>().ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		internal void Wake()
		{
			if (awake) return;
			awake = true;
			Engine.Call(this, "Awake");
		}

		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

		public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Engine.Call(this, methodName));
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero => new Vector3();
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public class Camera : Component
	{
		public float orthographicSize;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

	/// <summary>
	/// The device's screen: while it auto-rotates it follows how the device is held; locked to
	/// LandscapeLeft it is drawn landscape, the long side being the width.
	/// </summary>
	public static class Screen
	{
		static int deviceWidth = 1920, deviceHeight = 1080;
		static ScreenOrientation locked = ScreenOrientation.AutoRotation;

		/// <summary>
		/// The host says how the device is held.
		/// </summary>
		public static void Hold(int width, int height)
		{
			deviceWidth = width;
			deviceHeight = height;
		}

		public static ScreenOrientation orientation {
			get => locked != ScreenOrientation.AutoRotation ? locked : deviceHeight > deviceWidth ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
			set => locked = value;
		}

		public static int width => orientation == ScreenOrientation.Portrait ? Math.Min(deviceWidth, deviceHeight) : Math.Max(deviceWidth, deviceHeight);
		public static int height => deviceWidth + deviceHeight - width;
	}

	public class WaitForSeconds
	{
		internal long ms;
		public WaitForSeconds(float seconds) => ms = Engine.Ms(seconds);
	}

	public class ParticleSystem : Component
	{
		public Color startColor = new Color(1, 1, 1);
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	/// <summary>
	/// Carries what the clip asset holds in Unity: its length and the method that its end event calls
	/// on the object's scripts.
	/// </summary>
	public class Animation : Component
	{
		public float length;
		public string endEvent;
		public void Play() => Engine.Later(this, length, () => gameObject.SendMessage(endEvent));
	}

	public static class Debug
	{
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public static class Application
	{
		// The folder the game runs from, unless the host sets another.
		public static string persistentDataPath = Environment.CurrentDirectory;
	}

	/// <summary>
	/// A real HTTP GET through the framework's HttpClient.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		public volatile bool isDone;
		public string error;

		public WWW(string url) => Get(url);

		async void Get(string url)
		{
			try {
				var response = await client.GetAsync(url);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) {
				error = e.Message;
			}
			isDone = true;
		}

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static string active;

		// The host's builder of a scene's objects, as the engine builds them from the scene file.
		public static Action<string> sceneBuilder;

		public static Scene GetActiveScene() => new Scene { name = active };

		public static void LoadScene(string sceneName)
		{
			Engine.Clear();
			active = sceneName;
			sceneBuilder(sceneName);
		}
	}
}

namespace UnityEngine.UI
{
	// Holds no member that the game calls; it is here so that `using UnityEngine.UI;` resolves.
	class Text { }
}
