/*
 * Sets up a level by spawning five cheeses and five drop zones, counts deliveries that other code
 * reports, and starts a timed win sequence once five have been delivered. The win sequence is a
 * chain of Invoke calls, each step scheduling the next: a flash, the king appears frozen, then
 * animates, a second flash, a sprite swap with falling cheese, and finally a button press that
 * loads the Credits scene. A dizzy flag is also kept here and mirrored into the player's Animator
 * "Dizzy" bool.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour 
{
	private List<GameObject> gCheeses;
	private List<GameObject> gDropZones;

	public GameObject cheeseSquarePrefab;
	public GameObject cheeseStarPrefab;
	public GameObject cheeseHeartPrefab;
	public GameObject cheeseCirclePrefab;
	public GameObject cheeseTrianglePrefab;

	public GameObject dropZonePrefab;

	private bool bDizzyMode;

	public GameObject gPlayer;

	private int iDeliveredCheeses = 4;

	/// <summary>
	/// Guards CheckWin so that Win runs only once, even though the count stays at five on every
	/// later frame.
	/// </summary>
	private bool bGameOver;

	public static int MAX_PLAYERS = 1;

	public int iNumPlayers = 4;

	private GameObject gKingMouse;

	private bool bCanGoToCredits;

	// Use this for initialization
	private void Start()
	{
		InitializeLevel();
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// Polled every frame; the credits button is checked only after the win sequence has
		// enabled it.
		CheckWin();
		if(bCanGoToCredits)
		{
			CheckCredits();
		}
	}

	public int GetNumPlayers()
	{
		return iNumPlayers;
	}
	
	private void InitializeLevel()
	{
		iDeliveredCheeses = 0;

		gCheeses = new List<GameObject>();
		gDropZones = new List<GameObject>();

		// Replaces any inspector value of iNumPlayers with the static MAX_PLAYERS when the level
		// starts.
		iNumPlayers = MAX_PLAYERS;

		bGameOver = false;

		bCanGoToCredits = false;

		// Insertion order fixes the index that GetCheeseIndex returns: square 0, star 1, heart 2,
		// circle 3, triangle 4.
		gCheeses.Add(Instantiate(cheeseSquarePrefab));
		gCheeses.Add(Instantiate(cheeseStarPrefab));
		gCheeses.Add(Instantiate(cheeseHeartPrefab));
		gCheeses.Add(Instantiate(cheeseCirclePrefab));
		gCheeses.Add(Instantiate(cheeseTrianglePrefab));

		// Drop zone indices follow this order, from 0 for the zone at (2.3, 1.85) to 4 for the
		// zone at (0.1, 4.2).
		gDropZones.Add((GameObject)Instantiate(dropZonePrefab, new Vector3(2.3f, 1.85f, 2), Quaternion.identity));
		gDropZones.Add((GameObject)Instantiate(dropZonePrefab, new Vector3(2.1f, -1.5f, 2), Quaternion.identity));
		gDropZones.Add((GameObject)Instantiate(dropZonePrefab, new Vector3(-5.4f, -1.28f, 2), Quaternion.identity));
		gDropZones.Add((GameObject)Instantiate(dropZonePrefab, new Vector3(-5.55f, 2.3f, 2), Quaternion.identity));
		gDropZones.Add((GameObject)Instantiate(dropZonePrefab, new Vector3(0.1f, 4.2f, 2), Quaternion.identity));
	}

	public int GetDropZoneIndex(GameObject dropZone)
	{
		// List.IndexOf gives -1 for an object that is not one of the five listed zones.
		return gDropZones.IndexOf(dropZone);
	}

	public int GetCheeseIndex(GameObject cheese)
	{
		return gCheeses.IndexOf (cheese);
	}

	public void IncrementDeliveredCheeses()
	{
		iDeliveredCheeses ++;
	}

	private void SetRandomDizzy ()
	{
		float time = Random.Range(25.0f, 35.0f);
		Invoke ("StartDizzy", time);
	}
	
	public void StartDizzy()
	{
		// While the player is picking something up, dizziness is put off and retried every 5
		// seconds until the pickup ends.
		if(gPlayer.GetComponent<PlayerController>().bIsPickingUp)
		{
			Invoke ("StartDizzy", 5.0f);
			return;
		}
		bDizzyMode = true;
		// Dizziness lasts 10 seconds, after which EndDizzy clears both the flag and the animation.
		Invoke ("EndDizzy", 10.0f);
		gPlayer.GetComponent<Animator>().SetBool ("Dizzy", true);
	}

	public bool IsDizzy()
	{
		return bDizzyMode;
	}

	private void EndDizzy()
	{
		bDizzyMode = false;
		gPlayer.GetComponent<Animator>().SetBool ("Dizzy", false);
	}

	public bool GetDizzyMode()
	{
		return bDizzyMode;
	}

	private void CheckWin()
	{
		// Exact match: five deliveries, one per spawned cheese.
		if(iDeliveredCheeses == 5 && !bGameOver)
		{
			bGameOver = true;

			Win ();
		}
	}

	private void Win()
	{
		GameObject.Find("Flash").GetComponent<AlphaPulse>().Pulse(2.0f, false);
		bDizzyMode = false;
		Invoke ("SpawnKing", 2.0f);
	}

	private void SpawnKing()
	{
		gKingMouse = Instantiate(Resources.Load("Prefabs/KingMouse")) as GameObject;
		// An Animator speed of 0 holds the king on its first frame until StartKingAnimation
		// restores speed 1 three seconds later.
		gKingMouse.GetComponent<Animator>().speed = 0;
		Invoke ("StartKingAnimation", 3.0f);
	}

	private void StartKingAnimation()
	{
		gKingMouse.GetComponent<Animator>().speed = 1;
		Invoke ("FlashAgain", 3.0f);
	}

	private void FlashAgain()
	{
		GameObject.Find("Flash").GetComponent<AlphaPulse>().Pulse(1.0f, false);
		Invoke ("ChangeKingSprite", 1.0f);
	}

	private void ChangeKingSprite()
	{
		Destroy(gKingMouse);
		Instantiate(Resources.Load("Prefabs/KingMouse2"));

		// Spawns one random cheese about every 0.03 seconds for as long as this component runs.
		InvokeRepeating("MakeItRain", 0.03f, 0.03f);

		// Credits input is enabled two seconds after the rain begins.
		Invoke ("CanPressButton", 2.0f);
	}

	private void MakeItRain()
	{
		// The integer Range excludes its max, so only 0 to 4 come out and every case sets a path.
		int iRandom = Random.Range(0,5);
		string sCheese = string.Empty;
		switch(iRandom)
		{
		case 0:
			sCheese = "Prefabs/Cheese";
			break;
		case 1:
			sCheese = "Prefabs/Cheese_circle";
			break;
		case 2:
			sCheese = "Prefabs/Cheese_heart";
			break;
		case 3:
			sCheese = "Prefabs/Cheese_star";
			break;
		case 4:
			sCheese = "Prefabs/Cheese_triangle";
			break;
		}

		// Cheeses start at a random x between -10 and 10, at y 6, above the play area.
		float x = Random.Range(-10.0f, 10.0f);

		GameObject g = Instantiate(Resources.Load(sCheese), new Vector3(x, 6.0f, 0), Quaternion.identity) as GameObject;
		Vector3 rot = g.transform.eulerAngles;
		rot.z += Random.Range(0.0f, 359.0f);
		g.transform.eulerAngles = rot; 
		g.GetComponent<Rigidbody2D>().velocity = new Vector3(0, Random.Range(-1.5f, -2.5f), 0);
		// A high sorting order draws the falling cheese over sprites with lower order in its
		// layer.
		g.GetComponent<SpriteRenderer>().sortingOrder = 1000;
	}

	private void CanPressButton()
	{
		bCanGoToCredits = true;
	}

	private void CheckCredits()
	{
		// Button 0 on any of the four joysticks, or Space, leaves for the credits.
		if(Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Space))
		{
			GoToCredits();
		}
		else if(Input.GetKeyDown(KeyCode.Joystick2Button0))
		{
			GoToCredits();
		}
		else if(Input.GetKeyDown(KeyCode.Joystick3Button0))
		{
			GoToCredits();
		}
		else if(Input.GetKeyDown(KeyCode.Joystick4Button0))
		{
			GoToCredits();
		}
	}

	private void GoToCredits()
	{
		Application.LoadLevel("Credits");
	}
}
