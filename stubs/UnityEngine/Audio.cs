// Stand-in for the Unity engine (headless, no rendering or sound): audio clips and sources (silent).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		private AudioClip m_Clip;
		private bool m_Loop;
		private bool m_IsPlaying;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool isPlaying { get { return m_IsPlaying; } }

		/// <summary>
		/// isPlaying stays true until Stop; in Unity it turns false once a non-looping clip ends.
		/// </summary>
		public void Play()
		{
			m_IsPlaying = true;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Stop()
		{
			m_IsPlaying = false;
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			AudioSource a = (AudioSource)source;
			m_Clip = a.m_Clip;
			m_Loop = a.m_Loop;
		}
	}
}
