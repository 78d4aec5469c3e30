/*
 * Moves an item along a curve tween: each attach method puts the item at its parent's origin,
 * resets and aims the TweenCurvePosition, sets a finish callback, then starts the tween after a
 * delay through the ShowWait coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;



using UnityEngine;
using Random = UnityEngine.Random;

public class UIGoldThrow : MonoBehaviourSingleton<UIGoldThrow>
{
    [SerializeField]
    private float distance;

    [SerializeField]
    private TweenCurvePosition curve01;

    private List<GameObject> goldIconList;
    void Start()
    {
    }

    public UnityEngine.Vector3 GetVectorFromDegree(float degree)
	{
		return default(UnityEngine.Vector3);
	}


	public GameObject GetIcon()
    {
        return null;
    }

	public void ReturnIcon(GameObject icon)
	{
		
	}

	public void StartGoldThrow(int amount, Vector3 viewPoint)
    {
    }

    /// <summary>
    /// The delay is random, between 0.2 and 0.5 seconds. On completion the item's local position is
    /// set to target2 before finish runs.
    /// </summary>
    public void StartAttach3(Vector3 target, Vector3 target2, TweenCurvePosition curve, GameObject item, System.Action finish)
    {
        item.transform.position = Vector3.zero;
        // The local write comes last, so the item ends at its parent's origin.
        item.transform.localPosition = Vector3.zero;
        curve.ResetMove();
        curve.SetVector(target, target2);
        curve.SetCallback(() =>
        {
            item.transform.localPosition = target2;
            finish?.Invoke();
        });
        StartCoroutine(ShowWait(Random.Range(0.2f, 0.5f), () =>
        {
            curve.RunTweenPosition();
        }));
    }

    /// <summary>
    /// Does the same as StartAttach3, but with one target, a delay given by the caller and no final
    /// position set. finish may be null.
    /// </summary>
    public void StartAttach2(float waitTime, Vector3 target, TweenCurvePosition curve, GameObject item, System.Action finish)
    {
        item.transform.position = Vector3.zero;
        item.transform.localPosition = Vector3.zero;
        curve.ResetMove();
        curve.SetVector(target);
        curve.SetCallback(() =>
        {
            if (finish != null) finish();
        });
        StartCoroutine(ShowWait(waitTime, () =>
        {
            curve.RunTweenPosition();
        }));
    }

	private IEnumerator ShowWait(float time, System.Action callback)
	{
		// WaitForSeconds follows Time.timeScale, so a time scale of zero holds the tween back.
		yield return new WaitForSeconds(time);
		if (callback != null) callback();
	}

	public static Vector3 GetVectorFromDegreeZ(float degree)
	{
		return default(Vector3);
	}

}
