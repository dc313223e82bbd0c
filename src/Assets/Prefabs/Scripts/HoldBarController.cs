/*
 * Each frame, this sets the sprite on a child of the player to match the player's holding bar. It
 * divides fHoldingBar by PlayerController.INITIAL_HOLDING_BAR and picks a sprite in steps of a
 * tenth. Each sprite is loaded by path from Resources every frame.
 */
using UnityEngine;

public class HoldBarController : MonoBehaviour 
{
	private PlayerController cPlayerController;
	private SpriteRenderer cSpriteRenderer;

	private void Start()
	{
		// The parent object must carry a PlayerController, or Update fails on every frame.
		cPlayerController = transform.parent.gameObject.GetComponent<PlayerController>();
		cSpriteRenderer = this.GetComponent<SpriteRenderer>();
	}
	
	private void Update () 
	{
		CheckHoldingBar();
	}

	private void CheckHoldingBar()
	{	
		// The tests run from high to low, and the first one that passes wins. For example, 45 out
		// of 100 gives 0.45, which first passes >= 0.4 and shows bar_50, one step above its tenth.
		if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR >= 0.9)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_100");
		}
		else if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR>= 0.8)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_90");
		}
		else if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR >= 0.7)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_80");
		}
		else if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR >= 0.6)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_70");
		}
		else if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR >= 0.5)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_60");
		}
		else if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR >= 0.4)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_50");
		}
		else if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR >= 0.3)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_40");
		}
		else if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR >= 0.2)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_30");
		}
		else if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR >= 0.1)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_20");
		}
		else if(cPlayerController.fHoldingBar / PlayerController.INITIAL_HOLDING_BAR >= 0)
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_10");
		}
		else
		{
			cSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Bar/bar_0");
		}
	}
}
