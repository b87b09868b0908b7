/*
 * Pulses a button's material color while it is enabled and shows DisabledButton otherwise. Start
 * captures the material's original color, which the pulse scales and which enabling restores.
 */
using UnityEngine;

public class EatNow : MonoBehaviour 
{
	public Color DisabledButton;
	public float PulseTime = 0.1f;
	public float PulseMin = 0.8f;
	public float PulseMax = 1.0f;
	public float AnimateSpeed = 1.0f;
	
	private Color m_ButtonColor;
	private bool m_ButtonEnabled;
	
	public bool ButtonEnabled
	{
		get { return m_ButtonEnabled; }
		set
		{
			if (m_ButtonEnabled == value)
			{
				return;
			}
			
			m_ButtonEnabled = value;
			if (m_ButtonEnabled)
			{
				gameObject.renderer.material.color = m_ButtonColor;
			}
			else
			{
				gameObject.renderer.material.color = DisabledButton;
			}
		}
	}
	
	void Start()
	{
		m_ButtonEnabled = false;
		m_ButtonColor = gameObject.renderer.material.color;
		gameObject.renderer.material.color = DisabledButton;
	}
	
	public void Reset()
	{
		m_ButtonEnabled = false;
		gameObject.renderer.material.color = DisabledButton;
	}
	
	void Update() 
	{
		if (!m_ButtonEnabled)
		{
			return;
		}

		// The brightness factor swings between PulseMin and PulseMax, with a period of pi times
		// PulseTime. Alpha is then forced back to 1 because multiplying the color also scales
		// alpha.
		float t = Mathf.Abs(Mathf.Cos(Time.time * 1.0f / PulseTime));
		t = PulseMin + t * (PulseMax - PulseMin);
		Color color = m_ButtonColor * t;
		color.a = 1.0f;
		gameObject.renderer.material.color = color;
	}
}
