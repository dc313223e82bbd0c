/*
 * Bobs the object by easing its y toward ±0.3, flipping the target every 50 frames, so the period
 * depends on frame rate.
 */
using UnityEngine;

public class FloatEffect : MonoBehaviour 
{
	private int shakeDelay  = 50;
	private float yOffset = 0.3f;
	
	private void Start()
	{
		
	}
	
	private void Update () 
	{
		if(shakeDelay == 50)
		{
			yOffset *= -1;
			shakeDelay  = 0;
		}
		
		this.transform.position = new Vector3(this.transform.position.x, Mathf.Lerp(this.transform.position.y, yOffset, 1 * Time.deltaTime), this.transform.position.z);
		shakeDelay ++;	
	}
}
