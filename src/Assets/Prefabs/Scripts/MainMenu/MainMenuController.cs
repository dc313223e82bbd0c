/*
 * Starts the game when a player presses start (button 7, or P for player one) while that player's
 * arrow has bCanMove set. StartGame then counts the arrows with bCanMove, stores the count in
 * GameController.MAX_PLAYERS and loads the Main scene.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour 
{
	// Use this for initialization
	private void Start()
	{
	
	}
	
	// Update is called once per frame
	private void Update () 
	{
		CheckStartGame();
	}

	private void CheckStartGame()
	{
		if(Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.P))
		{
			// The objects Arrow1 to Arrow4, each with an Arrow component, must exist in the scene,
			// since each one is looked up by name.
			if(GameObject.Find("Arrow1").GetComponent<Arrow>().bCanMove)
			{
				StartGame();
			}
		}

		if(Input.GetKeyDown(KeyCode.Joystick2Button7) )
		{
			if(GameObject.Find("Arrow2").GetComponent<Arrow>().bCanMove)
			{
				StartGame();
			}
		}

		if(Input.GetKeyDown(KeyCode.Joystick3Button7) )
		{
			if(GameObject.Find("Arrow3").GetComponent<Arrow>().bCanMove)
			{
				StartGame();
			}
		}

		if(Input.GetKeyDown(KeyCode.Joystick4Button7) )
		{
			if(GameObject.Find("Arrow4").GetComponent<Arrow>().bCanMove)
			{
				StartGame();
			}
		}

	}

	private void StartGame()
	{
		// With arrows 1 and 3 active, the count is 2; only the number is kept, not which slots
		// were active.
		int playerCount = 0;
		if(GameObject.Find("Arrow1").GetComponent<Arrow>().bCanMove)
		{
			playerCount ++;
		}
		if(GameObject.Find("Arrow2").GetComponent<Arrow>().bCanMove)
		{
			playerCount ++;
		}
		if(GameObject.Find("Arrow3").GetComponent<Arrow>().bCanMove)
		{
			playerCount ++;
		}
		if(GameObject.Find("Arrow4").GetComponent<Arrow>().bCanMove)
		{
			playerCount ++;
		}

		GameController.MAX_PLAYERS = playerCount;

		Application.LoadLevel("Main");
	}
}
