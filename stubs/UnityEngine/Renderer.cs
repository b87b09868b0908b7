// Stand-in for the Unity engine (headless, no rendering or sound): renderers, materials and textures (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_Materials = new Material[0];

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[] { new Material() };
				return m_Materials[0];
			}
			set
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		public Material[] materials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Renderer r = (Renderer)source;
			m_Enabled = r.m_Enabled;
			m_Materials = new Material[r.m_Materials.Length];
			for (int i = 0; i < m_Materials.Length; i++)
				m_Materials[i] = r.m_Materials[i] == null ? null : new Material(r.m_Materials[i]);
		}
	}

	public class Material : Object
	{
		private Color m_Color = Color.white;
		private Texture m_MainTexture;
		private Vector2 m_MainTextureOffset;

		/// <summary>
		/// Unity's Material has no parameterless constructor and needs a shader or a material to
		/// copy.
		/// </summary>
		public Material()
		{
		}

		public Material(Material source)
		{
			m_Color = source.m_Color;
			m_MainTexture = source.m_MainTexture;
			m_MainTextureOffset = source.m_MainTextureOffset;
			name = source.name;
		}

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
		public Vector2 mainTextureOffset { get { return m_MainTextureOffset; } set { m_MainTextureOffset = value; } }
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		protected Texture()
		{
		}

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}
	}
}
