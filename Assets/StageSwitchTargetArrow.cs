/*
 * StageSwitchTarget subclass that overrides On and holds arrow and fire-effect objects, an integer
 * amount and a private next-arrow reference.
 */
using UnityEngine;

public class StageSwitchTargetArrow : StageSwitchTarget
{
	private void Awake()
	{
	}
	
	public override void On()
	{
	}
	
	[SerializeField]
	private GameObject arrow;
	
	[SerializeField]
	private GameObject fireEffect;
	
	[SerializeField]
	private int amount;
	
	private GameObject arrowNext;
}
