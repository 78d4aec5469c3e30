using UnityEngine;

/// <summary>
/// The character shown in the lobby.
/// </summary>
public class UICharacter : MonoBehaviour
{
}
