// Stand-in for the Unity engine (headless, no rendering or sound): components, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public override string name
		{
			get { return (object)m_GameObject != null ? m_GameObject.name : base.name; }
			set
			{
				if ((object)m_GameObject != null)
					m_GameObject.name = value;
				else
					base.name = value;
			}
		}

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public ParticleEmitter particleEmitter { get { return m_GameObject.particleEmitter; } }

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		// Called on a fresh copy made by Instantiate.
		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken;
		internal bool m_EnabledSent;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				// Disabling sends no OnDisable here, unlike Unity; it only clears the flag so that
				// the next enable sends OnEnable again.
				if (!value)
					m_EnabledSent = false;
				else if (m_Awoken && !Engine.s_Deferred && m_GameObject.m_ActiveInHierarchy)
					Engine.WakeBehaviour(this);
			}
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			m_Enabled = ((Behaviour)source).m_Enabled;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine(methodName, value, true);
		}

		private Coroutine StartCoroutine(string methodName, object value, bool hasValue)
		{
			if (!m_GameObject.m_ActiveInHierarchy)
				return Engine.StartCoroutine(this, null, methodName);
			IEnumerator routine = Engine.InvokeCoroutineMethod(this, methodName, value, hasValue);
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in m_Coroutines.ToArray())
			{
				if (co.m_Name == methodName)
					co.Stop();
			}
		}

		internal void StopAll()
		{
			foreach (Coroutine co in m_Coroutines.ToArray())
				co.Stop();
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			CopyFields(this, source, map, 0);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal bool m_Stopped;
		internal int m_Frame;

		internal void Stop()
		{
			m_Stopped = true;
			m_Owner.m_Coroutines.Remove(this);
		}
	}
}
