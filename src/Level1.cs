using UnityEngine;
using System.Collections.Generic;

public class Level1 : Level {
    //======================================
    // Level1 Interface
    //======================================
	// Public Events
	// Public Fields
	// Public Properties
	// Public Methods
	// Unity Messages
    void Start() {
    }

    /// <summary>
    /// Handlers are added on every start and removed in EndLevel; starting twice without ending
    /// adds them twice.
    /// </summary>
    public override void StartLevel() {
        // Subscribe to the stage events
        LevelIntro.StageStarted += StageStarted;
        LevelIntro.StageEnded += StageEnded;
        FoodSelect.StageStarted += StageStarted;
        FoodSelect.StageEnded += StageEnded;
        FoodSelect.CreateFoodPairs += CreateFoodPairs;
        Metabolize.StageStarted += StageStarted;
        Metabolize.StageEnded += StageEnded;
        LevelOuttro_Win.StageStarted += StageStarted;
        LevelOuttro_Win.StageEnded += StageEnded;
        LevelOuttro_Lose.StageStarted += StageStarted;
        LevelOuttro_Lose.StageEnded += StageEnded;

        // Subscribe to the pause events
        LevelManager.Instance.Pause.Shown += Pause_Shown;
        LevelManager.Instance.Pause.Hidden += Pause_Hidden;

        // Subscribe to the player events
        LevelManager.Instance.Player1.Cursor.HoverComplete += Cursor_HoverComplete;
        LevelManager.Instance.Player2.Cursor.HoverComplete += Cursor_HoverComplete;

        // Reset the alien
        LevelManager.Instance.Alien.ResetTired();
        LevelManager.Instance.Alien.SetTired(StartTiredLevel);
        LevelManager.Instance.Alien.ShowMouth(true);

        // Hide unused game objects
        LevelManager.Instance.Table.Show(false);
        LevelManager.Instance.MyPlate.Show(false);
        LevelManager.Instance.ExerciseDisplayLeft.Show(false);
        LevelManager.Instance.ExerciseDisplayRight.Show(false);
        LevelManager.Instance.Player1.NewFood.Show(false);
        LevelManager.Instance.Player2.NewFood.Show(false);

        // Clear the food bars
        LevelManager.Instance.FoodBarLeft.ClearFood();
        LevelManager.Instance.FoodBarLeft.ClearStats();
        LevelManager.Instance.FoodBarRight.ClearFood();
        LevelManager.Instance.FoodBarRight.ClearStats();
        LevelManager.Instance.Table.ClearFood();
        LevelManager.Instance.MyPlate.ClearFood();
        LevelManager.Instance.Player1.ClearFood();
        LevelManager.Instance.Player2.ClearFood();
        
        // Set the food bar capacity
        LevelManager.Instance.Table.FoodCapacity = 1;

        // Set the level text
        LevelManager.Instance.Prompt.SetLevel(LevelPrompt);
        LevelManager.Instance.Prompt.SetPrompt(null);

        // Stop player intearaction on the food
        LevelManager.Instance.Player1.PlayerPickup = false;
        LevelManager.Instance.Player2.PlayerPickup = false;
        LevelManager.Instance.Player1.PlayerLocked = false;
        LevelManager.Instance.Player2.PlayerLocked = false;

        // Reset the eat now button
        LevelManager.Instance.EatNow.ButtonEnabled = false;

        // Determine the player food select mode
        if (!LevelManager.Instance.MouseMode && LevelManager.Instance.Kinected) {
            // Both players may pick any food only with a Kinect and without mouse mode; otherwise
            // each picks only their own.
            LevelManager.Instance.FoodSelectMode = FoodSelectMode.Both;
        }
        else {
            LevelManager.Instance.FoodSelectMode = FoodSelectMode.Owner;
        }

        // Create the collection of available foods
        m_AvailableFoodPairs = new List<FoodPair>(FoodPairs);
        
        // Set the start tired level
        m_TiredLevel = StartTiredLevel;
        
        base.StartLevel();

        // The intro is only started if not already current, so the intro stage is not ended and
        // restarted.
        if (CurrentStage != LevelIntro) {
            CurrentStage = LevelIntro;
        }
    }

    public override void EndLevel() {
        // Unsubscribe to the stage events
        LevelIntro.StageStarted -= StageStarted;
        LevelIntro.StageEnded -= StageEnded;
        FoodSelect.StageStarted -= StageStarted;
        FoodSelect.StageEnded -= StageEnded;
        FoodSelect.CreateFoodPairs -= CreateFoodPairs;
        Metabolize.StageStarted -= StageStarted;
        Metabolize.StageEnded -= StageEnded;
        LevelOuttro_Win.StageStarted -= StageStarted;
        LevelOuttro_Win.StageEnded -= StageEnded;
        LevelOuttro_Lose.StageStarted -= StageStarted;
        LevelOuttro_Lose.StageEnded -= StageEnded;

        // Unsubscribe to the pause events
        LevelManager.Instance.Pause.Shown -= Pause_Shown;
        LevelManager.Instance.Pause.Hidden -= Pause_Hidden;

        // Unsubscribe to the player events
        LevelManager.Instance.Player1.Cursor.HoverComplete -= Cursor_HoverComplete;
        LevelManager.Instance.Player2.Cursor.HoverComplete -= Cursor_HoverComplete;

        base.EndLevel();
    }

