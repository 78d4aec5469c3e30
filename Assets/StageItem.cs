/*
 * Base pickup component with a public serialized item name and a virtual GetItem that subclasses
 * such as StageItemGold override.
 */
using UnityEngine;

public class StageItem : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public virtual void GetItem()
	{
	}
	
	[SerializeField]
	public string itemName;
}
