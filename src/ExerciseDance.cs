/*
 * Scores dancing in one-second windows by summing how far both hands and both feet move between
 * frames where all four are tracked. At the end of a window, a sum above MetersRequired, or
 * Override, raises success and anything else raises fail; then the totals reset.
 */
using UnityEngine;

public class ExerciseDance : Exercise 
{
	public float MetersRequired = 40f;
	
	private float BaseTime;
	private float LeftHand;
	private float RightHand;
	private float LeftFoot;
	private float RightFoot;
	private float TimeCheck = 1f;
	private Vector3 StartLeftHand;
	private Vector3 StartRightHand;
	private Vector3 StartLeftFoot;
	private Vector3 StartRightFoot;
	private bool FirstPass = true;
	
	void OnEnable()
	{
		// Restoring FirstPass makes the first tracked frame after enabling set the baseline,
		// instead of adding the distance from old positions.
		FirstPass = true;
		Reset();
	}
	
	protected override void Reset()
	{
		base.Reset();
		
		LeftHand = 0;
		RightHand = 0;
		LeftFoot = 0;
		RightFoot = 0;
		
		BaseTime = Time.time;
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (Player.Skeleton.LeftHand != Vector3.zero && Player.Skeleton.RightHand != Vector3.zero &&
			Player.Skeleton.LeftFoot != Vector3.zero && Player.Skeleton.RightFoot != Vector3.zero)
		{
			// The first pass is just setting the
			// start points.
			if (FirstPass)
			{
				FirstPass = false;
				
				StartLeftHand = Player.Skeleton.LeftHand;
				StartRightHand = Player.Skeleton.RightHand;
				StartLeftFoot = Player.Skeleton.LeftFoot;
				StartRightFoot = Player.Skeleton.RightFoot;
			}
			
			LeftHand += Vector3.Magnitude(Player.Skeleton.LeftHand - StartLeftHand);
			RightHand += Vector3.Magnitude(Player.Skeleton.RightHand - StartRightHand);
			LeftFoot += Vector3.Magnitude(Player.Skeleton.LeftFoot - StartLeftFoot);
			RightFoot += Vector3.Magnitude(Player.Skeleton.RightFoot - StartRightFoot);
			StartLeftHand = Player.Skeleton.LeftHand;
			StartRightHand = Player.Skeleton.RightHand;
			StartLeftFoot = Player.Skeleton.LeftFoot;
			StartRightFoot = Player.Skeleton.RightFoot;
			
			Debug.Log(LeftHand + ", " + RightHand + ", " + LeftFoot + ", " + RightFoot);
		}
		
		if (Time.time - BaseTime >= TimeCheck)
		{
			// This compares with strict greater-than on the four totals combined. For example, 12
			// + 12 + 9 + 8 = 41 passes the default of 40, while exactly 40 fails.
			if (Override || LeftHand + RightHand + LeftFoot + RightFoot > MetersRequired)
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
