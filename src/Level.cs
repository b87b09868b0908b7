using UnityEngine;

public class Level : MonoBehaviour {
    //======================================
    // Level Interface
    //======================================
	// Public Events
    public event LevelEventHandler LevelStarted;
    public event LevelEventHandler LevelEnded;

	// Public Fields
	// Public Properties
    public bool Running {
        get {
            // Follows the game object's active state, which StartLevel and EndLevel switch.
            return gameObject.activeInHierarchy;
        }
    }

    public bool Paused {
        get {
            return LevelManager.Instance.Paused;
        }
        set {
            LevelManager.Instance.Paused = value;
        }
    }

    public Stage CurrentStage {
        // Provides access to the current stage
        get {
            return m_CurrentStage;
        }
        // Assigning always ends the old stage before starting the new one; assigning null just
        // ends the current stage.
        set {
            // Make sure we exit the current stage
            if (m_CurrentStage != null) {
                m_CurrentStage.EndStage();
            }

            // Set the new stage
            m_CurrentStage = value;

            // Initialize the new stage
            if (m_CurrentStage != null) {
                m_CurrentStage.StartStage();
            }            
        }
    }
	// Public Methods
    // Starts the level logic
    public virtual void StartLevel() {
        Debug.Log("Start Level:  " + name);

        // Activate our game object
        gameObject.SetActive(true);

        // Play the level music
        if (Music != null) {
            // Other sounds are stopped only when the level has its own music, so a level without
            // music keeps what is already playing.
            Audio.Instance.StopAll();
            Audio.Instance.Play(Music, Audio.Instance.Music, true);
        }

        OnLevelStarted();
    }

    // Ends the level logic
    public virtual void EndLevel() {
        // Stop the current stage
        CurrentStage = null;

        // Deactivate our game object
        gameObject.SetActive(false);

        Debug.Log("End Level:  " + name);

        // Notify everyone we are done
        OnLevelEnded();
    }

    // Triggers the outtro when the player wins
    public virtual void Win() {
    }

	// Unity Messages
    protected virtual void Update() {
        // Handle the Pause Toggle
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape opens the pause menu and closes it only when the menu version is showing, so
            // it does not close the help screen.
            if (!LevelManager.Instance.Paused) {
                LevelManager.Instance.Pause.Show(true);
            }
            else if (LevelManager.Instance.Pause.HasMenu) {
                LevelManager.Instance.Pause.Hide();
            }
        }

        // Handle the Help toggle
        else if (Input.GetKeyDown(KeyCode.UpArrow)) {
            // Up arrow opens and closes the help version of the same panel, and leaves the menu
            // version alone.
            if (!LevelManager.Instance.Paused) {
                LevelManager.Instance.Pause.Show(false);
            }
            else if (!LevelManager.Instance.Pause.HasMenu) {
                LevelManager.Instance.Pause.Hide();
            }
        }

        // Handle the next level toggle
        else if (Input.GetKeyDown(KeyCode.RightArrow)) {
            // The level keys cycle 1 to 4 and wrap around, and only work while not paused.
            if (!LevelManager.Instance.Paused) {
                if (this == LevelManager.Instance.Level1) {
                    LevelManager.Instance.StartLevel(LevelManager.Instance.Level2);
                }
                else if (this == LevelManager.Instance.Level2) {
                    LevelManager.Instance.StartLevel(LevelManager.Instance.Level3);
                }
                else if (this == LevelManager.Instance.Level3) {
                    LevelManager.Instance.StartLevel(LevelManager.Instance.Level4);
                }
                else if (this == LevelManager.Instance.Level4) {
                    LevelManager.Instance.StartLevel(LevelManager.Instance.Level1);
                }
            }
        }

        // Handle the previous level toggle
	else if(Input.GetKeyDown(KeyCode.LeftArrow))
	{
            if (!LevelManager.Instance.Paused) {
                if (this == LevelManager.Instance.Level1) {
                    LevelManager.Instance.StartLevel(LevelManager.Instance.Level4);
                }
                else if (this == LevelManager.Instance.Level2) {
                    LevelManager.Instance.StartLevel(LevelManager.Instance.Level1);
                }
                else if (this == LevelManager.Instance.Level3) {
                    LevelManager.Instance.StartLevel(LevelManager.Instance.Level2);
                }
                else if (this == LevelManager.Instance.Level4) {
                    LevelManager.Instance.StartLevel(LevelManager.Instance.Level3);
                }
            }
        }
    }

	// Support Methods
    private void OnLevelStarted() {
        // Notify anyone listening that we have started
        if (null != LevelStarted) {
            LevelStarted(this);
        }
    }

    private void OnLevelEnded() {
        // Notify anyone listening that we have ended
        if (null != LevelEnded) {
            LevelEnded(this);
        }
    }

	// Event Handlers

    //======================================
    // Level Fields
    //======================================
    private Stage m_CurrentStage;       // The current stage of the play level

    //======================================
    // Level Properties
    //======================================
    public AudioClip Music;
}
