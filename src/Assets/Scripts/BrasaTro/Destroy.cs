/*
 * Removes its own game object destroyTimer seconds after the object starts.
 */
using UnityEngine;

public class Destroy : MonoBehaviour 
{
    public float destroyTimer;

	void Start () 
    {
        Invoke("DestroyObject", destroyTimer);
	}
	
    private void DestroyObject()
    {
        Destroy(gameObject);
    }
}
