// Stand-in for the Unity engine (headless, no rendering or sound): legacy animation states that only keep time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		private readonly List<AnimationState> m_States = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null)
			{
				s = new AnimationState(newName);
				m_States.Add(s);
			}
			s.m_Length = clip.length;
		}

		/// <summary>
		/// Unlike Unity, where Play by default stops the other states in the same layer, this stub
		/// only marks the named state playing and leaves the others running.
		/// </summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
				return false;
			s.m_Playing = true;
			return true;
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.m_Playing = false;
				s.m_Time = 0f;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.m_Playing;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in m_States)
				{
					if (s.name == name)
						return s;
				}
				return null;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.ToArray().GetEnumerator();
		}

		// Advances every playing state; a state that runs past either end stops there.
		internal void Advance(float dt)
		{
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.m_Playing)
					continue;
				s.m_Time += s.m_Speed * dt;
				if (s.m_Time > s.m_Length || s.m_Time < 0f)
				{
					s.m_Time = s.m_Time < 0f ? 0f : s.m_Length;
					s.m_Playing = false;
				}
			}
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			foreach (AnimationState s in ((Animation)source).m_States)
			{
				AnimationState c = new AnimationState(s.name);
				c.m_Length = s.m_Length;
				c.m_Time = s.m_Time;
				c.m_Speed = s.m_Speed;
				m_States.Add(c);
			}
		}
	}

	public class AnimationState
	{
		private readonly string m_Name;
		internal float m_Time;
		internal float m_Speed = 1f;
		internal float m_Length;
		internal bool m_Playing;

		internal AnimationState(string name)
		{
			m_Name = name;
		}

		public string name { get { return m_Name; } }
		public float time { get { return m_Time; } set { m_Time = value; } }
		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		public float length { get { return m_Length; } }
	}

	public class AnimationClip : Object
	{
		private float m_Length;

		public float length { get { return m_Length; } set { m_Length = value; } }
	}
}
