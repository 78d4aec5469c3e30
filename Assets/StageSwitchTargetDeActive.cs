/*
 * StageSwitchTarget subclass that overrides On and references a single target GameObject assigned
 * in the Inspector.
 */
using UnityEngine;

public class StageSwitchTargetDeActive : StageSwitchTarget
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public override void On()
	{
	}
	
	[SerializeField]
	private GameObject target;
}
