/*
 * Component that keeps separate enable and disable materials for a line and its trail, an array of
 * guide objects and a hide delay, and exposes calls to draw a segment between two world points,
 * clear it or make it disappear.
 */
using System.Collections;
using UnityEngine;

public class MyLineRenderer : MonoBehaviour
{
	[SerializeField]
	private Material moveEnableMat;
	[SerializeField]
	private Material moveDisableMat;
	[SerializeField]
	private GameObject[] targetGuide;
	[SerializeField]
	private Material moveEnableTrailColor;
	[SerializeField]
	private Material moveDisableTrailColor;
	[SerializeField]
	private float hideTime;

	private LineRenderer renderer;
	private Material currentMat;
	private GameObject currentTargetGuide;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Clear()
	{
	}

	public void DrawLine(Vector3 start, Vector3 end, WebTargetType type, Vector3 lookat)
	{
	}

	public void DrawLine(Vector3 start, Vector3 end)
	{
	}

	public void Disappear()
	{
	}

	/// <summary>
	/// Returns an IEnumerator, the form Unity runs as a coroutine through StartCoroutine, so it can
	/// wait across frames.
	/// </summary>
	private IEnumerator Hide()
	{
		return null;
	}
}
