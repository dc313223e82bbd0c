/*
 * Darkens a sprite towards black after StartFading is called, and destroys the object when it
 * reaches black if bDestroy is set.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour 
{
    public bool bDestroy;
    private bool fading;
    public float time = 1.0f;

	void Start () 
    {
	
	}
	
	void Update ()
    {
        if (fading)
        {
            float r = GetComponent<SpriteRenderer>().color.r;
            // Red falls by one unit per second of frame time, so a fully lit sprite reaches black
            // after one second.
            r = r - (Time.deltaTime);
            if (r <= 0.0f)
            {
                r = 0.0f;
                fading = false;
                if(bDestroy) Destroy(gameObject);
            }
            GetComponent<SpriteRenderer>().color = new Color(r, r, r);
        }
	}

    public void StartFading()
    {
        fading = true;
    }
}
