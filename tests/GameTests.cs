/*
 * Drives the game's scenes end to end by feeding text commands ("axis", "wait", "press") to
 * Game.Run and then checking scene objects, sprite colours and the text of Engine.Dump. Game.Setup
 * runs once, and every test then calls Load, which sets the static player count, zeroes the axes
 * and loads a level before any commands are sent. Walk, Lift and Deliver build on one another and
 * use the Route table to move the mouse to each cheese and then to its hole. The tests share
 * static engine state, so the assembly attribute turns off parallel runs.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// One row per cheese index. Columns 0 and 1 are Horizontal1 and Vertical1 walk times that take
	/// a lone mouse from the start to that cheese, and columns 2 and 3 take it on to the cheese's
	/// hole. The sign gives the axis direction and the size gives the seconds.
	/// </summary>
	private static readonly float[,] Route =
	{
		{ 1.5f, 0.75f, -0.9f, -0.3f },
		{ 0.9f, -1.325f, -0.975f, 0.5f },
		{ -2.525f, -0.625f, 0.65f, 0.675f },
		{ -0.65f, 1.325f, 0.6f, -0.4f },
		{ 0.9f, -1.6f, 0.5f, 2.05f },
	};

	/// <summary>
	/// Runs once, before the first test touches the engine.
	/// </summary>
	static GameTests()
	{
		Game.Setup();
	}

	private static void Load(string level, int players = 1)
	{
		// Set on every load because a menu test changes this static to the joined count, and later
		// tests would otherwise inherit that value.
		GameController.MAX_PLAYERS = players;
		// Clears axes a previous test may have left held, so the mouse starts at rest.
		foreach (string axis in new[] { "Horizontal1", "Vertical1", "Horizontal2" }) Engine.SetAxis(axis, 0);
		Application.LoadLevel(level);
		// Steps once after loading so the new level is in place before the test issues commands.
		Engine.Step();
	}

	private static void Play(params string[] commands)
	{
		foreach (string command in commands) Game.Run(command);
	}

	private static void Walk(string axis, float seconds)
	{
		// For example, -0.9 becomes "axis Horizontal1 -1", "wait 0.9", "axis Horizontal1 0".
		// InvariantCulture keeps the decimal point a dot.
		Play("axis " + axis + " " + Math.Sign(seconds), "wait " + Math.Abs(seconds).ToString(CultureInfo.InvariantCulture), "axis " + axis + " 0");
	}

	private static void Press(string key, int times)
	{
		for (int i = 0; i < times; i++) Play("press " + key);
	}

	private static void WalkToCheese(int cheese)
	{
		Walk("Horizontal1", Route[cheese, 0]);
		Walk("Vertical1", Route[cheese, 1]);
	}

	private static void Lift(int cheese)
	{
		WalkToCheese(cheese);
		// Ten presses lift a cheese for one player; nine do not, as the lifting test shows. With
		// two players it takes twenty.
		Press("Space", 10);
		Play("wait 1.1");
	}

	private static void Deliver(int cheese)
	{
		Lift(cheese);
		Walk("Horizontal1", Route[cheese, 2]);
		Walk("Vertical1", Route[cheese, 3]);
		// The last wait lets the hold run out, so the cheese drops where the mouse now stands, on
		// its hole.
		Play("wait 4");
	}

	private static string Line(string name)
	{
		// Finds the first dump line for the named object. Returns null when no line matches.
		return Engine.Dump().Split('\n').FirstOrDefault(line => line.TrimStart().StartsWith(name + " ["));
	}

	private static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	private static string[] Prompts(string tag)
	{
		// Sorted so that index 0 picks the same prompt on every run.
		return GameObject.FindGameObjectsWithTag(tag).Select(g => g.name).OrderBy(n => n).ToArray();
	}

	private static string HoldingPress(bool right)
	{
		// The second character of the first player-button prompt's name is used as the joystick
		// number.
		string player = Prompts("PlayerButton")[0].Substring(1, 1);
		// The eighth character of the first button prompt's name is looked up in "abxy" to give a
		// button index from 0 to 3.
		int button = "abxy".IndexOf(Prompts("Button")[0][7]);
		// A wrong press uses the next button round, so index 3 becomes 0.
		return "press Joystick" + player + "Button" + (right ? button : (button + 1) % 4);
	}

	private static float Alpha(string name)
	{
		return GameObject.Find(name).GetComponent<SpriteRenderer>().color.a;
	}

	[Fact]
	public void SplashFadesTheLogoInAndOutThenLoadsIntro()
	{
		Load("Splash");
		SpriteRenderer logo = GameObject.Find("Logo").GetComponent<SpriteRenderer>();
		Play("wait 0.4");
		Assert.Equal(0, logo.color.r);
		Play("wait 1.2");
		Assert.Equal(1, logo.color.r);
		Play("wait 2.5");
		Assert.Equal(0, logo.color.r);
		Play("wait 0.5");
		Assert.NotNull(GameObject.Find("IntroRenderer"));
	}

	[Fact]
	public void IntroTypesFiveLinesOnePressEachThenLoadsMainMenu()
	{
		Load("Intro");
		Text text = GameObject.Find("TextBox").GetComponent<Text>();
		Play("wait 0.5");
		Assert.Equal("I'VE BEEN", text.text.TrimEnd());
		Play("wait 2");
		Assert.Equal("I'VE BEEN TRAVELLING FOR MANY MONTHS NOW...", text.text);
		Play("press Space", "wait 0.2");
		Assert.StartsWith("ACR", text.text);
		// Only 0.2 s after the press, the next line has typed fewer than six characters.
		Assert.True(text.text.Length < 6);
		Play("wait 4", "press Joystick2Button0", "wait 4", "press Joystick3Button0", "wait 4", "press Joystick4Button0", "wait 4");
		Assert.StartsWith("TO GIVE MY SMALL KINGDOM", text.text);
		Play("press Space", "wait 0.1");
		Assert.NotNull(GameObject.Find("MainMenuController"));
	}

	[Fact]
	public void IntroIgnoresAPressBeforeTheLineIsWhole()
	{
		Load("Intro");
		Play("wait 1", "press Space", "wait 2");
		Assert.Equal("I'VE BEEN TRAVELLING FOR MANY MONTHS NOW...", GameObject.Find("TextBox").GetComponent<Text>().text);
	}

	[Fact]
	public void MainMenuJoinsPlayersAndStartsMainWithTheirCount()
	{
		Load("MainMenu", 4);
		float x = At("Arrow1").x;
		Play("press Space", "axis Horizontal1 1", "wait 0.5", "axis Horizontal1 0");
		// 0.5 s of full axis moves the arrow 1.5 units, rounded to one decimal.
		Assert.Equal(x + 1.5f, At("Arrow1").x, 1);
		Play("press Joystick3Button0", "press P", "wait 0.1");
		Assert.NotNull(GameObject.Find("GameController"));
		Assert.Equal(2, GameController.MAX_PLAYERS);
	}

	[Fact]
	public void StartFromAPlayerWhoHasNotJoinedDoesNothing()
	{
		Load("MainMenu");
		// Player 1 joins only after P, and the start press comes from joystick 2, which has not
		// joined.
		Play("press P", "press Space", "press Joystick2Button7", "wait 0.1");
		Assert.NotNull(GameObject.Find("MainMenuController"));
	}

	[Fact]
	public void MouseMovesWithTheSumOfAllAxesScaledByPlayersAndStopsAtTheEdge()
	{
		Load("Main", 2);
		Assert.Equal(5, Prompts("Cheese").Length);
		Assert.Equal(5, Prompts("DropZone").Length);
		Play("axis Horizontal1 -1", "axis Horizontal2 -1", "wait 0.5");
		// Two players both pushing -1 for 0.5 s end at -√2, about -1.41.
		Assert.Equal(-MathF.Sqrt(2), At("Mouse").x, 1);
		Assert.True(GameObject.Find("Mouse").transform.localScale.x < 0);
		Assert.True(At("Pointer1").x < At("Mouse").x && At("Pointer2").x < At("Mouse").x);
		Assert.Contains("Walking=True", Line("Mouse"));
		Play("wait 6");
		// At that speed, six more seconds would go far past -9, so the mouse is held at the edge.
		Assert.Equal(-9, At("Mouse").x, 0);
	}

	[Fact]
	public void TouchingACheeseAndPressingItsButtonLiftsIt()
	{
		Load("Main");
		WalkToCheese(0);
		Assert.Equal(2, Prompts("Button").Length);
		Assert.Contains("everyone(Clone)", Prompts("Button"));
		// Nine presses leave the cheese on the floor. The tenth press lifts it.
		Press("Space", 9);
		Play("wait 1.1");
		Assert.NotNull(GameObject.Find("Cheese(Clone)"));
		Play("press Space", "wait 1.1");
		Assert.Null(GameObject.Find("Cheese(Clone)"));
		Assert.Contains("HoldingCheese=True", Line("Mouse"));
	}

	[Fact]
	public void PressesToLiftScaleWithPlayers()
	{
		Load("Main", 2);
		Walk("Horizontal1", 3);
		Walk("Vertical1", 1.5f);
		// Twice the Route row 0 times reach the same cheese with two players, and nineteen presses
		// are one short of the twenty needed.
		Press("Space", 19);
		Play("wait 1.1");
		Assert.NotNull(GameObject.Find("Cheese(Clone)"));
		Play("press Space", "wait 1.1");
		Assert.Null(GameObject.Find("Cheese(Clone)"));
	}

	[Fact]
	public void WalkingOffACheeseCancelsThePickUp()
	{
		Load("Main");
		WalkToCheese(0);
		Press("Space", 5);
		Walk("Vertical1", -1);
		Assert.Empty(Prompts("Button"));
		// These presses come with no prompt on screen, and the five earlier ones do not carry
		// over.
		Press("Space", 10);
		Play("wait 1.1");
		Assert.NotNull(GameObject.Find("Cheese(Clone)"));
	}

	[Fact]
	public void HoldingDrainsTheBarTheRightPressRefillsItAndTheCheeseDropsAtTheEnd()
	{
		Load("Main");
		Lift(0);
		Assert.Contains("sprite bar_100", Line("HoldBar"));
		Assert.InRange(Alpha("Glow(Clone)"), 0.5f, 0.75f);
		Play("wait 2");
		// 2 s takes the bar from 100 to 60, which is 20 points a second.
		Assert.Contains("sprite bar_60", Line("HoldBar"));
		GameObject prompt = GameObject.FindGameObjectsWithTag("Button")[0];
		Play(HoldingPress(true));
		Assert.Contains("sprite bar_100", Line("HoldBar"));
		Assert.DoesNotContain(prompt, GameObject.FindGameObjectsWithTag("Button"));
		Walk("Horizontal1", -0.5f);
		Play("wait 5");
		Assert.Contains("sprite bar_0", Line("HoldBar"));
		// The cheese lands where the mouse stopped, x ≈ 4.0.
		Assert.Equal(4, At("Cheese(Clone)").x, 1);
		Assert.Null(GameObject.Find("Glow(Clone)"));
	}

	[Fact]
	public void WrongHoldingPressesCostTimeShowMarkersAndTheThirdMakesDizzy()
	{
		Load("Main");
		Lift(0);
		PlayerController mouse = GameObject.Find("Mouse").GetComponent<PlayerController>();
		float bar = mouse.fHoldingBar;
		Play(HoldingPress(false));
		// A wrong press costs 0.3 of the bar, plus that frame's normal drain.
		Assert.Equal(bar - 0.3f - Time.deltaTime, mouse.fHoldingBar, 3);
		Assert.NotNull(GameObject.Find("p1_no(Clone)"));
		Play(HoldingPress(false), HoldingPress(false));
		Assert.Contains("Dizzy=True", Line("Mouse"));
		// The third wrong press brings dizziness and also removes the wrong-press marker.
		Assert.Null(GameObject.Find("p1_no(Clone)"));
	}

	[Fact]
	public void BumpingDangerMakesTheMouseDizzyForTenSecondsWithInvertedSteering()
	{
		Load("Main");
		Walk("Horizontal1", 1.8f);
		Assert.Contains("Dizzy=True", Line("Mouse"));
		float x = At("Mouse").x;
		Walk("Horizontal1", 0.5f);
		// Pushing +1 while dizzy moves the mouse 2 units the other way.
		Assert.Equal(x - 2, At("Mouse").x, 1);
		Assert.NotEqual(0, At("Main Camera").y);
		Play("wait 10");
		Assert.Contains("Dizzy=False", Line("Mouse"));
		Assert.Equal(0, At("Main Camera").y);
	}

	[Fact]
	public void ACheeseDroppedOnItsHoleSnapsToItAndCannotBeLiftedAgain()
	{
		Load("Main");
		Deliver(0);
		// Vector3.ToString gives two decimals, so this is the hole's exact snapped position.
		Assert.Equal("(2.30, 1.85, 0.00)", At("Cheese(Clone)").ToString());
		Assert.Empty(Prompts("Button"));
	}

	[Fact]
	public void ACheeseDroppedOnAnotherHoleStaysPickable()
	{
		Load("Main");
		Lift(0);
		Walk("Horizontal1", -0.975f);
		Walk("Vertical1", -1.125f);
		Play("wait 4");
		// Dropped away from its own hole, the cheese stays at the mouse and shows a lift prompt
		// again.
		Assert.Equal(At("Mouse").ToString(), At("Cheese(Clone)").ToString());
		Assert.Contains("everyone(Clone)", Prompts("Button"));
	}

	[Fact]
	public void TheFifthDeliveryCrownsTheKingMouseAndLeadsToCredits()
	{
		Load("Main");
		// Delivers cheeses 0 to 4 in Route order. The fifth delivery starts the ending.
		for (int cheese = 0; cheese < 5; cheese++) Deliver(cheese);
		Play("wait 0.5");
		Assert.True(Alpha("Flash") > 0);
		Play("wait 2");
		// The king's animation is paused 2.5 s in and runs again 3 s later.
		Assert.Contains("animator speed 0", Line("KingMouse(Clone)"));
		Play("wait 3");
		Assert.Contains("animator speed 1", Line("KingMouse(Clone)"));
		Play("wait 4");
		Assert.Null(GameObject.Find("KingMouse(Clone)"));
		Assert.NotNull(GameObject.Find("KingMouse2(Clone)"));
		Assert.True(Prompts("Cheese").Length > 5);
		Play("wait 2", "press Space", "wait 0.1");
		Assert.NotNull(GameObject.Find("CreditsController"));
	}

	[Fact]
	public void CreditsReturnToTheMainMenuOnlyAfterTwoSeconds()
	{
		Load("Credits");
		Play("wait 1.5", "press Space", "wait 0.1");
		Assert.NotNull(GameObject.Find("CreditsController"));
		// The press at 1.5 s is ignored. The press at 2.1 s from joystick 3 returns to the menu,
		// even though only one player was loaded.
		Play("wait 0.5", "press Joystick3Button7", "wait 0.1");
		Assert.NotNull(GameObject.Find("MainMenuController"));
	}

	[Fact]
	public void EffectComponentsChangeTheirObjectOnceSetGoing()
	{
		Load("Credits");
		GameObject effects = new GameObject("Effects");
		effects.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		effects.transform.position = new Vector3(5, 0, 0);
		AlphaPulse alpha = effects.AddComponent<AlphaPulse>();
		SizePulse size = effects.AddComponent<SizePulse>();
		effects.AddComponent<FloatEffect>();
		effects.AddComponent<WarningDialog>();
		GameObject shaken = new GameObject("Shaken");
		shaken.transform.parent = effects.transform;
		ScreenShake shake = shaken.AddComponent<ScreenShake>();
		GameObject doomed = new GameObject("Doomed");
		doomed.AddComponent<Destroy>().destroyTimer = 1;
		Engine.AddToScene(effects);
		Engine.AddToScene(doomed);
		alpha.Pulse(1, false);
		size.Pulse(1, false, 0.5f, 2);
		shake.StartShake(1, 0.5f);
		Play("wait 0.5");
		// The alpha pulse over 1 s is halfway, 0 to 0.5, after 0.5 s.
		Assert.Equal(0.5f, Alpha("Effects"), 1);
		Assert.Equal(1.5f, effects.transform.localScale.y, 1);
		Assert.True(At("Effects").y < 0);
		Vector3 shook = At("Shaken");
		Play("wait 0.1");
		Assert.NotEqual(shook.ToString(), At("Shaken").ToString());
		// The child's offset from its parent, with the z of -4 added back, stays within 0.6 of
		// zero while shaking.
		Assert.True((At("Shaken") - At("Effects") + new Vector3(0, 0, 4)).magnitude < 0.6f);
		// A negative strength must still keep the offset inside the same bound.
		shake.StartShake(-100, 0.5f);
		Play("wait 0.1");
		Assert.True((At("Shaken") - At("Effects") + new Vector3(0, 0, 4)).magnitude < 0.6f);
		Play("wait 0.5");
		// By now about 1.2 s have passed, which is past the 1 s destroyTimer.
		Assert.Null(GameObject.Find("Doomed"));
		Play("wait 4");
		// By about 5.2 s the Effects object itself has been destroyed.
		Assert.Null(GameObject.Find("Effects"));
	}
}
