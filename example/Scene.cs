// The host's part: builds the game's scene in code on the engine stand-in, with its public fields set
// as the engine's inspector would set them. The art is blank placeholders. Positions are in world
// units; the camera shows 10 units top to bottom, so on a 1280 by 720 screen one unit is 72 pixels
// and (0, 0) is the middle of the screen.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All its state lives in two static fields that Create sets first; FoodList, Pair and the prefab
/// builders read them, so they only work once Create has begun.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Inactive parent for every template (foods, exercises, firework); children of an inactive
	/// object are inactive in the hierarchy, so the templates never run in the scene themselves.
	/// </summary>
	private static GameObject s_Prefabs;
	/// <summary>
	/// Food components by their Name column, filled by CreateFood; a duplicate name in Foods.Table
	/// keeps the last row, and FoodList or Pair with a name missing from the table throws
	/// KeyNotFoundException.
	/// </summary>
	private static Dictionary<string, Food> s_Foods;

	/// <summary>
	/// Builds the scene into the engine and wakes it; the first Engine.Step starts Level 1.
	/// </summary>
	public static void Build()
	{
		Engine.Load(Create);
	}

	private static void Create()
	{
		// Prefabs and the food dictionary must come before anything else, since CreateExercises,
		// the level builders and CreateFireWork parent to s_Prefabs or look up s_Foods.
		s_Prefabs = new GameObject("Prefabs");
		s_Prefabs.SetActive(false);
		s_Foods = new Dictionary<string, Food>();
		foreach (object[] row in Foods.Table)
		{
			CreateFood(row);
		}

		GameObject camera = Make("Main Camera", null, 0, 0, 0);
		// orthographicSize is half the view's height, so 5 puts the visible y range at -5 to 5
		// around the camera at the origin.
		camera.AddComponent<Camera>().orthographicSize = 5;
		camera.AddComponent<LetterBox>();

		GameObject audioObject = Make("Audio", null, 0, 0, 0);
		Audio audio = audioObject.AddComponent<Audio>();
		// Effects and music get separate sources because Audio.Play replaces the clip on the
		// source it is given, so an effect on FX leaves the music playing.
		audio.FX = Make("FX", audioObject, 0, 0, 0).AddComponent<AudioSource>();
		audio.Music = Make("Music", audioObject, 0, 0, 0).AddComponent<AudioSource>();

		LevelManager levelManager = Make("LevelManager", null, 0, 0, 0).AddComponent<LevelManager>();
		levelManager.FoodNameTextureBlank = Texture("Blank");

		// One exercise array is handed to all four levels' Metabolize stages, so every level uses
		// the same seven exercise prefabs.
		Exercise[] exercises = CreateExercises();
		levelManager.Level1 = CreateLevel1(exercises);
		levelManager.Level2 = CreateLevel2(exercises);
		levelManager.Level3 = CreateLevel3(exercises);
		levelManager.Level4 = CreateLevel4(exercises);

		levelManager.Pause = CreatePause();
		levelManager.MessageBox = Make("MessageBox", null, 0, 0, 0).AddComponent<Button>();

		// The left-hand objects sit at x -6 and the right-hand ones at x 6, that is 6 × 72 = 432
		// pixels either side of centre on a 1280 by 720 screen; each player gets the food bar on
		// its own side.
		levelManager.FoodBarLeft = CreateFoodBar("FoodBarLeft", -6);
		levelManager.FoodBarRight = CreateFoodBar("FoodBarRight", 6);
		levelManager.NutrientLeft = CreateNutrients("NutrientLeft", -6);
		levelManager.NutrientRight = CreateNutrients("NutrientRight", 6);
		levelManager.Player1 = CreatePlayer("Player 1", levelManager.FoodBarLeft, -6);
		levelManager.Player2 = CreatePlayer("Player 2", levelManager.FoodBarRight, 6);

		// At y -4.5 with a box 0.8 high, the button spans y -4.9 to -4.1, just inside the bottom
		// edge at -5.
		GameObject eatNow = Make("EatNow", null, 0, -4.5f, 10);
		Art(eatNow).material.color = Color.green;
		Box(eatNow, 2, 0.8f);
		levelManager.EatNow = eatNow.AddComponent<EatNow>();
		levelManager.EatNow.DisabledButton = new Color(0.5f, 0.5f, 0.5f);

		levelManager.Alien = CreateAlien();
		levelManager.XRay = CreateXRay();
		levelManager.Table = CreateTable();
		levelManager.MyPlate = CreateMyPlate();
		levelManager.ExerciseDisplayLeft = CreateExerciseDisplay("ExerciseDisplayLeft", -6);
		levelManager.ExerciseDisplayRight = CreateExerciseDisplay("ExerciseDisplayRight", 6);

		// Depths in the scene run from the pause panel at 4, these screens at 5 and the cursors at
		// 7, to the play objects at 10 and the fireworks at 12.
		levelManager.CreditsScreen = Make("CreditsScreen", null, 0, 0, 5);
		Art(levelManager.CreditsScreen);
		levelManager.InstructionsScreen = Make("InstructionsScreen", null, 0, 0, 5);
		Art(levelManager.InstructionsScreen);

		// y -5 is the bottom edge of the view, so fireworks start from the bottom of the screen.
		levelManager.fireworks = Make("Fireworks", null, 0, -5, 12).AddComponent<InstantiateFireworks>();
		levelManager.fireworks.FireWork = CreateFireWork();

		GameObject prompt = Make("Prompt", null, 0, 4.3f, 10);
		Art(prompt);
		Art(Make("UI_LevelLabel", prompt, -3, 0, 0));
		levelManager.Prompt = prompt.AddComponent<Prompt>();
	}

	/// <summary>
	/// localPosition is set after parenting, so x, y and z are relative to the parent when there is
	/// one and world coordinates otherwise.
	/// </summary>
	private static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Each call makes its own material named after the object, so tinting one renderer, as
	/// EatNow's green does, leaves every other unchanged.
	/// </summary>
	private static Renderer Art(GameObject go)
	{
		Renderer renderer = go.AddComponent<Renderer>();
		renderer.material = Material(go.name);
		return renderer;
	}

	private static Material Material(string name)
	{
		Material material = new Material();
		material.name = name;
		return material;
	}

	private static Texture2D Texture(string name)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	private static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// Depth is fixed at 1; EatNow's 2 by 0.8 box, for example, covers 144 by 57.6 pixels at 72
	/// pixels a unit.
	/// </summary>
	private static void Box(GameObject go, float width, float height)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
	}

	/// <summary>
	/// Each name gets its own AnimationClip, all of the same length in seconds, so a food's Idle
	/// and Bounce both last 1.
	/// </summary>
	private static Animation Clips(GameObject go, float length, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string name in names)
		{
			AnimationClip clip = new AnimationClip();
			clip.length = length;
			animation.AddClip(clip, name);
		}
		return animation;
	}

	/// <summary>
	/// A food prefab: its first child holds the Idle and Bounce animations and the collider that
	/// the cursor finds it by.
	/// </summary>
	private static void CreateFood(object[] row)
	{
		string name = (string)row[0];
		GameObject go = Make(name, s_Prefabs, 0, 0, 0);
		Food food = go.AddComponent<Food>();
		// Columns and each row are parallel: row[i] goes into the public Food field named
		// Columns[i] by reflection, so the boxed value's type must match that field, e.g. Apple's
		// Cost 4 is a boxed int.
		for (int i = 1; i < row.Length; i++)
		{
			typeof(Food).GetField(Foods.Columns[i]).SetValue(food, row[i]);
		}
		food.NameTextureLeft = Texture(name);
		// Both sides share the one texture object.
		food.NameTextureRight = food.NameTextureLeft;

		GameObject model = Make(name + " Model", go, 0, 0, 0);
		Art(model);
		Clips(model, 1, "Idle", "Bounce");
		// 0.9 by 0.9 units is 64.8 pixels square, a little under one unit.
		Box(model, 0.9f, 0.9f);
		s_Foods[name] = food;
	}

	/// <summary>
	/// The result keeps the order of names, so a level's foods come out in the order it lists them.
	/// </summary>
	private static Food[] FoodList(params string[] names)
	{
		Food[] foods = new Food[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			foods[i] = s_Foods[names[i]];
		}
		return foods;
	}

	/// <summary>
	/// The first argument always becomes Food1 with Quality1 1 and the second Food2 with Quality2
	/// 0; Pair("Apple", "Donut") gives Apple at 1 and Donut at 0.
	/// </summary>
	private static FoodPair Pair(string healthy, string unhealthy)
	{
		FoodPair pair = new FoodPair();
		pair.Food1 = s_Foods[healthy];
		pair.Food2 = s_Foods[unhealthy];
		pair.Quality1 = 1;
		pair.Quality2 = 0;
		return pair;
	}

	private static Exercise[] CreateExercises()
	{
		Exercise[] exercises =
		{
			Make("ArmCircles", s_Prefabs, 0, 0, 0).AddComponent<ExerciseArmCircles>(),
			Make("Dance", s_Prefabs, 0, 0, 0).AddComponent<ExerciseDance>(),
			Make("JogInPlace", s_Prefabs, 0, 0, 0).AddComponent<ExerciseJogInPlace>(),
			Make("Jump", s_Prefabs, 0, 0, 0).AddComponent<ExerciseJump>(),
			Make("JumpingJacks", s_Prefabs, 0, 0, 0).AddComponent<ExerciseJumpingJacks>(),
			Make("Squats", s_Prefabs, 0, 0, 0).AddComponent<ExerciseSquats>(),
			Make("ToeTouches", s_Prefabs, 0, 0, 0).AddComponent<ExerciseToeTouches>()
		};
		// One Success clip is shared by all seven exercises, while each gets its own Good texture
		// and two frame materials named after it, e.g. "Dance 1" and "Dance 2".
		AudioClip success = Clip("Success");
		foreach (Exercise exercise in exercises)
		{
			exercise.MaterialSet = new MaterialSet();
			exercise.MaterialSet.Frame1 = Material(exercise.name + " 1");
			exercise.MaterialSet.Frame2 = Material(exercise.name + " 2");
			exercise.Good = Texture("Good");
			exercise.SuccessSound = success;
		}
		return exercises;
	}

	/// <summary>
	/// A level's object, inactive until started, with its music.
	/// </summary>
	private static T CreateLevel<T>(string name) where T : Level
	{
		GameObject go = Make(name, null, 0, 0, 0);
		// Deactivating before AddComponent means the level's Awake does not run here but when its
		// object is first activated.
		go.SetActive(false);
		T level = go.AddComponent<T>();
		level.Music = Clip(name + " Music");
		return level;
	}

	/// <summary>
	/// A stage under its level, inactive until the level starts it.
	/// </summary>
	private static T CreateStage<T>(Level level, string name) where T : Stage
	{
		// A stage is inactive itself and also sits under an inactive level, so it stays asleep
		// until both are active.
		GameObject go = Make(name, level.gameObject, 0, 0, 0);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	private static LevelIntro CreateIntro(Level level, string message)
	{
		LevelIntro intro = CreateStage<LevelIntro>(level, "LevelIntro");
		intro.Message = message;
		intro.Background = Texture(level.name + " Intro");
		intro.StartSound = Clip("Start");
		return intro;
	}

	private static FoodSelect CreateFoodSelect(Level level, bool showNewFoodButton)
	{
		FoodSelect foodSelect = CreateStage<FoodSelect>(level, "FoodSelect");
		foodSelect.EatNowClick = Clip("Eat Now Click");
		foodSelect.ShowNewFoodButton = showNewFoodButton;
		return foodSelect;
	}

	private static Metabolize CreateMetabolize(Level level, Exercise[] exercises)
	{
		Metabolize metabolize = CreateStage<Metabolize>(level, "Metabolize");
		metabolize.Exercises = exercises;
		metabolize.Music = Clip("Metabolize Music");
		return metabolize;
	}

	/// <summary>
	/// The name is a parameter so Level1 can have LevelOuttro_Win and LevelOuttro_Lose while the
	/// other levels have a single LevelOuttro.
	/// </summary>
	private static LevelOuttro CreateOuttro(Level level, string name, string message)
	{
		LevelOuttro outtro = CreateStage<LevelOuttro>(level, name);
		outtro.Message = message;
		outtro.Background = Texture(level.name + " Outtro");
		return outtro;
	}

	private static Level1 CreateLevel1(Exercise[] exercises)
	{
		Level1 level = CreateLevel<Level1>("Level1");
		level.LevelIntro = CreateIntro(level, "Level 1: feed the alien the healthier food");
		level.FoodSelect = CreateFoodSelect(level, false);
		level.Metabolize = CreateMetabolize(level, exercises);
		level.LevelOuttro_Win = CreateOuttro(level, "LevelOuttro_Win", "Level 1 completed: the alien is rested!");
		level.LevelOuttro_Lose = CreateOuttro(level, "LevelOuttro_Lose", "Level 1 over: the alien is still tired");
		level.FoodPairs = new FoodPair[] { Pair("Apple", "Donut"), Pair("Broccoli", "French Fries"), Pair("Chicken", "Cheeseburger") };
		// Three pairs are offered and NumPairsToCompleteLevel is 2; the alien starts at tired
		// level 2, the middle of its 0 to 4 range.
		level.NumPairsToCompleteLevel = 2;
		level.StartTiredLevel = 2;
		level.LevelPrompt = Texture("Level 1");
		level.TablePromptFoodSelect = Texture("Pick The Healthier Food");
		level.TablePromptMetabolize = Texture("Exercise To Digest");
		return level;
	}

	private static Level2 CreateLevel2(Exercise[] exercises)
	{
		Level2 level = CreateLevel<Level2>("Level2");
		level.LevelIntro = CreateIntro(level, "Level 2: the choices get harder");
		level.FoodSelect = CreateFoodSelect(level, false);
		level.Metabolize = CreateMetabolize(level, exercises);
		level.LevelOuttro = CreateOuttro(level, "LevelOuttro", "Level 2 completed!");
		level.Phase1FoodPairs = new FoodPair[] { Pair("Banana", "Soda") };
		level.Phase2FoodPairs = new FoodPair[] { Pair("Brown Rice", "Donut") };
		// Each phase holds one pair, and Phase1FoodsToEat is 1.
		level.Phase1FoodsToEat = 1;
		level.StartTiredLevel = 2;
		level.LevelPrompt = Texture("Level 2");
		level.TablePromptFoodSelect = Texture("Pick The Healthier Food");
		level.TablePromptMetabolize = Texture("Exercise To Digest");
		return level;
	}

	private static Level3 CreateLevel3(Exercise[] exercises)
	{
		Level3 level = CreateLevel<Level3>("Level3");
		level.LevelIntro = CreateIntro(level, "Level 3: make a balanced meal on the table");
		// Levels 3 and 4 pass true and show the new-food button; levels 1 and 2 pass false.
		level.FoodSelect = CreateFoodSelect(level, true);
		level.Metabolize = CreateMetabolize(level, exercises);
		level.LevelOuttro = CreateOuttro(level, "LevelOuttro", "Level 3 completed!");
		// Six foods, the same count as the BONE_Food slots that CreateTable puts on the tray.
		level.Foods = FoodList("Apple", "Broccoli", "Chicken", "Brown Rice", "Donut", "Soda");
		level.LevelPrompt = Texture("Level 3");
		level.TablePromptFoodSelect = Texture("Make A Meal");
		level.TablePromptMetabolize = Texture("Exercise To Digest");
		return level;
	}

	private static Level4 CreateLevel4(Exercise[] exercises)
	{
		Level4 level = CreateLevel<Level4>("Level4");
		level.LevelIntro = CreateIntro(level, "Level 4: breakfast, lunch and dinner");
		level.FoodSelect = CreateFoodSelect(level, true);
		level.Metabolize = CreateMetabolize(level, exercises);
		level.LevelOuttro = CreateOuttro(level, "LevelOuttro", "Level 4 completed: a whole day of meals!");
		// Three meals of three foods each.
		level.BreakfastFoods = FoodList("Oatmeal", "Banana", "Donut");
		level.LunchFoods = FoodList("Salad", "Chicken", "French Fries");
		level.DinnerFoods = FoodList("Brown Rice", "Broccoli", "Cheeseburger");
		level.LevelPrompt = Texture("Level 4");
		level.TablePromptBreakfast = Texture("Breakfast");
		level.TablePromptLunch = Texture("Lunch");
		level.TablePromptDinner = Texture("Dinner");
		level.TablePromptMetabolize = Texture("Exercise To Digest");
		return level;
	}

	/// <summary>
	/// The pause panel with its border and its ten menu buttons, which Pause lays out itself.
	/// </summary>
	private static Pause CreatePause()
	{
		GameObject go = Make("Pause", null, 0, 0, 4);
		Art(Make("UI_PauseBorder", go, 0, 0, 0));
		Pause pause = go.AddComponent<Pause>();
		pause.Open = Clip("Pause Open");
		pause.Music = Clip("Pause Music");
		pause.Level1 = Make("Play Level 1", go, 0, 0, 0).AddComponent<Button>();
		pause.Level2 = Make("Play Level 2", go, 0, 0, 0).AddComponent<Button>();
		pause.Level3 = Make("Play Level 3", go, 0, 0, 0).AddComponent<Button>();
		pause.Level4 = Make("Play Level 4", go, 0, 0, 0).AddComponent<Button>();
		pause.Easy = Make("Easy", go, 0, 0, 0).AddComponent<Button>();
		pause.Medium = Make("Medium", go, 0, 0, 0).AddComponent<Button>();
		pause.Hard = Make("Hard", go, 0, 0, 0).AddComponent<Button>();
		pause.MouseMode = Make("Mouse Mode", go, 0, 0, 0).AddComponent<Button>();
		pause.ReturnToGame = Make("Return To Game", go, 0, 0, 0).AddComponent<Button>();
		pause.QuitGame = Make("Quit Game", go, 0, 0, 0).AddComponent<Button>();
		return pause;
	}

	private static FoodBar CreateFoodBar(string name, float x)
	{
		GameObject go = Make(name, null, x, 0, 10);
		Art(go);
		Box(go, 3, 4);
		// BONE_Food_Center has no components; it only marks a position at the bar's centre.
		Make("BONE_Food_Center", go, 0, 0, 0);
		Art(Make("PlayerActiveBorder", go, 0, 0, 0.1f));
		return go.AddComponent<FoodBar>();
	}

	private static GameObject CreateNutrients(string name, float x)
	{
		GameObject go = Make(name, null, x, 3.2f, 10);
		// Seven rows: row i sits at y 0.8 - 0.25 i, so the food name is at 0.8 and saturated fat,
		// i = 6, at -0.7; with the group at y 3.2 that is world y 4.0 down to 2.5.
		string[] children = { "Nutrient_FoodName", "NutrientBar_Protein", "NutrientBar_Carbs", "NutrientBar_Fiber", "NutrientBar_VitMin", "NutrientBar_Fat", "NutrientBar_Fat_SAT" };
		for (int i = 0; i < children.Length; i++)
		{
			Art(Make(children[i], go, 0, 0.8f - i * 0.25f, 0));
		}
		return go;
	}

	/// <summary>
	/// A player with its cursor and new-food button; the cursor places itself under the hand.
	/// </summary>
	private static Player CreatePlayer(string name, FoodBar foodBar, float x)
	{
		// The player object stays at the origin; x places only its NewFood button.
		GameObject go = Make(name, null, 0, 0, 0);
		Player player = go.AddComponent<Player>();
		player.Name = name;
		player.FoodBar = foodBar;
		player.Pickup = Clip("Pickup");
		player.Drop = Clip("Drop");

		// The cursor is a root object, not a child of the player, at depth 7 so it sits nearer
		// than the play objects at 10.
		GameObject cursor = Make(name + " Cursor", null, 0, 0, 7);
		Art(cursor);
		Art(Make("CursorPROGRESS", cursor, 0, 0, 0));
		Art(Make("CursorTandemIndicator", cursor, 0, 0, 0));
		player.Cursor = cursor.AddComponent<Cursor>();
		player.Cursor.CursorOpen = Material("Cursor Open");
		player.Cursor.CursorClosed = Material("Cursor Closed");
		player.Cursor.CursorDisabled = Material("Cursor Disabled");

		GameObject newFood = Make(name + " NewFood", null, x, -3.5f, 10);
		Art(newFood);
		Box(newFood, 2, 1);
		player.NewFood = newFood.AddComponent<NewFood>();
		return player;
	}

	/// <summary>
	/// The alien with its mouth, the hover target that takes food, and its rig down to the jaw.
	/// </summary>
	private static Alien CreateAlien()
	{
		GameObject go = Make("Alien", null, 0, 1, 11);
		Art(go);
		Alien alien = go.AddComponent<Alien>();
		// Local (0, 0.5, -1) under the alien at (0, 1, 11) puts the mouth at world (0, 1.5, 10),
		// one unit nearer than the body.
		alien.Mouth = Make("Mouth", go, 0, 0.5f, -1);
		Box(alien.Mouth, 2, 1.5f);

		// Each name becomes the child of the one before, starting from the alien: ALIEN sits 1
		// below its parent and each of the eleven bones after it 0.15 above its own, so the jaw
		// ends at -1 + 11 × 0.15 = 0.65 from the alien, world y 1.65.
		GameObject bone = go;
		foreach (string name in "ALIEN/AlienRig_Pelvis/AlienRig_Spine1/AlienRig_Spine2/AlienRig_Spine3/AlienRig_Spine4/AlienRig_Chest/AlienRig_Neck1/AlienRig_Neck2/AlienRig_Neck3/AlienRig_Head/AlienRig_Jaw".Split('/'))
		{
			bone = Make(name, bone, 0, name == "ALIEN" ? -1 : 0.15f, 0);
		}
		return alien;
	}

	/// <summary>
	/// The x-ray of the alien's gut, hidden until the alien metabolizes: a particle that runs along
	/// a path and the spiral that SlowMetabolize slows.
	/// </summary>
	private static XRay CreateXRay()
	{
		GameObject go = Make("XRay", null, 0, 0.5f, 10.5f);
		// Alien.StartMetabolize activates this object and StopMetabolize deactivates it.
		go.SetActive(false);
		XRay xRay = go.AddComponent<XRay>();
		Transform[] path = new Transform[3];
		for (int i = 0; i < path.Length; i++)
		{
			// Point i is at local (0.3 (i - 1), 0.5 - 0.5 i): (-0.3, 0.5), (0, 0) and (0.3, -0.5),
			// a diagonal from upper left to lower right, all 2.5 deep.
			path[i] = Make("MetabolizePath" + (i + 1), go, 0.3f * (i - 1), 0.5f - 0.5f * i, 2.5f).transform;
		}
		GameObject particle = Make("MetabolizeParticle", go, 0, 0, 0);
		particle.AddComponent<ParticleEmitter>();
		// The particle gets the three path points in the order made above.
		particle.AddComponent<MetabolizeParticle>().path = path;
		GameObject spiral = Make("MetabolizeSpiral", go, 0, 0, 0);
		Art(spiral);
		Clips(spiral, 2, "MetabolizeSpiral");
		spiral.AddComponent<SlowMetabolize>();
		return xRay;
	}

	/// <summary>
	/// The table: its tray, which the cursor finds it by, holds the six food slots.
	/// </summary>
	private static Table CreateTable()
	{
		GameObject go = Make("Table", null, 0, -3, 10);
		GameObject tray = Make("FoodTray", go, 0, 0, 0);
		Art(tray);
		Box(tray, 6.5f, 1.5f);
		Clips(tray, 0.5f, "FoodTray Move");
		// Slot i is at x -2.5 + i, so the six slots run from -2.5 to 2.5 one unit apart, inside
		// the tray's 6.5-wide box (-3.25 to 3.25).
		for (int i = 0; i < 6; i++)
		{
			Make("BONE_Food0" + (i + 1), tray, -2.5f + i, 0, 0);
		}
		return go.AddComponent<Table>();
	}

	/// <summary>
	/// The plate chart, whose four materials are the food groups in the order MyPlate fills them.
	/// </summary>
	private static MyPlate CreateMyPlate()
	{
		GameObject go = Make("MyPlate", null, 6, -3, 10);
		GameObject plate = Make("UI_MyPlate", Make("PlacementOFFSET", go, 0, 0, 0), 0, 0, 0);
		Clips(plate, 0.5f, "MyPlate Move");
		MyPlate myPlate = go.AddComponent<MyPlate>();
		myPlate.FruitMaterial = Material("Fruit");
		myPlate.ProteinMaterial = Material("Protein");
		myPlate.VegetableMaterial = Material("Vegetable");
		myPlate.GrainMaterial = Material("Grain");
		Renderer chart = Make("UI_MyPlate_Chart", plate, 0, 0, 0).AddComponent<Renderer>();
		// The chart holds the same material objects as MyPlate's four fields, so changing one
		// through MyPlate changes the chart's.
		chart.materials = new Material[] { myPlate.FruitMaterial, myPlate.ProteinMaterial, myPlate.VegetableMaterial, myPlate.GrainMaterial };
		return myPlate;
	}

	private static ExerciseDisplay CreateExerciseDisplay(string name, float x)
	{
		GameObject go = Make(name, null, x, 2, 9);
		Art(Make("UI_Exercise_Display", go, 0, 0, 0));
		// The status sits 0.1 nearer than the display it overlays.
		Art(Make("UI_Exercise_Status", go, 0, 0, -0.1f));
		return go.AddComponent<ExerciseDisplay>();
	}

	/// <summary>
	/// A rocket prefab: the trail flies up until it passes the explosion's height, where it bursts.
	/// </summary>
	private static GameObject CreateFireWork()
	{
		GameObject go = Make("FireWork", s_Prefabs, 0, 0, 0);
		go.AddComponent<AudioSource>();
		FireWork fireWork = go.AddComponent<FireWork>();
		fireWork.whistle = Clip("Whistle");
		fireWork.boom = Clip("Boom");
		fireWork.trail = Make("Trail", go, 0, 0, 0);
		fireWork.trail.AddComponent<Rigidbody>();
		fireWork.trail.AddComponent<ParticleEmitter>();
		// 7 above the rocket's origin; launched from the fireworks object at y -5, that is world y
		// 2.
		fireWork.explosion = Make("Explosion", go, 0, 7, 0);
		// The explosion starts with emit off.
		fireWork.explosion.AddComponent<ParticleEmitter>().emit = false;
		return go;
	}
}
