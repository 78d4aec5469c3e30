using System.Linq;
using UnityEngine;

/// <summary>
/// This is a class, not a struct, so holders share one instance by reference.
/// </summary>
public class UIStageGetItemInfo
{
	/// <summary>
	/// The item's number in the stage item table.
	/// </summary>
	public int itemIndex;
	public Sprite image;

	/// <summary>
	/// The uiImage of the item's row in the stage item table.
	/// </summary>
	public string GetThumbnailPath()
	{
		return TableManager.Instance.stageItemList.Values.First(item => item.itemNo == itemIndex).uiImage;
	}
}
