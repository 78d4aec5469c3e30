using UnityEngine;

/// <summary>
/// An enemy of a stage; the stage gameplay classes hold and remove these.
/// </summary>
public class Enemy : MonoBehaviour
{
}
