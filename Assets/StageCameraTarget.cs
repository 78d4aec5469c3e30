/*
 * Keeps an inspector-set list of Enemy objects and a reference to its Stage, which is set through
 * SetStage. Other classes can read its public integer order.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageCameraTarget : MonoBehaviour
{
	[SerializeField]
	private List<Enemy> enemys;
	[SerializeField]
	public int order;

	private Stage stage;

	public void SetStage(Stage stage)
	{
	}

	public void RemoveEnemy(Enemy e)
	{
	}

	public bool CheckClear()
	{
		return default(bool);
	}

	public void OnTriggerEnter(Collider other)
	{
	}

	public void Hide()
	{
	}
}
