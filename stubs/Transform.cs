// Stand-in for the Unity engine's Transform: a hierarchy with local position, rotation and scale. World values
// are composed through the parents (rotation about z for positions).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Vector3 m_LocalEuler = Vector3.zero;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return Normalize(m_LocalEuler); }
			set { m_LocalEuler = value; }
		}

		public Vector3 eulerAngles
		{
			get { return Normalize(WorldEuler()); }
			// Euler angles are added and subtracted per axis rather than composed as rotations, so
			// parent tilts on x or y combine differently from Unity.
			set { m_LocalEuler = m_Parent == null ? value : value - m_Parent.WorldEuler(); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = m_LocalScale;
				for (Transform t = m_Parent; t != null; t = t.m_Parent)
				{
					// Scales are multiplied per axis, ignoring any parent rotation, which Unity
					// folds into lossyScale.
					s = new Vector3(s.x * t.m_LocalScale.x, s.y * t.m_LocalScale.y, s.z * t.m_LocalScale.z);
				}
				return s;
			}
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) { return m_Children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Vector3 euler = WorldEuler();
			Attach(parent);
			if (worldPositionStays)
			{
				position = pos;
				m_LocalEuler = m_Parent == null ? euler : euler - m_Parent.WorldEuler();
			}
		}

		internal void Attach(Transform parent)
		{
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if (parent != null) parent.m_Children.Add(this);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			// Only the world z rotation turns points here; x and y rotations are ignored, unlike
			// Unity.
			float rad = WorldEuler().z * Mathf.Deg2Rad;
			float x = p.x * s.x, y = p.y * s.y;
			float cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad);
			Vector3 origin = position;
			return new Vector3(origin.x + x * cos - y * sin, origin.y + x * sin + y * cos, origin.z + p.z * s.z);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			float rad = -WorldEuler().z * Mathf.Deg2Rad;
			Vector3 d = p - position;
			float cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad);
			float x = d.x * cos - d.y * sin, y = d.x * sin + d.y * cos;
			return new Vector3(s.x == 0 ? 0 : x / s.x, s.y == 0 ? 0 : y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		internal Vector3 WorldEuler()
		{
			return m_Parent == null ? m_LocalEuler : m_Parent.WorldEuler() + m_LocalEuler;
		}

		static Vector3 Normalize(Vector3 e)
		{
			return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
		}

		static float Wrap(float a)
		{
			a %= 360f;
			return a < 0f ? a + 360f : a;
		}
	}
}
