// Stand-in for Unity's UI (UnityEngine.UI): widgets without rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = string.Empty;

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Image : Graphic
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>Whether a press reaches it: active, interactable and under no CanvasGroup that blocks it.</summary>
        public bool IsInteractable()
        {
            // Unity's IsInteractable checks only its own flag and each CanvasGroup's interactable,
            // stopping at a group with ignoreParentGroups. This stub also requires blocksRaycasts
            // on every parent group and requires the component to be active and enabled.
            if (!isActiveAndEnabled || !m_Interactable) return false;
            return GetComponentsInParent<CanvasGroup>().All(g => g.blocksRaycasts && g.interactable);
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField]
        private bool m_IsOn;

        [SerializeField]
        private ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                if (m_Group != null && m_IsOn) m_Group.NotifyToggleOn(this);
            }
        }

        /// <summary>Joins the group set in the scene, as the group setter does.</summary>
        private void OnEnable()
        {
            group = m_Group;
        }

        /// <summary>Raises onValueChanged when it changes; in a group, turning one on turns the others off.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                if (!value && m_Group != null && isActiveAndEnabled && !m_Group.allowSwitchOff && m_Group.ActiveToggles().All(t => t == this)) return;
                m_IsOn = value;
                if (value && m_Group != null && isActiveAndEnabled) m_Group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        [SerializeField]
        private bool m_AllowSwitchOff;

        private readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return m_Toggles.Where(t => t != null && t.group == this && t.isOn);
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle);
            foreach (var other in m_Toggles.ToArray())
            {
                if (other != toggle && other != null && other.group == this && other.isOn)
                {
                    var allow = m_AllowSwitchOff;
                    m_AllowSwitchOff = true;
                    other.isOn = false;
                    m_AllowSwitchOff = allow;
                }
            }
        }
    }

    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }

    /// <summary>
    /// Only holds cell size, spacing and padding. Unlike Unity's layout group, it never positions
    /// its children.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : MonoBehaviour
    {
        [SerializeField]
        private Vector2 m_CellSize = new Vector2(100, 100);

        [SerializeField]
        private Vector2 m_Spacing = Vector2.zero;

        [SerializeField]
        private RectOffset m_Padding = new RectOffset();

        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
    }
}
