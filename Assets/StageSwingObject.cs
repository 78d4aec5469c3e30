/*
 * Component that reacts to Unity trigger-enter events through its public OnTriggerEnter(Collider)
 * callback.
 */
using UnityEngine;

public class StageSwingObject : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public void OnTriggerEnter(Collider collider)
	{
	}
}
