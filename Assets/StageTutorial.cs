/*
 * Keeps a serialized object list; Start, Update and HideTutorial run no code.
 */
using UnityEngine;

public class StageTutorial : MonoBehaviour
{
	[SerializeField]
	private GameObject[] linkList;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void HideTutorial()
	{
	}
}
