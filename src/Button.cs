using UnityEngine;

/// <summary>
/// Callback that receives the button raising the event.
/// </summary>
public delegate void ButtonEventHandler(Button button);

/// <summary>
/// A labelled button at a rectangle in screen pixels from the bottom left, or the message box
/// across the screen. A left click inside it while it is shown raises Click; a button shown in this
/// frame is not yet under that click. A shown button prints its text, marked while Checked.
/// </summary>
public class Button : MonoBehaviour
{
	[HideInInspector]
	public bool Checked;

	public event ButtonEventHandler Click;

	private bool m_Visible;
	private Rect m_Rect;
	private float m_ShownTime;
	private string m_Text;
	private bool m_ShownChecked;

	public void Show(string text, Rect rect)
	{
		m_Visible = true;
		m_Rect = rect;
		m_ShownTime = Time.time;
		m_Text = text;
		Print();
	}

	public void Show(string message, Texture2D background)
	{
		Show(message, new Rect(0, 0, Screen.width, Screen.height));
	}

	public void Hide()
	{
		m_Visible = false;
	}

	void Update()
	{
		if (m_Visible && Time.time > m_ShownTime && Input.GetMouseButtonDown(0) && m_Rect.Contains(Input.mousePosition))
		{
			OnClick();
		}
		if (m_Visible && Checked != m_ShownChecked)
		{
			Print();
		}
	}

	private void Print()
	{
		m_ShownChecked = Checked;
		Debug.Log("Button: " + m_Text + (Checked ? " (checked)" : ""));
	}

	private void OnClick()
	{
		if (Click != null)
		{
			Click(this);
		}
	}
}
