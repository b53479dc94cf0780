// Stand-in for Unity's small types and built-in components. Nothing is simulated: no physics,
// navigation, animation or audio runs; the components only remember what they were told.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude == 0 ? this : new Vector3(x / magnitude, y / magnitude, z / magnitude);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws when min exceeds max, unlike Unity's Mathf.Clamp, which returns a
		/// value.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>No scene files exist here: loading one only empties the scene.</summary>
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Scene.Clear();
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process, whereas Unity saves them to disk across
		/// runs.
		/// </summary>
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class Animation : Behaviour
	{
		string playing;
		public void Play(string animation) => playing = animation;
		public bool IsPlaying(string animation) => playing == animation;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float stoppingDistance;
		public Vector3 destination;
		public bool isStopped;
		public void SetDestination(Vector3 target) => destination = target;
		public void Stop() => isStopped = true;
		public void Resume() => isStopped = false;
	}
}
