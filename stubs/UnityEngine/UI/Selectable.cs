// Stand-in for UnityEngine.UI.Selectable, Button, Toggle, ToggleGroup, Slider and InputField (Unity's UI): the
// controls hold their values and raise their events; the start's `tap` clicks a button or toggle through
// IPointerClickHandler, its `type` fills an input field through ITypeable. Nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        // Active, enabled and interactable: what a click needs.
        internal bool Usable { get { return isActiveAndEnabled && m_Interactable; } }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (Usable) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler, IShowsOnScreen
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                // In a group that may not be all off, the last one on stays on; one turned on turns the others off.
                if (m_Group != null && isActiveAndEnabled && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                if (m_Group != null && isActiveAndEnabled && m_IsOn) m_Group.NotifyToggleOn(this);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (Usable) isOn = !isOn;
        }

        public string ScreenText { get { return m_IsOn.ToString(); } }
    }

    // The toggles of a group are the active toggles whose group is this one.
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in FindObjectsOfType<Toggle>())
                if (t != toggle && t.group == this && t.isActiveAndEnabled) t.isOn = false;
        }

        public bool AnyTogglesOn()
        {
            foreach (Toggle t in FindObjectsOfType<Toggle>())
                if (t.group == this && t.isActiveAndEnabled && t.isOn) return true;
            return false;
        }
    }

    public class Slider : Selectable, IShowsOnScreen
    {
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
        }

        public string ScreenText { get { return m_Value.ToString("0.##"); } }
    }

    public class InputField : Selectable, ITypeable, IShowsOnScreen
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }

        // The user types the text and finishes editing.
        public void TypeText(string text)
        {
            this.text = text;
            onEndEdit.Invoke(m_Text);
        }

        public string ScreenText { get { return m_Text; } }
    }
}
