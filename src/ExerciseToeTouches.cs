/*
 * Detects a toe touch from the torso's angle to vertical. Dropping below StraightAngle marks
 * upright, and a later angle above BendAngle marks the bend; once both are set it raises success
 * and resets. Override also succeeds.
 */
using UnityEngine;

public class ExerciseToeTouches : Exercise 
{
	public float BendAngle = 77f;
	public float StraightAngle = 74f;
	
	private bool HandsWereAboveKnees;
	private bool HandsTouchedFeet;
	
	void OnEnable()
	{
		Reset();
	}
	
	protected override void Reset()
	{
		base.Reset();
		
		HandsWereAboveKnees = false;
		HandsTouchedFeet = false;
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (Player.Skeleton.Spine != Vector3.zero && 
		    Player.Skeleton.RightWrist != Vector3.zero && 
		    Player.Skeleton.LeftWrist != Vector3.zero)
		{
			Vector3 upper = Vector3.Normalize(Player.Skeleton.Spine - Player.Skeleton.Hips);
			
			// No Abs is taken here, so the angle spans 0 to 180 degrees, with an upright torso
			// near 0.
			float dot = Vector3.Dot(upper, Vector3.up);
			
			dot = Mathf.Acos(dot) * Mathf.Rad2Deg;
			Debug.Log(dot);
			
			if (dot < StraightAngle)
			{
				HandsWereAboveKnees = true;
			}
			
			if (dot > BendAngle && HandsWereAboveKnees)
			{
				HandsTouchedFeet = true;
			}
		}
		
		if (Override ||
		    (HandsWereAboveKnees && HandsTouchedFeet))
		{
			OnSuccess();
			Reset();
		}
	}
}
