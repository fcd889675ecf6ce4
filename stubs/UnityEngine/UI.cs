// Stand-in for Unity's engine API (not Unity itself): the UI components the scripts use, UnityEvent,
// the EventSystems pointer data and handler interfaces, and the host's clicks and touches.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction c in calls.ToList()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToList()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; } = new DropdownEvent();
        [SerializeField] int valueField;

        /// <summary>Setting a new value calls onValueChanged, as in Unity.</summary>
        public int value
        {
            get => valueField;
            // This setter notifies for any int: Unity's Dropdown clamps the value to its option
            // range and ignores sets while it has no options, but this stub has no options list,
            // so Host.Choose can set any index.
            set
            {
                if (valueField == value) return;
                valueField = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Host side: a click reaches the listeners only while the button is active and interactable.</summary>
        public static bool Click(UI.Button button)
        {
            if (!button.gameObject.activeInHierarchy || !button.interactable || !button.enabled) return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>Host side: chooses an option of a dropdown the player can reach.</summary>
        public static bool Choose(UI.Dropdown dropdown, int option)
        {
            if (!dropdown.gameObject.activeInHierarchy || !dropdown.interactable) return false;
            dropdown.value = option;
            return true;
        }

        public static void PointerDown(GameObject target, Vector2 position) => Deliver<IPointerDownHandler>(target, position, (h, e) => h.OnPointerDown(e));
        public static void PointerUp(GameObject target, Vector2 position) => Deliver<IPointerUpHandler>(target, position, (h, e) => h.OnPointerUp(e));
        public static void BeginDrag(GameObject target, Vector2 position) => Deliver<IBeginDragHandler>(target, position, (h, e) => h.OnBeginDrag(e));
        public static void Drag(GameObject target, Vector2 position) => Deliver<IDragHandler>(target, position, (h, e) => h.OnDrag(e));
        public static void EndDrag(GameObject target, Vector2 position) => Deliver<IEndDragHandler>(target, position, (h, e) => h.OnEndDrag(e));

        /// <summary>Delivers a pointer event to the handlers on an object active in the hierarchy.</summary>
        static void Deliver<T>(GameObject target, Vector2 position, Action<T, PointerEventData> call)
        {
            if (!target.activeInHierarchy) return;
            foreach (T handler in target.GetComponents<T>())
            {
                if (handler is Behaviour b && !b.enabled) continue;
                call(handler, new PointerEventData { position = position });
            }
        }
    }
}
