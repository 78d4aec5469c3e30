/*
 * TweenCurve subclass holding a target Transform, an isLocal flag, From/To GameObjects and a
 * Vector3 origin; all of its method bodies are empty.
 */
using UnityEngine;

public class TweenCurveTarget : TweenCurve
{
	[SerializeField]
	protected Transform target;

	[SerializeField]
	protected bool isLocal;

	public GameObject From;

	public GameObject To;

	private Vector3 origin;

	private void Awake()
	{
	}

	protected override void OnUpdate(float factor)
	{
	}

	/// <summary>
	/// Returning false makes TweenCurve.Play return before the tween starts, so the tween never
	/// plays.
	/// </summary>
	protected override bool OnPlay()
	{
		return default(bool);
	}

	protected override void OnStop()
	{
	}

	public void SetTarget(Transform pos)
	{
	}

	public override void Rollback()
	{
	}
}
