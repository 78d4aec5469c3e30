/*
 * A single shared instance, reached through MonoBehaviourSingleton, that holds game time, scaled
 * time, its own time, pause moments, a time scale, gravity and a list of time-control callbacks.
 * Every getter returns zero. Start, Update, the pause hook, SetTimeScale and the add and remove
 * callback methods contain no code, so no field is read or written.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviourSingleton<TimeManager>
{
	private float gameTime;

	private float scaledGameTime;

	private float myGameTime;

	private double pauseTime;

	private double pausedTime;

	/// <summary>
	/// Callbacks go through AddTimeControlAction and RemoveTimeControlAction; this class never
	/// invokes them.
	/// </summary>
	private List<Action> timeControlList;

	private float timeScale;

	private Vector3 gravity;

	public float GetMyTime
	{
		get
		{
			return default(float);
		}
	}

	public float GetTimeScale
	{
		get
		{
			return default(float);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public int GetCurrentDay()
	{
		return default(int);
	}

	public int GetCurrentTime()
	{
		return default(int);
	}

	public float GetGameTime()
	{
		return default(float);
	}

	public float GetScaledGameTime()
	{
		return default(float);
	}

	public double GetPausedTime()
	{
		return default(double);
	}

	public int GetNextDayRemainTime()
	{
		return default(int);
	}

	private void OnApplicationPause(bool pause)
	{
	}

	public void AddTimeControlAction(Action callback)
	{
	}

	public void RemoveTimeControlAction(Action callback)
	{
	}

	public void SetTimeScale(float scale)
	{
	}
}
