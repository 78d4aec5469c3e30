/*
 * Keeps a stack of open popups, and the list order serves as both the close order and the
 * on-screen draw order. Each OpenPopup_ wrapper passes its data to the popup's own Open and then
 * pushes it. ClosePopup pops only the top entry, while ClosePopupAll hides them all. A shared
 * backdrop stays active while the stack is non-empty. An active transition overlay is always drawn
 * above the popups and blocks closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupManager : MonoBehaviour
{
	[SerializeField]
	private GameObject PopupBG;

	[SerializeField]
	private UIPopup_StageList Pop_StageList;

	[SerializeField]
	private UIPopup_Setting Pop_Setting;

	[SerializeField]
	private UIPopup_Inventory Pop_Inventory;

	[SerializeField]
	private UIPopup_GetCharacter Pop_GetCharacter;

	[SerializeField]
	private UIPopup_NewCharacter Pop_NewCharacter;

	[SerializeField]
	private UIPopup_GetRope Pop_GetRope;

	[SerializeField]
	private UIPopup_NewRope Pop_NewRope;

	[SerializeField]
	private UIPopup_StuffInventory Pop_StuffInventory;

	[SerializeField]
	private UIPopup_StuffNotify Pop_StuffNotify;

	[SerializeField]
	private UIPopup_Rate Pop_Rate;

	[SerializeField]
	private UIPopup_Transition Pop_Transition;

	[SerializeField]
	private GameObject Pop_InitLoading;

	[SerializeField]
	private GameObject Pop_Loading;

	/// <summary>
	/// Popups in the order they were opened; the last element is the top one and is the only one
	/// ClosePopup acts on.
	/// </summary>
	private List<UIPopup> currentPopup;

	private Coroutine loadingCo;

	private void Awake()
	{
		this.currentPopup = new List<UIPopup>();
	}

	private void Start()
	{
		this.LoadInit();
	}

	private void Update()
	{
	}

	/// <summary>
	/// When user data is loaded, a player who has cleared at least one stage goes to InitUI and a
	/// player with none gets the stage list pushed as a popup; otherwise only the init loading
	/// object is shown.
	/// </summary>
	public void LoadInit()
	{
		this.PopupBG.SetActive(false);
		Debug.Log("LoadInit::" + UserDataManager.Instance.IsLoaded);
		if (UserDataManager.Instance.IsLoaded)
		{
			this.HideInitLoading();
			if (UserDataManager.Instance.LastClearStageNo > 0)
			{
				this.InitUI();
			}
			else
			{
				this.OpenPopup_SelectStage();
			}
		}
		else
		{
			this.Pop_InitLoading.SetActive(true);
		}
	}

	/// <summary>
	/// The stage list is shown directly, not through OpenPopup, so it is never pushed on the stack
	/// and ClosePopup cannot close it.
	/// </summary>
	public void InitUI()
	{
		this.HideInitLoading();
		this.PopupBG.SetActive(false);
		this.Pop_StageList.Hide();
		UnityEngine.Debug.Log("hide logo");
		this.Pop_StageList.gameObject.SetActive(true);
		this.Pop_StageList.Show();
		// The game-clear button shows only when the last cleared chapter is exactly 10.
		if (Singleton<GameDataManager>.Instance.GetLastClearChapter() == 10)
		{
			this.Pop_StageList.Btn_GameClear.gameObject.SetActive(true);
		}
		else
		{
			this.Pop_StageList.Btn_GameClear.gameObject.SetActive(false);
		}
		if (Singleton<UIHomeManager>.Instance.Stagetype == 0)
		{
			MonoBehaviourSingleton<UIManager>.Instance.CloseUI("UIBackdrop");
		}
		else
		{
			MonoBehaviourSingleton<UIManager>.Instance.GetUI("UIBackdrop").Call("Hide");
		}
	}

	public void HideInitLoading()
	{
		this.Pop_InitLoading.SetActive(false);
	}

	public void OpenPopup_Inventory()
	{
		this.Pop_Inventory.Open();
		this.OpenPopup(this.Pop_Inventory);
	}

	public void OpenPopup_Setting()
	{
		this.OpenPopup(this.Pop_Setting);
	}

	public void OpenPopup_SelectStage()
	{
		this.OpenPopup(this.Pop_StageList);
	}

	public void OpenPopup_Rating()
	{
		this.OpenPopup(this.Pop_Rate);
	}

	public void OpenPopup_StuffNotify(int stuffNo)
	{
		this.Pop_StuffNotify.Open(stuffNo);
		this.OpenPopup(this.Pop_StuffNotify);
	}

	public void OpenPopup_NewCharacter(int characterNo, Action closeCallback)
	{
		this.Pop_NewCharacter.Open(characterNo, closeCallback);
		this.OpenPopup(this.Pop_NewCharacter);
	}

	public void OpenPopup_GetCharacter(int characterNo, Action closeCallback = null)
	{
		this.Pop_GetCharacter.Open(characterNo, closeCallback);
		this.OpenPopup(this.Pop_GetCharacter);
	}

	public void OpenPopup_NewRope(int ropeNo, Action closeCallback)
	{
		this.Pop_NewRope.Open(ropeNo, closeCallback);
		this.OpenPopup(this.Pop_NewRope);
	}

	public void OpenPopup_GetRope(int ropeNo, Action closeCallback = null)
	{
		this.Pop_GetRope.Open(ropeNo, closeCallback);
		this.OpenPopup(this.Pop_GetRope);
	}

	public void OpenPopup_StuffInventory()
	{
		this.Pop_StuffInventory.Open();
		this.OpenPopup(this.Pop_StuffInventory);
	}

	/// <summary>
	/// On enable the loading object is moved to the last sibling and its scale is reset to 1, so it
	/// draws above any popup already open.
	/// </summary>
	public void ShowLoadingUI(bool enable)
	{
		this.Pop_Loading.gameObject.SetActive(enable);
		if (enable)
		{
			this.Pop_Loading.transform.SetAsLastSibling();
			this.Pop_Loading.transform.localScale = Vector3.one;
		}
	}

    private void OpenPopup(UIPopup popup)
    {
        popup.transform.SetAsLastSibling();
        // Removing an existing entry before adding it again keeps each popup in the list at most
        // once and makes a reopened popup the top one, matching its move to last sibling.
        if (this.currentPopup.Contains(popup))
        {
            this.currentPopup.Remove(popup);
        }
        popup.Show();
        this.currentPopup.Add(popup);
        this.PopupBG.SetActive(true);
        // An active transition overlay is moved back on top so the new popup never covers it.
        if (this.Pop_Transition.gameObject.activeSelf)
        {
            this.Pop_Transition.transform.SetAsLastSibling();
        }
    }

	/// <summary>
	/// Returns true only when it hid the top popup; touches honour touchDoNotClose, the back button
	/// honours backButtonDoNotClose, and an active transition or empty stack also return false.
	/// </summary>
	public bool ClosePopup(bool backButton = false)
	{
		if (this.Pop_Transition.gameObject.activeSelf)
		{
			return false;
		}
		if (this.currentPopup.Count > 0)
		{
			if (!backButton)
			{
				if (this.currentPopup[this.currentPopup.Count - 1].touchDoNotClose)
				{
					return false;
				}
			}
			else if (this.currentPopup[this.currentPopup.Count - 1].backButtonDoNotClose)
			{
				return false;
			}
			this.currentPopup[this.currentPopup.Count - 1].Hide(backButton);
            this.currentPopup.RemoveAt(this.currentPopup.Count - 1);
            // The next popup down becomes the front sibling again; an empty stack turns the
            // backdrop off.
            if (this.currentPopup.Count < 1)
            {
                this.PopupBG.SetActive(false);
            }
			else
			{
				this.currentPopup[this.currentPopup.Count - 1].transform.SetAsLastSibling();
			}
			if (this.Pop_Transition.gameObject.activeSelf)
			{
				this.Pop_Transition.transform.SetAsLastSibling();
			}
			return true;
        }
        else
        {
			return false;
        }
	}

	public void ClosePopupAll()
	{
		// Hides from top to bottom, ignoring both do-not-close flags.
		for (int i = this.currentPopup.Count - 1; i >= 0; i--)
		{
			this.currentPopup[i].Hide(false);
		}
		this.currentPopup.Clear();
		this.PopupBG.SetActive(false);
	}

	/// <summary>
	/// ready runs after ShowWait(0.2f) and is handed a continuation; only when the caller invokes
	/// it does ShowWait(0.4f) start, after which the loading UI is hidden and finish runs, so never
	/// invoking it leaves the loading UI up.
	/// </summary>
	public void ShowTransition(Action<Action> ready, Action finish)
	{
		this.Pop_Transition.transform.SetAsLastSibling();
		this.ShowLoadingUI(true);
		this.StartCoroutine(this.ShowWait(0.2f, delegate()
		{
			ready(delegate()
			{
				this.StartCoroutine(this.ShowWait(0.4f, delegate()
				{
					this.ShowLoadingUI(false);
					if (finish != null)
					{
						finish();
					}
				}));
			});
		}));
	}

	private IEnumerator ShowWait(float time, Action callback)
	{
		for (;;)
		{
            // Counts down a fixed 0.02 per frame rather than real time, so 0.2 lasts about ten
            // frames at any frame rate.
            time -= 0.02f;
			if (time <= 0f)
			{
				break;
			}
			yield return null;
		}
		if (callback != null)
		{
			callback();
		}
		yield break;
	}
}
