// Stand-in for Unity's rendering, animation, logging, URL and leaderboard services: Unity can't run
// here, so they print what they would show or send.
using System;

namespace UnityEngine {

	public class Sprite : Object {
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
	}

	public class Animator : Behaviour {
		public void SetTrigger(string name) {
			Debug.Log("[animator] " + gameObject.name + ": " + name);
		}
	}

	public class TrailRenderer : Component {
		// The stand-in draws no trail, so there are no points to clear.
		public void Clear() {
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static void OpenURL(string url) {
			Debug.Log("[open url] " + url);
		}
	}

	// The leaderboard stand-in: a report is printed, and taken.
	public static class Social {
		public static void ReportScore(long score, string board, Action<bool> callback) {
			Debug.Log("[leaderboard] " + board + ": " + score);
			callback(true);
		}
	}
}
