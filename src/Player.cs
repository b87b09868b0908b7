/*
 * Tracks one of two Kinect-driven players. It stores tracked joint positions in two skeletons, and
 * each frame it casts a ray from the cursor's screen-space hand position to choose one hover
 * target: eat-now, the new-food button, food, a food bar, the table or the alien. The Cursor runs
 * the timed hover and raises HoverComplete, which moves the carried food between this player's
 * hand, a food bar, the table, the plate and the alien. Both paths share the carried food and the
 * pickup/drop cooldown, and they read the other player's state through LevelManager. Start must
 * subscribe the handlers before any hover can complete.
 */
using UnityEngine;

using CYLAVEL.Kinect;

public class Player : MonoBehaviour
{
	public string Name = "Player";
	
	/// <summary>
	/// Filled by SetLocalSkeleton. A joint reported as NotTracked keeps the value it had in an
	/// earlier frame.
	/// </summary>
	public Skeleton Skeleton = new Skeleton();
	/// <summary>
	/// Filled by SetWorldSkeleton on the same rule as Skeleton: joints that are not tracked keep
	/// their last value.
	/// </summary>
	public Skeleton WorldSkeleton = new Skeleton();
	/// <summary>
	/// This player's own bar. UpdateHover compares hit bars against it to allow drops only here and
	/// to disable the cursor over the other player's bar.
	/// </summary>
	public FoodBar FoodBar;
	public NewFood NewFood;
	public Cursor Cursor;
	/// <summary>
	/// These durations are passed to Cursor.StartHover. Food owned by a FoodBar uses the
	/// pickup-foodbar time, food with any other owner uses the pickup-table time, and bar, table
	/// and alien drops all share DropFoodHoverTime.
	/// </summary>
	public float PickupFoodBarHoverTime = 1.0f;
	public float PickupTableHoverTime = 1.0f;
	public float DropFoodHoverTime = 1.0f;
	public float EatNowHoverTime = 1.0f;
	public float NewFoodHoverTime = 1.0f;
	public AudioClip Pickup, Drop;
	public bool ShowHoverProgress = true;
	
    /// <summary>
    /// Hits from the most recent UpdateHover raycast. The array starts empty, so ContainsHit
    /// returns false until the first hover update runs.
    /// </summary>
    private RaycastHit[] m_Hits = new RaycastHit[0];
	/// <summary>
	/// When false, Update forces the cursor Open and skips UpdateHover entirely.
	/// </summary>
	private bool m_PlayerPickup = false;
	/// <summary>
	/// Set only by the 1 and 2 keys in Update, which lock exactly one of the two players.
	/// </summary>
	private bool m_PlayerLocked = false;
	/// <summary>
	/// Cleared when a new-food hover completes. It is set again only on a frame whose raycast
	/// misses this player's NewFood, so the hand must leave the button before it can trigger again.
	/// </summary>
	private bool m_AllowNewFood = true;
	private Food m_CurrentFood;
	/// <summary>
	/// Cooldown after every pickup, swap or drop. Hovering stays blocked until the ray stops
	/// hitting the object stored in m_PickupOrDropDisabledWhileOn, which stops one hover from
	/// immediately chaining into another on the same object.
	/// </summary>
	private bool m_AllowPickupOrDrop = false;
	private Component m_PickupOrDropDisabledWhileOn;
	// Cached pause cursor state
	private CursorState m_PauseCursorStateCache;
	
