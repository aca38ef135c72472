// Stand-in for the Unity engine's Object: names, Instantiate (a deep clone of a hierarchy), Destroy at the end of
// the frame, DontDestroyOnLoad and FindObjectOfType. A destroyed object compares equal to null, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : m_Name; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else m_Name = value; }
		}

		/// <summary>
		/// Gives only the name, unlike Unity, which appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		/// <summary>
		/// Plain reference equality, so a destroyed object's Equals(null) is false here, unlike
		/// Unity, where it is true.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original)
		{
			// The clone has no parent but keeps the original's local position, rotation and scale,
			// so a cloned child lands elsewhere than in Unity, which keeps the original's world
			// placement.
			return Instantiate(original, null);
		}

		/// <summary>The clone keeps the original's local transform under the given parent.</summary>
		public static Object Instantiate(Object original, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component c = original as Component;
			GameObject source = c != null ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			if (parent != null) copy.transform.Attach(parent);
			Engine.Awaken(copy);
			return c != null ? map[c] : copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.transform.m_LocalPosition = source.transform.m_LocalPosition;
			copy.transform.m_LocalEuler = source.transform.m_LocalEuler;
			copy.transform.m_LocalScale = source.transform.m_LocalScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component comp in source.m_Components)
			{
				if (comp is Transform) continue;
				Component clone = (Component)Activator.CreateInstance(comp.GetType(), true);
				if (comp is Behaviour) ((Behaviour)clone).enabled = ((Behaviour)comp).enabled;
				copy.Attach(clone);
				map[comp] = clone;
			}
			foreach (Transform child in source.transform.m_Children)
			{
				CloneTree(child.gameObject, map).transform.Attach(copy.transform);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				// Every instance field is copied, private and non-serialized ones too, unlike
				// Unity, which copies only serialized fields.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		/// <summary>References into the original hierarchy point at the copy's counterparts; lists are copied.</summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.ScheduleDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject go = c != null ? c.gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.m_Persistent = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component comp in go.m_Components)
				{
					if (type.IsInstanceOfType(comp)) return comp;
				}
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
