/*
 * Shows a newly offered character. Open calls GameStop, finds the table entry for the number, and
 * shows its grade marker, name and a spawned preview model. OnGetCharacterGold or
 * OnGetCharacterAds adds the character when IsBuyCharacter allows it. OnNext then restarts the
 * game, closes the popup and shows an unlock message.
 */
using System;
using System.Linq;
using LionKit;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_NewCharacter : UIPopup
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

	public void Open(int characterNo, Action closeCallback)
	{
		this.characterNo = characterNo;
		this.closeCallback = closeCallback;
		GameManager.Instance.GameStop();
		foreach (Table_CharacterInfo table_CharacterInfo in (from t in TableManager.Instance.characterList.Values
		where t.no == characterNo
		select t).ToList<Table_CharacterInfo>())
		{
			this.tableInfo = table_CharacterInfo;
			for (int i = 0; i < this.grade.Length; i++)
			{
				this.grade[i].SetActive(false);
			}

			// grade indexes the array directly, so it must lie between 0 and grade.Length - 1. All
			// markers are hidden first so that only this one shows.
			this.grade[table_CharacterInfo.grade].SetActive(true);
			this.text_Name.text = table_CharacterInfo.name;
			// Only ads items get a price text here; for other entries text_Price keeps its
			// previous text.
			if (table_CharacterInfo.IsBuyAds)
			{
				this.text_Price.text = "Click to Ads";
			}

			this.Create3dCharacter(characterNo);
		}
	}

	private void Create3dCharacter(int no)
	{
		if (this.create3DInstance != null)
		{
			UnityEngine.Object.Destroy(this.create3DInstance);
			this.create3DInstance = null;
		}
		foreach (Table_CharacterInfo table_CharacterInfo in (from t in TableManager.Instance.characterList.Values
		where t.no == no
		select t).ToList<Table_CharacterInfo>())
		{
			string prefabName = table_CharacterInfo.prefab_spline;
			// The model uses the prefab of the character's default_skin when the skin table has
			// that no, without looking at owned skins.
			foreach (Table_SkinInfo table_SkinInfo in (from t in TableManager.Instance.skinList.Values
			where t.no == table_CharacterInfo.default_skin
			select t).ToList<Table_SkinInfo>())
			{
				prefabName = table_SkinInfo.prefab_spline;
			}

			this.create3DInstance = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load(prefabName), this.characterPos.transform);
			this.create3DInstance.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.create3DInstance.transform.localRotation = Quaternion.identity;
			// The model gets the same mirrored six-times scale and component removal as the
			// inventory preview.
			this.create3DInstance.transform.localScale = new Vector3(-6f, 6f, 6f);
			UnityEngine.Object.DestroyImmediate(this.create3DInstance.GetComponent<Character>());
			UnityEngine.Object.DestroyImmediate(this.create3DInstance.GetComponent<Rigidbody2D>());
		}
	}

	public void OnNext()
	{
		GameManager.Instance.GameRestart();
		this.ClosePopup();
		global::UIManager.Instance.Show<UIPopup_InGameMessageBox>().OpenMessage(this.tableInfo.name + " is Unlocked\nCheck it out in the inventory.", null, null);
	}

	public void OnGetCharacterGold()
	{
		if (GSingleton<PlayerData>.Instance.IsBuyCharacter(this.tableInfo))
		{
			UserDataManager.Instance.AddCharacter(this.tableInfo.no);
			// The number is also stored on ADManager before OnNext closes the popup.
			ADManager.Instance.characterNo = this.tableInfo.no;
			this.getCharacter = true;
			this.OnNext();
		}
	}

	public void OnGetCharacterAds()
	{
		// The ads button runs the same IsBuyCharacter check and unlock path as the gold button.
		this.OnGetCharacterGold();
	}

	[SerializeField]
	private Text text_Name;

	[SerializeField]
	private GameObject characterPos;

	[SerializeField]
	private Text text_Price;

	[SerializeField]
	private GameObject[] grade;

	private int characterNo;

	private GameObject create3DInstance;

	private Table_CharacterInfo tableInfo;

	private bool getCharacter;

	private Action closeCallback;
}
