// Stand-in for the Unity engine (the host program, not rebuilt here): its frame loop, the one part
// that Unity's API has no name for. Launch starts a fresh game at a level, Frame runs one frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal int frame;
		internal float wakeTime;
	}

	public static class Host {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		internal static string pendingLevel;
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static int frame;

		public static void Launch (string level) {
			foreach (GameObject o in objects.ToList ()) Kill (o);
			doomed.Clear ();
			coroutines.Clear ();
			frame = 0;
			Time.time = 0;
			pendingLevel = null;
			Application.loadedLevelName = level;
		}

		public static void Frame () {
			frame++;
			List<MonoBehaviour> live = Behaviours ();
			foreach (MonoBehaviour b in live) {
				if (!b.started) {
					b.started = true;
					b.Call ("Start", null);
				}
			}
			foreach (MonoBehaviour b in live) {
				if (b.enabled && b.gameObject.activeInHierarchy) b.Call ("Update", null);
			}
			foreach (Coroutine c in coroutines.ToList ()) {
				// Coroutines here stop only when their owner is destroyed, and they keep stepping
				// while its object is inactive; Unity also stops them when the object is
				// deactivated.
				if (c.owner.isDestroyed) c.done = true;
				else if (!c.done && frame > c.frame && Time.time >= c.wakeTime && !(c.routine.Current is Coroutine w && !w.done)) Step (c);
			}
			coroutines.RemoveAll (c => c.done);
			foreach (GameObject o in doomed.ToList ()) Kill (o);
			doomed.Clear ();
			if (pendingLevel != null) {
				foreach (GameObject o in objects.Where (o => (object)o.transform.parent == null && !o.isKept).ToList ()) Kill (o);
				Application.loadedLevelName = pendingLevel;
				pendingLevel = null;
			}
			Time.time += Time.deltaTime;
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
		}

		// Runs the coroutine to its first yield; the frame loop resumes it.
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			Step (c);
			if (!c.done) coroutines.Add (c);
			return c;
		}

		static void Step (Coroutine c) {
			if (!c.routine.MoveNext ()) {
				c.done = true;
				return;
			}
			c.frame = frame;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.wakeTime = wait == null ? 0 : Time.time + wait.seconds;
		}

		static void Kill (GameObject o) {
			if (o.isDestroyed) return;
			foreach (Transform child in o.transform) Kill (child.gameObject);
			o.transform.parent = null;
			o.isDestroyed = true;
			foreach (Component c in o.components) c.isDestroyed = true;
			objects.Remove (o);
		}
	}
}
