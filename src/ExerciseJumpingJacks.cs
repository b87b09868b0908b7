/*
 * Tracks a jumping jack with four flags: legs spread out then back in, and arms raised then
 * lowered. Success fires once, as soon as the legs are out and the arms are up, guarded by
 * EventSent. The flags reset only when all four are set, so the next repetition must finish the
 * full cycle first. Override raises success and resets at once.
 */
using UnityEngine;

public class ExerciseJumpingJacks : Exercise 
{
	public float LegsOutAngle = 25f;
	public float LegsInAngle = 10f;
	public float MaxElbowBendAngle = 45f;
	public float ArmToShoulderAngle = 45f;
	
	private bool LegsWentOut;
	private bool LegsWentIn;
	private bool ArmsWentUp;
	private bool ArmsWentDown;
	private bool EventSent;
	
	void OnEnable()
	{
		Reset();
	}
	
	protected override void Reset()
	{
		base.Reset();
		
		LegsWentOut = false;
		LegsWentIn = false;
		ArmsWentUp = false;
		ArmsWentDown = false;
		EventSent = false;
	}
	
	protected override void Update()
	{
		base.Update();
		
		// Get the angles between the legs.
		if (Player.Skeleton.LeftAnkle != Vector3.zero && Player.Skeleton.RightAnkle != Vector3.zero && Player.Skeleton.LeftHip != Vector3.zero && Player.Skeleton.RightHip != Vector3.zero)
		{
			Vector3 leftLeg = Vector3.Normalize(Player.Skeleton.LeftAnkle - Player.Skeleton.LeftHip);
			Vector3 rightLeg = Vector3.Normalize(Player.Skeleton.RightAnkle - Player.Skeleton.RightHip);
			Vector3 hipVector = Vector3.Normalize(Player.Skeleton.RightHip - Player.Skeleton.LeftHip);
			
			// Each leg is compared with the outward hip direction. The clamp holds a leg crossing
			// inward at a dot of 0.
			float leftDot = Vector3.Dot(leftLeg, -hipVector);
			float rightDot = Vector3.Dot(rightLeg, hipVector);
			
			// Clamp the dot to account for
			// legs starting to go past the body.
			leftDot = Mathf.Clamp01(leftDot);
			rightDot = Mathf.Clamp01(rightDot);
			
			// Taking Acos of 1 - dot means a leg straight down (dot 0) gives 0 degrees and a leg
			// along the hip line (dot 1) gives 90. For example, a dot of 0.1 gives about 25.8
			// degrees, just past the default LegsOutAngle of 25.
			leftDot = 1f - leftDot;
			rightDot = 1f - rightDot;
			
			leftDot = Mathf.Acos(leftDot) * Mathf.Rad2Deg;
			rightDot = Mathf.Acos(rightDot) * Mathf.Rad2Deg;
			
			if ((leftDot >= LegsOutAngle) && (rightDot >= LegsOutAngle))
			{
				LegsWentOut = true;
			}
			else if ((leftDot <= LegsInAngle) && (rightDot <= LegsInAngle) && LegsWentOut)
			{
				LegsWentIn = true;
			}
		}
		
		// Calcualte the angles between the arms and their shoulders
		// Then figure out if the move was done properly.
		if (Player.Skeleton.LeftWrist != Vector3.zero && Player.Skeleton.RightWrist != Vector3.zero && 
			Player.Skeleton.LeftElbow != Vector3.zero && Player.Skeleton.RightElbow != Vector3.zero && 
			Player.Skeleton.RightShoulder != Vector3.zero && Player.Skeleton.LeftShoulder != Vector3.zero)
		{
			Vector3 shoulders = Vector3.Normalize(Player.Skeleton.RightShoulder - Player.Skeleton.LeftShoulder);
			Vector3 leftArm = Vector3.Normalize(Player.Skeleton.LeftElbow - Player.Skeleton.LeftShoulder);
			Vector3 rightArm = Vector3.Normalize(Player.Skeleton.RightElbow - Player.Skeleton.RightShoulder);
	
			// Do the L side angle to shoulder.
			float leftDot = Vector3.Dot(leftArm, -shoulders);
			float rightDot = Vector3.Dot(rightArm, shoulders);
			
			leftDot = 1f - leftDot;
			rightDot = 1f - rightDot;
			
			leftDot = Mathf.Acos(leftDot) * Mathf.Rad2Deg;
			rightDot = Mathf.Acos(rightDot) * Mathf.Rad2Deg;
			
			float leftUp = Vector3.Dot(leftArm, Vector3.up);
			float rightUp = Vector3.Dot(rightArm, Vector3.up);
			
			// Either arm alone is enough. The sign of the arm's up component decides raised versus
			// lowered.
			if ((leftDot >= ArmToShoulderAngle && leftUp > 0) || (rightDot >= ArmToShoulderAngle && rightUp > 0))
			{
				ArmsWentUp = true;
			}
			else if ((leftDot >= ArmToShoulderAngle && leftUp < 0) || (rightDot >= ArmToShoulderAngle && rightUp < 0))
			{
				if (ArmsWentUp)
				{
					ArmsWentDown = true;
				}
			}
		}
		
		// Override raises success and resets, and Reset clears Override, so one key press gives
		// one success.
		if (Override)
		{
			OnSuccess();
			Reset();
		}
		else if (LegsWentOut && ArmsWentUp && !EventSent)
		{
			EventSent = true;
            OnSuccess();
		}
		else if (LegsWentOut && LegsWentIn && ArmsWentUp && ArmsWentDown)
		{
			Reset();
		}
	}
}
