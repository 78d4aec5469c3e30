/*
 * Holds a serialized list of StageSwitchTarget components and a camera target, with SetSwitch
 * receiving the on or off state.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageSwitch : MonoBehaviour
{
	public void SetSwitch(bool on)
	{
	}
	
	[SerializeField]
	private List<StageSwitchTarget> SwitchTargetList;
	
	[SerializeField]
	private GameObject cameraTarget;
}
