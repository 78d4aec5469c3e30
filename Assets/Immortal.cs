/// <summary>
/// A MonoBehaviourSingleton that lives for the whole run of the game.
/// </summary>
public class Immortal<T> : MonoBehaviourSingleton<T> where T : UnityEngine.MonoBehaviour
{
}
