/*
 * Marks one stage step as passed, current or unplayed from the user's last cleared stage and the
 * stage being played, then spreads the stage number's decimal digits over up to three text fields,
 * one digit each.
 */
using Kaomoji;
using Lean.Common;
using Lean.Localization;
using Lean.Pool;
using UnityEngine;
using negs;
using static Table;
using Debug = UnityEngine.Debug;

public class UIStageStepInfo : MonoBehaviour
{
    [SerializeField]
    private GameObject passed;

    [SerializeField]
    private GameObject current;

    [SerializeField]
    private GameObject unplayed;

    [SerializeField]
    private UnityEngine.UI.Text stageNoText01;

    [SerializeField]
    private UnityEngine.UI.Text stageNoText02;

    [SerializeField]
    private UnityEngine.UI.Text stageNoText03;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Cleared outranks current: a stage both cleared and current is drawn as passed.
    /// </summary>
    public void SetInfo(int stageNo)
    {
        int clearStageNo = UserDataManager.Instance.LastClearStageNo;
        int currentStageNo = UserDataManager.Instance.PlayStage;

        // With last clear 5 and play stage 6, stage 5 shows passed, 6 current and 7 unplayed;
        // exactly one of the three objects is left active.
        if (stageNo <= clearStageNo)
        {
            passed.SetActive(true);
            current.SetActive(false);
            unplayed.SetActive(false);
        }
        else if (stageNo == currentStageNo)
        {
            passed.SetActive(false);
            current.SetActive(true);
            unplayed.SetActive(false);
        }
        else
        {
            passed.SetActive(false);
            current.SetActive(false);
            unplayed.SetActive(true);
        }


        // 스테이지 번호 Txt
        var wordEveryDigits = stageNo.ToString().ToCharArray();
        int stepCount = stageNo;

        // Digits fill left to right, so 42 puts 4 in the first field and 2 in the second; fields
        // past the digit count keep their earlier text, and numbers over 999 show only their first
        // three digits.
        if (stepCount >= 100)
        {
            stageNoText01.text = wordEveryDigits[0].ToString();
            stageNoText02.text = wordEveryDigits[1].ToString();
            stageNoText03.text = wordEveryDigits[2].ToString();
        }
        else if (stepCount >= 10)
        {
            stageNoText01.text = wordEveryDigits[0].ToString();
            stageNoText02.text = wordEveryDigits[1].ToString();
        }
        else
        {
            stageNoText01.text = wordEveryDigits[0].ToString();
        }
    }
}
