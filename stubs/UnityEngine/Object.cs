// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null and is false, as in the engine.
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return (!a || !b) ? (!a && !b) : ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return base.Equals(o); }
		public override int GetHashCode () { return base.GetHashCode(); }

		internal Object Copy () { return (Object)MemberwiseClone(); }

		/// <summary>
		/// Only a GameObject can be copied here, and passing a component throws on the cast.
		/// Unity's Instantiate also accepts components.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)(Object)original).Clone(map);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Components are copied field by field, so lists and arrays stay shared with the
			// original, and only references held directly in fields are pointed at the copies.
			// Unity copies serialized collections and remaps the references inside them too.
			foreach (Component c in map.Values.OfType<Component>()) Relink(c, map);
			Engine.Enter(copy);
			return copy as T;
		}

		// References that point inside the copied hierarchy are pointed at the copies.
		static void Relink (Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(c, copy);
		}

		public static void Destroy (GameObject obj, float t = 0f) { Engine.Destroy(obj, t); }
		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component>();
		internal bool live; // in the scene, not a prefab

		public GameObject (string name) : this(name, true) { }

		internal GameObject (string name, bool live) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (live) Engine.Enter(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Engine.Switch(this, !was);
		}

		public T GetComponent<T> () {
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}

		/// <summary>
		/// Parents are searched whether or not they are active; Unity's default overload skips
		/// inactive game objects.
		/// </summary>
		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Wake(c);
			return c;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public void SendMessage (string methodName) {
			foreach (Component c in components.ToList()) Engine.Call(c, methodName);
		}

		internal GameObject Clone (Dictionary<Object, Object> map) {
			var copy = new GameObject(name, false) { tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform))) {
				var cc = (Component)c.Copy();
				cc.gameObject = copy;
				if (cc is MonoBehaviour m) m.awoken = m.started = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children) {
				Transform ct = child.gameObject.Clone(map).transform;
				ct.parent = copy.transform;
				ct.localPosition = child.localPosition;
				ct.localRotation = child.localRotation;
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Parent scale is ignored here, whereas in Unity a scaled parent also scales the
			// child's world position.
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public void Translate (Vector3 translation) { position += rotation * translation; }
		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print (object message) { Debug.Log(message); }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
}
