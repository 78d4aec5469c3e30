/*
 * A privacy link Button with a shared static font, and its view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LionStudios.GDPR
{
	public class PrivacyLink : Button
	{
		// Static Fields
		private static Font _Font;
	}

	public class PrivacyLinksView : MonoBehaviour
	{
	}
}
