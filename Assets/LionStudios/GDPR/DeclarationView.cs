using UnityEngine;

namespace LionStudios.GDPR
{
    /// <summary>
    /// Marks the dialog's banner, whose image BribeNor sizes and whose GDPRView it styles.
    /// </summary>
    public class DeclarationView : MonoBehaviour
    {
    }
}
