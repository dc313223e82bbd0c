/*
 * Types out five lines of narration into a UI Text, one character every 0.05 s. Once a line is
 * fully shown, Space or button 0 on any joystick moves on to the next. After the fifth line, the
 * same press loads MainMenu. iCurrentState holds the number of the line on screen, starting at 1,
 * and ChangeText increments it.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroRenderer : MonoBehaviour 
{
	public GameObject mTextBoxText;
	private string sFullText;
	private string sCurrentText;
	private float fTimer;
	private float fTextTimer = 0.05f;
	private bool bIsDone;
	private bool bPressed;

	private int iMaxButtons = 6;
	private int iCurrentState = 1;

	private KeyCode mTextButton;
	private KeyCode mTextButton2;

	private string s1;
	private string s2;
	private string s3;
	private string s4;
	private string s5;

	private void Start()
	{
		s1 = "I'VE BEEN TRAVELLING FOR MANY MONTHS NOW...";
		s2 = "ACROSS MANY WALLS, COLLECTING THE PIECES OF CHEESE";
		s3 = "FOR THE PURPOSE OF BRINGING THEM TOGETHER";
		s4 = "AND USING THEM AS TOLD IN LEGENDS PASSED DOWN FROM GENERATION TO GENERATION";
		s5 = "TO GIVE MY SMALL KINGDOM BEHIND THIS WALL SOME HOPE AND PROSPERITY...";
		
		mTextButton = KeyCode.Space;
		mTextButton2 = KeyCode.Return;
		
		sFullText = s1;
		sCurrentText = string.Empty;
	}
	
	private void Update()
	{
		UpdateParams();
		RenderText();
	}
	
	private void UpdateParams()
	{
		fTimer += Time.deltaTime;
	}
	
	private void RenderText()
	{
		if(!bIsDone)
		{
			// The length comes from elapsed time: after 0.37 s, 0.37 / 0.05 = 7.4 truncates to 7
			// characters. The clamp keeps Substring within the string.
			int iLength = (int)(fTimer / fTextTimer);
			sCurrentText = sFullText.Substring(0, Mathf.Clamp(iLength, 0, sFullText.Length));
			
			bIsDone = (sCurrentText.Length == sFullText.Length);
			
			if(bIsDone)
			{
				Debug.Log("DONE");
			}
		}
		
		// This is written every frame, so the box also keeps showing a finished line.
		mTextBoxText.GetComponent<Text>().text = sCurrentText;
		
		if(bIsDone && bPressed == false)
			if(Input.GetKeyDown(mTextButton) ||
				   Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Joystick2Button0) ||
				   Input.GetKeyDown(KeyCode.Joystick3Button0) || Input.GetKeyDown(KeyCode.Joystick4Button0))
			{
				bPressed = true;
				
				// Case n shows line n+1, while state 5 means the last line is up, so the press
				// leaves the intro.
				switch(iCurrentState)
				{
				case 1:
					ChangeText(s2);
					break;
				case 2:
					ChangeText(s3);
					break;
				case 3:
					ChangeText(s4);
					break;
				case 4:
					ChangeText(s5);
					break;
				case 5:
					Application.LoadLevel("MainMenu");
					break;
				}
			}
	}
	
	public void ChangeText(string text)
	{
		ResetText();

		sFullText = text;
		
		sCurrentText = string.Empty;
		
		bIsDone = false;
		
		// Zeroing the timer restarts typing from the first character of the new line.
		fTimer = 0;
		
		bPressed = false;
		
		iCurrentState++;
	}
	
	private void ResetText()
	{
		sFullText = string.Empty;
		sCurrentText = string.Empty;
		
		mTextBoxText.GetComponent<Text>().text = string.Empty;
	}
}
