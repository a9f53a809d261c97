// Stand-in for the Unity engine (UnityEngine): Object (null rule, Destroy, Instantiate, Find), attributes, small enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value ?? ""; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Engine.ScheduleDestroy(o, t); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type t) {
			var r = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.Live) continue;
				if (t.IsInstanceOfType(go)) r.Add(go);
				foreach (Component c in go.comps) if (t.IsInstanceOfType(c)) r.Add(c);
			}
			// as in Unity, the array is of the asked type, so callers may cast it to T[]
			Object[] a = typeof(Object).IsAssignableFrom(t) ? (Object[])Array.CreateInstance(t, r.Count) : new Object[r.Count];
			r.CopyTo(a);
			return a;
		}

		public static Object Instantiate(Object o, Vector3 pos, Quaternion rot) { return Clone(o, pos, rot); }
		public static T Instantiate<T>(T o) where T : Object { return (T)Clone(o, null, null); }

		// Subclasses fix up their own state after a memberwise copy (engine components, assets).
		internal virtual void Cloned(Dictionary<Object, Object> map) { }
		internal Object ShallowCopy() { var c = (Object)MemberwiseClone(); c.id = ++lastId; c.destroyed = false; return c; }

		static Object Clone(Object o, Vector3? pos, Quaternion? rot) {
			if (IsNull(o)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = o as GameObject ?? (o as Component)?.gameObject;
			if (src == null) { Object a = o.ShallowCopy(); a.name = o.name + "(Clone)"; a.Cloned(new Dictionary<Object, Object>()); return a; }
			var map = new Dictionary<Object, Object>();
			Engine.loading++;
			GameObject copy;
			try {
				copy = CopyTree(src, null, map);
				foreach (var kv in map) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
				copy.name = src.name + "(Clone)";
				copy.transform.localPosition = pos ?? src.transform.position;
				copy.transform.localRotation = rot ?? src.transform.rotation;
			} finally { Engine.loading--; }
			Engine.Sync(copy);
			return map[o];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag; go.activeSelf = src.activeSelf;
			Transform t = go.transform, st = src.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.ShallowCopy();
				n.gameObject = go;
				go.comps.Add(n);
				if (n is MonoBehaviour mb) Engine.behaviours.Add(mb);
				map[c] = n;
			}
			foreach (Transform ch in st.children.ToArray()) CopyTree(ch.gameObject, t, map);
			return go;
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map) {
			if (!(src is MonoBehaviour)) { dst.Cloned(map); return; }
			((Behaviour)dst).enabledSelf = ((Behaviour)src).enabledSelf;
			CopyMembers(src, dst, map, 0);
		}

		static void CopyMembers(object src, object dst, Dictionary<Object, Object> map, int depth) {
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Only public fields are copied here, so a private field marked SerializeField
					// keeps its constructor value in the clone, unlike Unity, whose Instantiate
					// copies such fields too.
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic) continue;
					object v;
					if (CopyValue(f.GetValue(src), f.FieldType, map, depth, out v)) f.SetValue(dst, v);
				}
		}

		static bool Serializable(Type t) {
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType
				|| (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType()))
				|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]))
				|| PlainSerializable(t);
		}
		static bool PlainSerializable(Type t) {
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
				&& !(t.Namespace ?? "").StartsWith("System") && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object New(Type t) {
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		static bool CopyValue(object v, Type t, Dictionary<Object, Object> map, int depth, out object r) {
			r = v;
			if (!Serializable(t) || depth > 7) return false;
			if (v == null) {
				// Unity's serializer never keeps null strings, arrays, lists or plain serializable classes.
				r = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : typeof(Object).IsAssignableFrom(t) ? null : New(t);
				return true;
			}
			if (v is Object uo) { Object m; if (map.TryGetValue(uo, out m)) r = m; return true; }
			if (t.IsValueType || v is string) return true;
			if (v is Array a) {
				Type et = t.GetElementType();
				Array n = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) { object e; CopyValue(a.GetValue(i), et, map, depth + 1, out e); n.SetValue(e, i); }
				r = n; return true;
			}
			if (v is IList l) {
				Type et = t.GetGenericArguments()[0];
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in l) { object e; CopyValue(x, et, map, depth + 1, out e); n.Add(e); }
				r = n; return true;
			}
			object c = New(v.GetType());
			CopyMembers(v, c, map, depth + 1);
			r = c; return true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	/// <summary>
	/// This stub has no PingPong member, unlike Unity's WrapMode, which also has PingPong = 4.
	/// </summary>
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		/// <summary>
		/// Only a one-type constructor exists here, unlike Unity's RequireComponent, which also
		/// takes two or three types and stores them in m_Type1 and m_Type2.
		/// </summary>
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
