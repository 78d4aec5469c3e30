/*
 * TweenCurve subclass holding a MeshRenderer target and From/To colours; its hooks run no code.
 */
using UnityEngine;

public class TweenCurveMeshColor : TweenCurve
{
	[SerializeField]
	protected MeshRenderer target;

	public Color From;

	public Color To;

	private Color origin;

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
