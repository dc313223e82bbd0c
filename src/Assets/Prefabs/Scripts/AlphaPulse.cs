/*
 * Fades a sprite's alpha up and down inside a band. Either Pulse overload resets the cycle to
 * rising and sets the band and timing, and Update does nothing until one of them is called. Each
 * frame, Update steps alpha, clamps it into the band and turns it around at the edges.
 */
using UnityEngine;

public class AlphaPulse : MonoBehaviour 
{
	private float fPulseTimer;
	private bool bRepeat;
	private bool bAlphaIncreasing;
	private bool bPulsing;

	private float fMaxAlpha;
	private float fMinAlpha;

	private SpriteRenderer cSpriteRenderer;

	private void Start()
	{
		cSpriteRenderer = this.GetComponent<SpriteRenderer> ();
	}

	private void Update () 
	{
		if(bPulsing)
		{
			if (bAlphaIncreasing) 
			{
				Color col = cSpriteRenderer.color;
				// The rate is 1/fPulseTimer alpha per second, so a full 0-to-1 sweep takes
				// fPulseTimer seconds; with time 2 and a 0.2–0.8 band, each leg takes 0.6 / 0.5 =
				// 1.2 s.
				col.a +=  (1.0f / fPulseTimer) * Time.deltaTime;
				
				col.a = Mathf.Clamp(col.a , fMinAlpha ,  fMaxAlpha);
				
				cSpriteRenderer.color = col;

				if(col.a >= fMaxAlpha)
				{
					bAlphaIncreasing = false;
				}
			}
			else if(!bAlphaIncreasing)
			{
				Color col = cSpriteRenderer.color;
				col.a -=  (1.0f / fPulseTimer) * Time.deltaTime;
				
				col.a = Mathf.Clamp(col.a , fMinAlpha ,  fMaxAlpha);
				
				
				cSpriteRenderer.color = col;

				// With repeat, the fade turns back up at the floor; without it, pulsing stops only
				// once alpha has reached zero.
				if(col.a <= fMinAlpha && bRepeat)
				{
					bAlphaIncreasing = true;
				}
				else if(col.a <= 0.0f && !bRepeat)
				{
					bPulsing = false;
				}
			}
		}
	}

	public void Pulse(float time, bool repeat)
	{
		fPulseTimer = time;
		bRepeat = repeat;
		bAlphaIncreasing = true;
		bPulsing = true;
		fMinAlpha = 0;
		fMaxAlpha = 1;
	}

	public void Pulse(float time, bool repeat, float minAlpha, float maxAlpha)
	{
		fPulseTimer = time;
		bRepeat = repeat;
		bAlphaIncreasing = true;
		bPulsing = true;
		fMinAlpha = minAlpha;
		fMaxAlpha = maxAlpha;
	}
}
