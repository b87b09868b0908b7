/*
 * Shows a level-completed message when the stage starts, launches fireworks if the alien's tired
 * level is 0, and ends the stage after OuttroDuration seconds, a Down arrow press or a click on
 * the message box. The message is hidden while the pause screen is up and shown again on unpause.
 * EndStage removes every handler that StartStage added.
 */
using UnityEngine;

public class LevelOuttro : Stage
{
    public Texture2D Background;
    public float OuttroDuration = 3f;
    public string Message = "Level Completed!" ;

    public override void StartStage()
    {
        base.StartStage();

        LevelManager.Instance.Pause.Shown += Pause_Shown;
        LevelManager.Instance.Pause.Hidden += Pause_Hidden;

        LevelManager.Instance.MessageBox.Click += MessageBox_Click;

        StartCoroutine(PlayOuttro());
    }
    
    public override void EndStage()
    {
        LevelManager.Instance.MessageBox.Hide();

        LevelManager.Instance.Pause.Shown -= Pause_Shown;
        LevelManager.Instance.Pause.Hidden -= Pause_Hidden;
        
        LevelManager.Instance.MessageBox.Click -= MessageBox_Click;

        base.EndStage();
    }

    private System.Collections.IEnumerator PlayOuttro()
    {
        LevelManager.Instance.MessageBox.Show(Message, Background);

        if (LevelManager.Instance.Alien.TiredLevel == 0)
        {
            LevelManager.Instance.fireworks.ShootFireworks();
        }
        
        // A duration of 0 or less never times out, leaving the Down arrow or a click as the only
        // ways to end the stage.
        while (OuttroDuration <= 0.0f || ElapsedTime < OuttroDuration)
        {
            yield return null;
            if (Input.GetKeyDown(KeyCode.DownArrow) == true)
            {
                break;
            }
        }

        EndStage();
    }

    private void Pause_Shown()
    {
        LevelManager.Instance.MessageBox.Hide();
    }

    private void Pause_Hidden()
    {
        LevelManager.Instance.MessageBox.Show(Message, Background);
    }

    private void MessageBox_Click(Button button)
    {
        EndStage();
    }
}
