/*
 * A MonoBehaviour whose Start and Update hooks hold no code.
 */
using UnityEngine;

public class StageCameraSetting : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
