/*
 * Clickable two-state switch: each click flips a stored bool and shows either the on or off object
 * to match, refreshing the view whenever enabled.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LionStudios.GDPR
{
	[Serializable]
	public class Toggle : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
	{
		// Fields
		[SerializeField]
		public GameObject on;
		[SerializeField]
		public GameObject off;
		private bool _Initialized;
		private bool _State;

		// Events
		private event Func<bool> _GetState;
		private event Action<bool> _SetState;

		public bool isOn
		{
			get
			{
				Init();
				return _GetState();
			}
			set
			{
				Init();
				_SetState(value);
				UpdateView(value);
			}
		}

		private void Init()
		{
			// Runs once, from either accessor, so the handlers are never subscribed twice.
			if (_Initialized) return;
			_Initialized = true;
			_GetState += () => _State;
			_SetState += state => _State = state;
		}

		public void RefreshView() { UpdateView(isOn); }

		private void OnEnable() { RefreshView(); }

		private void UpdateView(bool state)
		{
			// Exactly one of the two objects stays active.
			on.SetActive(state);
			off.SetActive(!state);
		}

		public void OnPointerClick(PointerEventData eventData) { isOn = !isOn; }
	}
}
