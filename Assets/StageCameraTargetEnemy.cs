/*
 * Keeps a camera target object with a delay and a look-at time, plus inspector arrays of objects
 * to activate and deactivate. All fields except the two arrays are protected, so subclasses can
 * reach them.
 */
using UnityEngine;

public class StageCameraTargetEnemy : MonoBehaviour
{
	[SerializeField]
	protected GameObject cameraTarget;
	[SerializeField]
	protected float cameraTargetDelay;
	[SerializeField]
	private GameObject[] activeObjectList;
	[SerializeField]
	private GameObject[] deActiveObjectList;
	[SerializeField]
	protected float lookatTime;

	private void Awake()
	{
	}

	public void SetCameraTarget()
	{
	}
}
