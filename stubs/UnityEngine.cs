// Stand-in for the Unity engine (UnityEngine), which cannot run here: the plain types that the scripts
// use, with no renderer, physics or sound. Members marked "host" are for the example, which plays
// Unity's part: it builds the scenes, calls the scripts' lifecycle and hands them a user's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the coroutine to its end at once: nothing here takes time.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext()) {}
			return new Coroutine();
		}
	}

	public class Coroutine {}
	public class YieldInstruction {}
	public class AsyncOperation : YieldInstruction {}
	public class WaitForSeconds : YieldInstruction {
		public WaitForSeconds(float seconds) {}
	}

	public sealed class GameObject : Object {
		/// <summary>host: the objects of the loaded scene.</summary>
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>host</summary>
		public readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		/// <summary>host</summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		/// <summary>host</summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value) { activeSelf = value; }

		public static GameObject Find(string name) {
			return scene.Find(o => o.activeSelf && o.name == name);
		}

		/// <summary>
		/// Calls the method, whatever its access, on each component that has it. host: a text value
		/// is turned into the parameter's type, and what the last call returned is handed back.
		/// </summary>
		public object SendMessage(string methodName, object value = null) {
			object result = null;
			foreach (Component component in components.ToList()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null) continue;
				ParameterInfo[] parameters = method.GetParameters();
				object[] args = parameters.Length == 0 ? null : new[] { value is string text && parameters[0].ParameterType != typeof(string)
					? Convert.ChangeType(text, parameters[0].ParameterType, CultureInfo.InvariantCulture) : value };
				result = method.Invoke(component, args);
			}
			return result;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return FormattableString.Invariant($"({x}, {y}, {z})"); }
	}

	public struct Quaternion {}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
		public override string ToString() { return FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})"); }
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class Camera : Behaviour {
		public Color backgroundColor;
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1f;
	}

	public class Renderer : Component {
		public Bounds bounds;
	}

	public class Collider2D : Behaviour {}

	/// <summary>No sound device here: Play has nothing to play.</summary>
	public class AudioSource : Behaviour {
		public float volume = 1f;
		public void Play() {}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute {}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class QualitySettings {
		public static int vSyncCount;
	}

	public enum KeyCode { Escape }

	public static class Input {
		/// <summary>host: the keys pressed in this frame.</summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	/// <summary>Kept in memory and, where the host names a file, in that file as well.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		/// <summary>host: the file that keeps the values from one start to the next.</summary>
		public static string file {
			set {
				path = value;
				values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
			}
		}

		/// <summary>host</summary>
		public static void DeleteAll() {
			values.Clear();
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return values.TryGetValue(key, out string text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			return values.TryGetValue(key, out string text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			return values.TryGetValue(key, out string text) ? text : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }

		static void Set(string key, string value) {
			values[key] = value;
			Save();
		}

		static void Save() {
			if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(values));
		}
	}

	public enum SystemLanguage { English, Japanese, Unknown }
	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	/// <summary>What a device would tell; each value is read off this machine and can be set.</summary>
	public static class SystemInfo {
		public static string deviceModel = Environment.MachineName;
	}

	public static class Application {
		public static bool isShowingSplashScreen;
		/// <summary>The active scene, set by the host when it loads one.</summary>
		public static string loadedLevelName = string.Empty;
		public static SystemLanguage systemLanguage = Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;
		public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static string version = "1.0";
		public static int targetFrameRate;
		/// <summary>host: raised by Quit.</summary>
		public static event Action quitting;

		/// <summary>There is no browser here, so the address is written out.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void Quit() { quitting?.Invoke(); }
	}

	/// <summary>The platform's sign-in service, which is not rebuilt: there is no account here.</summary>
	public static class Social {
		public static readonly ILocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI() { Console.WriteLine("Social: the leaderboard was asked for"); }

		class LocalUser : ILocalUser {
			public void Authenticate(Action<bool> callback) {
				Console.WriteLine("Social: sign-in asked for; no account here");
				callback(false);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(System.Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>host: loads the scene asked for.</summary>
		public static System.Action<string> loader;

		public static void LoadScene(string sceneName) { loader?.Invoke(sceneName); }
	}
}

// Only named by `using`: no type in them is called.
namespace UnityEngine.iOS {}
namespace UnityEngine.Purchasing {}
namespace UnityEngine.Store {}
