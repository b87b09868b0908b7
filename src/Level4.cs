/*
 * Runs three meals in a row, breakfast, lunch and dinner, each built from both side bars onto a
 * six-slot table and then metabolized. m_NumMealsEaten drives the sequence: CreateFoodSelection
 * picks the food pool for the bars and SetPrompt picks the table prompt, both keyed on counts 0, 1
 * and 2. StartLevel subscribes to the stages, pause and cursors, resets the shared scene, loads
 * the breakfast pool and begins at LevelIntro. Stages cycle between selection and metabolizing
 * until NumMealsToEat meals are counted, and the outro's end starts Level1.
 */
using UnityEngine;

public class Level4 : Level
{
	/// <summary>
	/// Meal goal; SetPrompt and CreateFoodSelection handle only counts 0 to 2, so a larger goal
	/// leaves later meals on the dinner pool while SetPrompt leaves the prompt unchanged.
	/// </summary>
	public int NumMealsToEat = 3;
	public int StartTiredLevel = 3;
	public Food[] BreakfastFoods;
	public Food[] LunchFoods;
	public Food[] DinnerFoods;

	public LevelIntro LevelIntro;
	public LevelOuttro LevelOuttro;
	public FoodSelect FoodSelect;
	public Metabolize Metabolize;
	
	public Texture2D LevelPrompt;
	public Texture2D TablePromptBreakfast;
	public Texture2D TablePromptLunch;
	public Texture2D TablePromptDinner;
	public Texture2D TablePromptMetabolize;

	/// <summary>
	/// Meals finished so far; also selects the breakfast, lunch or dinner pool and prompt.
	/// </summary>
	private int m_NumMealsEaten;
	
	void Start()
	{
		
	}

	public override void StartLevel()
	{
		// Undone one for one in EndLevel, so a restart does not stack handlers.
		LevelIntro.StageStarted += StageStarted;
		LevelIntro.StageEnded += StageEnded;
		
		FoodSelect.StageStarted += StageStarted;
		FoodSelect.StageEnded += StageEnded;
		FoodSelect.CreateFoodPairs += CreateFoodPairs;
		
		Metabolize.StageStarted += StageStarted;
		Metabolize.StageEnded += StageEnded;
		
		LevelOuttro.StageStarted += StageStarted;
		LevelOuttro.StageEnded += StageEnded;

		LevelManager.Instance.Pause.Shown += Pause_Shown;
		LevelManager.Instance.Pause.Hidden += Pause_Hidden;
		
		LevelManager.Instance.Player1.Cursor.HoverComplete += Cursor_HoverComplete;
		LevelManager.Instance.Player2.Cursor.HoverComplete += Cursor_HoverComplete;

		LevelManager.Instance.Alien.ResetTired();
		LevelManager.Instance.Alien.SetTired(StartTiredLevel);
		LevelManager.Instance.Alien.ShowMouth(false);
		LevelManager.Instance.Table.Show(true);
		LevelManager.Instance.MyPlate.Show(true);
		LevelManager.Instance.ExerciseDisplayLeft.Show(false);
		LevelManager.Instance.ExerciseDisplayRight.Show(false);
		LevelManager.Instance.Player1.NewFood.Show(true);
		LevelManager.Instance.Player2.NewFood.Show(true);
		
		LevelManager.Instance.FoodBarLeft.ClearFood();
		LevelManager.Instance.FoodBarLeft.ClearStats();
		LevelManager.Instance.FoodBarRight.ClearFood();
		LevelManager.Instance.FoodBarRight.ClearStats();
		
		LevelManager.Instance.Table.ClearFood();
		
		LevelManager.Instance.MyPlate.ClearFood();
		
		LevelManager.Instance.Player1.ClearFood();
		LevelManager.Instance.Player2.ClearFood();
		
		LevelManager.Instance.Table.FoodCapacity = 6;
		
		LevelManager.Instance.Prompt.SetLevel(LevelPrompt);
		LevelManager.Instance.Prompt.SetPrompt(null);
		
		LevelManager.Instance.Player1.PlayerPickup = false;
		LevelManager.Instance.Player2.PlayerPickup = false;
		LevelManager.Instance.Player1.PlayerLocked = false;
		LevelManager.Instance.Player2.PlayerLocked = false;
		
		LevelManager.Instance.FoodSelectMode = FoodSelectMode.Owner;

		m_NumMealsEaten = 0;
		
		// Runs after the count is reset, so both bars start on BreakfastFoods.
		CreateFoodSelection();
		
		base.StartLevel();

		CurrentStage = LevelIntro;
	}

	public override void EndLevel()
	{
		LevelIntro.StageStarted -= StageStarted;
		LevelIntro.StageEnded -= StageEnded;
		
		FoodSelect.StageStarted -= StageStarted;
		FoodSelect.StageEnded -= StageEnded;
		FoodSelect.CreateFoodPairs -= CreateFoodPairs;
		
		Metabolize.StageStarted -= StageStarted;
		Metabolize.StageEnded -= StageEnded;
		
		LevelOuttro.StageStarted -= StageStarted;
		LevelOuttro.StageEnded -= StageEnded;
		
		LevelManager.Instance.Pause.Shown -= Pause_Shown;
		LevelManager.Instance.Pause.Hidden -= Pause_Hidden;
		
		LevelManager.Instance.Player1.Cursor.HoverComplete -= Cursor_HoverComplete;
		LevelManager.Instance.Player2.Cursor.HoverComplete -= Cursor_HoverComplete;

		base.EndLevel();
	}

