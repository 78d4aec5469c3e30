/*
 * Shows an obtained rope: Open destroys the render texture named "Rope3D", has ropePart build a
 * new instance whose texture fills ropePreview, and sets the name; OnNext runs the stored
 * callback, then closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_GetRope : UIPopup
{
	[SerializeField]
	private UI3DRope ropePart;

	[SerializeField]
	private Text text_Name;

	[SerializeField]
	private RawImage ropePreview;

	private Action closeCallback;

	private void Start()
	{
	}

	private void Update()
	{
	}

    public void SetRopeRenderTexuture(RenderTexture rt)
    {
        this.ropePreview.texture = rt;
    }

    private void OnDisable()
    {
    }

    public override void ClosePopup()
    {
        // DeviationInit runs before the base close whenever ClosePopup is called on this popup.
        this.DeviationInit();
        base.ClosePopup();
    }

    public void Open(int ropeNo, Action closeCallback)
    {
        this.closeCallback = closeCallback;
        RenderTextureHelper.Instance.DestroyRenderTexture("Rope3D");
        RenderTexture rt = this.ropePart.Create3DInstance(ropeNo);
        this.SetRopeRenderTexuture(rt);
        this.text_Name.text = TableManager.Instance.GetRopeInfo(ropeNo).name;
    }

    public void OnNext()
    {
        if (this.closeCallback != null)
        {
            this.closeCallback();
        }
        this.ClosePopup();
    }
}
