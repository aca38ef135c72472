// Stand-in for the engine's audio: no sound is made; a source only keeps time for the clip it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip() { }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		// Set by Play, cleared by Stop; the clip's length is measured from m_StartTime (unscaled).
		public bool m_Started;
		public float m_StartTime;

		// True from Play until the clip's length has passed, or until Stop while looping.
		public bool isPlaying
		{
			get
			{
				if (!m_Started || clip == null) return false;
				return loop || Time.unscaledTime - m_StartTime < clip.length;
			}
		}

		public void Play()
		{
			m_Started = clip != null;
			m_StartTime = Time.unscaledTime;
		}

		public void Stop()
		{
			m_Started = false;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		// Exposed parameters, by name, as last set.
		public Dictionary<string, float> m_Values = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			m_Values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value)
		{
			return m_Values.TryGetValue(name, out value);
		}
	}

	public class AudioMixerGroup : Object
	{
	}
}
