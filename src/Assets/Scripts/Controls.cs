/*
 * Holds input-axis names for four players, one horizontal and one vertical each. They are looked
 * up by string, so they must match the axis names in the input settings.
 */
using UnityEngine;

public static class Controls 
{
	public static string POneHorizontalAxis = "Horizontal1";
	public static string PTwoHorizontalAxis = "Horizontal2";
	public static string PThreeHorizontalAxis = "Horizontal3";
	public static string PFourHorizontalAxis = "Horizontal4";

	public static string POneVerticalAxis = "Vertical1";
	public static string PTwoVerticalAxis = "Vertical2";
	public static string PThreeVerticalAxis = "Vertical3";
	public static string PFourVerticalAxis = "Vertical4";
}
