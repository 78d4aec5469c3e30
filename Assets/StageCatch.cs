/*
 * Keeps a public force value and inspector toggles for throwing and pushing. Other code reads the
 * toggles through the IsThrowEnable and IsPushEnable properties.
 */
using UnityEngine;

public class StageCatch : MonoBehaviour
{
	[SerializeField]
	public float force;
	[SerializeField]
	private bool throwEnable;
	[SerializeField]
	private bool pushEnable;

	public bool IsThrowEnable
	{
		get
		{
			return false;
		}
	}

	public bool IsPushEnable
	{
		get
		{
			return false;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