	/// <summary>
	/// Reads the hits of the last UpdateHover call, so the answer can be one frame old. It compares
	/// each hit's parent rather than the hit itself, so t must be the parent of the collider that
	/// was struck.
	/// </summary>
	public bool ContainsHit(Transform t)
	{
		foreach(RaycastHit h in m_Hits)
		{
			if(h.transform.parent == t)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Measures the distance between the two cursors in world space against this player's own
	/// TandemRadius, boundary included. For example, with a radius of 2 and cursors 2 units apart,
	/// the result is true. A call made through OtherPlayer uses that player's radius instead.
	/// </summary>
	public bool InTandemRange()
	{
		float dist = Vector3.Distance(Cursor.transform.position, OtherPlayer.Cursor.transform.position);
		return dist <= Cursor.TandemRadius;
	}
	
	public bool PlayerPickup
	{
		set { m_PlayerPickup = value; }
		get { return m_PlayerPickup; }
	}
	
	public bool PlayerLocked
	{
		set { m_PlayerLocked = value; }
		get { return m_PlayerLocked; }
	}
	
	/// <summary>
	/// Returns Player2 for Player1, and Player1 for any other instance.
	/// </summary>
	private Player OtherPlayer
	{
		get
		{
			if(this == LevelManager.Instance.Player1)
				return LevelManager.Instance.Player2;
			else
				return LevelManager.Instance.Player1;
		}
	}
	
	public Food CurrentFood
	{
		get { return m_CurrentFood; }
	}
	
	// Copy coordinates from game engine skeleton into local skeleton
	public void SetLocalSkeleton(NuiSkeletonData data)
	{
		// If the tracking-state array is null, the method returns without touching the skeleton,
		// so every joint keeps its earlier position.
		if(data.eSkeletonPositionTrackingState == null)
			return;
		
		// Each joint is copied unless its state is NotTracked, so both tracked and inferred
		// positions are taken.
		if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.Head] != NuiSkeletonPositionTrackingState.NotTracked)
			Skeleton.Head = data.SkeletonPositions[NuiSkeletonPosition.Head].Vector3;
		if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.Spine] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.Spine = data.SkeletonPositions[NuiSkeletonPosition.Spine].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HipCenter] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.Hips = data.SkeletonPositions[NuiSkeletonPosition.HipCenter].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.FootLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.LeftFoot = data.SkeletonPositions[NuiSkeletonPosition.FootLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.FootRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.RightFoot = data.SkeletonPositions[NuiSkeletonPosition.FootRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HandLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.LeftHand = data.SkeletonPositions[NuiSkeletonPosition.HandLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HandRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.RightHand = data.SkeletonPositions[NuiSkeletonPosition.HandRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.AnkleLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.LeftAnkle = data.SkeletonPositions[NuiSkeletonPosition.AnkleLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.AnkleRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.RightAnkle = data.SkeletonPositions[NuiSkeletonPosition.AnkleRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.KneeLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.LeftKnee = data.SkeletonPositions[NuiSkeletonPosition.KneeLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.KneeRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.RightKnee = data.SkeletonPositions[NuiSkeletonPosition.KneeRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ShoulderCenter] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.CenterShoulders = data.SkeletonPositions[NuiSkeletonPosition.ShoulderCenter].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ShoulderRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.RightShoulder = data.SkeletonPositions[NuiSkeletonPosition.ShoulderRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ShoulderLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.LeftShoulder = data.SkeletonPositions[NuiSkeletonPosition.ShoulderLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ElbowLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.LeftElbow = data.SkeletonPositions[NuiSkeletonPosition.ElbowLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ElbowRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.RightElbow = data.SkeletonPositions[NuiSkeletonPosition.ElbowRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HipLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.LeftHip = data.SkeletonPositions[NuiSkeletonPosition.HipLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HipRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.RightHip = data.SkeletonPositions[NuiSkeletonPosition.HipRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.WristLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.LeftWrist = data.SkeletonPositions[NuiSkeletonPosition.WristLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.WristRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        Skeleton.RightWrist = data.SkeletonPositions[NuiSkeletonPosition.WristRight].Vector3;
	}
	
	// Copy coordinates from game engine skeleton into local world skeleton
	public void SetWorldSkeleton(NuiSkeletonData data)
	{
		// Works the same way as SetLocalSkeleton, but writes into WorldSkeleton.
		if(data.eSkeletonPositionTrackingState == null)
			return;
		
		if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.Head] != NuiSkeletonPositionTrackingState.NotTracked)
			WorldSkeleton.Head = data.SkeletonPositions[NuiSkeletonPosition.Head].Vector3;
		if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.Spine] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.Spine = data.SkeletonPositions[NuiSkeletonPosition.Spine].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HipCenter] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.Hips = data.SkeletonPositions[NuiSkeletonPosition.HipCenter].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.FootLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.LeftFoot = data.SkeletonPositions[NuiSkeletonPosition.FootLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.FootRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.RightFoot = data.SkeletonPositions[NuiSkeletonPosition.FootRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HandLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.LeftHand = data.SkeletonPositions[NuiSkeletonPosition.HandLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HandRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.RightHand = data.SkeletonPositions[NuiSkeletonPosition.HandRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.AnkleLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.LeftAnkle = data.SkeletonPositions[NuiSkeletonPosition.AnkleLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.AnkleRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.RightAnkle = data.SkeletonPositions[NuiSkeletonPosition.AnkleRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.KneeLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.LeftKnee = data.SkeletonPositions[NuiSkeletonPosition.KneeLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.KneeRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.RightKnee = data.SkeletonPositions[NuiSkeletonPosition.KneeRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ShoulderCenter] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.CenterShoulders = data.SkeletonPositions[NuiSkeletonPosition.ShoulderCenter].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ShoulderRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.RightShoulder = data.SkeletonPositions[NuiSkeletonPosition.ShoulderRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ShoulderLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.LeftShoulder = data.SkeletonPositions[NuiSkeletonPosition.ShoulderLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ElbowLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.LeftElbow = data.SkeletonPositions[NuiSkeletonPosition.ElbowLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ElbowRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.RightElbow = data.SkeletonPositions[NuiSkeletonPosition.ElbowRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HipLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.LeftHip = data.SkeletonPositions[NuiSkeletonPosition.HipLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HipRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.RightHip = data.SkeletonPositions[NuiSkeletonPosition.HipRight].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.WristLeft] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.LeftWrist = data.SkeletonPositions[NuiSkeletonPosition.WristLeft].Vector3;
        if(data.eSkeletonPositionTrackingState[NuiSkeletonPosition.WristRight] != NuiSkeletonPositionTrackingState.NotTracked)
	        WorldSkeleton.RightWrist = data.SkeletonPositions[NuiSkeletonPosition.WristRight].Vector3;
	}

	/// <summary>
	/// Destroys the carried food and forgets it. It does nothing when the hand is empty, and it
	/// leaves the cooldown and the cursor state unchanged.
	/// </summary>
	public void ClearFood()
	{
		if(m_CurrentFood == null)
			return;
		m_CurrentFood.Destroy();
		m_CurrentFood = null;
	}

	void Start()
	{
		// These subscriptions are the only way HoverComplete runs, so the pause object and the
		// Cursor must both exist by the time Start runs.
		LevelManager.Instance.Pause.Shown += PauseShown;
		LevelManager.Instance.Pause.Hidden += PauseHidden;
		Cursor.HoverComplete += HoverComplete;
		Cursor.HoverCanceled += HoverCanceled;
	}
	
	/// <summary>
	/// Saves the cursor state so PauseHidden can restore it. If the pause is shown twice without
	/// being hidden in between, the second call caches the menu state instead.
	/// </summary>
	void PauseShown()
	{
		// Cache cursor state
		m_PauseCursorStateCache = Cursor.CursorState;
		// Set cursor state
		if(LevelManager.Instance.Pause.HasMenu)
			Cursor.CursorState = CursorState.Open;
		else
			Cursor.CursorState = CursorState.None;
	}
	
	void PauseHidden()
	{
		// Set cursor state from cached value
		Cursor.CursorState = m_PauseCursorStateCache;
	}

	/// <summary>
	/// Completes a timed hover. It branches on the type of the hover target, and within food on
	/// whether the hand is empty and whether the target food sits in a bar or on a table.
	/// </summary>
	void HoverComplete(Cursor cursor)
	{
		if(cursor.HoverTarget is Food)
		{
			Food food = (Food)cursor.HoverTarget;
			if(m_CurrentFood == null)
			{
				// Picking up from a bar with an empty hand. The bar is stored as the cooldown
				// object, so a drop hover on that bar cannot start until the hand has left it.
				if(food.GetOwner() is FoodBar)
				{
					FoodBar foodbar = (FoodBar)food.GetOwner();
					foodbar.RemoveFood(food);
					food.PlayNone();
					// Places the food in the hand at a depth 2 units beyond the cursor distance.
					// For example, a CursorDistance of 5 puts the food 7 units from the camera.
					food.SetOwner(this, this, Camera.main.ScreenToWorldPoint(new Vector3(Cursor.HandPosition.x, Cursor.HandPosition.y, Cursor.CursorDistance + 2.0f)));
					Audio.Instance.Play(Pickup, Audio.Instance.FX);
					m_AllowPickupOrDrop = false;
					m_PickupOrDropDisabledWhileOn = foodbar;
					m_CurrentFood = food;
					Cursor.CursorState = CursorState.Closed;
				}
				else if(food.GetOwner() is Table)
				{
					Table table = (Table)food.GetOwner();
					// Food leaves the plate as it leaves the table, which keeps the plate's
					// contents matching the table's.
					table.RemoveFood(food);
					// Remove food from plate when transferring from table
					LevelManager.Instance.MyPlate.RemoveFood(food);
					food.PlayNone();
					food.SetOwner(this, this, Camera.main.ScreenToWorldPoint(new Vector3(Cursor.HandPosition.x, Cursor.HandPosition.y, Cursor.CursorDistance + 2.0f)));
					Audio.Instance.Play(Pickup, Audio.Instance.FX);
					m_AllowPickupOrDrop = false;
					m_PickupOrDropDisabledWhileOn = table;
					m_CurrentFood = food;
					Cursor.CursorState = CursorState.Closed;
				}
			}
			else // CurrentFood != null
			{
				// Swapping while carrying. SwapFood takes the held food into the bar and the
				// target becomes the held food. The food just given up becomes the cooldown
				// object, and the cursor stays Closed.
				if(food.GetOwner() is FoodBar)
				{
					FoodBar foodbar = (FoodBar)food.GetOwner();
					foodbar.SwapFood(m_CurrentFood, food);
					food.PlayNone();
					food.SetOwner(this, this, Camera.main.ScreenToWorldPoint(new Vector3(Cursor.HandPosition.x, Cursor.HandPosition.y, Cursor.CursorDistance + 2.0f)));
					Audio.Instance.Play(Pickup, Audio.Instance.FX);
					m_AllowPickupOrDrop = false;
					m_PickupOrDropDisabledWhileOn = m_CurrentFood;
					m_CurrentFood = food;
				}
				else if(food.GetOwner() is Table)
				{
					Table table = (Table)food.GetOwner();
					// For a table swap, the plate is updated both ways: it loses the picked food
					// and gains the food that was put down.
					table.SwapFood(m_CurrentFood, food);
					// Remove food from plate when transferring from table
					LevelManager.Instance.MyPlate.RemoveFood(food);
					// Put cached food onto my plate
					LevelManager.Instance.MyPlate.AddFood(m_CurrentFood);
					food.PlayNone();
					food.SetOwner(this, this, Camera.main.ScreenToWorldPoint(new Vector3(Cursor.HandPosition.x, Cursor.HandPosition.y, Cursor.CursorDistance + 2.0f)));
					Audio.Instance.Play(Pickup, Audio.Instance.FX);
					m_AllowPickupOrDrop = false;
					m_PickupOrDropDisabledWhileOn = m_CurrentFood;
					m_CurrentFood = food;
				}
			}
		}
		else if(cursor.HoverTarget is FoodBar)
		{
			// A drop onto a bar does nothing when the hand is empty. Otherwise the bar takes the
			// food, the stats panel is cleared and the cursor opens.
			FoodBar foodbar = (FoodBar)cursor.HoverTarget;
			if(m_CurrentFood != null)
			{
				Audio.Instance.Play(Drop, Audio.Instance.FX);
				foodbar.AddFood(m_CurrentFood);
				FoodBar.ShowStats(null, false);
				m_AllowPickupOrDrop = false;
				m_PickupOrDropDisabledWhileOn = m_CurrentFood;
				m_CurrentFood = null;
				Cursor.CursorState = CursorState.Open;
			}
		}
		else if(cursor.HoverTarget is Table)
		{
			Table table = (Table)cursor.HoverTarget;
			// The drop happens only if the table's AddFood returns true. Otherwise the food stays
			// in the hand and the cooldown is left as it was.
			if(m_CurrentFood != null && table.AddFood(m_CurrentFood))
			{
				FoodBar.ShowStats(null, false);
				Audio.Instance.Play(Drop, Audio.Instance.FX);
				// Add food to plate when dropping onto table
				LevelManager.Instance.MyPlate.AddFood(m_CurrentFood);
				m_AllowPickupOrDrop = false;
				m_PickupOrDropDisabledWhileOn = m_CurrentFood;
				m_CurrentFood = null;
				Cursor.CursorState = CursorState.Open;
			}
		}
		else if(cursor.HoverTarget is Alien)
		{
			// Giving food to the alien first cancels the other player's hover. The food is then
			// put on the level table and the plate, and the current stage is ended.
			if(m_CurrentFood != null)
			{
				OtherPlayer.Cursor.CancelHover(); //cancel other player's hover
				Audio.Instance.Play(Drop, Audio.Instance.FX);
				LevelManager.Instance.Table.AddFood(m_CurrentFood);
				// Add to plate when giving to alien as well
				LevelManager.Instance.MyPlate.AddFood(m_CurrentFood);
				m_AllowPickupOrDrop = false;
				m_PickupOrDropDisabledWhileOn = m_CurrentFood;
				m_CurrentFood = null;
				Cursor.CursorState = CursorState.Open;
				LevelManager.Instance.CurrentLevel.CurrentStage.EndStage();
			} 
			else {
				// We should never drop something that doesn't exist
				Debug.Log ("ERROR: Attempting to drop null food on alien.");
			}
		}
		else if(cursor.HoverTarget is NewFood)
		{
			// Blocks a repeat trigger until the hand leaves the button, whichever branch runs.
			// With an empty hand the own bar is cleared and refilled with random food; while
			// carrying, only the carried food is destroyed.
			m_AllowNewFood = false;
			if(m_CurrentFood == null)
			{
				Audio.Instance.Play(Drop, Audio.Instance.FX);
				FoodBar.ClearFood();
				FoodBar.CreateRandomFood();
			}
			else
			{
				Audio.Instance.Play(Drop, Audio.Instance.FX);
				m_CurrentFood.Destroy();
				m_CurrentFood = null;
				FoodBar.ShowStats(null, false);
				Cursor.CursorState = CursorState.Open;
			}
		}
	}
	/// <summary>
	/// Intentionally empty. A canceled hover changes no player state.
	/// </summary>
	void HoverCanceled(Cursor cursor)
	{
	}
		
	/// <summary>
	/// Nothing runs while paused, not even the key toggles.
	/// </summary>
	void Update ()
	{
		if(LevelManager.Instance.Paused)
			return;
		
		// Toggle which player is locked with 1 and 2
		if(Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
		{
			// Both Player instances run Update, so both apply the same assignment on a key press,
			// and the result is the same either way.
			LevelManager.Instance.Player1.PlayerLocked = false;
			LevelManager.Instance.Player2.PlayerLocked = true;
		}
		if(Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
		{
			LevelManager.Instance.Player1.PlayerLocked = true;
			LevelManager.Instance.Player2.PlayerLocked = false;
		}
		// Toggle hover progress indicator with 7
		if(Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7))
			ShowHoverProgress = !ShowHoverProgress;

		// HACK: Disable cursor in metabolize stage and cancel tandem
		if(LevelManager.Instance.CurrentLevel != null && LevelManager.Instance.CurrentLevel.CurrentStage is Metabolize)
		{
			// Applied on every frame of the Metabolize stage, so the cursor stays hidden and
			// tandem stays off while the stage lasts.
			Cursor.CursorState = CursorState.None;
			Cursor.TandemState = TandemState.None;
		}
		// HACK: Dirty flag for when we shouldn't do any hover stuff
		else if(!m_PlayerPickup)
			Cursor.CursorState = CursorState.Open;
		else
			UpdateHover();
	}

	/// <summary>
	/// Rebuilds the hover candidates from a fresh raycast each frame. The order of checks sets the
	/// priority: eat-now, then new food, then cleanup of those two, then food, bar, table and
	/// alien.
	/// </summary>
	void UpdateHover()
	{
		Vector3 point = Cursor.HandPosition;
		Food food = null;
		Table table = null;
		FoodBar bar = null;
		NewFood newFood = null;
		EatNow eatNow = null;
		Alien alien = null;
		
		// Check for objects under us
		Ray ray = Camera.main.ScreenPointToRay(point);
		// The loop below keeps the first match of each kind in the order RaycastAll returns them,
		// which may not be the nearest hit.
		m_Hits = Physics.RaycastAll(ray);

		// Fix cursor state if it's clobbered above
		if(Cursor.CursorState == CursorState.None || Cursor.CursorState == CursorState.Disabled)
			Cursor.CursorState = CursorState.Open;
		
		// Check for Tandem food selection
		if(LevelManager.Instance.FoodSelectMode == FoodSelectMode.Tandem)
		{
			// In Tandem mode, when the other player carries food, this cursor closes while inside
			// range as feedback. When this player carries food and is inside the other player's
			// range, tandem becomes Active. Otherwise any hover is canceled once out of range.
			if(null != OtherPlayer.CurrentFood)
			{
				if(InTandemRange())
					Cursor.CursorState = CursorState.Closed;
				else
					Cursor.CursorState = CursorState.Open;
			}	
			else if(null != CurrentFood && OtherPlayer.InTandemRange())
				Cursor.TandemState = TandemState.Active;
			else
			{
				// Disable hover if we're no longer in range of other player
				if(Cursor.HoverTarget && !OtherPlayer.InTandemRange())
					Cursor.CancelHover();
				
				Cursor.TandemState = TandemState.None;
			}
		}
		
		foreach(RaycastHit hit in m_Hits)
		{
			// Table, food and alien are found on the hit's parent, but the bar is found on the hit
			// transform itself.
			if(table == null && hit.transform.parent != null)
				table = hit.transform.parent.GetComponent<Table>();
			if(bar == null)
				bar = hit.transform.GetComponent<FoodBar>();
			
			// Check food
			if(food == null && hit.transform.parent != null)
			{
				food = hit.transform.parent.GetComponent<Food>();
				if(food != null)
				{
					// Food already held by either player is never a hover candidate.
					if(food == m_CurrentFood || food == OtherPlayer.CurrentFood)
						food = null;
					
					// Abort if the food isn't in the foodbar or table when player is carrying no food
					bool abortHover = false;
					// Despite the flag's name, abortHover true keeps the food as a candidate and
					// false clears it. Food in the other player's bar is kept only in Either mode.
					// Food in the own bar is kept in Owner and Either modes, and in Both and
					// Tandem modes only while inside the other player's range; otherwise tandem
					// waits. Food anywhere else, such as the table, is always kept.
					if(OtherPlayer.FoodBar.ContainsFood(food))
					{
						if(LevelManager.Instance.FoodSelectMode == FoodSelectMode.Either)
							abortHover = true;
					}	
					else if(FoodBar.ContainsFood(food))
					{
						// Don't allow selecting food other player has placed on tandem if this is 1Player or Either mode
						if(LevelManager.Instance.FoodSelectMode == FoodSelectMode.Owner || LevelManager.Instance.FoodSelectMode == FoodSelectMode.Either)
							abortHover = true;
						// Only allow selecting food in shared bar if in Both or Tandem mode and other player is within Tandem radius
						else if(LevelManager.Instance.FoodSelectMode == FoodSelectMode.Both || LevelManager.Instance.FoodSelectMode == FoodSelectMode.Tandem)
						{
							if(OtherPlayer.InTandemRange())
								abortHover = true;
							else
								Cursor.TandemState = TandemState.Waiting;
						}
					}
					// Must be on table so abort any other food selection mode
					else
						abortHover = true;
					
					// Disable cursor to provide feedback that food can't be selected (and abort downstream hover stuff)
					if(!abortHover)
					{
						// In Both and Tandem modes the food is dropped as a candidate silently. In
						// the other modes the cursor is also disabled as feedback.
						if(LevelManager.Instance.FoodSelectMode != FoodSelectMode.Both && LevelManager.Instance.FoodSelectMode != FoodSelectMode.Tandem)
							Cursor.CursorState = CursorState.Disabled;
						food = null;
					}
				}
			}
			
			// Check new food
			if(newFood == null)
			{
				// Only this player's assigned NewFood button counts. The other player's button is
				// ignored.
				newFood = hit.transform.GetComponent<NewFood>();
				if(newFood != NewFood)
					newFood = null;
			}
			
			// Check eat now
			if(eatNow == null)
			{
				eatNow = hit.transform.GetComponent<EatNow>();
			}

			// Get alien
			if(alien == null && hit.transform.parent != null)
			{
				alien = hit.transform.parent.GetComponent<Alien>();
			}
		}

		// Don't allow users to select new food until new food button has reset
		if(newFood == null)
			m_AllowNewFood = true;
		// Hovering over eat now
		if(eatNow)
		{
			// Keeps the carried food following the hand while over the eat-now button.
			if(m_CurrentFood)
				m_CurrentFood.SetOwner(this, this, Camera.main.ScreenToWorldPoint(new Vector3(Cursor.HandPosition.x, Cursor.HandPosition.y, Cursor.CursorDistance + 2.0f)));
			// Start eat now hovering
			if(eatNow.ButtonEnabled && eatNow != Cursor.HoverTarget)
			{
				Cursor.EndHover();
				Cursor.StartHover(eatNow, EatNowHoverTime, ShowHoverProgress);
			}
			// Cancel hover if eat now button has been disabled
			else if(!eatNow.ButtonEnabled && eatNow == Cursor.HoverTarget)
				Cursor.EndHover();
		}
		// Hovering over new food
		else if(newFood)
		{
			if(m_CurrentFood)
				m_CurrentFood.SetOwner(this, this, Camera.main.ScreenToWorldPoint(new Vector3(Cursor.HandPosition.x, Cursor.HandPosition.y, Cursor.CursorDistance + 2.0f)));
			// Start new food hovering
			if(m_AllowNewFood && newFood.enabled && newFood != Cursor.HoverTarget)
			{
				Cursor.EndHover();
				Cursor.StartHover(newFood, NewFoodHoverTime, ShowHoverProgress);
			}
			// Cancel hover if new food button has been disabled
			else if(!newFood.enabled && newFood == Cursor.HoverTarget)
				Cursor.EndHover();
		}
		// Eat now or new food hovering was canceled, so cancel hovering on them
		else if(Cursor.HoverTarget is EatNow || Cursor.HoverTarget is NewFood)
			Cursor.EndHover();
		// Pickup or drop food or foodbar
		else
		{
			if(m_CurrentFood == null)
			{
				// We're pickup up food
				if(!m_AllowPickupOrDrop && food != m_PickupOrDropDisabledWhileOn)
					m_AllowPickupOrDrop = true;
				
				// Hovering over food
				if(m_AllowPickupOrDrop && food != Cursor.HoverTarget)
				{
					if(Cursor.HoverTarget is Food)
					{
						// Unenlarge last food
						((Food)Cursor.HoverTarget).PlayIdle();
						// Unshow the old food's stats
						FoodBar.ShowStats(null, false);
						Cursor.EndHover();
					}
					
					if(food != null)
					{
						food.PlayBounce();
						FoodBar.ShowStats(food, false);
						Cursor.EndHover();
						// The hover length depends on where the food sits: a bar uses the
						// pickup-foodbar time, and any other owner uses the pickup-table time.
						if(food.GetOwner() is FoodBar)
							Cursor.StartHover(food, PickupFoodBarHoverTime, ShowHoverProgress);
						else
							Cursor.StartHover(food, PickupTableHoverTime, ShowHoverProgress);
					}
				}
				// Cursor is over another player's food bar, so don't hover
				if(bar != null && bar != FoodBar)
				{
					// Over the other player's bar the cursor shows as Disabled, even though pickup
					// there is also limited by the mode checks above.
					Cursor.CursorState = CursorState.Disabled;
				}
			}
			else
			{
				// Cancel tandem if other player has cancelled pickup
				if(LevelManager.Instance.FoodSelectMode == FoodSelectMode.Tandem && !OtherPlayer.InTandemRange())
				{
					// In Tandem mode, if the hand leaves the other player's range, the carried
					// food goes back to the own bar. The cooldown object becomes null, so
					// re-arming waits until the hand is over some food.
					FoodBar.AddFood(m_CurrentFood);
					FoodBar.ShowStats(null, false);
                    m_AllowPickupOrDrop = false;
					m_PickupOrDropDisabledWhileOn = null;
					m_CurrentFood = null;
					Cursor.CursorState = CursorState.Open;
				}
				else
				{
					
					// Keeps the carried food following the hand every frame.
					m_CurrentFood.SetOwner(this, this, Camera.main.ScreenToWorldPoint(new Vector3(Cursor.HandPosition.x, Cursor.HandPosition.y, Cursor.CursorDistance + 2.0f)));
					
		            // While carrying, the cooldown releases only when the food, bar and table
		            // under the hand all differ from the stored object. For example, after a
		            // pickup from the own bar, no drop hover can start until the ray stops hitting
		            // that bar.
		            if (!m_AllowPickupOrDrop && food != m_PickupOrDropDisabledWhileOn && bar != m_PickupOrDropDisabledWhileOn && table != m_PickupOrDropDisabledWhileOn) m_AllowPickupOrDrop = true;
		            if (m_AllowPickupOrDrop)
					{
						// Hovering over food
						if(food != null)
						{
							// New food
							if(food != Cursor.HoverTarget)
							{
								food.PlayBounce();
								FoodBar.ShowStats(food, false);
								Cursor.EndHover();
								if(food.GetOwner() is FoodBar)
									Cursor.StartHover(food, PickupFoodBarHoverTime, ShowHoverProgress);
								else
									Cursor.StartHover(food, PickupTableHoverTime, ShowHoverProgress);
							}
						}
						// Hovering over food bar
						else if(bar != null)
						{
							// A drop onto a bar needs the own bar and room in it. For example, a
							// bar holding 4 foods with a FoodCapacity of 4 gets no hover.
							if(bar != Cursor.HoverTarget && bar == FoodBar && bar.GetFoods().Length < bar.FoodCapacity)
								Cursor.StartHover(bar, DropFoodHoverTime, ShowHoverProgress);
						}
						// Hovering over lunch table
						else if(table != null)
						{
							// Table drops are limited only by the table's capacity.
							if(table != Cursor.HoverTarget && table.GetFoods().Length < table.FoodCapacity)
								Cursor.StartHover(table, DropFoodHoverTime, ShowHoverProgress);
						}
						// Hovering over alien
						else if(alien != null)
						{
							if(alien != Cursor.HoverTarget)
							{
								Cursor.StartHover(alien, DropFoodHoverTime, ShowHoverProgress);
							}
						}
						// Over nothing, so end food hover if we're hovering and food is selected
						else {
							// Over empty space any hover is ended. If the hover was on a food,
							// that food goes back to idle and the stats return to the carried
							// food.
							if(Cursor.HoverTarget is Food)
							{
								((Food)Cursor.HoverTarget).PlayIdle();
								FoodBar.ShowStats(m_CurrentFood, false);
							}
								
							Cursor.EndHover();
						}
					}
				}
			}
		}
	}
}
