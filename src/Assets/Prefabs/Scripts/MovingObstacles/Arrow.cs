/*
 * Moves a player-controlled object that waits until its player presses button 0 (player 1 may also
 * use Space) and then, each frame, sets its Rigidbody2D velocity from that player's two axes.
 * iPlayer values from 1 to 4 select the axis names from Controls; any other value leaves the
 * object idle. Nothing here clears bCanMove once it is set.
 */
using UnityEngine;

public class Arrow : MonoBehaviour 
{	
	/// <summary>
	/// Public, so it can also be set in the inspector or by other code to skip the wait.
	/// </summary>
	public bool bCanMove;

	public int iPlayer;

	private float fSpeed = 3.0f;

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update () 
	{
		if(bCanMove)
		{
			Move ();
		}
		else
		{
			CheckInput();
		}
	}

	private void Move()
	{
		Vector3 direction = Vector3.zero;
		
		switch(iPlayer)
		{
		case 1:
			direction.x = Input.GetAxis(Controls.POneHorizontalAxis);
			direction.y = Input.GetAxis(Controls.POneVerticalAxis);
			// The velocity is not normalized: full right (1, 0) gives speed 3, while a diagonal
			// (1, 1) gives about 4.24.
			GetComponent<Rigidbody2D>().velocity = direction * fSpeed;
			break;
		case 2:
			direction.x = Input.GetAxis(Controls.PTwoHorizontalAxis);
			direction.y = Input.GetAxis(Controls.PTwoVerticalAxis);
			GetComponent<Rigidbody2D>().velocity = direction * fSpeed;
			break;
		case 3:
			direction.x = Input.GetAxis(Controls.PThreeHorizontalAxis);
			direction.y = Input.GetAxis(Controls.PThreeVerticalAxis);
			GetComponent<Rigidbody2D>().velocity = direction * fSpeed;
			break;
		case 4:
			direction.x = Input.GetAxis(Controls.PFourHorizontalAxis);
			direction.y = Input.GetAxis(Controls.PFourVerticalAxis);
			GetComponent<Rigidbody2D>().velocity = direction * fSpeed;
			break;
		}
	}

	private void CheckInput()
	{
		switch(iPlayer)
		{
		case 1:
			if(Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Space))
			{
				bCanMove = true;
			}
			break;
		case 2:
			if(Input.GetKeyDown(KeyCode.Joystick2Button0))
			{
				bCanMove = true;
			}
			break;
		case 3:
			if(Input.GetKeyDown(KeyCode.Joystick3Button0))
			{
				bCanMove = true;
			}
			break;
		case 4:
			if(Input.GetKeyDown(KeyCode.Joystick4Button0))
			{
				bCanMove = true;
			}
			break;
		}
	}
}
