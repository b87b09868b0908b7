/*
 * Runs a meal-building round: each player's side bar keeps refilling with random foods from Foods,
 * the players move picks to a six-slot table, and the meal is then metabolized. StartLevel
 * subscribes to the four stages, pause and cursors, resets the scene held by
 * LevelManager.Instance, and begins at LevelIntro. The StageEnded handler moves intro to
 * selection, selection to metabolizing, and metabolizing back to selection until NumMealsToEat
 * meals are counted. After that the outro runs, and its end starts Level4.
 */
using UnityEngine;

public class Level3 : Level
{
	/// <summary>
	/// Meals counted before the outro, compared with m_NumMealsEaten by equality.
	/// </summary>
	public int NumMealsToEat = 1;
	public int StartTiredLevel = 3;
	public Food[] Foods;

	public LevelIntro LevelIntro;
	public LevelOuttro LevelOuttro;
	public FoodSelect FoodSelect;
	public Metabolize Metabolize;
	
	public Texture2D LevelPrompt;
	public Texture2D TablePromptFoodSelect;
	public Texture2D TablePromptMetabolize;

	/// <summary>
	/// Counts finished Metabolize stages and down-arrow skips; reset to 0 in StartLevel.
	/// </summary>
	private int m_NumMealsEaten;
	
	void Start()
	{
		
	}

	public override void StartLevel()
	{
		// Every subscription here is undone in EndLevel, so a restart does not attach handlers
		// twice.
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
		
		// Both bars draw their random foods from this one set.
		LevelManager.Instance.FoodBarLeft.RandomFoods = Foods;
		LevelManager.Instance.FoodBarRight.RandomFoods = Foods;
		
		LevelManager.Instance.Table.FoodCapacity = 6;
		
		LevelManager.Instance.Prompt.SetLevel(LevelPrompt);
		LevelManager.Instance.Prompt.SetPrompt(null);
		
		LevelManager.Instance.Player1.PlayerPickup = false;
		LevelManager.Instance.Player2.PlayerPickup = false;
		LevelManager.Instance.Player1.PlayerLocked = false;
		LevelManager.Instance.Player2.PlayerLocked = false;
		
		LevelManager.Instance.FoodSelectMode = FoodSelectMode.Owner;

		m_NumMealsEaten = 0;
		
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
		
		// In each unpaused frame of selection, a bar gains one random food while its player holds
		// nothing and the bar is under capacity, so a bar with room refills one item per frame.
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
		
		// The down arrow counts a meal. On reaching the goal the FoodSelect end handler is removed
		// first, so FoodSelect ending cannot route to Metabolize, and the level goes straight to
		// the outro. EndLevel's later removal of that handler then does nothing, as removing an
		// absent delegate does in C#.
		if (CurrentStage == FoodSelect && Input.GetKeyDown(KeyCode.DownArrow))
		{
			m_NumMealsEaten++;
			
			if (m_NumMealsEaten == NumMealsToEat)
			{
				FoodSelect.StageEnded -= StageEnded;
				CurrentStage = LevelOuttro;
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
	/// Only an enabled Eat Now button ends selection; unlike Level2, hovering over the alien does
	/// nothing.
	/// </summary>
	void Cursor_HoverComplete(Cursor cursor)
	{
		EatNow eatNow = cursor.HoverTarget as EatNow;
		if (eatNow != null && eatNow.ButtonEnabled)
		{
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
	/// Clears both bars and gives each a single new random food.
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
			LevelManager.Instance.Prompt.SetPrompt(TablePromptFoodSelect);
		}
		else if (stage == Metabolize)
		{
			// MyPlate.SetBaseline is called each time Metabolize starts, once per meal.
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
			// With NumMealsToEat of 1, the first metabolized meal makes the count 1 and the outro
			// follows; with a goal of 2, the first meal goes back to selection.
			m_NumMealsEaten++;
			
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
			LevelManager.Instance.Prompt.SetPrompt(TablePromptMetabolize);
			
			CurrentStage = Metabolize;
		}
		else if (stage == LevelOuttro)
		{
			LevelManager.Instance.StartLevel(LevelManager.Instance.Level4);
		}
	}
}