	protected override void Update()
	{
		base.Update();
		
		if (Paused)
		{
			return;
		}

		LevelManager.Instance.EatNow.ButtonEnabled = LevelManager.Instance.Table.GetFoods().Length >= 1;
		
		// While selecting, a bar gains one random food per unpaused frame if its player holds
		// nothing and the bar has room; the food comes from whichever pool CreateFoodSelection set
		// last.
		if (CurrentStage == FoodSelect && LevelManager.Instance.Player1.CurrentFood == null && 
		    LevelManager.Instance.FoodBarLeft.GetFoods().Length < LevelManager.Instance.FoodBarLeft.FoodCapacity)
		{
			LevelManager.Instance.FoodBarLeft.CreateRandomFood();
		}
		
		if (CurrentStage == FoodSelect && LevelManager.Instance.Player2.CurrentFood == null && 
		    LevelManager.Instance.FoodBarRight.GetFoods().Length < LevelManager.Instance.FoodBarRight.FoodCapacity)
		{
			LevelManager.Instance.FoodBarRight.CreateRandomFood();
		}
		
		// The down arrow counts a meal as eaten. At the goal the FoodSelect end handler is
		// detached before switching to the outro, so that ending cannot lead to Metabolize.
		// Otherwise FoodSelect stays current and does not start again, so the next pool and prompt
		// are applied here directly.
		if (CurrentStage == FoodSelect && Input.GetKeyDown(KeyCode.DownArrow))
		{
			m_NumMealsEaten++;
			
			if (m_NumMealsEaten == NumMealsToEat)
			{
				FoodSelect.StageEnded -= StageEnded;
				CurrentStage = LevelOuttro;
			}
			else
			{
				CreateFoodSelection();
				SetPrompt();
			}
		}
	}

	void Pause_Shown()
	{
		LevelManager.Instance.Player1.Cursor.EndHover();
		LevelManager.Instance.Player2.Cursor.EndHover();
	}

	void Pause_Hidden()
	{
		
	}
	
	/// <summary>
	/// Only an enabled Eat Now button ends selection.
	/// </summary>
	void Cursor_HoverComplete(Cursor cursor)
	{
		EatNow eatNow = cursor.HoverTarget as EatNow;
		if (eatNow != null && eatNow.ButtonEnabled)
		{
			Debug.Log("HERE");
			FoodSelect.EndSelect();
		}
	}
	
	public override void Win()
	{
		CurrentStage = LevelOuttro;
		CurrentStage.ResetTimer();
		base.Win();
	}

	/// <summary>
	/// Clears both bars and gives each one new random food from the current pool.
	/// </summary>
	void CreateFoodPairs()
	{
		LevelManager.Instance.FoodBarLeft.ClearFood();
		LevelManager.Instance.FoodBarRight.ClearFood();
		LevelManager.Instance.FoodBarLeft.CreateRandomFood();
		LevelManager.Instance.FoodBarRight.CreateRandomFood();
	}

	void StageStarted(Stage stage)
	{
		if (stage == FoodSelect)
		{
			// The prompt follows the meal count: 0 gives breakfast, 1 lunch and 2 dinner.
			SetPrompt();
		}
		else if (stage == Metabolize)
		{
			LevelManager.Instance.MyPlate.SetBaseline();
		}
	}

	void StageEnded(Stage stage)
	{
		if (stage == LevelIntro)
		{
			CurrentStage = FoodSelect;
		}
		else if (stage == Metabolize)
		{
			// The count rises and the next pool is loaded before the outro check, so the following
			// selection already offers it. Example: after breakfast the count becomes 1 and the
			// bars switch to LunchFoods.
			m_NumMealsEaten++;
			
			CreateFoodSelection();
			
			if (m_NumMealsEaten == NumMealsToEat)
			{
				CurrentStage = LevelOuttro;
			}
			else
			{
				CurrentStage = FoodSelect;
			}
		}
		else if (stage == FoodSelect)
		{
			// Replaces the meal prompt while metabolizing; SetPrompt restores the meal prompt when
			// FoodSelect starts again.
			LevelManager.Instance.Prompt.SetPrompt(TablePromptMetabolize);
			CurrentStage = Metabolize;
		}
		else if (stage == LevelOuttro)
		{
			// This level hands back to Level1.
			LevelManager.Instance.StartLevel(LevelManager.Instance.Level1);
		}
	}
	
	/// <summary>
	/// Counts above 2 match no branch and leave the current prompt in place.
	/// </summary>
	void SetPrompt()
	{
		if (m_NumMealsEaten == 0)
		{
			LevelManager.Instance.Prompt.SetPrompt(TablePromptBreakfast);
		}
		else if (m_NumMealsEaten == 1)
		{
			LevelManager.Instance.Prompt.SetPrompt(TablePromptLunch);
		}
		else if (m_NumMealsEaten == 2)
		{
			LevelManager.Instance.Prompt.SetPrompt(TablePromptDinner);
		}
	}

	/// <summary>
	/// Both bars share one pool per meal; a count above 2 keeps whatever pool was set last.
	/// </summary>
	void CreateFoodSelection()
	{
		if (m_NumMealsEaten == 0)
		{
			LevelManager.Instance.FoodBarLeft.RandomFoods = BreakfastFoods;
			LevelManager.Instance.FoodBarRight.RandomFoods = BreakfastFoods;
		}
		else if (m_NumMealsEaten == 1)
		{
			LevelManager.Instance.FoodBarLeft.RandomFoods = LunchFoods;
			LevelManager.Instance.FoodBarRight.RandomFoods = LunchFoods;
		}
		else if (m_NumMealsEaten == 2)
		{
			LevelManager.Instance.FoodBarLeft.RandomFoods = DinnerFoods;
			LevelManager.Instance.FoodBarRight.RandomFoods = DinnerFoods;
		}
	}
}
