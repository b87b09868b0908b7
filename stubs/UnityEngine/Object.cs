// Stand-in for the Unity engine (headless, no rendering or sound): the base object, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().ToString() + ")";
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_Destroyed;
			bool bNull = (object)b == null || b.m_Destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.m_Destroyed;
		}

		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		private static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component)
				source = ((Component)original).gameObject;
			if ((object)source == null)
				throw new ArgumentException("Instantiate supports a GameObject or a Component only: " + original);

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copies = new List<GameObject>();
			GameObject root = CopyTree(source, null, map, copies);
			root.name = source.name + "(Clone)";
			if (place)
			{
				root.transform.m_LocalPosition = position;
				root.transform.m_LocalRotation = rotation;
			}
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					((Component)pair.Value).CopyFrom((Component)pair.Key, map);
			}
			foreach (GameObject go in copies)
			{
				Transform p = go.transform.m_Parent;
				go.m_ActiveInHierarchy = go.m_ActiveSelf && (p == null || p.m_GameObject.m_ActiveInHierarchy);
			}
			if (!Engine.s_Deferred)
			{
				foreach (GameObject go in copies)
				{
					if (!go.m_Destroyed && go.m_ActiveInHierarchy)
						Engine.Wake(go);
				}
			}
			return original is Component ? map[original] : root;
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> copies)
		{
			GameObject go = new GameObject(source.name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			copies.Add(go);
			map[source] = go;
			Transform t = go.transform, st = source.transform;
			map[st] = t;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			foreach (Component c in source.m_Components)
			{
				if (!(c is Transform))
					map[c] = go.AddComponent(c.GetType(), false);
			}
			foreach (Transform child in st.m_Children)
				CopyTree(child.m_GameObject, t, map, copies);
			return go;
		}

		private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		// Copies the public fields the way Unity serialization would, remapping references into the copied hierarchy.
		internal static void CopyFields(object target, object source, Dictionary<Object, Object> map, int depth)
		{
			Type type = source.GetType();
			FieldInfo[] fields;
			if (!s_Fields.TryGetValue(type, out fields))
			{
				var list = new List<FieldInfo>();
				// Only public fields are gathered, so private fields marked SerializeField, which
				// Unity copies, keep their default values in the clone.
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						list.Add(f);
				}
				fields = list.ToArray();
				s_Fields[type] = fields;
			}
			foreach (FieldInfo f in fields)
				f.SetValue(target, Remap(f.GetValue(source), map, depth));
		}

		private static object Remap(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
				return null;
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type type = value.GetType();
			if (value is Array && type.GetArrayRank() == 1)
			{
				Array a = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(Remap(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					copy.Add(Remap(item, map, depth));
				return copy;
			}
			if (type.IsClass && depth < 7 && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !(value is Delegate))
			{
				object copy;
				try
				{
					copy = Activator.CreateInstance(type, true);
				}
				catch (MissingMethodException)
				{
					return value;
				}
				CopyFields(copy, value, map, depth + 1);
				return copy;
			}
			// Anything else, such as a Dictionary or an instance of a class without the
			// Serializable attribute, is shared by reference with the original; Unity does not
			// serialize such fields, so its clone keeps what the field initializers give.
			return value;
		}
	}
}
