/*
 * TweenCurve subclass holding a target Transform, From/To vectors and an origin; its hooks and
 * SetTarget hold no code.
 */
using UnityEngine;

public class TweenCurveScale : TweenCurve
{
	[SerializeField]
	protected Transform target;

	public Vector3 From;

	public Vector3 To;

	private Vector3 origin;

	private void Awake()
	{
	}

	protected override void OnUpdate(float factor)
	{
	}

	/// <summary>
	/// Returning false makes TweenCurve.Play return before the tween starts.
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
