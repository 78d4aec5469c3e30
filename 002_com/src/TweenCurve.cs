using System;
using UnityEngine;

/// <summary>
/// Base for curve tweens; subclasses supply apply, start, stop and rollback steps.
/// </summary>
public abstract class TweenCurve : MonoBehaviour
{
	/// <summary>
	/// Once plays a single pass, Loop restarts, PingPong reverses direction.
	/// </summary>
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	[SerializeField]
	private bool rollbackOrigin;

	[HideInInspector]
	public bool autoPlay;

	[SerializeField]
	public float curveSpeed;

	[HideInInspector]
	public AnimationCurve animationCurve;

	private Action stopCallBack;

	private bool playing;

	private float time;

	public abstract void Rollback();

	/// <summary>
	/// factor is the curve-mapped progress handed to the subclass.
	/// </summary>
	protected abstract void OnUpdate(float factor);

	protected abstract bool OnPlay();

	protected abstract void OnStop();

	public void SetStopCallback(Action stop)
	{
	}

	public bool isPlay
	{
		get
		{
			// Returns false as written.
			return default(bool);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// overlay defaults to true.
	/// </summary>
	public void Play(bool overlay = true)
	{
	}

	/// <summary>
	/// rollback defaults to false.
	/// </summary>
	public void Stop(bool rollback = false)
	{
	}

	public static void RegisterUndo(string name, params UnityEngine.Object[] objects)
	{
	}
}
