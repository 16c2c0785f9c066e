// Stand-in for Unity's UI (UnityEngine.UI Graphic, Text, Image, Button, ScrollRect, GridLayoutGroup;
// UnityEngine.Events.UnityEvent; UnityEngine.TextAnchor) so the game's scripts build and run
// without Unity.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in calls.ToArray())
                call();
        }

        /// <summary>
        /// For Instantiate: listeners on objects of the copied tree are moved to their copies.
        /// </summary>
        internal UnityEvent CopyFor(Dictionary<object, object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (var call in calls)
                copy.calls.Add(call.Target != null && map.TryGetValue(call.Target, out var target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method)
                    : call);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>
    /// The host clicks with onClick.Invoke() when the button is active and interactable.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool horizontal = true;
        public bool vertical = true;
    }

    /// <summary>
    /// Settings only; children are not laid out.
    /// </summary>
    public class GridLayoutGroup : MonoBehaviour
    {
        public enum Corner { UpperLeft }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public RectOffset padding = new RectOffset();
        public int constraintCount = 2;
        public Corner startCorner;
        public Axis startAxis;
        public TextAnchor childAlignment;
        public Constraint constraint;
    }
}
