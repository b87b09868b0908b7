/*
 * Runs a two-player round in which each turn offers two foods, one on each side bar, and the
 * choice placed on the table raises or lowers the alien's tired level. StartLevel connects this
 * object to the events of four stages and to pause and cursor events, resets the shared scene held
 * by LevelManager.Instance, and enters LevelIntro. The StageEnded handler then moves intro to food
 * selection, selection to metabolizing, and back to selection until the pairs run out, then to the
 * outro, whose end starts Level3. Pairs are drawn without repeats from a pool that is refilled
 * once, when phase 1 ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Level2 : Level
{
	/// <summary>
	/// Number of phase 1 pairs drawn before the pool is refilled with both phase sets; see
	/// CreateFoodPairs.
	/// </summary>
	public int Phase1FoodsToEat = 3;
	/// <summary>
	/// Tired level given to the alien at start, and the starting value of m_TiredLevel.
	/// </summary>
	public int StartTiredLevel = 3;

	public LevelIntro LevelIntro;
	public LevelOuttro LevelOuttro;
	public FoodSelect FoodSelect;
	public Metabolize Metabolize;
	
	public FoodPair[] Phase1FoodPairs;
	public FoodPair[] Phase2FoodPairs;
	
	public Texture2D LevelPrompt;
	public Texture2D TablePromptFoodSelect;
	public Texture2D TablePromptMetabolize;

	/// <summary>
	/// Pairs not yet drawn in the current phase; CreateFoodPairs removes each pair it shows, so no
	/// pair repeats within a phase.
	/// </summary>
	private List<FoodPair> m_AvailableFoodPairs;
	private bool m_IsPhase1;
	/// <summary>
	/// The bar food with the higher quality in the last drawn pair; when FoodSelect ends, the
	/// handler checks whether the table holds it.
	/// </summary>
	private Food m_Winner;
	/// <summary>
	/// Kept between 0 and 4 and copied to the alien after each selection.
	/// </summary>
	private int m_TiredLevel;
	
	void Start()
	{
		
	}

	public override void StartLevel()
	{
		// Each handler added here is removed in EndLevel; without that, starting the level again
		// would add a second copy and every event would be handled twice.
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
		LevelManager.Instance.Alien.ShowMouth(true);
		LevelManager.Instance.Table.Show(false);
		LevelManager.Instance.MyPlate.Show(false);
		LevelManager.Instance.ExerciseDisplayLeft.Show(false);
		LevelManager.Instance.ExerciseDisplayRight.Show(false);
		LevelManager.Instance.Player1.NewFood.Show(false);
		LevelManager.Instance.Player2.NewFood.Show(false);
		
		LevelManager.Instance.FoodBarLeft.ClearFood();
		LevelManager.Instance.FoodBarLeft.ClearStats();
		LevelManager.Instance.FoodBarRight.ClearFood();
		LevelManager.Instance.FoodBarRight.ClearStats();
		
		LevelManager.Instance.Table.ClearFood();
		
		LevelManager.Instance.MyPlate.ClearFood();
		
		LevelManager.Instance.Player1.ClearFood();
		LevelManager.Instance.Player2.ClearFood();
		
		LevelManager.Instance.Table.FoodCapacity = 1;
		
		LevelManager.Instance.Prompt.SetLevel(LevelPrompt);
		LevelManager.Instance.Prompt.SetPrompt(null);

		LevelManager.Instance.Player1.PlayerPickup = false;
		LevelManager.Instance.Player2.PlayerPickup = false;
		LevelManager.Instance.Player1.PlayerLocked = false;
		LevelManager.Instance.Player2.PlayerLocked = false;

		LevelManager.Instance.EatNow.ButtonEnabled = false;

		// Both selection mode needs a Kinect connection with mouse mode off; any other case falls
		// back to Owner.
		if (!LevelManager.Instance.MouseMode && LevelManager.Instance.Kinected)
		{
			LevelManager.Instance.FoodSelectMode = FoodSelectMode.Both;
		}
		else
		{
			LevelManager.Instance.FoodSelectMode = FoodSelectMode.Owner;
		}
		
		m_AvailableFoodPairs = new List<FoodPair>(Phase1FoodPairs);
		
		m_TiredLevel = StartTiredLevel;

		base.StartLevel();

		// Set after base.StartLevel; from LevelIntro onward the StageEnded handler picks each next
		// stage.
		m_IsPhase1 = true;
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
		
		// The down arrow draws a fresh pair during food selection without ending the stage.
		if (CurrentStage == FoodSelect && Input.GetKeyDown(KeyCode.DownArrow))
		{
			CreateFoodPairs();
		}

		// Recomputed every unpaused frame, so Eat Now is usable only while at least one food is on
		// the table.
		LevelManager.Instance.EatNow.ButtonEnabled = LevelManager.Instance.Table.GetFoods().Length >= 1;
	}

	void Pause_Shown()
	{
		// Ends both cursors' current hovers when the pause screen is shown.
		LevelManager.Instance.Player1.Cursor.EndHover();
		LevelManager.Instance.Player2.Cursor.EndHover();
	}

	void Pause_Hidden()
	{
		
	}
	
	/// <summary>
	/// Jumps straight to the outro with a fresh timer before the base handling; the outro's end
	/// still leads to Level3.
	/// </summary>
	public override void Win()
	{
		CurrentStage = LevelOuttro;
		CurrentStage.ResetTimer();
		base.Win();
	}
	
	void Cursor_HoverComplete(Cursor cursor)
	{
		EatNow eatNow = cursor.HoverTarget as EatNow;
		Alien alien = cursor.HoverTarget as Alien;

		// Selection ends on a completed hover over an enabled Eat Now button, or over the alien
		// whether or not the button is enabled.
		if (eatNow != null && eatNow.ButtonEnabled)
		{
			FoodSelect.EndSelect();
		}
		else if (alien != null)
		{
			FoodSelect.EndSelect();
		}
	}

	void CreateFoodPairs()
	{
		if (m_IsPhase1)
		{
			// Pairs drawn so far are the phase 1 count minus those left. Example: 5 phase 1 pairs
			// and Phase1FoodsToEat of 3; after three draws 2 remain and 5 - 2 = 3, so the next
			// call switches phase and refills the pool with all 5 phase 1 pairs plus every phase 2
			// pair. The empty check covers a Phase1FoodsToEat larger than the set.
			if (Phase1FoodsToEat == (Phase1FoodPairs.Length - m_AvailableFoodPairs.Count) ||
			    m_AvailableFoodPairs.Count == 0)
			{
				m_IsPhase1 = false;
				m_AvailableFoodPairs = new List<FoodPair>(Phase1FoodPairs);
				m_AvailableFoodPairs.AddRange(Phase2FoodPairs);
			}
		}
		
		// In phase 2 the pool is never refilled, so once it is empty no pair is drawn and m_Winner
		// keeps its last value.
		if (m_AvailableFoodPairs.Count > 0)
		{
			LevelManager.Instance.FoodBarLeft.ClearFood();
			LevelManager.Instance.FoodBarRight.ClearFood();
			int index = UnityEngine.Random.Range(0, m_AvailableFoodPairs.Count);
			FoodPair foodPair = m_AvailableFoodPairs[index];
			m_AvailableFoodPairs.RemoveAt(index);
			FoodBar bar1;
			FoodBar bar2;
			// A coin flip decides which side bar gets Food1, so the better food is not always on
			// the same side.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				bar1 = LevelManager.Instance.FoodBarLeft;
				bar2 = LevelManager.Instance.FoodBarRight;
			}
			else
			{
				bar1 = LevelManager.Instance.FoodBarRight;
				bar2 = LevelManager.Instance.FoodBarLeft;
			}
			bar1.CreateFood(foodPair.Food1);
			bar1.ClearStats();
			bar1.ShowStats(foodPair.Food1, true);
			bar2.CreateFood(foodPair.Food2);
			bar2.ClearStats();
			bar2.ShowStats(foodPair.Food2, true);
			
			// Ties go to Food1. The winner is the food object taken from the bar, which the
			// FoodSelect end handler then looks for on the table.
			m_Winner = foodPair.Quality1 >= foodPair.Quality2 ? bar1.CurrentFood : bar2.CurrentFood;
		}
	}

	void StageStarted(Stage stage)
	{
		if (stage == FoodSelect)
		{
			LevelManager.Instance.Prompt.SetPrompt(TablePromptFoodSelect);
		}
		else if (stage == Metabolize)
		{
		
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
			// The outro follows only after phase 2 has emptied the pool; in phase 1 this returns
			// to selection, where CreateFoodPairs switches phase.
			if (!m_IsPhase1 && m_AvailableFoodPairs.Count == 0)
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

			// Placing the winner lowers the tired level by one, and anything else raises it by
			// one. Example: at 3 a winning pick gives 2; at 4 a losing pick gives 5, which is
			// clamped back to 4.
			if (LevelManager.Instance.Table.ContainsFood(m_Winner))
			{
				m_TiredLevel--;
			}
			else
			{
				m_TiredLevel++;
			}
			
			m_TiredLevel = Mathf.Clamp(m_TiredLevel, 0, 4);
			
			LevelManager.Instance.Alien.TiredLevel = m_TiredLevel;
			CurrentStage = Metabolize;
		}
		else if (stage == LevelOuttro)
		{
			LevelManager.Instance.StartLevel(LevelManager.Instance.Level3);
		}
	}
}
