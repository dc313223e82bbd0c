/*
 * While GameController reports dizziness, this eases the camera's world y toward ±0.3, flipping
 * the target every 30 frames to shake it; otherwise the camera snaps back to its start position.
 */
using UnityEngine;

public class CameraController : MonoBehaviour 
{
	private GameController gc;
	private Vector3 origin;
	private int shakeDelay  = 30;

	private float yOffset = 0.3f;

	private void Start()
	{
		gc = GameObject.Find("GameController").GetComponent<GameController>();
		origin = this.transform.position;
	}

	private void Update () 
	{
		if(gc.IsDizzy())
		{	
			// The counter starts at 30, so the first dizzy frame flips the target at once.
			if(shakeDelay == 30)
			{
				yOffset *= -1;
				shakeDelay  = 0;
			}
			
			this.transform.position = new Vector3(this.transform.position.x, Mathf.Lerp(this.transform.position.y, yOffset, 2 * Time.deltaTime), this.transform.position.z);
			shakeDelay ++;	
		}
		else
		{
			this.transform.position = origin;
		}
	}
}
