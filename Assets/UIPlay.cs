/*
 * Holds the play screen's widgets and forwards stage progress to its enemy and item scroll lists.
 * Updates arrive either as direct calls to RemoveEnemy and GetItem or as UIMessages broadcast
 * through UIMessageProcess, which OnMessage routes to those same methods by message ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlay : MonoBehaviour
{
    [SerializeField] private UIGameResult gameResult;
    [SerializeField] private GameObject aimGuide;
    [SerializeField] private GameObject throwGuide;
    [SerializeField] private GameObject catchGaugeUI;
    [SerializeField] private Image catchGauge;
    [SerializeField] private UIScrollViewStageEnemyList stageEnemyList;
    [SerializeField] private UIScrollViewStageGetItemList stageGetItemList;
    [SerializeField] private GameObject dieImage;
    [SerializeField] private GameObject[] targetGuideUI;
    [SerializeField] private GameObject bossIntroUI;
    [SerializeField] private GameObject bossHPUI;
    [SerializeField] private GameObject[] bossHPFill;
    [SerializeField] private GameObject[] bossHPEmpty;

    [SerializeField] private GameObject buttonSkip;
    [SerializeField] private GameObject buttonCancelTouch;

    [SerializeField] private GameObject debugUI;

    private GameObject currentTargetUI;

    void Awake()
    {
        // Registering in Awake rather than Start puts the handler in place before Start runs.
        UIMessageProcess.Instance.AddListener(OnMessage);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitUI()
    {

    }

    public void ShowAimGuide(bool show)
    {
    }

    public void ShowThrowGuide(bool show)
    {
    }

    public void StartPlay()
    {
    }

    public void ShowResult(GameResultInfo info)
    {
    }

    public void OnExitPlay()
    {
    }

    public void OnSkipStage()
    {
    }

    public void OnNext()
    {
    }

    public void OnRestartStage()
    {
    }

    public void OnChangeController()
    {
    }

    public void ShowCatchGauge(bool show)
    {
    }

    public void SetCatchGaugeAmount(float amount)
    {
    }

    public void SetStageEnemys(int enemyCount, int itemCount)
    {
        // The enemy list receives both counts; this method sets up nothing in the item list.
        stageEnemyList.SetStageEnemys(enemyCount, itemCount);
    }

    public void RemoveEnemy(int index)
    {
        stageEnemyList.RemoveEnemy(index);
    }

    public void GetItem(int index)
    {
        // Collecting an item clears its slot in the item list by index, the same index that a
        // GetItem message carries in param1.
        stageGetItemList.ClearItem(index);
    }

    public void ShowDieImage(bool show)
    {
    }

    public void HideTargetGuideUI()
    {
    }

    public void ShowTargetGuideUI(WebTargetType type, Vector3 pos)
    {
    }

    public void ShowBossIntro()
    {
    }

    public void SetBossHP(int hp)
    {
    }

    public void ShowTouchCancel(bool show)
    {
    }

    public void OnTouchCancel()
    {
    }

    /// <summary>
    /// Handles broadcast messages; message.param1 is read as the enemy or item index.
    /// </summary>
    private void OnMessage(UIMessage message)
    {
        // Only the RemoveEnemy and GetItem IDs are handled; any other message ID passes through
        // with no effect, so this screen can share the broadcast with other listeners.
        switch (message.messageID)
        {
            case UIMessageDefine.RemoveEnemy:
                RemoveEnemy(message.param1);
                break;
            case UIMessageDefine.GetItem:
                GetItem(message.param1);
                break;
        }
    }
}
