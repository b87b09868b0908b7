using UnityEngine;

/// <summary>
/// Succeeds when the hips rise CentimetersUp above the first tracked height and then drop back
/// under half that rise.
/// </summary>
public class ExerciseJump : Exercise
{
	public float CentimetersUp = 5.0f;
	
	private bool WentDown;
	private bool WentUp;
	private float StartHips;
	private bool FirstPass = true;
	
	void OnEnable()
	{
		FirstPass = true;
		Reset();
	}
	
	protected override void Reset()
	{
		base.Reset();
		
		WentDown = false;
		WentUp = false;
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (Player.WorldSkeleton.Hips != Vector3.zero)
		{
			// Example: 5 cm gives 0.05 up and 0.025 as the landing threshold.
			float jumpHeight = CentimetersUp / 100f;
			
			// The baseline is set once each time the exercise is enabled, so later drift of the
			// player changes what counts as a jump.
			if (FirstPass)
			{
				FirstPass = false;
				
				StartHips = Vector3.Dot(Player.WorldSkeleton.Hips, Vector3.up);
			}
			
			
			float currHips = Vector3.Dot(Player.WorldSkeleton.Hips, Vector3.up);
			
			if (currHips > StartHips + jumpHeight)
			{
				WentUp = true;
			}
			
			if (currHips <= (StartHips + (jumpHeight/2f)) && WentUp)
			{
				WentDown = true;
			}
			
			Debug.Log(currHips + " <> " + StartHips + jumpHeight);
		}
		
		if (Override || 
		    (WentUp && WentDown))
		{
			OnSuccess();
			Reset();
		}
	}
}
