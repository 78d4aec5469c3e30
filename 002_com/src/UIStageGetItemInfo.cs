using UnityEngine;

/// <summary>
/// This is a class, not a struct, so holders share one instance by reference.
/// </summary>
public class UIStageGetItemInfo
{
	public int itemIndex;
	public Sprite image;
}
