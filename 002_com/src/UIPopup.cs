using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopup : MonoBehaviour
{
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

    }
}
