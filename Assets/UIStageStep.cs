/*
 * Fills one step of the stage progress strip using one of three info views, chosen from the stage
 * number and whether it is the strip's last step.
 */
using Kaomoji;
using Lean.Common;
using Lean.Localization;
using Lean.Pool;
using UnityEngine;
using negs;
using static Table;
using Debug = UnityEngine.Debug;

public class UIStageStep : MonoBehaviour
{
    [SerializeField]
    private UIStageStepInfo stepInfoNormal;

    [SerializeField]
    private UIStageStepInfo stepInfoReward;

    [SerializeField]
    private UIStageStepInfo stepInfoBoss;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// reward must not be 0, since % by zero throws. With reward 5, stage 10 shows the reward view
    /// whether or not it is last. Stage 7 shows the normal view, or the boss view when last is
    /// true.
    /// </summary>
    public void SetInfo(int actNo, int stageNo, int reward, bool last)
    {
        if (last == false)
        {
            if (stageNo % reward == 0)
            {
                stepInfoReward.SetInfo(stageNo);
            }
            else
            {
                stepInfoNormal.SetInfo(stageNo);
            }
        }
        else
        {
            if (stageNo % reward == 0)
            {
                stepInfoReward.SetInfo(stageNo);
            }
            else
            {
                stepInfoBoss.SetInfo(stageNo);
            }
        }
    }
}
