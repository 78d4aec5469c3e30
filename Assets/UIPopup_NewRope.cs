/*
 * Shows a newly offered rope. Open calls GameStop, builds a Rope from the rope prefab for ropePart
 * to display, and fills the grade, name, price and preview. It then starts a rewarded video and
 * subscribes a handler that unlocks the rope. The rope is unlocked by that handler or by
 * OnGetRopeGold, and both end in OnNext, which restarts the game, closes the popup and shows an
 * unlock message. ClosePopup tears down ropePart and removes the handler.
 */
using System;
using System.Linq;
using LionKit;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_NewRope : UIPopup
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnDisable()
	{
	}

	public override void ClosePopup()
	{
		// ropePart is hidden and its OnDestroy is called directly. The reward handler is then
		// unsubscribed, so a later reward no longer runs it.
		this.ropePart.gameObject.SetActive(false);
		this.ropePart.OnDestroy();
		ADManager.Instance.RewardedVideoRewardedEvent -= this.rewardedVideoHandler;
		global::UIManager.Instance.ClosePopup();
	}

	public void SetRopeRenderTexuture(RenderTexture rt)
	{
		this.ropePart.ropeRenderTexture.targetTexture = rt;
	}

	public void Open(int ropeNo, Action closeCallback)
	{
		this.ropeNo = ropeNo;
		this.closeCallback = closeCallback;
		GameManager.Instance.GameStop();
		foreach (Table_RopeInfo table_RopeInfo in (from t in TableManager.Instance.ropeList.Values
		where t.no == ropeNo
		select t).ToList<Table_RopeInfo>())
		{
			this.tableInfo = table_RopeInfo;
			RopeFactory ropeFactory = new RopeFactory();
			Rope rope = ropeFactory.CreateRope("Prefabs/Rope/Rope", null, new Vector2(0f, 0f));
			rope.mainInfo = this.tableInfo;
			this.ropePart.StartUI(rope);
			// The loop matches whenever Type is a defined RopeType value. In that case the preview
			// texture is set; otherwise it stays as it was.
			foreach (RopeType ropeType in Enum.GetValues(typeof(RopeType)))
			{
				if (ropeType == this.tableInfo.Type)
				{
					this.ropePreview.GetComponent<RawImage>().texture = (Resources.Load("Image/Rope/" + this.tableInfo.res_rope) as Texture2D);
					break;
				}
			}

			for (int i = 0; i < this.grade.Length; i++)
			{
				this.grade[i].SetActive(false);
			}

			// grade must be a valid index into the grade array.
			this.grade[table_RopeInfo.grade].SetActive(true);
			this.text_Name.text = table_RopeInfo.name;
			if (table_RopeInfo.IsBuyGold)
			{
				this.text_Price.text = table_RopeInfo.price + "<sprite name=\"icon_soulSmall\">";
			}
			else if (table_RopeInfo.IsBuyAds)
			{
				this.text_Price.text = "Click to Ads";
			}

			ADManager.Instance.StartRewardedVideo();
			// A rewarded video unlocks the rope and closes the popup without any button being
			// pressed. The handler of an earlier Open is replaced, and closing the popup removes it.
			ADManager.Instance.RewardedVideoRewardedEvent -= this.rewardedVideoHandler;
			this.rewardedVideoHandler = delegate(int adsResult)
			{
				UserDataManager.Instance.AddWeb(this.tableInfo.no);
				ADManager.Instance.ropeNo = this.tableInfo.no;
				this.getRope = true;
				this.OnNext();
			};
			ADManager.Instance.RewardedVideoRewardedEvent += this.rewardedVideoHandler;
		}
	}

	public void OnNext()
	{
		GameManager.Instance.GameRestart();
		this.ClosePopup();
		global::UIManager.Instance.Show<UIPopup_InGameMessageBox>().OpenMessage(this.tableInfo.name + " is Unlocked\nCheck it out in the inventory.", null, null);
	}

	public void OnGetRopeGold()
	{
		if (GSingleton<PlayerData>.Instance.IsBuyRope(this.tableInfo))
		{
			UserDataManager.Instance.AddWeb(this.tableInfo.no);
			ADManager.Instance.ropeNo = this.tableInfo.no;
			this.getRope = true;
			this.OnNext();
		}
	}

	public void OnGetRopeAds()
	{
		// If a rewarded video is loaded, it is shown and the reward arrives through the handler
		// subscribed in Open. Otherwise ConfirmShowRewardedVideo receives an action that adds 200
		// gold.
		Action code = delegate
		{
			UserDataManager.Instance.AddGold(200);
		};
		if (ADManager.Instance.IsReawardedVideoLoaded())
		{
			ADManager.Instance.ShowRewardedVideo();
			return;
		}
		ADManager.Instance.ConfirmShowRewardedVideo(code);
	}

	[SerializeField]
	private UI3DRope ropePart;

	[SerializeField]
	private Text text_Name;

	[SerializeField]
	private Text text_Price;

	[SerializeField]
	private GameObject[] grade;

	[SerializeField]
	private RawImage ropePreview;

	private int ropeNo;

	private Table_RopeInfo tableInfo;

	private bool getRope;

	private Action closeCallback;

	private Action<int> rewardedVideoHandler;
}
