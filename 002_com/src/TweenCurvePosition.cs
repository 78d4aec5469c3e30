using UnityEngine;

/// <summary>
/// Tweens a Transform position from From to To, local when isLocal is set.
/// </summary>
public class TweenCurvePosition : TweenCurve
{
	[SerializeField]
	protected Transform target;

	[SerializeField]
	protected bool isLocal;

	public Vector3 From;

	public Vector3 To;

	/// <summary>
	/// Position kept for Rollback.
	/// </summary>
	private Vector3 origin;

	private void Awake()
	{
	}

	protected override void OnUpdate(float factor)
	{
	}

	protected override bool OnPlay()
	{
		return default(bool);
	}

	protected override void OnStop()
	{
	}

	/// <summary>
	/// Replaces the Transform being moved.
	/// </summary>
	public void SetTarget(Transform pos)
	{
	}

	public override void Rollback()
	{
	}
}
