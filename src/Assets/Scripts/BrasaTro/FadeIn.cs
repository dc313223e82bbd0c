/*
 * Holds a sprite at black from Start, then brightens it to full colour once StartFading is called,
 * raising every channel to the red channel's value each frame.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour 
{
    public float time;
    private bool fading;

	void Start ()
    {
        GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f);
	}
	
	void Update ()
    {
        if (fading)
        {
            float r = GetComponent<SpriteRenderer>().color.r;
            // Example: with time = 2, red rises by 0.5 per second and reaches 1 after two seconds.
            r = r + (Time.deltaTime / time);
            if (r >= 1.0f)
            {
                r = 1.0f;
                fading = false;
            }
            GetComponent<SpriteRenderer>().color = new Color(r, r, r);
        }
	}

    public void StartFading()
    {
        fading = true;
    }
}
