using System;
using UnityEngine;

namespace LionStudios.GDPR
{
    /// <summary>
    /// Tells the SDK's parts that the game has started: gameStarted fires once, on the first
    /// frame, after the launch calls have subscribed to it.
    /// </summary>
    public class LionCallbackHandler : MonoBehaviour
    {
        private static LionCallbackHandler _Instance;

        public event Action gameStarted;

        public static LionCallbackHandler Get()
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<LionCallbackHandler>();
                if (_Instance == null)
                    _Instance = new GameObject(nameof(LionCallbackHandler)).AddComponent<LionCallbackHandler>();
            }

            return _Instance;
        }

        private void Start()
        {
            gameStarted?.Invoke();
        }
    }
}
