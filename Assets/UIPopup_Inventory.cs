/*
 * Builds and runs an inventory popup with two tabs, characters and ropes, whose cells come from
 * table entries matched against the player's save data. InitList rebuilds both lists and ends on
 * the rope tab. Cells send SelectCharacter or SelectRope messages, and OnMessage routes them to
 * the selection handlers, which store the chosen number and cell and fill the shared name, price,
 * buy and lock widgets. OnBuy acts on the current tab: it spends gold or checks the cell's ads
 * flag, then refreshes the tab and redraws the panel from the save. Selecting a character also
 * replaces a spawned preview model, while selecting a rope loads a preview texture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using LionKit;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_Inventory : UIPopup
{
	/// <summary>
	/// Registering in Awake lets cell taps reach OnMessage whether or not Open has run.
	/// </summary>
	private void Awake()
	{
		UIMessageProcess.Instance.AddListener(this.OnMessage);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public RenderTexture SetRopeRenderTexuture()
	{
		return null;
	}

	private void OnDisable()
	{
	}

	public void InitList()
	{
		// Old character cells are found through characterList, which is then cleared so it holds
		// only the cells made in this pass.
		foreach (UI_ItemInventoryCharacter ui_ItemInventoryCharacter in this.characterList)
		{
			global::UnityEngine.Object.Destroy(ui_ItemInventoryCharacter.gameObject);
		}

		this.characterList.Clear();
		// One cell is created per character table entry, in ascending no order. Only a cell whose
		// no matches the first element of a save row gets InitUI and joins characterList, and that
		// whole save row is passed to it.
		foreach (Table_CharacterInfo table_CharacterInfo in from t in TableManager.Instance.characterList.Values
		orderby t.no
		select t)
		{
			UI_ItemInventoryCharacter characterCell = NGUITools.AddChild(this.characterListPart, this.characterItemBase).GetComponent<UI_ItemInventoryCharacter>();
			SaveInfo saveInfo = GSingleton<PlayerData>.Instance.GetSaveInfo();
			int i = 0;
			while (i < saveInfo.characters.Length)
			{
				if (saveInfo.characters[i][0] == table_CharacterInfo.no)
				{
					characterCell.InitUI(table_CharacterInfo, saveInfo.characters[i]);
					this.characterList.Add(characterCell);
				}
				i++;
			}
		}

		// Fills the panel as item 1 with stateUnlock 1 and stateInven 0. Bit 1 of 0 is clear, so
		// the locked marker is shown.
		this.SelectCharacterInfo(1, 1, 0);
		// Switching to the character tab afterwards sets currentSelectCharacterNo back to 0.
		this.OnSelectCharacter();
		this.ropeList.Clear();
		// Old rope cells are found as children of ropeListPart, not through ropeList.
		foreach (UI_ItemInventoryRope ui_ItemInventoryRope in this.ropeListPart.GetComponentsInChildren<UI_ItemInventoryRope>())
		{
			global::UnityEngine.Object.Destroy(ui_ItemInventoryRope.gameObject);
		}

		foreach (Table_RopeInfo table_RopeInfo in from t in TableManager.Instance.ropeList.Values
		orderby t.no
		select t)
		{
			UI_ItemInventoryRope ropeCell = NGUITools.AddChild(this.ropeListPart, this.ropeItemBase).GetComponent<UI_ItemInventoryRope>();
			SaveInfo saveInfo = GSingleton<PlayerData>.Instance.GetSaveInfo();
			int i = 0;
			while (i < saveInfo.ropes.Length)
			{
				if (saveInfo.ropes[i][0] == table_RopeInfo.no)
				{
					ropeCell.InitUI(this, table_RopeInfo, saveInfo.ropes[i]);
					this.ropeList.Add(ropeCell);
				}
				i++;
			}
		}

		// Because InitList ends with OnSelectRope, the rope tab is the active one afterwards, with
		// both selected numbers at 0.
		this.OnSelectRope();
	}

	/// <summary>
	/// Orders ascending by no, the same order InitList gets from its orderby.
	/// </summary>
	private int SortCharacterList(Table_CharacterInfo a, Table_CharacterInfo b)
	{
		return a.no.CompareTo(b.no);
	}

	private int SortRopeList(Table_RopeInfo a, Table_RopeInfo b)
	{
		return a.no.CompareTo(b.no);
	}

	public void Open()
	{
		this.InitList();
	}

	public override void ClosePopup()
	{
		global::UIManager.Instance.ClosePopup();
	}

	/// <summary>
	/// Switching tabs resets the selected number to 0 and shows each cell's own state again (tapping
	/// a cell, OnSelect, would equip or buy it), but keeps currentSelectCharacterUI, which
	/// BuyCharacter still reads.
	/// </summary>
	public void OnSelectCharacter()
	{
		this.currentSelectTab = (int)Define.ItemTabType.Character;
		this.currentSelectCharacterNo = 0;
		foreach (UI_ItemInventoryCharacter ui_ItemInventoryCharacter in this.characterList)
		{
			ui_ItemInventoryCharacter.RefreshInfo();
		}

		// characterTab and ropeTab are toggled pair by pair using characterTab's length, so
		// ropeTab needs at least as many entries.
		for (int i = 0; i < this.characterTab.Length; i++)
		{
			this.characterTab[i].SetActive(true);
			this.ropeTab[i].SetActive(false);
		}
	}

	/// <summary>
	/// Rope mirror of OnSelectCharacter. Cells are found as children of ropeListPart, and
	/// currentSelectRopeUI is kept for BuyRope.
	/// </summary>
	public void OnSelectRope()
	{
		this.currentSelectTab = (int)Define.ItemTabType.Rope;
		this.currentSelectRopeNo = 0;
		UI_ItemInventoryRope[] componentsInChildren = this.ropeListPart.GetComponentsInChildren<UI_ItemInventoryRope>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].RefreshInfo();
		}

		for (int j = 0; j < this.characterTab.Length; j++)
		{
			this.characterTab[j].SetActive(false);
			this.ropeTab[j].SetActive(true);
		}
	}

	/// <summary>
	/// Dispatches on currentSelectTab; a value other than the character or rope tab does nothing.
	/// </summary>
	public void OnBuy()
	{
		if (this.currentSelectTab != (int)Define.ItemTabType.Character)
		{
			if (this.currentSelectTab == (int)Define.ItemTabType.Rope)
			{
				this.BuyRope();
				return;
			}
		}
		else
		{
			this.BuyCharacter();
		}
	}

	/// <summary>
	/// Uses the cell chosen by the last SelectCharacter message. A gold item charges info.price and
	/// adds the character. An ads item needs the cell's isBuyAds flag and adds the character
	/// without cost. An item that is neither returns with no change.
	/// </summary>
	private void BuyCharacter()
	{
		Table_CharacterInfo info = this.currentSelectCharacterUI.info;
		if (info.IsBuyGold)
		{
			// Gold is compared against info.price in long arithmetic; for example 300 gold and a
			// price of 500 gives -200, and the purchase is refused.
			long num = GSingleton<PlayerData>.Instance.GetSaveInfo().moneyInventory.gold - (long)info.price;
			if (num < 0L)
			{
				UIMessageBox.ShowChange("Not enough gold");
				return;
			}
			UserDataManager.Instance.UseGold(info.price);
			UserDataManager.Instance.AddCharacter(info.no);
			this.currentSelectCharacterUI.GetCharacter();
		}
		else
		{
			if (!info.IsBuyAds)
			{
				return;
			}
			if (!this.currentSelectCharacterUI.isBuyAds)
			{
				UIMessageBox.ShowChange("No available Ads.");
				return;
			}
			UserDataManager.Instance.AddCharacter(info.no);
			this.currentSelectCharacterUI.GetCharacter();
		}

		// After a purchase the tab is refreshed, then the panel is redrawn from the save row for
		// this number as it reads after AddCharacter.
		this.OnSelectCharacter();
		SaveInfo saveInfo = GSingleton<PlayerData>.Instance.GetSaveInfo();
		int i = 0;
		while (i < saveInfo.characters.Length)
		{
			if (saveInfo.characters[i][0] == info.no)
			{
				this.SelectCharacterInfo(info.no, saveInfo.characters[i][1], saveInfo.characters[i][3]);
			}

			i++;
		}
	}

	/// <summary>
	/// Same flow as BuyCharacter, for the rope cell chosen by the last SelectRope message; the rope
	/// is added through AddWeb.
	/// </summary>
	private void BuyRope()
	{
		Table_RopeInfo info = this.currentSelectRopeUI.info;
		if (info.IsBuyGold)
		{
			long num = GSingleton<PlayerData>.Instance.GetSaveInfo().moneyInventory.gold - (long)info.price;
			if (num < 0L)
			{
				UIMessageBox.ShowChange("Not enough gold");
				return;
			}
			UserDataManager.Instance.UseGold(info.price);
			UserDataManager.Instance.AddWeb(info.no);
			this.currentSelectRopeUI.GetRope();
		}
		else
		{
			if (!info.IsBuyAds)
			{
				return;
			}
			if (!this.currentSelectRopeUI.isBuyAds)
			{
				UIMessageBox.ShowChange("No available Ads.");
				return;
			}
			UserDataManager.Instance.AddWeb(info.no);
			this.currentSelectRopeUI.GetRope();
		}

		this.OnSelectRope();
		SaveInfo saveInfo = GSingleton<PlayerData>.Instance.GetSaveInfo();
		int i = 0;
		while (i < saveInfo.ropes.Length)
		{
			if (saveInfo.ropes[i][0] == info.no)
			{
				this.SelectRope(info.no, saveInfo.ropes[i][1], saveInfo.ropes[i][3]);
			}

			i++;
		}
	}

	/// <summary>
	/// SelectCharacter comes from character list items and SelectRope from rope list items; in
	/// both, param1 carries the item number.
	/// </summary>
	private void OnMessage(UIMessage message)
	{
		switch (message.messageID)
		{
		case UIMessageDefine.SelectCharacter:
			this.SelectCharacter(message);
			break;
		case UIMessageDefine.SelectRope:
			this.SelectRope(message);
			break;
		}
	}

	/// <summary>
	/// Stores the number from param1 and the sender's character cell, then rebuilds the preview
	/// model. The panel is filled from each save row whose first element equals that number. With
	/// duplicate rows the last one wins, and with no matching row the panel keeps its previous
	/// state.
	/// </summary>
	private void SelectCharacter(UIMessage message)
	{
		this.currentSelectCharacterNo = message.param1;
		this.currentSelectCharacterUI = message.sender.GetComponent<UI_ItemInventoryCharacter>();
		this.Create3dCharacter(this.currentSelectCharacterNo);
		SaveInfo saveInfo = GSingleton<PlayerData>.Instance.GetSaveInfo();
		int i = 0;
		while (i < saveInfo.characters.Length)
		{
			if (saveInfo.characters[i][0] == this.currentSelectCharacterNo)
			{
				this.SelectCharacterInfo(this.currentSelectCharacterNo, saveInfo.characters[i][1], saveInfo.characters[i][3]);
			}

			i++;
		}
	}

	/// <summary>
	/// In stateInven, a clear bit 1 shows the locked marker, and a set bit 2 hides the buy button
	/// and price. For example, stateInven 3 hides both the lock and the buy button. On a gold item,
	/// 0 shows the lock, the buy button and the price followed by the soul sprite tag. The fixed
	/// name label is replaced only when a table entry has this no.
	/// </summary>
	private void SelectCharacterInfo(int no, int stateUnlock, int stateInven)
	{
		this.text_selectName.text = "Soul Break";
		if ((stateInven & 1) == 0)
		{
			this.locked.SetActive(true);
		}
		else
		{
			this.locked.SetActive(false);
		}
		foreach (Table_CharacterInfo table_CharacterInfo in (from t in TableManager.Instance.characterList.Values
		where t.no == no
		select t).ToList<Table_CharacterInfo>())
		{
			this.currentSelectCharacterNo = table_CharacterInfo.no;
			this.text_selectName.text = table_CharacterInfo.name;
			if ((stateInven & 2) == 0)
			{
				if (table_CharacterInfo.IsBuyGold)
				{
					this.button_Buy.SetActive(true);
					this.text_Price.gameObject.SetActive(true);
					this.text_Price.text = table_CharacterInfo.price + "<sprite name=\"icon_soulSmall\">";
				}
				else if (table_CharacterInfo.IsBuyAds)
				{
					// stateUnlock 1 also shows the unlock marker, as SelectRope does.
					if (stateUnlock == 1)
					{
						this.button_Buy.SetActive(true);
						this.text_Price.gameObject.SetActive(true);
						this.text_Price.text = "Click to Ads.";
						this.unlock.SetActive(true);
					}
					else
					{
						this.button_Buy.SetActive(false);
						this.text_Price.gameObject.SetActive(false);
						this.text_Price.text = string.Empty;
						this.unlock.SetActive(false);
					}
				}
				else
				{
					this.button_Buy.SetActive(false);
					this.text_Price.gameObject.SetActive(false);
					this.text_Price.text = string.Empty;
					this.unlock.SetActive(false);
				}
			}
			else
			{
				this.button_Buy.SetActive(false);
				this.text_Price.gameObject.SetActive(false);
				this.text_Price.text = string.Empty;
				this.locked.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Destroys the previous preview, then instantiates the character's prefab under selectItemPos.
	/// A save skin row is used when element 5 has bit 4 set and element 2 equals this character. In
	/// that case the prefab of the skin whose no is element 0 replaces the default one, and with
	/// several such rows the last one wins.
	/// </summary>
	private void Create3dCharacter(int no)
	{
		if (this.create3DCharacterInstance != null)
		{
			global::UnityEngine.Object.Destroy(this.create3DCharacterInstance);
			this.create3DCharacterInstance = null;
		}
		foreach (Table_CharacterInfo table_CharacterInfo in (from t in TableManager.Instance.characterList.Values
		where t.no == no
		select t).ToList<Table_CharacterInfo>())
		{
			string prefabName = table_CharacterInfo.prefab_spline;
			SaveInfo saveInfo = GSingleton<PlayerData>.Instance.GetSaveInfo();
			for (int i = 0; i < saveInfo.skins.Length; i++)
			{
				if ((saveInfo.skins[i][5] & 4) != 0 && saveInfo.skins[i][2] == table_CharacterInfo.no)
				{
					foreach (Table_SkinInfo table_SkinInfo in (from t in TableManager.Instance.skinList.Values
					where t.no == (int)saveInfo.skins[i][0]
					select t).ToList<Table_SkinInfo>())
					{
						prefabName = table_SkinInfo.prefab_spline;
					}
				}
			}

			this.create3DCharacterInstance = global::UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load(prefabName), this.selectItemPos.transform);
			this.create3DCharacterInstance.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.create3DCharacterInstance.transform.localRotation = Quaternion.identity;
			// The negative x scale mirrors the model horizontally at six times its size.
			this.create3DCharacterInstance.transform.localScale = new Vector3(-6f, 6f, 6f);
			// DestroyImmediate removes the components at once, so the preview instance has neither
			// the Character script nor a 2D physics body.
			global::UnityEngine.Object.DestroyImmediate(this.create3DCharacterInstance.GetComponent<Character>());
			global::UnityEngine.Object.DestroyImmediate(this.create3DCharacterInstance.GetComponent<Rigidbody2D>());
		}
	}

	/// <summary>
	/// Rope counterpart of SelectCharacter. No model is spawned here; the preview texture is set in
	/// the three-argument overload.
	/// </summary>
	private void SelectRope(UIMessage message)
	{
		this.currentSelectRopeNo = message.param1;
		this.currentSelectRopeUI = message.sender.GetComponent<UI_ItemInventoryRope>();
		SaveInfo saveInfo = GSingleton<PlayerData>.Instance.GetSaveInfo();
		int i = 0;
		while (i < saveInfo.ropes.Length)
		{
			if (saveInfo.ropes[i][0] == this.currentSelectRopeNo)
			{
				this.SelectRope(this.currentSelectRopeNo, saveInfo.ropes[i][1], saveInfo.ropes[i][3]);
			}

			i++;
		}
	}

	/// <summary>
	/// Follows the same state rules as SelectCharacterInfo and also sets a preview texture.
	/// </summary>
	private void SelectRope(int no, int stateUnlock, int stateInven)
	{
		this.text_selectName.text = "Soul Rope";
		if ((stateInven & 1) == 0)
		{
			this.locked.SetActive(true);
		}
		else
		{
			this.locked.SetActive(false);
		}
		foreach (Table_RopeInfo table_RopeInfo in (from t in TableManager.Instance.ropeList.Values
		where t.no == no
		select t).ToList<Table_RopeInfo>())
		{
			this.currentSelectRopeNo = table_RopeInfo.no;
			this.text_selectName.text = table_RopeInfo.name;
			// The path is Image/Rope/ followed by res_rope. The as cast gives null when the loaded
			// asset is not a Texture2D.
			this.ropePreview.texture = (Resources.Load("Image/Rope/" + table_RopeInfo.res_rope) as Texture2D);
			if ((stateInven & 2) == 0)
			{
				if (table_RopeInfo.IsBuyGold)
				{
					this.button_Buy.SetActive(true);
					this.text_Price.gameObject.SetActive(true);
					this.text_Price.text = table_RopeInfo.price + "<sprite name=\"icon_soulSmall\">";
				}
				else if (table_RopeInfo.IsBuyAds)
				{
					if (stateUnlock == 1)
					{
						this.button_Buy.SetActive(true);
						this.text_Price.gameObject.SetActive(true);
						this.text_Price.text = "Click to Ads.";
						this.unlock.SetActive(true);
					}
					else
					{
						this.button_Buy.SetActive(false);
						this.text_Price.gameObject.SetActive(false);
						this.text_Price.text = string.Empty;
						this.unlock.SetActive(false);
					}
				}
				else
				{
					this.button_Buy.SetActive(false);
					this.text_Price.gameObject.SetActive(false);
					this.text_Price.text = string.Empty;
					this.unlock.SetActive(false);
				}
			}
			else
			{
				this.button_Buy.SetActive(false);
				this.text_Price.gameObject.SetActive(false);
				this.text_Price.text = string.Empty;
				this.locked.SetActive(false);
			}
		}
	}

	[SerializeField]
	private GameObject characterListPart;

	[SerializeField]
	private GameObject characterItemBase;

	[SerializeField]
	private GameObject characterItem;

	[SerializeField]
	private GameObject ropeListPart;

	[SerializeField]
	private GameObject ropeItemBase;

	[SerializeField]
	private GameObject ropeItem;

	[SerializeField]
	private GameObject[] characterTab;

	[SerializeField]
	private GameObject[] ropeTab;

	[SerializeField]
	private Text text_selectName;

	[SerializeField]
	private GameObject skinPart;

	[SerializeField]
	private GameObject ropeRenderTexture;

	[SerializeField]
	private GameObject selectItemPos;

	[SerializeField]
	private GameObject locked;

	[SerializeField]
	private GameObject unlock;

	[SerializeField]
	private GameObject button_Buy;

	[SerializeField]
	private Text text_Price;

	[SerializeField]
	private RawImage ropePreview;

	/// <summary>
	/// Holds the character cells created by the last InitList, so they can be refreshed and
	/// destroyed.
	/// </summary>
	private List<UI_ItemInventoryCharacter> characterList = new List<UI_ItemInventoryCharacter>();

	private List<UI_ItemInventoryRope> ropeList = new List<UI_ItemInventoryRope>();

	/// <summary>
	/// Holds a Define.ItemTabType value as int. OnSelectCharacter and OnSelectRope set it, and
	/// OnBuy reads it.
	/// </summary>
	private int currentSelectTab;

	private int currentSelectCharacterNo;

	private int currentSelectRopeNo;

	/// <summary>
	/// Set from the sender of the last SelectCharacter message and read by BuyCharacter.
	/// </summary>
	private UI_ItemInventoryCharacter currentSelectCharacterUI;

	private UI_ItemInventoryRope currentSelectRopeUI;

	/// <summary>
	/// The preview model currently under selectItemPos, destroyed before each replacement.
	/// </summary>
	private GameObject create3DCharacterInstance;
}
