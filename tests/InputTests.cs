/*
 * Drives the whole game through the same typed commands the host reads, then checks LevelManager,
 * the pause menu, audio and the camera. Start rebuilds the scene and routes console output into
 * Log, so button captions the menu prints can be asserted as text. Menu buttons are hit by moving
 * the mouse onto these screen points and sending click.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	// The pause menu's buttons on a 1280 by 720 screen (README).
	const string PlayLevel3 = "640 565", Easy = "470 455", Hard = "810 455", MouseMode = "640 400", ReturnToGame = "640 345", QuitGame = "640 290";

	[Fact]
	public void TheMouseMovesPlayer1sCursorOrPlayer2sAfterKey2AndMTogglesMouseMode()
	{
		Start();
		Play("mouse 100 200", "wait 0.1");
		Assert.Equal(new Vector2(100, 200), Game.Player1.Cursor.HandPosition);

		Play("key Alpha2", "mouse 300 400", "wait 0.1");
		Assert.Equal(new Vector2(300, 400), Game.Player2.Cursor.HandPosition);
		Assert.Equal(new Vector2(100, 200), Game.Player1.Cursor.HandPosition);

		// Mouse mode is on after Start, so the first M turns it off and the second turns it back
		// on.
		Play("key M");
		Assert.False(Game.MouseMode);
		Play("key M");
		Assert.True(Game.MouseMode);
	}

	[Fact]
	public void EscapeShowsThePauseMenuWhoseButtonsWork()
	{
		Start();
		Play("key Escape", "wait 4");
		Assert.True(Game.Paused);
		Assert.True(Game.Pause.HasMenu);
		Assert.True(Game.Pause.transform.FindChild("UI_PauseBorder").gameObject.activeSelf);
		Assert.Contains("Button: Quit Game", Log);
		// Four seconds spent paused leave Level 1 in its intro.
		Assert.Same(Level1.LevelIntro, Level1.CurrentStage);
		// Medium is the checked difficulty after Start; clicking Hard reprints the buttons with
		// Hard checked.
		Assert.Contains("Button: Medium (checked)", Log);
		Play("mouse " + Hard, "click");
		Assert.Contains("Button: Hard (checked)", Log);

		Play("mouse " + Easy, "click");
		Assert.Equal(Difficulty.Easy, Game.Difficulty);
		Assert.True(Game.Pause.Easy.Checked);
		Assert.False(Game.Pause.Medium.Checked);
		Play("mouse " + MouseMode, "click");
		Assert.False(Game.MouseMode);
		Assert.False(Game.Pause.MouseMode.Checked);

		Play("mouse " + ReturnToGame, "click");
		Assert.False(Game.Paused);
		Assert.False(Game.Pause.transform.FindChild("UI_PauseBorder").gameObject.activeSelf);
		// With the menu hidden, a click where Hard was leaves the difficulty at Easy.
		Play("mouse " + Hard, "click");
		Assert.Equal(Difficulty.Easy, Game.Difficulty);
		Play("key Escape", "key Escape");
		Assert.False(Game.Paused);

		// The Play Level 3 button both unpauses and starts Level 3 at its intro.
		Play("key Escape", "mouse " + PlayLevel3, "click");
		Assert.False(Game.Paused);
		Assert.Same(Level3.LevelIntro, Level3.CurrentStage);

		Play("key Escape", "mouse " + QuitGame, "click");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void UpArrowShowsTheHelpWithoutTheMenuAndEscapeLeavesIt()
	{
		Start();
		// UpArrow pauses without the menu; Escape does not close this help, only another UpArrow
		// does.
		Play("key UpArrow");
		Assert.True(Game.Paused);
		Assert.False(Game.Pause.HasMenu);
		Assert.DoesNotContain("Button: Quit Game", Log);
		Play("key Escape");
		Assert.True(Game.Paused);
		Play("key UpArrow");
		Assert.False(Game.Paused);
	}

	[Fact]
	public void ArrowsCycleTheLevelsAndCtrlKeysShowScreensAndWin()
	{
		Start();
		// Right and Left step through the four levels and wrap: two Lefts from Level 2 reach Level
		// 4, and one Right from there returns to Level 1.
		Play("key RightArrow");
		Assert.Same(Game.Level2, Game.CurrentLevel);
		Play("key LeftArrow", "key LeftArrow");
		Assert.Same(Game.Level4, Game.CurrentLevel);
		Play("key RightArrow");
		Assert.Same(Game.Level1, Game.CurrentLevel);

		Play("key Alpha3");
		Assert.Equal(FoodSelectMode.Owner, Game.FoodSelectMode);
		Play("key Alpha4");
		Assert.Equal(FoodSelectMode.Both, Game.FoodSelectMode);
		Play("key Alpha5");
		Assert.Equal(FoodSelectMode.Either, Game.FoodSelectMode);
		Play("key Keypad6");
		Assert.Equal(FoodSelectMode.Tandem, Game.FoodSelectMode);

		Play("key LeftControl I");
		Assert.True(Game.InstructionsScreen.activeSelf);
		Assert.True(Game.Paused);
		// Either Control key toggles the same screen, and the game stays paused while instructions
		// or credits are up.
		Play("key RightControl I", "key LeftControl C");
		Assert.False(Game.InstructionsScreen.activeSelf);
		Assert.True(Game.CreditsScreen.activeSelf);
		Assert.True(Game.Paused);
		Play("key LeftControl C");
		Assert.False(Game.CreditsScreen.activeSelf);
		Assert.False(Game.Paused);

		// Control B on Level 2 jumps to its outro with the alien's TiredLevel at 2; Control G on
		// Level 1 jumps to the winning outro at TiredLevel 0.
		Play("key RightArrow", "key LeftControl B");
		Assert.Same(Level2.LevelOuttro, Level2.CurrentStage);
		Assert.Equal(2, Game.Alien.TiredLevel);
		Play("key LeftArrow", "key LeftControl G");
		Assert.Same(Level1.LevelOuttro_Win, Level1.CurrentStage);
		Assert.Equal(0, Game.Alien.TiredLevel);
	}

	[Fact]
	public void A1024By768ScreenGivesTheCamera16By9WithBarsAboveAndBelow()
	{
		string script = Path.GetTempFileName();
		File.WriteAllText(script, "wait 0.1\n");
		// There is no Start here: Program.Main builds the game from the size options and runs the
		// script file. At 1024 by 768, a full-width 16:9 view is 576 pixels high, which is 0.75 of
		// the screen, leaving 96 pixels, or 0.125, above and below.
		Program.Main(new string[] { "-screen-width", "1024", "-screen-height", "768", script });

		Rect rect = Camera.main.rect;
		Assert.Equal(0, rect.x);
		Assert.Equal(0.125f, rect.y, 4);
		Assert.Equal(1, rect.width);
		Assert.Equal(0.75f, rect.height, 4);
	}

	[Fact]
	public void ALevelsMusicGivesWayToThePauseMusicAndComesBack()
	{
		Start();
		// The one music source swaps its clip while paused and gets the level's looping clip back
		// on resume.
		AudioSource music = Audio.Instance.Music;
		Assert.Equal("Level1 Music", music.clip.name);
		Assert.True(music.isPlaying && music.loop);

		Play("key Escape");
		Assert.Equal("Pause Music", music.clip.name);
		Assert.True(music.isPlaying);

		Play("key Escape");
		Assert.Equal("Level1 Music", music.clip.name);
		Assert.True(music.isPlaying);
	}
}
