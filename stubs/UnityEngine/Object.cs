// Stand-in for the Unity engine (UnityEngine): not Unity; only what this game and its player call.
// Object model: Object, GameObject, Component, Behaviour, MonoBehaviour, and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	// Base of every engine object; a destroyed object (or a component of one) compares equal to null.
	public class Object {
		string objName;
		internal bool destroyed;
		protected Object() { }

		public virtual string name { get { return objName; } set { objName = value; } }
		internal virtual bool Alive { get { return !destroyed; } }
		static bool IsNull(Object o) { return (object)o == null || !o.Alive; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			if ((object)a == null || (object)b == null) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T Instantiate<T>(T original) where T : Object { return Clone(original, false, default, default); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, true, position, rotation); }
		// GameObject (or a component's GameObject): destroyed at the end of the frame, with its children.
		public static void Destroy(Object obj) { Host.Destroy(obj); }

		// Clones the whole hierarchy of original; returns the counterpart of original in the clone.
		static T Clone<T>(T original, bool place, Vector3 pos, Quaternion rot) where T : Object {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject dstRoot;
			Host.suspendAwake++;
			try {
				dstRoot = CloneTree(srcRoot, map);
				Func<object, object> remap = v => Remap(v, map);
				foreach (var kv in map)
					if (kv.Key is Component sc) ((Component)kv.Value).CopyFrom(sc, remap);
				dstRoot.name = srcRoot.name + "(Clone)";
				Transform st = srcRoot.transform, dt = dstRoot.transform;
				dt.localPosition = place ? pos : st.position;
				dt.localRotation = place ? rot : st.rotation;
				dt.localScale = st.localScale;
			} finally { Host.suspendAwake--; }
			Host.AwakeTree(dstRoot);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
			var dst = new GameObject(src.name, src.transform is RectTransform);
			dst.SetActiveRaw(src.activeSelf);
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (var c in src.components.ToArray())
				if (!(c is Transform)) map[c] = dst.AddComponent(c.GetType());
			foreach (var child in src.transform.children.ToArray())
				CloneTree(child.gameObject, map).transform.AttachTo(dst.transform);
			return dst;
		}

		// Objects inside the cloned hierarchy map to their clones; lists and arrays are copied.
		internal static object Remap(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
			if (v is Array a) {
				var lengths = new int[a.Rank];
				for (int r = 0; r < a.Rank; r++) lengths[r] = a.GetLength(r);
				var na = Array.CreateInstance(a.GetType().GetElementType(), lengths);
				var idx = new int[a.Rank];
				for (int i = 0; i < a.Length; i++) {
					for (int r = a.Rank - 1, k = i; r >= 0; r--) { idx[r] = k % lengths[r]; k /= lengths[r]; }
					na.SetValue(Remap(a.GetValue(idx), map), idx);
				}
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) nl.Add(Remap(e, map));
				return nl;
			}
			return v;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool prefabRoot;
		// Taken out of the scene by Host.MakePrefab (itself or an ancestor).
		internal bool isPrefab { get { return prefabRoot || (tf.par != null && tf.par.go.isPrefab); } }
		readonly Transform tf;
		bool active = true;

		public GameObject(string name) : this(name, false) { }
		// RectTransform among the types makes the transform a RectTransform; other types are added.
		public GameObject(string name, params Type[] components) : this(name, components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0) {
			if (components != null)
				foreach (var t in components)
					if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, bool rect) {
			this.name = name;
			tf = rect ? new RectTransform() : new Transform();
			tf.go = this;
			components.Add(tf);
			Host.Register(this);
		}

		public Transform transform { get { return tf; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tf.par == null || tf.par.gameObject.activeInHierarchy); } }
		internal void SetActiveRaw(bool value) { active = value; }
		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			if (value) Host.AwakeTree(this);
		}

		public T GetComponent<T>() {
			foreach (var c in components) if (c is T t) return t;
			return default(T);
		}
		public T[] GetComponents<T>() {
			var list = new List<T>();
			foreach (var c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb) { mb.InitSerialized(); Host.AddBehaviour(mb); }
			return c;
		}

		// First live scene object, in creation order, with that name and active in hierarchy.
		public static GameObject Find(string name) { return Host.Find(name); }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		internal override bool Alive { get { return !destroyed && go != null && !go.destroyed; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		// Self and descendants active in hierarchy, depth-first, parent first.
		public T[] GetComponentsInChildren<T>() {
			var list = new List<T>();
			if (go.activeInHierarchy) Collect(go, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> list) {
			foreach (var c in g.components) if (c is T t) list.Add(t);
			foreach (var child in g.transform.children) if (child.gameObject.activeSelf) Collect(child.gameObject, list);
		}
		// Copies the engine state of src (a component of the same type) into this clone: its public properties.
		internal virtual void CopyFrom(Component src, Func<object, object> remap) {
			foreach (var p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.CanWrite && p.GetIndexParameters().Length == 0 && p.Name != "name")
					p.SetValue(this, remap(p.GetValue(src)));
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	// Game scripts: messages (Awake, Start, Update, OnDestroy) are found by name; see Host.
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal long seq;
		// Calls the method by name (public or private, no parameters) after time seconds of game time.
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }

		// As Unity's serializer does: null public strings, lists and 1-D arrays start empty.
		internal void InitSerialized() {
			foreach (var f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (f.IsInitOnly || f.GetValue(this) != null) continue;
				var t = f.FieldType;
				Type e = t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
				if (t == typeof(string)) f.SetValue(this, "");
				else if (e != null && !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(this, t.IsArray ? Array.CreateInstance(e, 0) : Activator.CreateInstance(t));
			}
		}

		internal override void CopyFrom(Component src, Func<object, object> remap) {
			base.CopyFrom(src, remap);
			// Only public fields are copied here, but Unity's clone also copies private fields
			// marked SerializeField.
			foreach (var f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
				var t = f.FieldType;
				if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
					|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(this, remap(f.GetValue(src)));
			}
		}
	}
}
