using System;
using UnityEngine;
using UnityEngine.EventSystems;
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

	[Serializable]
	public class Toggle : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
	{
		// Fields
		[SerializeField]
		public GameObject on;
		[SerializeField]
		public GameObject off;
		private bool _Initialized;

		// Events
		private event Func<bool> _GetState;
		private event Action<bool> _SetState;

		public void RefreshView() { }

		private void OnEnable() { }

		private void UpdateView(bool state) { }

		/// <summary>
		/// Unity's EventSystem calls this only when a press and its release land on this object, so
		/// the scene needs an EventSystem and a raycaster that reaches this object.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) { }
	}

	public interface IDefaultDataContainer
	{
		IPersistentData GetData();
	}

	public interface IPersistentData
	{
		void SaveLocal();

		string GetCollection();

		string GetInstanceId();

		bool CheckEqualGeneric(IPersistentData persistentData);

		void SetInstanceId(string instanceId);
	}
}
