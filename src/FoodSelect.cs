using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stage in which both players pick between two foods; the owning level fills the bars through
/// CreateFoodPairs.
/// </summary>
public class FoodSelect : Stage {
    //======================================
    // FoodSelect Interface
    //======================================
	// Public Events
    public delegate void CreateFoodPairsHandler();
    public event CreateFoodPairsHandler CreateFoodPairs;

	// Public Fields
	// Public Properties
	// Public Methods
	// Unity Messages
    public override void StartStage() {
        base.StartStage();

        // Cleared on each start so EndSelect can run once per selection round.
        m_SelectionComplete = false;

        // Reset the eat now button
        LevelManager.Instance.EatNow.Reset();

        StartCoroutine(PlayIntro());
    }

    public override void EndStage() {
        // Clear the food from both foodbars
        LevelManager.Instance.Player1.ClearFood();
        LevelManager.Instance.Player2.ClearFood();

        // Stop any player input on the food
        LevelManager.Instance.Player1.PlayerPickup = false;
        LevelManager.Instance.Player2.PlayerPickup = false;

        // Hide the food bars
        LevelManager.Instance.FoodBarLeft.ShowFoods(false);
        LevelManager.Instance.FoodBarRight.ShowFoods(false);

        // Hide the new food buttons
        LevelManager.Instance.Player1.NewFood.Show(false);
        LevelManager.Instance.Player2.NewFood.Show(false);

        // Hide the eat now button
        LevelManager.Instance.EatNow.gameObject.SetActive(false);

        base.EndStage();
    }

    /// <summary>
    /// Guarded so a second trigger in the same round, such as both cursors finishing a hover, plays
    /// the click and ends the stage only once.
    /// </summary>
    public void EndSelect() {
        // End the selection
        if (false == m_SelectionComplete) {
            // Mark the selection complete
            m_SelectionComplete = true;

            Audio.Instance.Play(EatNowClick, Audio.Instance.FX);

            // Only Level3 and Level4 end the stage here; for other levels the stage keeps running
            // after this call.
            if (LevelManager.Instance.CurrentLevel is Level1) {
                Debug.Log("Level1 End Select");
            }
            else if (LevelManager.Instance.CurrentLevel is Level2) {
                Debug.Log("Level2 End Select");
            }
            else if (LevelManager.Instance.CurrentLevel is Level3) {
                Debug.Log("Level3 End Select");

                EndStage();
            }
            else if (LevelManager.Instance.CurrentLevel is Level4) {
                Debug.Log("Level4 End Select");

                EndStage();
            }

            // Play the outtro
            StartCoroutine(PlayOuttro());
        }
    }

	// Support Methods
	// Event Handlers
	// Unity Messages
    protected override void Update() {
        base.Update();
    }

    //======================================
    // FoodSelect Implementation
    //======================================
    private IEnumerator PlayIntro() {
        // Create the food pairs
        OnCreateFoodPairs();

        // Show the new food buttons
        LevelManager.Instance.Player1.NewFood.Show(ShowNewFoodButton);
        LevelManager.Instance.Player2.NewFood.Show(ShowNewFoodButton);

        // Show the eat now button
        LevelManager.Instance.EatNow.gameObject.SetActive(ShowEatNowButton);

        // Show the food bars
        LevelManager.Instance.FoodBarLeft.ShowFoods(true);
        LevelManager.Instance.FoodBarRight.ShowFoods(true);
        
        // Let the player pickup the food
        LevelManager.Instance.Player1.PlayerPickup = true;
        LevelManager.Instance.Player2.PlayerPickup = true;

        yield break;
    }

    private IEnumerator PlayOuttro() {
        yield break;
    }

    /// <summary>
    /// Listeners must be attached before the stage starts, or no foods are created for the round.
    /// </summary>
    private void OnCreateFoodPairs() { 
        // Call the create food pairs
        if (null != CreateFoodPairs) {
            CreateFoodPairs();
        }
    }

    //======================================
    // FoodSelect Properties
    //======================================
    public AudioClip EatNowClick;

    public float IntroAnimationSpeed = 1.0f;
    public float OuttroAnimationSpeed = 1.0f;
    public bool ShowNewFoodButton = true;
    public bool ShowEatNowButton = true;

    //======================================
    // FoodSelect Fields
    //======================================
    private int m_CurrentFoodPair1;
    private int m_CurrentFoodPair2;
    private bool m_SelectionComplete;
}
