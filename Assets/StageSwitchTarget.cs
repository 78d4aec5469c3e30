/*
 * Base component for objects a switch acts on, driven through the virtual On method. It offers
 * delay, replay-delay, on-only, camera-target and look-at settings as protected Inspector fields
 * that subclasses read directly.
 */
using UnityEngine;

public class StageSwitchTarget : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	/// <summary>
	/// Virtual so subclasses such as StageSwitchTargetArrow and StageSwitchTargetDeActive can
	/// supply their own behaviour.
	/// </summary>
	public virtual void On()
	{
	}
	
	[SerializeField]
	protected float playDelayTime;
	
	[SerializeField]
	protected float replayDelayAddtime;
	
	[SerializeField]
	protected bool onOnly;
	
	[SerializeField]
	protected GameObject cameraTarget;
	
	[SerializeField]
	protected float cameraTargetDelay;
	
	[SerializeField]
	protected float lookatTime;
}
