// Stand-in for the Unity engine (headless, no rendering or sound): the frame loop the host drives, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 30f;

		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static Vector3 MousePosition { get; set; }

		internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		internal static readonly List<Component> s_Components = new List<Component>();
		internal static bool s_Deferred;
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		internal static bool s_Click;

		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<Object> s_PendingDestroy = new List<Object>();
		private static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
		private static bool s_PendingClick;
		private static int s_Frame;
		private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

		public static void Reset()
		{
			s_Deferred = false;
			for (int pass = 0; pass < 10 && s_GameObjects.Count > 0; pass++)
			{
				foreach (GameObject go in s_GameObjects.ToArray())
				{
					if (!go.m_Destroyed && go.transform.m_Parent == null)
						DestroyNow(go);
				}
				s_GameObjects.RemoveAll(g => g.m_Destroyed);
			}
			s_GameObjects.Clear();
			s_Components.Clear();
			s_Coroutines.Clear();
			s_PendingDestroy.Clear();
			s_PendingKeys.Clear();
			s_PendingClick = false;
			s_Keys.Clear();
			s_Click = false;
			FrameCount = 0;
			s_Frame = 0;
			QuitRequested = false;
			MousePosition = Vector3.zero;
			Screen.Reset();
			Random.seed = 0;
		}

		public static void Load(Action build)
		{
			s_Deferred = true;
			try
			{
				build();
			}
			finally
			{
				s_Deferred = false;
			}
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (!go.m_Destroyed && go.m_ActiveInHierarchy)
					Wake(go);
			}
		}

		public static void PressKeys(params KeyCode[] keys)
		{
			foreach (KeyCode k in keys)
				s_PendingKeys.Add(k);
		}

		public static void Click()
		{
			s_PendingClick = true;
		}

		public static void Step()
		{
			s_Frame++;
			s_Keys.Clear();
			s_Keys.UnionWith(s_PendingKeys);
			s_PendingKeys.Clear();
			s_Click = s_PendingClick;
			s_PendingClick = false;

			var behaviours = new List<MonoBehaviour>();
			foreach (Component c in s_Components)
			{
				if (c is MonoBehaviour)
					behaviours.Add((MonoBehaviour)c);
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.m_Destroyed && !b.m_Started && b.m_Awoken && b.m_Enabled && b.m_GameObject.m_ActiveInHierarchy)
				{
					b.m_Started = true;
					SendMessage(b, "Start");
				}
			}
			// Only behaviours running when the updates begin get an Update in this frame.
			behaviours.RemoveAll(b => b.m_Destroyed || !b.m_Started || !b.m_Enabled || !b.m_GameObject.m_ActiveInHierarchy);
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.m_Destroyed && b.m_Enabled && b.m_GameObject.m_ActiveInHierarchy)
					SendMessage(b, "Update");
			}

			// Each coroutine resumes once per frame after Update, whatever it yielded, so it never
			// waits for a nested coroutine; Unity would honour WaitForSeconds and similar yield
			// instructions, and would wait for a yielded coroutine to finish.
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (!co.m_Stopped && co.m_Frame < s_Frame)
					Resume(co);
			}
			s_Coroutines.RemoveAll(co => co.m_Stopped);

			foreach (Component c in s_Components.ToArray())
			{
				Animation a = c as Animation;
				if ((object)a != null && !a.m_Destroyed && a.m_Enabled && a.m_GameObject.m_ActiveInHierarchy)
					a.Advance(FrameTime);
			}

			// Physics steps once per frame by FrameTime, after Update, coroutines and animation;
			// Unity runs its physics steps before Update, on a fixed timestep of their own.
			Physics.Step(FrameTime);

			while (s_PendingDestroy.Count > 0)
			{
				Object[] pending = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in pending)
					DestroyNow(o);
			}
			s_GameObjects.RemoveAll(g => g.m_Destroyed);
			s_Components.RemoveAll(c => c.m_Destroyed);

			FrameCount++;
			s_Keys.Clear();
			s_Click = false;
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
			for (int i = 0; i < frames && !QuitRequested; i++)
				Step();
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj != null && !s_PendingDestroy.Contains(obj))
				s_PendingDestroy.Add(obj);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				var tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
						SendDestroy(c);
				}
				Transform t = go.transform;
				if (t.m_Parent != null)
					t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components)
						MarkDestroyed(c);
					g.m_Destroyed = true;
				}
				return;
			}
			Component comp = obj as Component;
			if ((object)comp != null)
			{
				if (comp is Transform)
				{
					Console.Error.WriteLine("Destroying the transform component is not allowed: " + comp.name);
					return;
				}
				SendDestroy(comp);
				comp.m_GameObject.m_Components.Remove(comp);
				MarkDestroyed(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		private static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.m_Children)
				Collect(child.m_GameObject, tree);
		}

		private static void SendDestroy(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b != null && b.m_Awoken && !b.m_Destroyed)
				SendMessage(b, "OnDestroy");
		}

		private static void MarkDestroyed(Component c)
		{
			if (c is MonoBehaviour)
				((MonoBehaviour)c).StopAll();
			c.m_Destroyed = true;
		}

		// Awake and OnEnable for every behaviour of an object that is active in hierarchy.
		internal static void Wake(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is Behaviour)
					WakeBehaviour((Behaviour)c);
			}
		}

		internal static void WakeBehaviour(Behaviour b)
		{
			if (b.m_Destroyed || !b.m_GameObject.m_ActiveInHierarchy)
				return;
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				SendMessage(b, "Awake");
			}
			if (b.m_Enabled && !b.m_EnabledSent && !b.m_Destroyed && b.m_GameObject.m_ActiveInHierarchy)
			{
				b.m_EnabledSent = true;
				SendMessage(b, "OnEnable");
			}
		}

		private static MethodInfo FindMethod(Type type, string name, Type[] parameters)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
				if (m != null)
					return m;
			}
			return null;
		}

		private static void SendMessage(Behaviour b, string message)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb == null)
				return;
			Type type = mb.GetType();
			MethodInfo m;
			if (!s_Messages.TryGetValue((type, message), out m))
			{
				m = FindMethod(type, message, Type.EmptyTypes);
				s_Messages[(type, message)] = m;
			}
			if (m == null)
				return;
			try
			{
				IEnumerator routine = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null) as IEnumerator;
				if (routine != null)
					StartCoroutine(mb, routine, null);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Console.Error.WriteLine(e.ToString());
		}

		// Calls the named IEnumerator method of a behaviour, converting the argument as a call would.
		internal static IEnumerator InvokeCoroutineMethod(MonoBehaviour b, string name, object value, bool hasValue)
		{
			MethodInfo m = null;
			for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == name && candidate.GetParameters().Length == (hasValue ? 1 : 0) && typeof(IEnumerator).IsAssignableFrom(candidate.ReturnType))
					{
						m = candidate;
						break;
					}
				}
			}
			if (m == null)
			{
				Console.Error.WriteLine("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			try
			{
				object[] args = null;
				if (hasValue)
				{
					Type p = m.GetParameters()[0].ParameterType;
					if (value != null && !p.IsInstanceOfType(value) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(p))
						value = Convert.ChangeType(value, p, CultureInfo.InvariantCulture);
					args = new object[] { value };
				}
				return (IEnumerator)m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				LogException(e);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			if (b.m_Destroyed || !b.m_GameObject.m_ActiveInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			if (routine == null)
				return null;
			Coroutine co = new Coroutine();
			co.m_Owner = b;
			co.m_Routine = routine;
			co.m_Name = name;
			b.m_Coroutines.Add(co);
			s_Coroutines.Add(co);
			Resume(co);
			return co;
		}

		private static void Resume(Coroutine co)
		{
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			co.m_Frame = s_Frame;
			if (!more)
				co.Stop();
		}
	}
}
