/*
 * Returns to the main menu when Space is pressed, or button 0 or 7 on any of four joysticks. Input
 * is ignored until the delay started in Start has passed.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour 
{
	private bool bCanChangePage;

	private void Start()
	{
		bCanChangePage = false;

		// Invoke finds AllowChangePage by its string name, so renaming that method quietly breaks
		// the unlock.
		Invoke ("AllowChangePage", 2.0f);
	}

	private void Update () 
	{
		if(bCanChangePage)
		{
			if(Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Space))
			{
				GoToMainMenu();
			}

			if(Input.GetKeyDown(KeyCode.Joystick2Button0) || Input.GetKeyDown(KeyCode.Joystick2Button7))
			{
				GoToMainMenu();
			}

			if(Input.GetKeyDown(KeyCode.Joystick3Button0) || Input.GetKeyDown(KeyCode.Joystick3Button7))
			{
				GoToMainMenu();
			}

			if(Input.GetKeyDown(KeyCode.Joystick4Button0) || Input.GetKeyDown(KeyCode.Joystick4Button7))
			{
				GoToMainMenu();
			}
		}
	}

	private void AllowChangePage()
	{
		bCanChangePage = true;
	}

	private void GoToMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
}
