/*
 * Shows and hides a pause overlay that sets LevelManager's Paused flag, swaps in pause music and
 * can lay out a menu of buttons for level choice, difficulty, mouse mode, resuming and quitting.
 * Button clicks are wired once in Start; difficulty and mouse-mode clicks write to LevelManager
 * and refresh the checked states, while level, resume and quit clicks go through Hide first. Shown
 * and Hidden events let other code react.
 */
using UnityEngine;

public class Pause : MonoBehaviour{
	public AudioClip Open;
	public AudioClip Music;
	
	public Button Level1;
	public Button Level2;
	public Button Level3;
	public Button Level4;
	public Button Easy;
	public Button Medium;
	public Button Hard;
	public Button MouseMode;
	public Button ReturnToGame;
	public Button QuitGame;
	
	/// <summary>
	/// Whether the last Show call laid out the menu buttons.
	/// </summary>
	public bool HasMenu = false;

	private void Start(){
		this.transform.FindChild("UI_PauseBorder").gameObject.SetActive(false);
		
		Level1.Click += Level1_Click;
		Level2.Click += Level2_Click;
		Level3.Click += Level3_Click;
		Level4.Click += Level4_Click;
		Easy.Click += Easy_Click;
		Medium.Click += Medium_Click;
		Hard.Click += Hard_Click;
		MouseMode.Click += MouseMode_Click;
		ReturnToGame.Click += ReturnToGame_Click;
		QuitGame.Click += QuitGame_Click;
	}
	
	public event PauseEventHandler Shown;
	public event PauseEventHandler Hidden;
	
	public void Show(bool showMenu){
		LevelManager.Instance.Paused = true;
		if(Music != null){
			Audio.Instance.StopAll();
			Audio.Instance.Play(Music, Audio.Instance.Music, true);
		}
		Audio.Instance.Play(Open, Audio.Instance.FX);
		HasMenu = showMenu;
		
		UpdateState();
		
		this.transform.FindChild("UI_PauseBorder").gameObject.SetActive(true);
		
		if(showMenu){
			// Rows are 500 wide, centred, 50 high and stepped 55 apart starting 70 below the
			// camera's pixel height; at a height of 720 the first row sits at y 650 and the next
			// at 595.
			int height = 50;
			float tY = Camera.main.pixelHeight - height - 20;
			Rect r = new Rect((Camera.main.pixelWidth-500)/2, 0, 500, height);
			r.y = tY;
			this.Level1.Show("Play Level 1", r);
			tY -= height + 5;
			r.y = tY;
			this.Level2.Show("Play Level 2", r);
			tY -= height + 5;
			r.y = tY;
			this.Level3.Show("Play Level 3", r);
			tY -= height + 5;
			r.y = tY;
			this.Level4.Show("Play Level 4", r);
			tY -= height + 5;
			r.y = tY;
			Rect difficultyRect = r;
			// The difficulty row is split into three buttons with 10-pixel gaps: (500 - 20) / 3 =
			// 160 each.
			difficultyRect.width = (r.width - 20) / 3;
			this.Easy.Show("Easy", difficultyRect);
			difficultyRect.x += difficultyRect.width + 10;
			this.Medium.Show("Medium", difficultyRect);
			difficultyRect.x += difficultyRect.width + 10;
			this.Hard.Show("Hard", difficultyRect);
			tY -= height + 5;
			r.y = tY;
			this.MouseMode.Show("Mouse Mode", r);
			tY -= height + 5;
			r.y = tY;
			this.ReturnToGame.Show("Return To Game", r);
			tY -= height + 5;
			r.y = tY;
			this.QuitGame.Show("Quit Game", r);
		}
		OnShown();
	}
	
	public void Hide(){
		// Hidden fires before the overlay is taken down and before Paused is cleared.
		OnHidden();
		this.Level1.Hide();
		this.Level2.Hide();
		this.Level3.Hide();
		this.Level4.Hide();
		this.Easy.Hide();
		this.Medium.Hide();
		this.Hard.Hide();
		this.MouseMode.Hide();
		this.ReturnToGame.Hide();
		this.QuitGame.Hide();
		this.transform.FindChild("UI_PauseBorder").gameObject.SetActive(false);
		// Level music restarts only if the level has a clip; otherwise the pause music keeps
		// playing.
		if(LevelManager.Instance.CurrentLevel.Music != null){
			Audio.Instance.StopAll();
			Audio.Instance.Play(LevelManager.Instance.CurrentLevel.Music, Audio.Instance.Music, true);
		}
		LevelManager.Instance.Paused = false;
	}
	
	private void UpdateState(){
		// The difficulty buttons act as a radio group that mirrors LevelManager's current value.
		Easy.Checked = LevelManager.Instance.Difficulty == Difficulty.Easy;
		Medium.Checked = LevelManager.Instance.Difficulty == Difficulty.Medium;
		Hard.Checked = LevelManager.Instance.Difficulty == Difficulty.Hard;
		MouseMode.Checked = LevelManager.Instance.MouseMode;
	}
	
	private void Level1_Click(Button button){
		// Hide runs first so the game is unpaused and level music restored before the new level
		// starts.
		Hide();
		LevelManager.Instance.StartLevel(LevelManager.Instance.Level1);
	}
	
	private void Level2_Click(Button button){
		Hide();
		LevelManager.Instance.StartLevel(LevelManager.Instance.Level2);
	}
	
	private void Level3_Click(Button button){
		Hide();
		LevelManager.Instance.StartLevel(LevelManager.Instance.Level3);
	}
	
	private void Level4_Click(Button button){
		Hide();
		LevelManager.Instance.StartLevel(LevelManager.Instance.Level4);
	}
	
	private void Easy_Click(Button button){
		LevelManager.Instance.Difficulty = Difficulty.Easy;
		UpdateState();
	}
	
	private void Medium_Click(Button button){
		LevelManager.Instance.Difficulty = Difficulty.Medium;
		UpdateState();
	}
	
	private void Hard_Click(Button button){
		LevelManager.Instance.Difficulty = Difficulty.Hard;
		UpdateState();
	}
	
	private void MouseMode_Click(Button button){
		LevelManager.Instance.MouseMode = !LevelManager.Instance.MouseMode;
		UpdateState();
	}
	
	private void ReturnToGame_Click(Button button){
		Hide();
	}
	
	private void QuitGame_Click(Button button){
		Hide();
		Application.Quit();
	}
	
	private void OnShown(){
		if(Shown != null){
			Shown();
		}
	}
	
	private void OnHidden(){
		if(Hidden != null){
			Hidden();
		}
	}
}
