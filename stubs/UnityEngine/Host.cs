// The stand-in's host, not part of the engine's API: it does what the Unity player would do. It loads
// objects built inactive as one scene, steps frames, feeds input and clears the scene.
namespace UnityEngine
{
	public static class Host
	{
		// All become active first, then each gets Awake and OnEnable, as in a loaded scene.
		public static void Load(params GameObject[] roots)
		{
			foreach (GameObject go in roots) go.m_active = true;
			foreach (GameObject go in roots) go.WakeTree();
		}

		// One frame: Start for new behaviours, FixedUpdate, physics, Update, coroutines and invokes, LateUpdate.
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.time += dt;
			Time.deltaTime = Time.fixedDeltaTime = dt;
			for (bool started = true; started;)
			{
				started = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.m_started) { mb.m_started = started = true; Messages.Call(mb, "Start"); }
			}
			Send("FixedUpdate");
			Physics.Step(dt);
			Send("Update");
			Coroutine.Step();
			Send("LateUpdate");
			Input.s_keysDown.Clear();
		}

		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		static System.Collections.Generic.IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.enabled && mb.m_awoken && !mb.m_destroyed && go.activeInHierarchy) yield return mb;
				}
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_started) Messages.Call(mb, message);
		}

		public static void SetAxis(string name, float value) { Input.s_axes[name] = value; }
		// GetKeyDown answers true during the next frame only.
		public static void PressKey(KeyCode key) { Input.s_keysDown.Add(key); }
		public static void SetMouse(bool pressed, Vector3 position) { Input.s_buttons[0] = pressed; Input.mousePosition = position; }
		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }
		public static void SetTouches(params Vector2[] positions)
		{
			Input.s_touches = new Touch[positions.Length];
			for (int i = 0; i < positions.Length; i++) Input.s_touches[i] = new Touch { position = positions[i], fingerId = i };
		}
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		// Destroys everything (so OnDestroy removes listeners) and resets time, input and the screen.
		public static void Clear()
		{
			foreach (GameObject go in GameObject.s_all.ToArray()) if (go.transform.parent == null) Object.Destroy(go);
			GameObject.s_all.Clear();
			Coroutine.s_running.Clear();
			Coroutine.s_invokes.Clear();
			Physics.Clear();
			Time.time = Time.deltaTime = Time.fixedDeltaTime = 0f;
			Time.frameCount = 0;
			Input.s_axes.Clear();
			Input.s_keysDown.Clear();
			SetMouse(false, Vector3.zero);
			SetAcceleration(Vector3.zero);
			SetTouches();
			SetScreen(1024, 768);
			Application.loadedLevels.Clear();
		}
	}
}
