using UnityEngine;
using UnityEngine.UI;

public class UI_ItemStuffInfo : MonoBehaviour
{
	[SerializeField]
	private Image image;

	[SerializeField]
	private GameObject BG_Unlock;

	[SerializeField]
	private GameObject BG_Lock;

	[SerializeField]
	private GameObject BG_Get;

	[SerializeField]
	private GameObject BG_Clear;

	[SerializeField]
	private GameObject Icon_Lock;

	[SerializeField]
	private GameObject State_Pass;

	[SerializeField]
	private GameObject State_Clear;


	// invenNo이 유동적이라서 Text에 라운드 번호를 출력하지않도록 한다.
	private int invenNo;

	private int actNo;
	private int itemNo;


	private int stageNo;
	private int totalStageNo;

	private bool isLock;

	private bool selectable;
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	/// <summary>
	/// Resets selectable, so a reused cell has to be selected again through SelectItem.
	/// </summary>
	public void SetInfo(int invenNo, int actNo, int no, int stageNo)
	{
		this.invenNo = invenNo;
		this.actNo = actNo;
		this.itemNo = no;
		this.stageNo = stageNo;
		selectable = false;


	}

	/// <summary>
	/// Each background follows its own flag. When clear is true, SetClear runs last and overrides
	/// the State_Pass/State_Clear values set just above, so the state lines must stay before it.
	/// </summary>
	public void RefreshInfo(bool unlock, bool locked, bool getRewardReady, bool clear)
	{
		BG_Clear.SetActive(clear);
		BG_Unlock.SetActive(unlock);
		BG_Get.SetActive(getRewardReady);
		BG_Lock.SetActive(locked);

		State_Pass.SetActive(!clear);
		State_Clear.SetActive(false);

		Icon_Lock.SetActive(locked);

		if(clear ==  true)
		{
			SetClear();
		}
		

	}

	// 이쪽에서 직접 갱신할떄 사용한다.
	public bool IsClear()
	{
		// Reads user data keyed by the actNo passed to SetInfo, not by the item number: whether
		// the act's stuff reward has been taken.
		if(UserDataManager.Instance.IsAccuireStuffAct(actNo) == true)
		{
			return true;
		}
		return false;
	}

	public void SetClear()
	{
		State_Pass.SetActive(false);
		State_Clear.SetActive(true);
	}

	/// <summary>
	/// Restores the normal tint and marks the cell as selectable.
	/// </summary>
	public void SelectItem()
	{
		image.color = UI_ItemStage.NORMAL_COLOR;
		selectable = true;
	}


	public void OnSelect()
	{
	}




}
