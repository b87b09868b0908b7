// Stand-in for the Unity engine (headless, no rendering or sound): a plain orthographic camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		private float m_OrthographicSize = 5f;

		/// <summary>
		/// Returns the first enabled camera on an active object, whatever its tag; Unity returns
		/// only a camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.s_Components)
				{
					Camera cam = c as Camera;
					if ((object)cam != null && !cam.m_Destroyed && cam.m_Enabled && cam.m_GameObject.m_ActiveInHierarchy)
						return cam;
				}
				return null;
			}
		}

		public Rect rect
		{
			get { return m_Rect; }
			set { m_Rect = value; }
		}

		public float orthographicSize
		{
			get { return m_OrthographicSize; }
			set { m_OrthographicSize = value; }
		}

		public float pixelWidth { get { return m_Rect.width * Screen.width; } }
		public float pixelHeight { get { return m_Rect.height * Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float w = pixelWidth, h = pixelHeight;
			float vx = (position.x - m_Rect.x * Screen.width) / w;
			float vy = (position.y - m_Rect.y * Screen.height) / h;
			Vector3 local = new Vector3((2f * vx - 1f) * m_OrthographicSize * (w / h), (2f * vy - 1f) * m_OrthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
		}

		internal override void CopyFrom(Component source, System.Collections.Generic.Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			Camera c = (Camera)source;
			m_Rect = c.m_Rect;
			m_OrthographicSize = c.m_OrthographicSize;
		}
	}
}
