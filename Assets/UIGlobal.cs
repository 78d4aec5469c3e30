using UnityEngine;

/// <summary>
/// The screen parts shown over every screen.
/// </summary>
public class UIGlobal : MonoBehaviour
{
}
