/*
 * Shows an obtained character: Open stores a callback, places the character's 3D model under
 * characterPos and sets its name text. The model is destroyed when the object is disabled or a new
 * one replaces it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_GetCharacter : UIPopup
{
	[SerializeField]
	private Text text_Name;

	[SerializeField]
	private GameObject characterPos;

	private GameObject create3DInstance;

	private Action closeCallback;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnDisable()
	{
		if (this.create3DInstance != null)
		{
			UnityEngine.Object.Destroy(this.create3DInstance);
			this.create3DInstance = null;
		}
	}

    public void Open(int characterNo, Action closeCallback)
    {
        this.closeCallback = closeCallback;
        this.Create3dCharacter(characterNo);
        this.text_Name.text = TableManager.Instance.GetCharacterInfo(characterNo).name;
    }

    private void Create3dCharacter(int no)
    {
        if (this.create3DInstance != null)
        {
            UnityEngine.Object.Destroy(this.create3DInstance.gameObject);
            this.create3DInstance = null;
        }
        this.create3DInstance = Singleton<GameDataManager>.Instance.GetCharacter3dModelObject(no);
        this.create3DInstance.transform.SetParent(this.characterPos.transform);
        this.create3DInstance.transform.localPosition = Vector3.zero;
        this.create3DInstance.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        this.create3DInstance.transform.localScale = Vector3.one * 50f;
        this.create3DInstance.ChangeLayersRecursively("Billboard");
        // The 100-unit shift comes after the position is zeroed, so the model always ends at (0,
        // 0, -100) under characterPos.
        this.create3DInstance.transform.localPosition -= new Vector3(0f, 0f, 100f);
    }

    public void OnNext()
    {
        // The callback runs before ClosePopup is called.
        if (this.closeCallback != null)
        {
            this.closeCallback();
        }
        this.ClosePopup();
    }
}
