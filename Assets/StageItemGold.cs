/*
 * StageItem subclass that overrides GetItem and carries a gold amount assigned in the Inspector.
 */
using UnityEngine;

public class StageItemGold : StageItem
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public override void GetItem()
	{
	}
	
	[SerializeField]
	private int goldAmount;
}
