// Stand-in for Unity's UI Toggle, ToggleGroup, Dropdown and InputField: their values and events, no drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : UIBehaviour, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn = true;
		[SerializeField] ToggleGroup m_Group;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn { get { return m_IsOn; } set { Set(value); } }

		public ToggleGroup group
		{
			get { return m_Group; }
			set {
				if (m_Group)
					m_Group.UnregisterToggle(this);
				m_Group = value;
				if (m_Group && isActiveAndEnabled)
					m_Group.RegisterToggle(this);
				if (m_Group && m_IsOn && isActiveAndEnabled)
					m_Group.NotifyToggleOn(this);
			}
		}

		// A left click flips the toggle.
		public void OnPointerClick(PointerEventData eventData)
		{
			// Unity also ignores the click when the toggle is not interactable; there is no such
			// check here.
			if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled)
				isOn = !isOn;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (m_Group) {
				m_Group.RegisterToggle(this);
				if (m_IsOn)
					m_Group.NotifyToggleOn(this);
			}
		}

		protected override void OnDisable()
		{
			if (m_Group)
				m_Group.UnregisterToggle(this);
			base.OnDisable();
		}

		// As Unity: in an active group (none here allows switching off), the last toggle on stays on (and fires true).
		void Set(bool value)
		{
			if (m_IsOn == value)
				return;
			m_IsOn = value;
			if (m_Group && m_Group.isActiveAndEnabled && isActiveAndEnabled) {
				if (m_IsOn || !m_Group.AnyTogglesOn()) {
					m_IsOn = true;
					m_Group.NotifyToggleOn(this);
				}
			}
			onValueChanged.Invoke(m_IsOn);
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		[NonSerialized] List<Toggle> m_Toggles = new List<Toggle>();

		/// <summary>
		/// Unity first throws an ArgumentException when the toggle is not in this group; here the
		/// others are turned off regardless.
		/// </summary>
		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle other in m_Toggles.ToArray())
				if (other != toggle)
					other.isOn = false;
		}

		public void RegisterToggle(Toggle toggle)
		{
			if (!m_Toggles.Contains(toggle))
				m_Toggles.Add(toggle);
		}

		public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }

		public bool AnyTogglesOn() { return m_Toggles.Any(t => t.isOn); }
	}

	public class Dropdown : UIBehaviour
	{
		[Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		[Serializable]
		public class OptionData
		{
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }

			public string text;
			public Sprite image;
		}

		[SerializeField] Text m_CaptionText;
		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;

		public DropdownEvent onValueChanged = new DropdownEvent();

		public List<OptionData> options { get { return m_Options; } set { m_Options = value; } }
		public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; } }

		// Setting a new value (clamped to the options) shows it and fires onValueChanged.
		public int value
		{
			get { return m_Value; }
			set {
				if (value == m_Value || m_Options.Count == 0)
					return;
				m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(m_Value);
			}
		}

		public void RefreshShownValue()
		{
			if (m_CaptionText)
				m_CaptionText.text = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
		}
	}

	public class InputField : UIBehaviour
	{
		[SerializeField] string m_Text = "";

		/// <summary>
		/// Unity's setter also fires onValueChanged and applies the field's limits; here the text
		/// is only stored.
		/// </summary>
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
