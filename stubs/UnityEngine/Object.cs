// Stand-in for the Unity engine (the host program, not rebuilt here): its scene objects, with Unity's meaning,
// and only the members that this game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool isDestroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.isDestroyed, bNull = (object)b == null || b.isDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		// Copies the object with its children and components; fields that point into the copied tree point to the copies.
		public static T Instantiate<T> (T original) where T : Object {
			var map = new Dictionary<Object, Object> ();
			Copy ((GameObject)(Object)original, map).name += "(Clone)";
			foreach (Component c in map.Values.OfType<MonoBehaviour> ()) {
				for (Type t = c.GetType (); t != typeof (MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (c);
						if (v is Object o && map.ContainsKey (o)) {
							f.SetValue (c, map [o]);
						} else if (v is Object[] a) {
							a = (Object[])a.Clone ();
							for (int i = 0; i < a.Length; i++) {
								if ((object)a [i] != null && map.ContainsKey (a [i])) a [i] = map [a [i]];
							}
							f.SetValue (c, a);
						}
					}
				}
			}
			return (T)map [original];
		}
		static GameObject Copy (GameObject original, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (original.name);
			map [original] = copy;
			map [original.transform] = copy.transform;
			foreach (Component c in original.components.Skip (1)) {
				// Copies every field, private non-serialized ones too, whereas Unity's clone
				// carries over only serialized fields.
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				if (k is MonoBehaviour m) m.started = false;
				copy.components.Add (k);
				map [c] = k;
			}
			foreach (Transform child in original.transform) {
				Copy (child.gameObject, map).transform.parent = copy.transform;
			}
			copy.transform.localPosition = original.transform.localPosition;
			copy.SetActive (original.activeSelf);
			return copy;
		}
		// Takes effect at the end of the frame, children go too.
		public static void Destroy (Object obj) { Host.doomed.Add ((GameObject)obj); }
		/// <summary>
		/// Needs a GameObject here; Unity also takes a component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).isKept = true; }
		public static Object FindObjectOfType (Type type) {
			return FindObjectsOfType (type).FirstOrDefault ();
		}
		public static Object[] FindObjectsOfType (Type type) {
			return Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).Where (type.IsInstanceOfType).ToArray ();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool isKept;
		public bool activeSelf { get; private set; }
		public Transform transform { get { return (Transform)components [0]; } }

		public GameObject () : this ("New Game Object") {}
		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			AddComponent<Transform> ();
			Host.objects.Add (this);
		}
		public void SetActive (bool value) { activeSelf = value; }
		internal bool activeInHierarchy {
			get { return activeSelf && !isDestroyed && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component {
			T c = Activator.CreateInstance<T> ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		// Calls that method, private ones too, on each MonoBehaviour of an active object.
		public void SendMessage (string methodName, object value = null) {
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) b.Call (methodName, value);
		}
		public static GameObject Find (string name) {
			// A name with '/' is matched whole here, while Unity reads it as a path.
			return Host.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine); }
		public void Invoke (string methodName, float time) { StartCoroutine (Later (methodName, time)); }
		IEnumerator Later (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Call (methodName, null);
		}
		internal void Call (string methodName, object value) {
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A missing method is silently skipped, while Unity's SendMessage logs an error by
			// default when no receiver exists.
			if (m != null) m.Invoke (this, value == null ? null : new [] { value });
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;

		public Transform parent {
			get { return parentTransform; }
			// localPosition stays unchanged, whereas Unity's parent setter keeps the world
			// position.
			set {
				if ((object)parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if ((object)value != null) value.children.Add (this);
			}
		}
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.gameObject.name == name); }
	}
}
