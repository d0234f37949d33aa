// Stand-in for the Unity engine: scripts, Invoke and coroutines. Not Unity's code; just enough for the scripts to run.
using System;
using System.Collections;

namespace UnityEngine {

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal EngineHost.Msg[] msgs;

		// Calls the method after delay scaled seconds, unless this script is destroyed first.
		public void Invoke(string methodName, float time) {
			EngineHost.invokes.Add(new EngineHost.Pending { obj = this, due = EngineHost.now + time, name = methodName });
		}

		public void CancelInvoke(string methodName) {
			EngineHost.invokes.RemoveAll(p => p.obj == this && p.name == methodName);
		}

		// Runs to the first yield at once; the rest runs in the steps to come while the object is active.
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { mb = this, it = routine };
			if (EngineHost.Advance(c)) EngineHost.coroutines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)EngineHost.Call(this, methodName));
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in EngineHost.coroutines)
				if (c.mb == this) c.done = true;
		}

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour mb;
		internal IEnumerator it;
		internal object wait;
		internal double due;
		internal long step;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class HideInInspector : Attribute { }

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
