/*
 * Keeps active and throwing flags and a cached Rigidbody. Callers set the flags through the two
 * public methods and query them through IsHitEnable.
 */
using UnityEngine;

public class StageAttack : MonoBehaviour
{
	private bool active;
	private bool isThrowing;

	private Rigidbody rigidbody;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetActive()
	{
	}

	public void SetThrowing()
	{
	}

	public bool IsHitEnable()
	{
		return default(bool);
	}
}
