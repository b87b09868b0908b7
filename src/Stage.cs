using UnityEngine;

public delegate void StageEventHandler(Stage stage);

public class Stage : MonoBehaviour
{
	public event StageEventHandler StageStarted;
	public event StageEventHandler StageEnded;

	private float m_ElapsedTime = 0;
	
	// Update is called once per frame
	protected virtual void Update()
	{
		// Start time if scripts begin for this stage (but not if explicitly paused)
		if (LevelManager.Instance.Paused) return;
		// Time only accrues while the stage object is active, so an ended stage keeps reading
		// zero.
		if (gameObject.activeInHierarchy) m_ElapsedTime += Time.deltaTime;
	}
	
	// Timestamp
	public float ElapsedTime
	{
		get { return m_ElapsedTime; }
	}
	
	/// <summary>
	/// Activates before zeroing and raising StageStarted, so handlers see an active stage at time
	/// zero.
	/// </summary>
	public virtual void StartStage()
	{		
		Debug.Log("StageStarted: " + this);
			
		// This activates managers
		gameObject.SetActive(true);
		
		m_ElapsedTime = 0;
		OnStageStarted();
	}
	
	public virtual void ResetTimer()
	{
		m_ElapsedTime = 0;
	}
	
	public virtual void EndStage()
	{		
		// Makes a repeat call harmless, so StageEnded is raised only once per activation.
		if (gameObject.activeInHierarchy == false) return; // Already ended
		
		// Reset the elapsed time
		Debug.Log("StageEnded: " + this);
		m_ElapsedTime = 0;

		// This deactivates managers
		gameObject.SetActive(false);
		// Raised after deactivation, so handlers already see the stage inactive.
		OnStageEnded();
	}

	private void OnStageStarted()
	{
		if (StageStarted != null)
		{
			StageStarted(this);
		}		
	}
	
	private void OnStageEnded()
	{
		if (StageEnded != null)
		{
			StageEnded(this);
		}	
	}
}
