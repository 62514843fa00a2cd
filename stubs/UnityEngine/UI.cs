// Stand-in for the Unity engine (not Unity's code): the UI components and the events that buttons
// and drags use. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;

        /// <summary>Held to 0..1, as in Unity.</summary>
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;

        /// <summary>An estimate from the longest line and the font size; no font is measured.</summary>
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in text.Split('\n'))
                    longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.5f;
            }
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public struct RaycastResult
    {
        public Vector2 screenPosition;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public RaycastResult pointerCurrentRaycast;
        internal GameObject pointerDrag;
    }

    /// <summary>
    /// Delivers a player's clicks and drags. Screen points are world points, as the canvas is
    /// centred on the 1920 by 1080 screen at scale 1.
    /// </summary>
    public static class EventSystem
    {
        static PointerEventData drag;

        /// <summary>Runs the button's listeners when it is active, enabled and interactable.</summary>
        public static bool Click(GameObject target)
        {
            UI.Button button = target == null ? null : target.GetComponent<UI.Button>();
            if (button == null || !target.activeInHierarchy || !button.enabled || !button.interactable)
                return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>The topmost active object under the point that takes drags, or null.</summary>
        static GameObject DragTargetAt(Vector2 point)
        {
            GameObject top = null;
            foreach (GameObject gameObject in PlayerLoop.Objects(true))
            {
                RectTransform rect = gameObject.transform as RectTransform;
                UI.Graphic graphic = gameObject.GetComponent<UI.Graphic>();
                if (rect != null && gameObject.GetComponent<IBeginDragHandler>() != null && (graphic == null || graphic.raycastTarget)
                    && rect.worldBounds.Contains(point))
                    top = gameObject;
            }
            return top;
        }

        static PointerEventData At(Vector2 point)
        {
            Input.mousePosition = point;
            drag.position = point;
            drag.pointerCurrentRaycast.screenPosition = point;
            return drag;
        }

        /// <summary>Presses the pointer at the point and begins dragging what is there, if anything.</summary>
        public static GameObject BeginDrag(Vector2 point)
        {
            GameObject target = DragTargetAt(point);
            Input.mouseDown = true;
            drag = new PointerEventData { pointerDrag = target };
            At(point);
            if (target != null)
                target.GetComponent<IBeginDragHandler>().OnBeginDrag(drag);
            return target;
        }

        public static void MoveDrag(Vector2 point)
        {
            At(point);
            IDragHandler handler = drag.pointerDrag == null ? null : drag.pointerDrag.GetComponent<IDragHandler>();
            if (handler != null)
                handler.OnDrag(drag);
        }

        /// <summary>Releases the pointer at the point.</summary>
        public static void EndDrag(Vector2 point)
        {
            At(point);
            Input.mouseDown = false;
            IEndDragHandler handler = drag.pointerDrag == null ? null : drag.pointerDrag.GetComponent<IEndDragHandler>();
            if (handler != null)
                handler.OnEndDrag(drag);
        }
    }
}
