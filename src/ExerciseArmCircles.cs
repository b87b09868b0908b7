/*
 * Scores arm circles in one-second windows. On each frame where every arm segment stays near the
 * shoulder line, the distance each hand moved since the last counted frame is added to that hand's
 * total. At the end of a window, either hand reaching MetersRequired, or Override, raises success
 * and anything else raises fail; then the totals reset.
 */
using UnityEngine;

public class ExerciseArmCircles : Exercise 
{
	public float MetersRequired = 10f;
	/// <summary>
	/// Each upper and lower arm segment must lie within half of this angle of the shoulder line for
	/// the frame to count.
	/// </summary>
	public float MaxCircleArcDegrees = 120.0f;
	
	private float BaseTime;
	private float LeftHand;
	private float RightHand;
	private float TimeCheck = 1f;
	private Vector3 StartLeft;
	private Vector3 StartRight;
	private bool FirstPass = true;
	
	void OnEnable()
	{
		Reset();
	}
	
	protected override void Reset()
	{
		base.Reset();
		
		LeftHand = 0;
		RightHand = 0;
		
		BaseTime = Time.time;
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (Player.Skeleton.LeftHand != Vector3.zero && Player.Skeleton.RightHand != Vector3.zero &&
			Player.Skeleton.LeftElbow != Vector3.zero && Player.Skeleton.RightElbow != Vector3.zero &&
			Player.Skeleton.LeftShoulder != Vector3.zero && Player.Skeleton.RightShoulder != Vector3.zero)
		{
			float dot;
			Vector3 sVector;
			Vector3 LowerArm;
			Vector3 UpperArm;
			float degrees;
			float halfCircleArc = MaxCircleArcDegrees / 2.0f;
			bool properCircle = true;
			
			sVector = Vector3.Normalize(Player.Skeleton.LeftShoulder - Player.Skeleton.RightShoulder);
			LowerArm = Vector3.Normalize(Player.Skeleton.LeftElbow - Player.Skeleton.LeftHand);
			UpperArm = Vector3.Normalize(Player.Skeleton.LeftShoulder - Player.Skeleton.LeftElbow);
			
			// Taking Abs ignores direction, so a segment pointing either way along the shoulder
			// line measures 0 degrees. With the default of 120, any segment more than 60 degrees
			// off that line rejects the frame.
			dot = Mathf.Abs(Vector3.Dot(LowerArm, sVector));
			degrees = Mathf.Acos(dot) * Mathf.Rad2Deg;
			
			// If we aren't doing the circle properly,
			// don't log it as so.
			if (degrees > halfCircleArc)
			{
				properCircle = false;
			}
			
			dot = Mathf.Abs(Vector3.Dot(UpperArm, sVector));
			degrees = Mathf.Acos(dot) * Mathf.Rad2Deg;
			
			// If we aren't doing the circle properly,
			// don't log it as so.
			if (degrees > halfCircleArc)
			{
				properCircle = false;
			}
			
			LowerArm = Vector3.Normalize(Player.Skeleton.RightElbow - Player.Skeleton.RightHand);
			UpperArm = Vector3.Normalize(Player.Skeleton.RightShoulder - Player.Skeleton.RightElbow);
			
			dot = Mathf.Abs(Vector3.Dot(LowerArm, sVector));
			degrees = Mathf.Acos(dot) * Mathf.Rad2Deg;
			
			// If we aren't doing the circle properly,
			// don't log it as so.
			if (degrees > halfCircleArc)
			{
				properCircle = false;
			}
			
			dot = Mathf.Abs(Vector3.Dot(UpperArm, sVector));
			degrees = Mathf.Acos(dot) * Mathf.Rad2Deg;
			
			// If we aren't doing the circle properly,
			// don't log it as so.
			if (degrees > halfCircleArc)
			{
				properCircle = false;
			}
			
			if (properCircle)
			{
				// The first pass is just setting the
				// start points.
				if (FirstPass)
				{
					// Only the field initializer sets FirstPass, so this runs once for the
					// component's lifetime. After that, each counted frame measures from the
					// previous counted one.
					FirstPass = false;
					
					StartLeft = Player.Skeleton.LeftHand;
					StartRight = Player.Skeleton.RightHand;
				}
				
				// StartLeft and StartRight advance only on counted frames, so movement during
				// rejected frames is added in full on the next counted frame.
				LeftHand += Vector3.Magnitude(Player.Skeleton.LeftHand - StartLeft);
				RightHand += Vector3.Magnitude(Player.Skeleton.RightHand - StartRight);
				StartLeft = Player.Skeleton.LeftHand;
				StartRight = Player.Skeleton.RightHand;
			}
		}
		
		// With TimeCheck at 1 second, a hand must travel MetersRequired (10 meters by default)
		// within a single window.
		if (Time.time - BaseTime >= TimeCheck)
		{
			if (Override || LeftHand >= MetersRequired || RightHand >= MetersRequired)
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
