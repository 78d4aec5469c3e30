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

	/// <summary>
	/// The target's position, local when isLocal is set.
	/// </summary>
	private Vector3 Position
	{
		get { return isLocal ? target.localPosition : target.position; }
		set
		{
			if (isLocal)
				target.localPosition = value;
			else
				target.position = value;
		}
	}

	private void Awake()
	{
		if (target == null)
			target = transform;
	}

	protected override void OnUpdate(float factor)
	{
		Position = Vector3.LerpUnclamped(From, To, factor);
	}

	protected override bool OnPlay()
	{
		origin = Position;
		return true;
	}

	protected override void OnStop()
	{
	}

	/// <summary>
	/// Replaces the Transform being moved.
	/// </summary>
	public void SetTarget(Transform pos)
	{
		target = pos;
	}

	public override void Rollback()
	{
		Position = origin;
	}

	/// <summary>
	/// Stops a move under way without calling its callback.
	/// </summary>
	public void ResetMove()
	{
		SetStopCallback(null);
		Stop();
	}

	/// <summary>
	/// Moves from where the target is now to to.
	/// </summary>
	public void SetVector(Vector3 to)
	{
		SetVector(Position, to);
	}

	public void SetVector(Vector3 from, Vector3 to)
	{
		From = from;
		To = to;
	}

	/// <summary>
	/// callback is called when the move stops.
	/// </summary>
	public void SetCallback(System.Action callback)
	{
		SetStopCallback(callback);
	}

	public void RunTweenPosition()
	{
		Play();
	}
}
