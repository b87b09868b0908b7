/*
 * Runs a two-player exercise stage in which each player's completed exercise sets eat away at the
 * cost of the first food on the table until the table is empty. StartStage shows both exercise
 * displays, spawns one random Exercise per side bound to Player1 or Player2, swaps in the stage
 * music and starts the intro animation. Success events from each Exercise count reps, and every
 * full set calls MetabolizeFood and replaces that side's exercise while food remains. Update
 * watches the table and, once it is empty, plays the outro, which then calls EndStage to remove
 * the exercises, their handlers and the music.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Controls the behavior of the Metabolize stage
/// </summary>
public class Metabolize : Stage{
	/// <summary>
	/// A list of all Exercises the User can do at this stage
	/// </summary>
	public Exercise[] Exercises;
	
	/// <summary>
	/// Successful reps a player must reach on one exercise before it counts as a set and
	/// metabolizes food; each side counts separately, so each player needs this many on their own
	/// exercise.
	/// </summary>
	public int ExerciseReps = 2;
	
	/// <summary>
	/// Seconds the next food takes to fly to the alien's jaw in PlayEatFood.
	/// </summary>
	public float FoodEatAnimationTime = 1f;
	
	public float OuttroAnimationSpeed = 1f;
	
	/// <summary>
	/// The Exercise the User must currently do
	/// </summary>
	private Exercise m_ExerciseLeft = null;
	/// <summary>
	/// Right-side counterpart of m_ExerciseLeft, created for Player2 on ExerciseDisplayRight; it
	/// stays null after that side's last set once no food remains.
	/// </summary>
	private Exercise m_ExerciseRight = null;
	
	/// <summary>
	/// The Music to play during this stage
	/// </summary>
	public AudioClip Music = null;
	
	/// <summary>
	/// True once all food on the table has been metabolized
	/// </summary>
	private bool m_MetabolizeComplete = false;
	
	/// <summary>
	/// The number of successful reps of the current exercise
	/// </summary>
	private int m_RightCount;
	/// <summary>
	/// Left-side rep count; both counters go back to 0 when their set completes or the stage ends.
	/// </summary>
	private int m_LeftCount;

	/// <summary>
	/// Starts this Stage
	/// </summary>
	public override void StartStage(){
		base.StartStage();
		LevelManager.Instance.ExerciseDisplayLeft.gameObject.SetActive(true);
		LevelManager.Instance.ExerciseDisplayRight.gameObject.SetActive(true);
		
		// Cleared so a replayed stage is watched again by Update instead of returning at once.
		m_MetabolizeComplete = false;
		
		// Create the first exercise
		m_ExerciseLeft = CreateRandomExercise(LevelManager.Instance.ExerciseDisplayLeft, LevelManager.Instance.Player1);
		m_ExerciseRight = CreateRandomExercise(LevelManager.Instance.ExerciseDisplayRight, LevelManager.Instance.Player2);
		m_RightCount = 0;
		m_LeftCount = 0;
		
		// Handlers belong to this instance only; each instance is destroyed after its set, so the
		// success handlers subscribe every replacement again.
		m_ExerciseLeft.Success += ExerciseLeft_Success;
		m_ExerciseLeft.Fail += ExerciseLeft_Fail;
		
		m_ExerciseRight.Success += ExerciseRight_Success;
		m_ExerciseRight.Fail += ExerciseRight_Fail;
		
		//Start Music
		if(Music != null){
			Audio.Instance.Stop(LevelManager.Instance.CurrentLevel.Music);
			Audio.Instance.Play(Music, Audio.Instance.Music, true);
		}
		
		// Runs as a coroutine so StartStage returns at once; the alien's metabolize starts only
		// after the tray and plate animations finish.
		StartCoroutine(PlayIntro());
	}
	
	/// <summary>
	/// Ends this Stage
	/// </summary>
	public override void EndStage(){
		LevelManager.Instance.ExerciseDisplayLeft.gameObject.SetActive(false);
		LevelManager.Instance.ExerciseDisplayRight.gameObject.SetActive(false);
		// Stage music is stopped in every case; level music resumes only when the current level
		// has a clip.
		Audio.Instance.Stop(Music);
		if(LevelManager.Instance.CurrentLevel.Music != null){
			Audio.Instance.Stop(Music);
			Audio.Instance.Play(LevelManager.Instance.CurrentLevel.Music, Audio.Instance.Music, true);
		}
		
		// Null checks are needed because a side's exercise is left null after its last set if the
		// table had run out of food.
		if(m_ExerciseLeft != null){
			m_ExerciseLeft.Success -= ExerciseLeft_Success;
			m_ExerciseLeft.Fail -= ExerciseLeft_Fail;
			Object.Destroy(m_ExerciseLeft.gameObject);
			m_ExerciseLeft = null;
			m_LeftCount = 0;
		}
		
		if(m_ExerciseRight != null){
			m_ExerciseRight.Success -= ExerciseRight_Success;
			m_ExerciseRight.Fail -= ExerciseRight_Fail;
			Object.Destroy(m_ExerciseRight.gameObject);
			m_ExerciseRight = null;
			m_RightCount = 0;
		}
		base.EndStage();
	}

	/// <summary>
	/// Called every frame
	/// </summary>
	protected override void Update (){
		base.Update ();
		if(LevelManager.Instance.Paused){
			return;
		}

		// Once complete, the outro is already running; returning here keeps it from being started
		// a second time.
		if(m_MetabolizeComplete){
			return;
		}

		Table table = LevelManager.Instance.Table;
		Food[] foods = table.GetFoods();
		
		// Down arrow clears every food from both plate and table in one press. The array tested
		// below was fetched before this loop, so its length is unchanged this frame and completion
		// is seen on the next frame.
		if(Input.GetKeyDown(KeyCode.DownArrow)){
			MyPlate plate = LevelManager.Instance.MyPlate;
			foreach(Food f in foods){
				plate.RemoveFood(f);
				table.RemoveFood(f);
				f.Destroy();
			}
		}

		if(!m_MetabolizeComplete && foods.Length == 0){
			m_MetabolizeComplete = true;
			
			LevelManager.Instance.FoodBarLeft.ShowStats(null, false);
			LevelManager.Instance.FoodBarRight.ShowStats(null, false);
			
			StartCoroutine(PlayOuttro());
		}
	}
	
	private void ExerciseLeft_Success(){
		m_LeftCount++;
		// Difficulty sets the cost removed per set: Easy 3, Medium 2, Hard 1. With ExerciseReps 2
		// on Medium, a food of cost 5 takes three sets (5, 3, 1, -1), and both players' sets
		// reduce the same first food.
		if(m_LeftCount >= ExerciseReps){	
			if(LevelManager.Instance.Difficulty == Difficulty.Easy){
				MetabolizeFood(3);
			}else if(LevelManager.Instance.Difficulty == Difficulty.Medium){
				MetabolizeFood(2);
			}else if(LevelManager.Instance.Difficulty == Difficulty.Hard){
				MetabolizeFood(1);
			}
			
			// The finished exercise is unsubscribed and destroyed before a new one is made, so
			// events it raises afterwards no longer reach this stage.
			m_ExerciseLeft.Success -= ExerciseLeft_Success;
			m_ExerciseLeft.Fail -= ExerciseLeft_Fail;
			Object.Destroy(m_ExerciseLeft.gameObject);
			m_ExerciseLeft = null;
			m_LeftCount = 0;

			// Create the next exercise
			if(LevelManager.Instance.Table.GetFoods().Length > 0){
				m_ExerciseLeft = CreateRandomExercise(LevelManager.Instance.ExerciseDisplayLeft, LevelManager.Instance.Player1);
				
				m_ExerciseLeft.Success += ExerciseLeft_Success;
				m_ExerciseLeft.Fail += ExerciseLeft_Fail;
			}
		}else{
			// Reps below the target only show the display's good feedback.
			LevelManager.Instance.ExerciseDisplayLeft.ShowGood();
		}
	}
	
	/// <summary>
	/// Mirror of ExerciseLeft_Success for the right side, using Player2, ExerciseDisplayRight and
	/// m_RightCount.
	/// </summary>
	private void ExerciseRight_Success(){
		m_RightCount++;
		if(m_RightCount >= ExerciseReps){	
			if(LevelManager.Instance.Difficulty == Difficulty.Easy){
				MetabolizeFood(3);
			}else if(LevelManager.Instance.Difficulty == Difficulty.Medium){
				MetabolizeFood(2);
			}else if(LevelManager.Instance.Difficulty == Difficulty.Hard){
				MetabolizeFood(1);
			}
			
			m_ExerciseRight.Success -= ExerciseRight_Success;
			m_ExerciseRight.Fail -= ExerciseRight_Fail;
			Object.Destroy(m_ExerciseRight.gameObject);
			m_ExerciseRight = null;
			m_RightCount = 0;

			// Create the next exercise
			if(LevelManager.Instance.Table.GetFoods().Length > 0){
				m_ExerciseRight = CreateRandomExercise(LevelManager.Instance.ExerciseDisplayRight, LevelManager.Instance.Player2);

				m_ExerciseRight.Success += ExerciseRight_Success;
				m_ExerciseRight.Fail += ExerciseRight_Fail;
			}
		}else{
			LevelManager.Instance.ExerciseDisplayRight.ShowGood();
		}
	}
	
	private void ExerciseRight_Fail(){
		
	}
	
	private void ExerciseLeft_Fail(){
		
	}

	/// <summary>
	/// Creates a random exercise
	/// </summary>
	private Exercise CreateRandomExercise(ExerciseDisplay display, Player player){
		// The int overload of Random.Range excludes the upper bound, so index is always a valid
		// slot; Exercises must hold at least one prefab.
		int index = Random.Range(0, Exercises.Length);
		// A fresh copy of the prefab is made each time, which is why every finished exercise is
		// destroyed.
		Exercise exercise = (Object.Instantiate(Exercises[index].gameObject) as GameObject).GetComponent<Exercise>();
		exercise.Init(display, player);
		return exercise;
	}

	/// <summary>
	/// Metabolizes Food. Allows the player to eat the food
	/// </summary>
	/// <param name='amount'>
	/// The amount of food to metabolize from food's cost
	/// </param>
	private void MetabolizeFood(int amount){
		Table table = LevelManager.Instance.Table;
		MyPlate plate = LevelManager.Instance.MyPlate;
		
		Food[] foods = table.GetFoods();
		// Only the first food is worked on; cost driven below zero is not carried over to the next
		// food.
		if(foods.Length > 0){
			Food f = foods[0];
			f.Cost -= amount;
			if(f.Cost <= 0){
				plate.RemoveFood(f);
				table.RemoveFood(f);
				f.Destroy();
				
				foods = table.GetFoods();
				// PlayEatFood runs only when a next food exists, because it reads the new first
				// food.
				if(foods.Length > 0){
					StartCoroutine(PlayEatFood());
				}
			}
		}
	}
	
	private IEnumerator PlayEatFood(){
		Table table = LevelManager.Instance.Table;
		
		// Grab the first food in foods
		Food food = table.GetFoods()[0];
		
		LevelManager.Instance.FoodBarLeft.ClearStats();
		LevelManager.Instance.FoodBarLeft.ShowStats(food, false);
		LevelManager.Instance.FoodBarRight.ClearStats();
		LevelManager.Instance.FoodBarRight.ShowStats(food, false);
		
		food.PlayBounce();
		
		float time = 0;
		
		// The food travels from where it stands to the alien's jaw bone, found by its full rig
		// path under the Alien.
		Vector3 start = food.transform.position;
		Vector3 end = LevelManager.Instance.Alien.transform.FindChild("ALIEN/AlienRig_Pelvis/AlienRig_Spine1/AlienRig_Spine2/AlienRig_Spine3/AlienRig_Spine4/AlienRig_Chest/AlienRig_Neck1/AlienRig_Neck2/AlienRig_Neck3/AlienRig_Head/AlienRig_Jaw").transform.position;
		while(true){
			time += Time.deltaTime;
			// tt counts down from 1 and the loop stops once it drops below 0; squaring and
			// inverting gives an ease-out. With FoodEatAnimationTime 1, at 0.5 s tt is 0.5, then 1
			// - 0.25 = 0.75, so the food is three quarters of the way.
			float tt = 1.0f - (time / FoodEatAnimationTime);
			if(tt < 0.0f){
				break;
			}
			tt = 1.0f - tt * tt;
			food.transform.position = Vector3.Lerp(start, end, tt);
			yield return null;
		}
		
		// Snaps to the end because the last drawn frame stops short of it, then hides the food.
		food.transform.position = end;
		food.gameObject.SetActive(false);
		
		yield return null;
	}
	
	private IEnumerator PlayIntro(){
		Transform table = LevelManager.Instance.Table.transform.FindChild("FoodTray");
		Transform myPlate = LevelManager.Instance.MyPlate.transform.FindChild("PlacementOFFSET/UI_MyPlate");
		
		// Each animation state is rewound to time 0 at speed 1 so the clip plays forward from its
		// start; inactive objects are skipped and not waited on.
		if(table.gameObject.activeInHierarchy){
			foreach(AnimationState state in table.animation){
				state.time = 0.0f;
				state.speed = 1.0f;
			}
			table.animation.Play("FoodTray Move");
		}
		if(myPlate.gameObject.activeInHierarchy){
			foreach(AnimationState state in myPlate.animation){
				state.time = 0.0f;
				state.speed = 1.0f;
			}
			myPlate.animation.Play("MyPlate Move");
		}
		// Waits for the tray, then the plate; the alien starts only after both have stopped.
		while(table.gameObject.activeInHierarchy && table.animation.IsPlaying("FoodTray Move")){
			yield return null;
		}
		while(myPlate.gameObject.activeInHierarchy && myPlate.animation.IsPlaying("MyPlate Move")){
			yield return null;
		}
		
		// Start The guy's gut
		LevelManager.Instance.Alien.StartMetabolize();
	}
	
	private IEnumerator PlayOuttro(){
		// The alien stops first, then each state is set to its end with speed -1 so the same clip
		// plays backward.
		LevelManager.Instance.Alien.StopMetabolize();
		
		Transform table = LevelManager.Instance.Table.transform.FindChild("FoodTray");
		Transform myPlate = LevelManager.Instance.MyPlate.transform.FindChild("PlacementOFFSET/UI_MyPlate");
		
		if(table.gameObject.activeInHierarchy){
			foreach(AnimationState state in table.animation){
				state.time = state.length;
				state.speed = -1.0f;
			}
			table.animation.Play("FoodTray Move");
		}
		if(myPlate.gameObject.activeInHierarchy){
			foreach(AnimationState state in myPlate.animation){
				state.time = state.length;
				state.speed = -1.0f;
			}
			myPlate.animation.Play("MyPlate Move");
		}
		while(table.gameObject.activeInHierarchy && table.animation.IsPlaying("FoodTray Move")){
			yield return null;
		}
		while(myPlate.gameObject.activeInHierarchy && myPlate.animation.IsPlaying("MyPlate Move")){
			yield return null;
		}
		
		// Ends the stage only after both reversed animations have finished.
		EndStage();
	}
}
