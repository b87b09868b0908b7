/*
 * Shows a level-start message box and optional sound, then ends the stage after IntroDuration of
 * ElapsedTime, on a Down Arrow press, or on a message box click. The message box hides while the
 * pause screen shows and reappears when it hides. StartStage subscribes these handlers and
 * EndStage removes them.
 */
using UnityEngine;
using System.Collections;

public class LevelIntro : Stage
{
    public Texture2D Background;
    public AudioClip StartSound;
    public float IntroDuration = 3;
    public string Message = "Starting Level";

    /// <summary>
    /// Starts the stage
    /// </summary>
    public override void StartStage()
    {
        base.StartStage();

        LevelManager.Instance.Pause.Shown += new PauseEventHandler(Pause_Shown);
        LevelManager.Instance.Pause.Hidden += new PauseEventHandler(Pause_Hidden);

        LevelManager.Instance.MessageBox.Click += new ButtonEventHandler(MessageBox_Click);

        if (StartSound != null) {
            Audio.Instance.Play(StartSound, Audio.Instance.FX);
        }

        StartCoroutine(PlayIntro());
    }

    /// <summary>
    /// Stops the stage
    /// </summary>
    public override void EndStage()
    {
        LevelManager.Instance.MessageBox.Hide();

        // Removing a newly created delegate works because delegates compare equal by target and
        // method, so this detaches the handler added in StartStage.
        LevelManager.Instance.Pause.Shown -= new PauseEventHandler(Pause_Shown);
        LevelManager.Instance.Pause.Hidden -= new PauseEventHandler(Pause_Hidden);

        LevelManager.Instance.MessageBox.Click -= new ButtonEventHandler(MessageBox_Click);

        if (StartSound != null) {
            Audio.Instance.Stop(StartSound);
        }

        base.EndStage();
    }

    /// <summary>
    /// The actual intro
    /// </summary>
    IEnumerator PlayIntro()
    {
        // show the message box
        LevelManager.Instance.MessageBox.Show(Message, Background);

        // A zero or negative IntroDuration never ends by time, leaving only Down Arrow or a click;
        // with 3 the loop ends once ElapsedTime reaches 3.
        while (IntroDuration <= 0 || ElapsedTime < IntroDuration) {
            yield return null;

			if (Input.GetKeyDown(KeyCode.DownArrow)) {
				break;
			}
		}

		EndStage();

		yield break;
    }

    /// <summary>
	/// Pause: Pause shown
	/// </summary>
	void Pause_Shown()
    {
        LevelManager.Instance.MessageBox.Hide();
    }

    /// <summary>
    /// Pause: Pause hidden
    /// </summary>
    void Pause_Hidden()
    {
        LevelManager.Instance.MessageBox.Show(Message, Background);
    }

    /// <summary>
    /// Message box: Click
    /// </summary>
    void MessageBox_Click(Button button)
    {
        EndStage();
    }
}