	// Support Methods
	// Event Handlers
	// Unity Messages
    protected override void Update() {
        base.Update();

        // Exit if we are paused
        if (Paused) {
            return;
        }

        // Create a new pair at any time
        if (CurrentStage == FoodSelect && Input.GetKeyDown(KeyCode.DownArrow)) {
            CreateFoodPairs();
        }
    }

    //======================================
    // Level1 Implementation
    //======================================
    void Pause_Shown() {
        LevelManager.Instance.Player1.Cursor.EndHover();
        LevelManager.Instance.Player2.Cursor.EndHover();
    }

    void Pause_Hidden() {
    }

    void Cursor_HoverComplete(Cursor cursor) {
        // Determine the type of hover target
        EatNow eatNow = cursor.HoverTarget as EatNow;
        Alien alien = cursor.HoverTarget as Alien;

        // Handle a hover target eat now button
        if (eatNow != null && eatNow.ButtonEnabled) {
            FoodSelect.EndSelect();
        }

            // Handle a hover on the alien's mouth
        else if (alien != null) {
            FoodSelect.EndSelect();
        }
    }
    
    void CreateFoodPairs() {
        // Make sure there are food pairs available
        if (m_AvailableFoodPairs.Count > 0) {
            // Reset the food bars
            LevelManager.Instance.FoodBarLeft.ClearFood();
            LevelManager.Instance.FoodBarRight.ClearFood();

            // Select a random food pair
            int index = Random.Range(0, m_AvailableFoodPairs.Count);
            FoodPair foodPair = m_AvailableFoodPairs[index];

            // Remove this pair from the available list
            m_AvailableFoodPairs.RemoveAt(index);

            // Pick the 2 food bars for comparison
            FoodBar foodBar1;
            FoodBar foodBar2;

            // Make a random assignment
            if (Random.Range(0, 2) == 0) {
                foodBar1 = LevelManager.Instance.FoodBarLeft;
                foodBar2 = LevelManager.Instance.FoodBarRight;
            }
            else {
                foodBar1 = LevelManager.Instance.FoodBarRight;
                foodBar2 = LevelManager.Instance.FoodBarLeft;
            }

            // Create the foods
            foodBar1.CreateFood(foodPair.Food1);
            foodBar1.ClearStats();
            // ClearStats first drops any lock from the last round so the locked display of the new
            // food is accepted.
            foodBar1.ShowStats(foodPair.Food1, true);

            foodBar2.CreateFood(foodPair.Food2);
            foodBar2.ClearStats();
            foodBar2.ShowStats(foodPair.Food2, true);

            // Determine the food with the highest quality
            m_Winner = (foodPair.Quality1 >= foodPair.Quality2) ? foodBar1.CurrentFood: foodBar2.CurrentFood;
        }
    }

    void StageStarted(Stage stage) {
        if (stage == FoodSelect) {
            LevelManager.Instance.Prompt.SetPrompt(TablePromptFoodSelect);
        }
        else if (stage == Metabolize) {
        }
    }

    public override void Win() {
        CurrentStage = LevelOuttro_Win;

        base.Win();
    }

    void StageEnded(Stage stage) {
        if (stage == LevelIntro) {
            CurrentStage = FoodSelect;
        }
        else if (stage == Metabolize) {
            // Check for end of level
            if (FoodPairs.Length - m_AvailableFoodPairs.Count >= NumPairsToCompleteLevel) {
                // Only a fully rested alien, tired level 0, wins; any other level loses.
                CurrentStage = (LevelManager.Instance.Alien.TiredLevel == 0) ? LevelOuttro_Win : LevelOuttro_Lose;
            }
            else {
                // Otherwise select another food pair
                CurrentStage = FoodSelect;
            }
        }
        else if (stage == FoodSelect) {
            LevelManager.Instance.Prompt.SetPrompt(TablePromptMetabolize);
             
            // Change the tired level based on the food selection
            if (LevelManager.Instance.Table.ContainsFood(m_Winner)) {
                --m_TiredLevel;
            }
            else {
                ++m_TiredLevel;
            }
             
            // Clamp the tired level
           m_TiredLevel = Mathf.Clamp(m_TiredLevel, 0, 4);
             
            // Tell the alien's tired level
            LevelManager.Instance.Alien.TiredLevel = m_TiredLevel;

            CurrentStage = Metabolize;
        }
        else if (stage == LevelOuttro_Win || stage == LevelOuttro_Lose){
            // Win and lose both continue to Level2.
            LevelManager.Instance.StartLevel(LevelManager.Instance.Level2);
        }
    }

    //======================================
    // Level1 Fields
    //======================================
    List<FoodPair> m_AvailableFoodPairs;    // A collection of foods available 
    Food m_Winner;                          // The food that will make the alien less tired
    int m_TiredLevel;                       // The current level of tired

    //======================================
    // Level1 Properties
    //======================================
    public FoodSelect FoodSelect;                   // The food select stage
    public Metabolize Metabolize;                   // The metabolizing stage
    public LevelIntro LevelIntro;                   // The level intro stage
    public LevelOuttro LevelOuttro_Win;             // The level outtro stage
    public LevelOuttro LevelOuttro_Lose;            // The level Alien Uneducated stage

    public FoodPair[] FoodPairs;                    // The potential food pairs

    public int NumPairsToCompleteLevel = 8;         // Number of food pairs needed to become untired
    public float ColorBlendTime = 1.0f;             // Time for the color to blend
    public int StartTiredLevel = 3;                 // The starting tired level

    public Texture2D LevelPrompt;
    public Texture2D TablePromptFoodSelect;
    public Texture2D TablePromptMetabolize;
}
