using UnityEngine;

public class Arrow : MonoBehaviour 
{	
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
		Vector3 returnedNum = Vector3.zero;
		
		switch(iPlayer)
		{
		case 1:
			returnedNum.x = Input.GetAxis(Controls.POneHorizontalAxis);
			returnedNum.y = Input.GetAxis(Controls.POneVerticalAxis);
			GetComponent<Rigidbody2D>().velocity = returnedNum * fSpeed;
			break;
		case 2:
			returnedNum.x = Input.GetAxis(Controls.PTwoHorizontalAxis);
			returnedNum.y = Input.GetAxis(Controls.PTwoVerticalAxis);
			GetComponent<Rigidbody2D>().velocity = returnedNum * fSpeed;
			break;
		case 3:
			returnedNum.x = Input.GetAxis(Controls.PThreeHorizontalAxis);
			returnedNum.y = Input.GetAxis(Controls.PThreeVerticalAxis);
			GetComponent<Rigidbody2D>().velocity = returnedNum * fSpeed;
			break;
		case 4:
			returnedNum.x = Input.GetAxis(Controls.PFourHorizontalAxis);
			returnedNum.y = Input.GetAxis(Controls.PFourVerticalAxis);
			GetComponent<Rigidbody2D>().velocity = returnedNum * fSpeed;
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
