/*
 * Counts squats from how far both upper legs tilt from vertical. Success fires once, as soon as
 * both legs reach KneeBendAngle, guarded by EventSent. The state resets after both legs come back
 * to KneeStraightAngle or below, ready for the next repetition. Override raises success and resets
 * at once.
 */
using UnityEngine;

public class ExerciseSquats : Exercise 
{	
	public float KneeBendAngle = 25f;
	public float KneeStraightAngle = 14f;
	
	private bool WentDown;
	private bool WentUp;
	private bool EventSent;
	
	void OnEnable()
	{
		Reset();
	}
	
	protected override void Reset()
	{
		base.Reset();
		
		WentDown = false;
		WentUp = false;
		EventSent = false;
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
			
			if (leftDot >= KneeBendAngle && rightDot >= KneeBendAngle)
			{
				WentDown = true;
			}
			else if (leftDot <= KneeStraightAngle && rightDot <= KneeStraightAngle)
			{
				if (WentDown)
				{
					WentUp = true;
				}
			}
		}
		
		if (Override)
		{
			OnSuccess();
			Reset();
		}
		else if (WentDown && !EventSent)
		{
			EventSent = true;
            OnSuccess();
		}
		else if (WentDown && WentUp)
		{
			Reset();
		}
	}	
}
