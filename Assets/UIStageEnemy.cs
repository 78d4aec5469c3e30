/*
 * Switches one stage marker between its enemy or item look and the cleared versions. SetInfo picks
 * the look and Clear marks it done.
 */
using Kaomoji;
using Lean.Common;
using Lean.Localization;
using Lean.Pool;
using UnityEngine;
using negs;
using static Table;
using Debug = UnityEngine.Debug;

public class UIStageEnemy : MonoBehaviour
{
    [SerializeField]
    private GameObject enemy;

    [SerializeField]
    private GameObject item;

    [SerializeField]
    private GameObject clearedEnemy;

    [SerializeField]
    private GameObject clearedItem;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetInfo(int type)
    {
        // Types other than 1 and 2 change nothing, and neither branch hides the other pair.
        if (type == 1)
        {
            enemy.SetActive(true);
            clearedEnemy.SetActive(false);
        }
        else if (type == 2)
        {
            item.SetActive(true);
            clearedItem.SetActive(false);
        }
    }

    /// <summary>
    /// Only the enemy pair is swapped, and then the whole marker is hidden.
    /// </summary>
    public void Clear()
    {
        enemy.SetActive(false);
        clearedEnemy.SetActive(true);
        gameObject.SetActive(false);
    }
}
