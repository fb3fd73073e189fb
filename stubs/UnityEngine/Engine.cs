// Stand-in for the Unity engine: time, input, logging, files, JSON, animation, camera and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// An axis never set gives 0 here, whereas Unity throws an ArgumentException for an axis
		/// not defined in its Input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) {
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
		}
	}

	public static class Application {
		static string dataPath;
		/// <summary>Settable; by default a folder outside the checkout. It is made when read.</summary>
		public static string persistentDataPath {
			get {
				string path = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "platformer");
				Directory.CreateDirectory(path);
				return path;
			}
			// Settable here so the save folder can be chosen; in Unity this property is read-only.
			set { dataPath = value; }
		}
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class JsonUtility {
		public static string ToJson(object obj, bool prettyPrint) {
			// System.Text.Json writes public properties as well as public fields, whereas Unity's
			// JsonUtility writes fields only.
			return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
		}
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation {
		internal int sceneIndex;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0; }
	}

	public class SpriteRenderer : Component {
		public bool flipX;
	}

	public class Camera : Behaviour {
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main { get { return Host.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }
	}

	public class CanvasRenderer : Component {
		float alpha = 1;
		public void SetAlpha(float alpha) { this.alpha = alpha; }
		public float GetAlpha() { return alpha; }
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		/// <summary>Makes "One shot audio" at the point, removed once the clip has played.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			GameObject shot = new GameObject("One shot audio", typeof(AudioSource));
			shot.transform.position = position;
			shot.GetComponent<AudioSource>().clip = clip;
			Object.Destroy(shot, clip.length);
		}
	}
}
