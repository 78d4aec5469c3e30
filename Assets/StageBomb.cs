/*
 * Keeps the bomb object, a hit collider, an effect object, power and powerY values, and
 * activation, explosion and ready flags. Activation and Explosion are its public entry points, and
 * OnTriggerEnter receives colliders entering its trigger.
 */
using UnityEngine;

public class StageBomb : MonoBehaviour
{
	[SerializeField]
	private GameObject bomb;
	[SerializeField]
	private GameObject hitCollider;
	[SerializeField]
	private GameObject effect;
	[SerializeField]
	private float power;
	[SerializeField]
	private float powerY;
	private bool activation;
	private bool explosion;

	private Rigidbody rigidBody;
	private bool ready;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Activation()
	{
	}

	public void Explosion()
	{
	}

	public void OnTriggerEnter(Collider other)
	{
	}
}
