using UnityEngine;

/// <summary>
/// The result screen at the end of a stage.
/// </summary>
public class UIGameResult : MonoBehaviour
{
}

/// <summary>
/// What the result screen shows.
/// </summary>
public class GameResultInfo
{
}
