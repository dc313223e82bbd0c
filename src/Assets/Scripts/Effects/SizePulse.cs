/*
 * Grows and shrinks this object's scale uniformly between fMinSize and fMaxSize, changing size at
 * 1/fPulseTimer units per second. Pulse sets the range and timing and starts growth; Update then
 * moves the size each frame. With bRepeat it bounces between the limits. Without it, one
 * grow-then-shrink pass ends when the size has dropped to zero or below. The sign of the x scale
 * is kept, so a mirrored object stays mirrored.
 */
using UnityEngine;

public class SizePulse : MonoBehaviour 
{
    public float fPulseTimer;
    public bool bRepeat;
    public bool bSizeIncreasing;
    public bool bPulsing;
    public float fMinSize;
    public float fMaxSize;

    void Start () 
    {
	
	}
	
	void Update () 
    {
        if (bPulsing)
        {
            int flipped;
            if (bSizeIncreasing)
            {
                float newSize = transform.localScale.y;
                // The rate is size units per second, not a fraction of the range: with fPulseTimer
                // = 2 the size moves 0.5 per second, so a 0-to-1 sweep takes 2 seconds.
                newSize += (1.0f / fPulseTimer) * Time.deltaTime;
                newSize = Mathf.Clamp(newSize, fMinSize, fMaxSize);
                // The current x sign is read back from the transform so a sprite flipped by
                // negative x scale keeps facing the same way while it pulses.
                flipped = (transform.localScale.x < 0.0f) ? -1 : 1;
                transform.localScale = new Vector3(flipped * newSize, newSize, newSize);
                // Clamp keeps newSize at fMaxSize once it overshoots, so this test fires on the
                // frame the top is reached.
                if (newSize >= fMaxSize)
                {
                    bSizeIncreasing = false;
                }
            }
            else if (!bSizeIncreasing)
            {
                float newSize = transform.localScale.y;
                newSize -= (1.0f / fPulseTimer) * Time.deltaTime;
                newSize = Mathf.Clamp(newSize, fMinSize, fMaxSize);
                flipped = (transform.localScale.x < 0.0f) ? -1 : 1;
                transform.localScale = new Vector3(flipped * newSize, newSize, newSize);
                // In repeat mode, hitting the floor turns the pulse back to growing, giving an
                // endless bounce between the limits.
                if(newSize <= fMinSize && bRepeat)
                {
                    bSizeIncreasing = true;
                }
                else if (newSize <= 0 && !bRepeat)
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
        bSizeIncreasing = true;
        bPulsing = true;
        // This overload always pulses across the full 0 to 1 range.
        fMinSize = 0.0f;
        fMaxSize = 1.0f;
    }

    public void Pulse(float time, bool repeat, float minSize, float maxSize)
    {
        fPulseTimer = time;
        bRepeat = repeat;
        bSizeIncreasing = true;
        bPulsing = true;
        fMinSize = minSize;
        fMaxSize = maxSize;
    }
}
