/*
 * Keeps a cheese's pickup and player-overlap flags, which the two getters expose. When the cheese
 * enters the drop zone whose index matches its own, it is locked, snapped onto the zone and
 * counted as delivered.
 */
using UnityEngine;

public class Cheese : MonoBehaviour 
{
	private bool bIsCollidingWithPlayer;
	private bool bCanBePickedUp;
	private GameController gc;

	private void Start()
	{
		init();

		gc = GameObject.Find("GameController").GetComponent<GameController>();
	}
	
	private void Update () 
	{
	}

	/// <summary>
	/// This is public so other code can reset a cheese to pickable and not touching the player.
	/// </summary>
	public void init()
	{
		bIsCollidingWithPlayer = false;
		bCanBePickedUp = true;
	}

	public bool IsCollidingWithPlayer()
	{
		return bIsCollidingWithPlayer;
	} 

	public bool CanBePickedUp()
	{
		return bCanBePickedUp;
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.tag == "DropZone")
		{
			// Zone and cheese are paired by index, and both indices come from GameController.
			if(gc.GetDropZoneIndex(coll.gameObject) == gc.GetCheeseIndex(this.gameObject))//Check if cheese is colliding with correct drop zone
			{
				bCanBePickedUp = false;

				// z is forced to 0 while x and y follow the zone.
				this.transform.position = new Vector3(coll.gameObject.transform.position.x, coll.gameObject.transform.position.y, 0);//snap it to drop zone position

				gc.IncrementDeliveredCheeses();
			}
		}

		if(coll.tag == "Player")
		{
			bIsCollidingWithPlayer = true;
		}
	}

	private void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.tag == "Player")
		{
			bIsCollidingWithPlayer = false;
		}
	}
}
