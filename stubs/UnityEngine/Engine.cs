// Stand-in for the Unity engine (UnityEngine): time, screen, input, logging, gizmos, levels, quality
// settings and the attributes the scripts carry. Host.cs sets what the real engine would read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 until Host.SetScreen changes them, whereas Unity reports the real
		/// window or display size.
		/// </summary>
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public enum KeyCode { None, Space, Return, Escape }

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
	}

	public static class Input
	{
		internal static Dictionary<string, float> s_axes = new Dictionary<string, float>();
		internal static HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		internal static bool[] s_buttons = new bool[3];
		internal static Touch[] s_touches = new Touch[0];
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		/// <summary>
		/// An axis never set through Host reads 0 here, whereas Unity throws an ArgumentException
		/// for an axis not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return s_buttons[button]; }
		public static int touchCount { get { return s_touches.Length; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Keeps what was drawn last, since nothing is drawn.
	public static class Gizmos
	{
		public static Color color;
		public static Vector3 lastCenter;
		public static float lastRadius;
		public static void DrawWireSphere(Vector3 center, float radius) { lastCenter = center; lastRadius = radius; }
	}

	// Scenes are not part of the stand-in: loading one keeps its name and loads nothing.
	public static class Application
	{
		public static List<string> loadedLevels = new List<string>();
		public static void LoadLevelAdditive(string name) { loadedLevels.Add(name); }
	}

	public static class QualitySettings
	{
		public static float lodBias = 1f;
	}

	[Flags] public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public enum HumanBodyBones { Head, Spine, LeftHand, RightHand, LeftFoot, RightFoot }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }

	public class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type m_type;
		public RequireComponent(Type type) { m_type = type; }
	}
}
