using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single scene-wide holder for the screen references; the getters only hand out serialized fields,
/// so each must be wired in the inspector or it returns null.
/// </summary>
public class UIManager : MonoBehaviourSingleton<UIManager>
{
    /// <summary>
    /// The screens that GetPopup finds, each named after its class.
    /// </summary>
    public enum UIType
    {
        UI_Info,
    }

    [SerializeField] private Camera camera;
    [SerializeField] private UILobby LobbyUI;
    [SerializeField] private UIPlay PlayUI;
    [SerializeField] private UIGlobal GlobalUI;
    [SerializeField] private UIPopupManager PopupManager;
    [SerializeField] private UICharacter uiCharacter;

    [SerializeField] private GameObject stuffInfo;
    [SerializeField] private Image stuffImage;
    [SerializeField] private GameObject stuffGet;

    /// <summary>
    /// Flag backing SetHidePlayUI; nothing shown reads it yet.
    /// </summary>
    private bool hidePlayUI = false;

    public Camera GetCamera => camera;
    public UILobby GetLobbyUI => LobbyUI;
    public UIPlay GetPlayUI => PlayUI;
    public UIGlobal GetGlobalUI => GlobalUI;
    public UIPopupManager GetPopupManager => PopupManager;
    public UICharacter GetUICharacter => uiCharacter;

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowInitLoading()
    {
    }

    public void LoadInit()
    {
        PopupManager.LoadInit();
    }

    public void InitUI()
    {
    }

    public void StartPlay()
    {
    }

    /// <summary>
    /// Takes an item number and the shown signature does no range check on it.
    /// </summary>
    public void SetStuffInfo(int no)
    {
    }

    public void ShowStuffInfo(bool show)
    {
    }

    public void GetStuff()
    {
    }

    public void SetHidePlayUI(bool enable)
    {
    }

    /// <summary>
    /// Closes the popup on top of the popup manager's stack.
    /// </summary>
    public bool ClosePopup()
    {
        return PopupManager.ClosePopup();
    }

    public UIPopup GetPopup(UIType type)
    {
        return GetComponentsInChildren<UIPopup>(true).FirstOrDefault(popup => popup.GetType().Name == type.ToString());
    }

    /// <summary>
    /// Shows the screen of type T under this manager.
    /// </summary>
    public T Show<T>() where T : UIPopup
    {
        T ui = GetComponentInChildren<T>(true);
        ui.Show();
        return ui;
    }

    /// <summary>
    /// The screen under this manager with the given name.
    /// </summary>
    public UIPopup GetUI(string name)
    {
        return GetComponentsInChildren<UIPopup>(true).FirstOrDefault(popup => popup.name == name);
    }

    public void CloseUI(string name)
    {
        GetUI(name).Hide();
    }
}
