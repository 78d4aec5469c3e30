using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play screen's list of a stage's enemies and items.
/// </summary>
public class UIScrollViewStageEnemyList : MonoBehaviour
{
    /// <summary>
    /// The hidden row that each icon is copied from.
    /// </summary>
    [SerializeField]
    private GameObject itemBase;

    private List<UIStageEnemy> enemyList = new List<UIStageEnemy>();

    /// <summary>
    /// Makes the rows again: the enemies first, then the items.
    /// </summary>
    public void SetStageEnemys(int enemyCount, int itemCount)
    {
        foreach (UIStageEnemy enemy in enemyList)
        {
            Destroy(enemy.gameObject);
        }
        enemyList.Clear();

        for (int i = 0; i < enemyCount + itemCount; ++i)
        {
            GameObject go = Instantiate(itemBase, itemBase.transform.parent);
            go.SetActive(true);
            UIStageEnemy stageEnemy = go.GetComponent<UIStageEnemy>();
            stageEnemy.SetInfo(i < enemyCount ? 1 : 2);
            enemyList.Add(stageEnemy);
        }
    }

    public void RemoveEnemy(int index)
    {
        enemyList[index].Clear();
    }
}
