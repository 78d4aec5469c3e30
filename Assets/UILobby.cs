using UnityEngine;

/// <summary>
/// The lobby screen.
/// </summary>
public class UILobby : MonoBehaviour
{
}
