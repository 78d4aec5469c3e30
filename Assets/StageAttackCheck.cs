/*
 * Keeps a configurable force vector and a list of rigidbodies. Unity calls OnTriggerEnter when
 * another collider enters this object's trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageAttackCheck : MonoBehaviour
{
	[SerializeField]
	private Vector3 force;

	private List<Rigidbody> rigidBodyList;

	private void Awake()
	{
	}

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
