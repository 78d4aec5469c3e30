/*
 * Trigger-driven component tied to one StageSwitch from the Inspector. It keeps an on flag, a
 * collision time and a move count, and exposes Attach and Detach.
 */
using UnityEngine;

public class StageSwichCollider : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public void OnTriggerEnter(Collider other)
	{
	}
	
	public void Attach()
	{
	}
	
	public void Detach()
	{
	}
	
	[SerializeField]
	private StageSwitch sw;
	
	private bool switchOn;
	
	private float collisionTime;
	
	private int moveCount;
}
