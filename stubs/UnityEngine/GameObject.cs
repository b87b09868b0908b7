// Stand-in for the Unity engine (headless, no rendering or sound): game objects and their activation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		private readonly Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_ActiveInHierarchy = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.s_GameObjects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_ActiveInHierarchy; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T), true);
		}

		internal Component AddComponent(Type type, bool wake)
		{
			if (type == typeof(Transform) || type.IsAbstract)
				throw new ArgumentException("Cannot add a component of type " + type);
			// RequireComponent attributes on the type are ignored here; Unity would also add the
			// components they name.
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Engine.s_Components.Add(c);
			if (wake && !Engine.s_Deferred && m_ActiveInHierarchy && c is Behaviour)
				Engine.WakeBehaviour((Behaviour)c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			RefreshActive();
		}

		// Recomputes activeInHierarchy below this object; stops coroutines of what went inactive, wakes what went active.
		internal void RefreshActive()
		{
			var changed = new List<GameObject>();
			CollectChanges(changed);
			if (changed.Count == 0 || Engine.s_Deferred)
				return;
			foreach (GameObject go in changed)
			{
				if (go.m_ActiveInHierarchy && !go.m_Destroyed)
					Engine.Wake(go);
			}
		}

		private void CollectChanges(List<GameObject> changed)
		{
			Transform p = m_Transform.m_Parent;
			bool active = m_ActiveSelf && (p == null || p.m_GameObject.m_ActiveInHierarchy);
			if (active == m_ActiveInHierarchy)
				return;
			m_ActiveInHierarchy = active;
			changed.Add(this);
			// Going inactive only clears the OnEnable flag and stops coroutines; no OnDisable is
			// sent, unlike Unity.
			if (!active)
			{
				foreach (Component c in m_Components.ToArray())
				{
					if (c is Behaviour)
						((Behaviour)c).m_EnabledSent = false;
					if (c is MonoBehaviour)
						((MonoBehaviour)c).StopAll();
				}
			}
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.m_GameObject.CollectChanges(changed);
		}
	}
}
