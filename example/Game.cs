// Plays the Unity host's part: registers blank placeholder assets, builds the five scenes in code and
// runs the commands read from standard input (wait SECONDS, press KEY, axis NAME VALUE, show).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Cheese prefabs in the order of shapes. BuildMain hands indexes 0 to 4 to the square, star,
	/// heart, circle and triangle fields, so index 0 (path "Prefabs/Cheese") is the square.
	/// </summary>
	private static GameObject[] cheeses;
	private static GameObject dropZone;
	/// <summary>
	/// Glow prefabs use the same index order as cheeses, each placed at the matching entry of
	/// holes.
	/// </summary>
	private static GameObject[] glows;
	/// <summary>
	/// noMarkers[p - 1] belongs to player p.
	/// </summary>
	private static GameObject[] noMarkers;

	/// <summary>
	/// Setup must run first, because LoadLevel only records the name as pending and the Step below
	/// builds Splash from the level registered there. Input is read until the stream ends, one
	/// command per line.
	/// </summary>
	public static void Main()
	{
		Setup();
		Application.LoadLevel("Splash");
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Setup()
	{
		// Eleven sprites: bar_0, bar_10 and so on up to bar_100.
		for (int percent = 0; percent <= 100; percent += 10) Engine.RegisterAsset("Textures/Bar/bar_" + percent, new Sprite { name = "bar_" + percent });
		Engine.RegisterAsset("Textures/mouse_front_pickup", new Sprite { name = "mouse_front_pickup" });
		// shapes, places and holes are parallel arrays indexed by i. The empty suffix gives the
		// plain paths "Prefabs/Cheese" and "Prefabs/Glow".
		string[] shapes = { "", "_star", "_heart", "_circle", "_triangle" };
		Vector3[] places = { new Vector3(6, 3, 0), new Vector3(6, -3.5f, 0), new Vector3(-8, -4, 0), new Vector3(-8, 4, 0), new Vector3(-2, -4, 0) };
		Vector3[] holes = { new Vector3(2.3f, 1.85f, 2), new Vector3(2.1f, -1.5f, 2), new Vector3(-5.4f, -1.28f, 2), new Vector3(-5.55f, 2.3f, 2), new Vector3(0.1f, 4.2f, 2) };
		cheeses = new GameObject[5];
		glows = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			cheeses[i] = Asset("Prefabs/Cheese" + shapes[i], "Cheese", places[i]);
			cheeses[i].AddComponent<Cheese>();
			cheeses[i].AddComponent<Rigidbody2D>();
			// With a trigger collider, overlaps send OnTriggerEnter2D and OnTriggerExit2D instead
			// of OnCollisionEnter2D.
			cheeses[i].AddComponent<Collider2D>().isTrigger = true;
			glows[i] = Asset("Prefabs/Glow" + shapes[i], "Untagged", holes[i]);
			glows[i].AddComponent<AlphaPulse>();
		}
		// It is neither registered as an asset nor placed in the scene. It reaches the game only
		// through GameController.dropZonePrefab.
		dropZone = new GameObject("DropZone") { tag = "DropZone" };
		dropZone.AddComponent<Collider2D>().isTrigger = true;
		foreach (string button in new[] { "button_a", "button_b", "button_x", "button_y", "everyone" }) Asset("Prefabs/" + button, "Button", Vector3.zero);
		noMarkers = new GameObject[4];
		for (int player = 1; player <= 4; player++)
		{
			Asset("Prefabs/p" + player, "PlayerButton", Vector3.zero);
			// Player p's marker sits at x = -9 + 2p, so players 1 to 4 get -7, -5, -3 and -1, all
			// at y 5.
			noMarkers[player - 1] = Asset("Prefabs/p" + player + "_no", "Untagged", new Vector3(-9 + 2 * player, 5, 0));
		}
		Asset("Prefabs/KingMouse", "Untagged", Vector3.zero).AddComponent<Animator>();
		Asset("Prefabs/KingMouse2", "Untagged", Vector3.zero).AddComponent<Animator>();
		Engine.RegisterLevel("Splash", BuildSplash);
		Engine.RegisterLevel("Intro", BuildIntro);
		Engine.RegisterLevel("MainMenu", BuildMainMenu);
		Engine.RegisterLevel("Main", BuildMain);
		Engine.RegisterLevel("Credits", () => Place("CreditsController", "Untagged", Vector3.zero).AddComponent<CreditsController>());
	}

	public static void Run(string line)
	{
		// A blank line splits into no words and matches no branch, so it is skipped without a
		// message.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 2 && word[0] == "wait" && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			// Seconds become whole frames at the fixed 1/60 step. "wait 0.5" runs 30 frames, "wait
			// 0.005" rounds 0.3 down to 0 and runs none, and a negative wait also runs none.
			for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--) Engine.Step();
		}
		else if (word.Length == 2 && word[0] == "press" && Enum.TryParse(word[1], out KeyCode key) && Enum.IsDefined(key))
		{
			// Enum.TryParse also accepts numbers such as "99", which IsDefined then rejects. The
			// single Step is needed because pressed keys are cleared at the end of every Step, so
			// GetKeyDown sees the key for exactly this one frame.
			Engine.Press(key);
			Engine.Step();
		}
		else if (word.Length == 3 && word[0] == "axis" && float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
		{
			// No frame runs here. The value stays until another axis command for the same name,
			// and scripts first read it during the next wait or press.
			Engine.SetAxis(word[1], value);
		}
		else if (word.Length == 1 && word[0] == "show")
		{
			Console.Write(Engine.Dump());
		}
		else if (word.Length > 0)
		{
			Console.WriteLine("Unknown command: " + line);
		}
	}

	/// <summary>
	/// Makes a prefab named after the last path segment, so "Prefabs/Cheese_star" gives
	/// "Cheese_star", with a sprite of the same name. It is registered for Resources.Load but not
	/// added to the scene, so Find and FindGameObjectsWithTag do not see it until it is
	/// instantiated.
	/// </summary>
	private static GameObject Asset(string path, string tag, Vector3 position)
	{
		GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { tag = tag };
		prefab.transform.position = position;
		prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = prefab.name };
		Engine.RegisterAsset(path, prefab);
		return prefab;
	}

	/// <summary>
	/// Unlike Asset, the object joins the current scene at once. It is cleared again at the next
	/// level load, so it is only called from the level builders.
	/// </summary>
	private static GameObject Place(string name, string tag, Vector3 position)
	{
		GameObject gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.position = position;
		Engine.AddToScene(gameObject);
		return gameObject;
	}

	private static void BuildSplash()
	{
		GameObject logo = Place("Logo", "Untagged", Vector3.zero);
		logo.AddComponent<SpriteRenderer>();
		logo.AddComponent<FadeIn>().time = 1;
		logo.AddComponent<FadeOut>();
		logo.AddComponent<SplashLogoController>();
	}

	private static void BuildIntro()
	{
		GameObject textBox = Place("TextBox", "Untagged", Vector3.zero);
		textBox.AddComponent<Text>();
		Place("IntroRenderer", "Untagged", Vector3.zero).AddComponent<IntroRenderer>().mTextBoxText = textBox;
	}

	private static void BuildMainMenu()
	{
		Place("MainMenuController", "Untagged", Vector3.zero).AddComponent<MainMenuController>();
		for (int player = 1; player <= 4; player++)
		{
			// Arrows sit at x = -4.5 + 3p, giving 1.5, 4.5, 7.5 and 10.5 for players 1 to 4.
			GameObject arrow = Place("Arrow" + player, "Untagged", new Vector3(-4.5f + 3 * player, 0, 0));
			arrow.AddComponent<Arrow>().iPlayer = player;
			arrow.AddComponent<Rigidbody2D>();
		}
	}

	private static void BuildMain()
	{
		GameController game = Place("GameController", "Untagged", Vector3.zero).AddComponent<GameController>();
		game.cheeseSquarePrefab = cheeses[0];
		game.cheeseStarPrefab = cheeses[1];
		game.cheeseHeartPrefab = cheeses[2];
		game.cheeseCirclePrefab = cheeses[3];
		game.cheeseTrianglePrefab = cheeses[4];
		game.dropZonePrefab = dropZone;
		// The mouse is built outside the scene and added only after HoldBar is parented to it.
		// AddToScene walks the children present at that moment, so a child attached later would
		// not join the scene.
		GameObject mouse = new GameObject("Mouse") { tag = "Player" };
		game.gPlayer = mouse;
		PlayerController player = mouse.AddComponent<PlayerController>();
		player.fSpeed = 1;
		player.iFailuresForDizzy = 3;
		player.glowSquarePrefab = glows[0];
		player.glowStarPrefab = glows[1];
		player.glowHeartPrefab = glows[2];
		player.glowCirclePrefab = glows[3];
		player.glowTrianglePrefab = glows[4];
		player.p1NoPrefab = noMarkers[0];
		player.p2NoPrefab = noMarkers[1];
		player.p3NoPrefab = noMarkers[2];
		player.p4NoPrefab = noMarkers[3];
		mouse.AddComponent<Animator>();
		mouse.AddComponent<SpriteRenderer>();
		mouse.AddComponent<Rigidbody2D>();
		mouse.AddComponent<Collider2D>();
		GameObject holdBar = new GameObject("HoldBar");
		// The parent setter keeps the world position, so HoldBar ends up with a local offset of
		// 1.2 above the mouse (placed at the origin) and moves with it.
		holdBar.transform.position = new Vector3(0, 1.2f, 0);
		holdBar.transform.parent = mouse.transform;
		holdBar.AddComponent<HoldBarController>();
		holdBar.AddComponent<SpriteRenderer>();
		Engine.AddToScene(mouse);
		player.gArrow1 = Place("Pointer1", "Untagged", Vector3.zero);
		player.gArrow2 = Place("Pointer2", "Untagged", Vector3.zero);
		player.gArrow3 = Place("Pointer3", "Untagged", Vector3.zero);
		player.gArrow4 = Place("Pointer4", "Untagged", Vector3.zero);
		GameObject flash = Place("Flash", "Untagged", Vector3.zero);
		flash.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		flash.AddComponent<AlphaPulse>();
		Place("Main Camera", "Untagged", new Vector3(0, 0, -10)).AddComponent<CameraController>();
		// Neither Danger nor the mouse has a trigger collider, so their contact sends
		// OnCollisionEnter2D. With both radii at 0.5, contact starts once their centres are less
		// than 1 apart.
		Place("Danger", "Danger", new Vector3(8, 0, 0)).AddComponent<Collider2D>();
	}
}
