using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopup : MonoBehaviour
{
    /// <summary>
    /// The popup manager refuses a touch close, or a back-button close, of a popup that sets it.
    /// </summary>
    [SerializeField]
    public bool touchDoNotClose;

    [SerializeField]
    public bool backButtonDoNotClose;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Virtual so a popup can add steps on close; by default it just forwards to ClosePopup.
    /// </summary>
    public virtual void OnClosePopup() {
        ClosePopup();
    }

    public virtual void ClosePopup() {
        global::UIManager.Instance.ClosePopup();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide(bool backButton = false)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the popup back at its place and size.
    /// </summary>
    public void DeviationInit()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Calls a method of the popup by its name.
    /// </summary>
    public void Call(string method)
    {
        SendMessage(method);
    }
}
