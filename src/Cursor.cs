/*
 * Places a cursor at the screen point HandPosition, a fixed distance in front of the main camera,
 * and runs a timed hover on it. StartHover stores a target and a duration, and each Update
 * advances the timer and animates a child progress indicator. When the timer reaches the duration,
 * EndHover raises HoverComplete; CancelHover raises HoverCanceled. Both clear the shared target,
 * duration and timer. The CursorState and TandemState setters swap materials and show or hide a
 * child indicator.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{
	public Material CursorOpen;
	public Material CursorClosed;
	public Material CursorDisabled;
	/// <summary>
	/// Passed as the z of ScreenToWorldPoint, so it is the cursor's distance from the main camera.
	/// </summary>
	public float CursorDistance = 7.0f;
	public float ProgressFadeTime = 0.25f;
	public float TandemRadius = 1.5f;
	
	private CursorState m_CursorState = CursorState.Open;
	private TandemState m_TandemState;
	
	private Component m_HoverTarget;
	private float m_HoverDuration;
	private float m_HoverTimer;
	private bool m_ShowProgress = true;
	
	[HideInInspector]
	public Vector2 HandPosition;

    public event CursorEventHandler HoverComplete;
	public event CursorEventHandler HoverCanceled;
	
	public CursorState CursorState
	{
		get 
		{ 
			return m_CursorState; 
		}

		set	
		{
			m_CursorState = value;
			// Any state other than None shows the renderer. None is hidden but still falls into
			// the last branch and is given CursorDisabled.
			renderer.enabled = m_CursorState != CursorState.None;
			
			if (m_CursorState == CursorState.Open)
            {
            	renderer.material = CursorOpen;
            }
            else if (m_CursorState == CursorState.Closed)
            {
            	renderer.material = CursorClosed;
            }
            else 
            {
            	renderer.material = CursorDisabled;
            }
		}
	}
	
	public TandemState TandemState
	{
		get
		{
			return m_TandemState;
		}
		
		set
		{
			m_TandemState = value;
			// This is looked up on every set and needs a child named CursorTandemIndicator,
			// because its renderer is used directly.
			Transform tandemIndicator = transform.FindChild("CursorTandemIndicator");
			if (m_TandemState == TandemState.None)
			{
				tandemIndicator.renderer.enabled = false;
			}
			else if (m_TandemState == TandemState.Waiting)
			{
				tandemIndicator.renderer.enabled = true;
				// A horizontal texture offset of 0 is shown for Waiting, and 0.5 for any other
				// state that is not None.
				tandemIndicator.renderer.material.mainTextureOffset = new Vector2(0f, 0f);
			}
			else
			{
				tandemIndicator.renderer.enabled = true;
				tandemIndicator.renderer.material.mainTextureOffset = new Vector2(0.5f, 0f);
			}
		}
	}
	
	void Start()
	{
		// Setting this through the property runs the setter, so the tandem indicator starts
		// hidden.
		TandemState = TandemState.None;
		Transform tandemIndicator = transform.FindChild("CursorTandemIndicator");
		// Dividing by the cursor's own scale makes the indicator's scale, relative to the cursor's
		// parent, equal TandemRadius / 3 on each axis. For example, radius 1.5 with a cursor scale
		// of 0.5 gives a local scale of 1.
		tandemIndicator.localScale = new Vector3(TandemRadius / 3.0f / transform.localScale.x, TandemRadius / 3.0f / transform.localScale.y, TandemRadius / 3.0f / transform.localScale.z);
	}
	
	void Update()
	{
		// Update the progress animation.
		UpdateCursorProgress();
		// The progress animation is updated first, and then the cursor is moved to the current
		// hand position.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(HandPosition.x, HandPosition.y, CursorDistance));
	}
	
	public Component HoverTarget
	{
		get { return m_HoverTarget; }
	}
	
	public void StartHover(Component hoverTarget, float duration, bool showProgress)
	{
		m_HoverTarget = hoverTarget;
		m_HoverDuration = duration;
		m_HoverTimer = 0.0f;
		m_ShowProgress = showProgress;
		
		// A duration of zero or less finishes at once: the timer of 0 is already at or past the
		// duration, so EndHover raises HoverComplete.
		if (m_HoverDuration <= 0.0f)
		{
			EndHover();
		}
	}
	
	public void EndHover()
	{
		// The outcome depends only on elapsed time, so calling this before the timer reaches the
		// duration reports a cancel.
		if (m_HoverTimer >= m_HoverDuration)
		{
			OnHoverComplete(); 
		}
		else
		{
			OnHoverCanceled();
		}
		
		m_HoverTarget = null;
		m_HoverDuration = 0.0f;
		m_HoverTimer = 0.0f;
	}
	
	public void CancelHover()
	{
		OnHoverCanceled();
		
		m_HoverTarget = null;
		m_HoverDuration = 0.0f;
		m_HoverTimer = 0.0f;
	}

	private void UpdateCursorProgress()
	{
		GameObject cursorPROGRESS = transform.FindChild("CursorPROGRESS").gameObject;
		
		if (m_HoverDuration > 0.0f)
		{
			// If the progress should be displayed...
			if (m_ShowProgress)
			{
				// Animate in, the two different progress indicators.
				float progress = m_HoverTimer / ProgressFadeTime;
				// In the first phase the alpha fades in over ProgressFadeTime while the texture
				// offset stays at 0.
				if (progress < 1.0f)
				{
					cursorPROGRESS.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.0f);
					
					cursorPROGRESS.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, progress);
				}
		        else if (cursorPROGRESS.renderer.material.mainTextureOffset.x < 0.5f)
				{
					// In the second phase the offset sweeps from 0 to 0.5 over the rest of the
					// duration and stops updating once it reaches 0.5. For example, with duration
					// 2, fade 0.25 and timer 1.125, progress is 0.875 / 1.75 = 0.5, giving an
					// offset of 0.25.
					cursorPROGRESS.renderer.material.color = Color.white;
					
					progress = (m_HoverTimer - ProgressFadeTime) / (m_HoverDuration - ProgressFadeTime);
					if (progress > 1.0f)
					{
						progress = 1.0f;
					}
					
					cursorPROGRESS.renderer.material.mainTextureOffset = new Vector2(progress * 0.5f, 0.0f);
				}
			}
			
			// End the hover if complete.
			m_HoverTimer += Time.deltaTime;
			// The timer advances after drawing, so the drawn progress lags one frame behind. The
			// check follows at once, so EndHover sees the timer at or past the duration and
			// reports completion.
			if (m_HoverTimer >= m_HoverDuration)
			{
				EndHover();
			}
		}
		else
		{
			// Fade out the cursor progress.
			float alpha = cursorPROGRESS.renderer.material.color.a;
			
			if (alpha > 0.0f)
			{
				// At this rate a fully opaque indicator reaches zero alpha in ProgressFadeTime
				// seconds.
				alpha -= Time.deltaTime * 1.0f / ProgressFadeTime;
				
				if (alpha < 0.0f)
				{
					alpha = 0.0f;
				}
				
				cursorPROGRESS.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			}
		}
	}
	
	private void OnHoverComplete()
	{
        if (HoverComplete != null)
        {
            HoverComplete(this);
        }
	}
	
	private void OnHoverCanceled()
	{
        if (HoverCanceled != null)
        {
            HoverCanceled(this);
        }
	}
}
