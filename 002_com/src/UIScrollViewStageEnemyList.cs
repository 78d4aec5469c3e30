using UnityEngine;

/// <summary>
/// The play screen's list of a stage's enemies and items.
/// </summary>
public class UIScrollViewStageEnemyList : MonoBehaviour
{
}
