// Stand-in for Unity's player loop, clock, input and screen: Unity can't run here.
// Engine is the stand-in's own surface: step a frame, press a key, clear the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		internal static List<(GameObject go, float time)> destroys = new List<(GameObject, float)>();

		// One frame: Start for new behaviours, Update, then Invoke'd methods and coroutines, then
		// the objects whose Destroy time has come.
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.keysDown = Input.keysNext;
			Input.keysNext = new HashSet<KeyCode>();
			foreach (MonoBehaviour b in Live()) {
				if (!b.started) {
					b.started = true;
					b.Send("Start");
				}
			}
			foreach (MonoBehaviour b in Live()) {
				if (b.started) {
					b.Send("Update");
				}
			}
			foreach (MonoBehaviour b in Live()) {
				b.RunTimers();
			}
			foreach (var d in destroys.Where(d => d.time <= Time.time).ToArray()) {
				destroys.Remove(d);
				d.go.Kill();
			}
		}

		// The enabled behaviours of the objects there at the pass's start, each object checked as it is reached.
		static IEnumerable<MonoBehaviour> Live() {
			return GameObject.all.ToArray().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray()).Where(b => b.enabled);
		}

		// The key reads as pressed during the next frame.
		public static void Press(KeyCode key) {
			Input.keysNext.Add(key);
		}

		public static void Clear() {
			GameObject.all.Clear();
			destroys.Clear();
			Time.time = 0;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		internal static float time;
	}

	public enum KeyCode { M }

	public static class Input {
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}
	}

	// The screen size is set by whoever runs the stand-in.
	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}
}
