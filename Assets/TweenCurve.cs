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

	[HideInInspector]
	public Style style;

	[SerializeField]
	public float curveSpeed;

	/// <summary>
	/// Read over 0 to 1; curveSpeed is the number of passes a second. Empty, as the engine makes
	/// it, until the prefab sets one.
	/// </summary>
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
		stopCallBack = stop;
	}

	public bool isPlay
	{
		get
		{
			return playing;
		}
	}

	private void Start()
	{
		if (autoPlay)
			Play();
	}

	/// <summary>
	/// Once stops at the end of its pass (rolled back when rollbackOrigin is set); Loop starts
	/// each pass over; PingPong runs every other pass backwards.
	/// </summary>
	private void Update()
	{
		if (playing == false)
			return;

		time += Time.deltaTime * curveSpeed;
		if (style == Style.Once && time >= 1f)
		{
			OnUpdate(animationCurve.Evaluate(1f));
			Stop(rollbackOrigin);
			return;
		}

		float pass = time % 1f;
		if (style == Style.PingPong && time % 2f >= 1f)
			pass = 1f - pass;
		OnUpdate(animationCurve.Evaluate(pass));
	}

	/// <summary>
	/// overlay defaults to true.
	/// </summary>
	public void Play(bool overlay = true)
	{
		// Without overlay, a tween already playing goes on as it is.
		if (playing && overlay == false)
			return;
		if (OnPlay() == false)
			return;

		time = 0f;
		playing = true;
		OnUpdate(animationCurve.Evaluate(0f));
	}

	/// <summary>
	/// rollback defaults to false. The stop callback is called on every stop.
	/// </summary>
	public void Stop(bool rollback = false)
	{
		playing = false;
		OnStop();
		if (rollback)
			Rollback();
		if (stopCallBack != null)
			stopCallBack();
	}

	public static void RegisterUndo(string name, params UnityEngine.Object[] objects)
	{
	}
}
