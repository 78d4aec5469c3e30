/*
 * A star rating popup. OnRate lights the chosen number of stars, switches to the thanks state,
 * grants gold and saves the review state.
 */
using System.Collections.Generic;
using LionKit;
using UnityEngine;

public class UIPopup_Rate : UIPopup
{
	public void Open()
	{
	}

	public void OnRate(int rate)
	{
		this.rateCount = rate;
		// Stars before index rate stay on. With five stars and rate 3, the first three show and
		// the last two are hidden.
		int index = 0;
		foreach (GameObject star in this.rates)
		{
			star.SetActive(true);
			if (index >= rate)
			{
				star.SetActive(false);
			}
			index++;
		}

		this.OnRateComplete();
		// The reward is granted every time this runs; only the review state that SetReviewState
		// saves records that it has happened.
		UserDataManager.Instance.AddGold(2000);
		UserDataManager.Instance.SetReviewState(1);
		UserDataManager.Instance.SaveEtcInfo();
	}

	public void OnRateComplete()
	{
		this.btn_Rate.SetActive(false);
		this.btn_Rate_Dis.SetActive(true);
		this.rate.SetActive(false);
		this.thanks.SetActive(true);
	}

	public override void ClosePopup()
	{
		global::UIManager.Instance.ClosePopup();
	}

	[SerializeField]
	private List<GameObject> rates;

	[SerializeField]
	private GameObject btn_Rate;

	[SerializeField]
	private GameObject btn_Rate_Dis;

	[SerializeField]
	private GameObject rate;

	[SerializeField]
	private GameObject thanks;

	private int rateCount;
}
