/*
 * Holds a serialized object list, an enemy object and an Enemy field; every method body, including
 * OnTriggerEnter, is empty.
 */
using UnityEngine;

public class StageTutorialEnemy : MonoBehaviour
{
	[SerializeField]
	private GameObject[] linkList;

	[SerializeField]
	private GameObject enemy;

	private Enemy en;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnTriggerEnter(Collider other)
	{
	}

	public void HideTutorial()
	{
	}
}
