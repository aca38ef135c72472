// Stand-in for the engine's 2D rendering, particles and animator: data only, nothing is drawn or animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Object
	{
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect textureRect;

		public Sprite() { }

		public Sprite(Texture2D texture, Rect textureRect)
		{
			this.texture = texture;
			this.textureRect = textureRect;
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
		public Vector2 size;
	}

	public class ParticleSystem : Component
	{
		public float m_StartRotationMultiplier;
		public float m_GravityModifier;

		public MainModule main { get { return new MainModule(this); } }

		// A view on the system: setting a property sets it on the system.
		public struct MainModule
		{
			ParticleSystem m_System;

			public MainModule(ParticleSystem system) { m_System = system; }

			public float startRotationMultiplier
			{
				get { return m_System.m_StartRotationMultiplier; }
				set { m_System.m_StartRotationMultiplier = value; }
			}

			public float gravityModifier
			{
				get { return m_System.m_GravityModifier; }
				set { m_System.m_GravityModifier = value; }
			}
		}
	}

	public class Animator : Behaviour
	{
		// A message the host ties to a trigger, as an animation event at `delay` seconds into the clip.
		public struct TriggerEvent
		{
			public string trigger;
			public string message;
			public float delay;
		}

		// Every trigger set, in order.
		public List<string> m_Triggers = new List<string>();
		public List<TriggerEvent> m_Events = new List<TriggerEvent>();

		public void AddEvent(string trigger, string message, float delay)
		{
			m_Events.Add(new TriggerEvent { trigger = trigger, message = message, delay = delay });
		}

		public void SetTrigger(string name)
		{
			m_Triggers.Add(name);
			foreach (TriggerEvent e in m_Events)
			{
				if (e.trigger != name) continue;
				string message = e.message;
				Engine.After(e.delay, () =>
				{
					// The object may be gone by then; an inactive one reports the message itself.
					if (this != null) gameObject.SendMessage(message);
				});
			}
		}
	}
}
