// Stand-in for the Unity engine (headless, no rendering or sound): legacy particle emitters that only count.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		private bool m_Emit = true;
		private bool m_Enabled = true;
		private int m_ParticleCount;

		public bool emit { get { return m_Emit; } set { m_Emit = value; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int particleCount { get { return m_ParticleCount; } }

		public void Emit(int count)
		{
			m_ParticleCount += count;
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			ParticleEmitter p = (ParticleEmitter)source;
			m_Emit = p.m_Emit;
			m_Enabled = p.m_Enabled;
		}
	}
}
