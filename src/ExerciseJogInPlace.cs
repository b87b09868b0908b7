/*
 * Checks jogging in one-second windows by how far each upper leg tilts from vertical. A tilt of at
 * least KneeBendAngle on either leg marks a lift, and a later tilt at or below KneeStraightAngle
 * on either leg after a lift marks the return. Having both within the window, or Override, gives
 * success; otherwise the window fails.
 */
using UnityEngine;

public class ExerciseJogInPlace : Exercise 
{
	public float KneeBendAngle = 20.0f;
	public float KneeStraightAngle = 14.0f;
	
	private float BaseTime;
	private float TimeCheck = 1f;
	private bool WentDown;
	private bool WentUp;
	
	void OnEnable()
	{
		Reset();
	}
	
	protected override void Reset()
	{
		base.Reset();
		
		WentDown = false;
		WentUp = false;
		
		BaseTime = Time.time;
	}
	
	protected override void Update()
	{
		base.Update();
		
		// Get the angles between the upper legs.
		if (Player.Skeleton.LeftKnee != Vector3.zero && 
			Player.Skeleton.RightKnee != Vector3.zero)
		{
			Vector3 leftUpperLeg = Vector3.Normalize(Player.Skeleton.LeftKnee - Player.Skeleton.LeftHip);
			Vector3 rightUpperLeg = Vector3.Normalize(Player.Skeleton.RightKnee - Player.Skeleton.RightHip);
			
			float leftDot = Mathf.Abs(Vector3.Dot(leftUpperLeg, Vector3.up));
			float rightDot = Mathf.Abs(Vector3.Dot(rightUpperLeg, Vector3.up));
			
			leftDot = Mathf.Acos(leftDot) * Mathf.Rad2Deg;
			rightDot = Mathf.Acos(rightDot) * Mathf.Rad2Deg;
			
			// Tilts between the two thresholds change neither flag.
			if (leftDot >= KneeBendAngle || rightDot >= KneeBendAngle)
			{
				WentDown = true;
			}
			else if (leftDot <= KneeStraightAngle || rightDot <= KneeStraightAngle)
			{
				if (WentDown)
				{
					WentUp = true;
				}
			}
		}
		
		if (Time.time - BaseTime >= TimeCheck)
		{
			if (Override || (WentUp && WentDown))
			{
                OnSuccess();
			}
			else
			{
                OnFail();
			}
			
			Reset();
		}
	}
}
