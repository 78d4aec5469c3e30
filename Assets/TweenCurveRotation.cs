/*
 * TweenCurve subclass holding a target Transform, From/To Vector3 values and a Quaternion origin;
 * every hook is empty.
 */
using UnityEngine;

public class TweenCurveRotation : TweenCurve
{
	[SerializeField]
	protected Transform target;

	public Vector3 From;

	public Vector3 To;

	private Quaternion origin;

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

	public override void Rollback()
	{
	}
}
