// Stand-in for Unity's UI controls (UnityEngine.UI) with their state and events. Nothing is drawn:
// a control made by AddComponent comes with its usual child Texts ("Text"; an InputField also
// "Placeholder"; a Toggle "Label"), and layout sizes are estimates from the children's sizes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;

        // Roughly: the longest line, a full-width character per font size, tags left out.
        public float preferredWidth
        {
            get
            {
                string s = System.Text.RegularExpressions.Regex.Replace(text ?? string.Empty, "<[^>]*>", string.Empty);
                return s.Split('\n').Max(l => l.Length) * (float)fontSize;
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public Image image
        {
            get { return GetComponent<Image>(); }
        }

        internal bool IsInteractable()
        {
            return enabled;
        }

        internal static void AddText(GameObject go, string name)
        {
            var child = new GameObject(name, false);
            child.transform.Attach(go.transform);
            child.AddComponent<Text>();
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        internal override void Made()
        {
            AddText(gameObject, "Text");
        }
    }

    public class InputField : Selectable
    {
        private string sText = string.Empty;
        public ContentType contentType = ContentType.Standard;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();

        // A new text raises onValueChanged.
        public string text
        {
            get { return sText; }
            set
            {
                value = value ?? string.Empty;
                if (sText == value) return;
                sText = value;
                onValueChanged.Invoke(sText);
            }
        }

        internal override void Made()
        {
            AddText(gameObject, "Placeholder");
            AddText(gameObject, "Text");
        }

        public enum ContentType
        {
            Standard = 0,
            Password = 7
        }
    }

    public class Toggle : Selectable
    {
        private bool bOn;
        private ToggleGroup tgGroup;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        // In a group the last toggle on stays on, and turning one on turns the others off. Each change
        // raises onValueChanged.
        public bool isOn
        {
            get { return bOn; }
            set
            {
                bool bWas = bOn;
                bOn = value;
                if (tgGroup && (bOn || !tgGroup.AnyTogglesOn()))
                {
                    bOn = true;
                    tgGroup.NotifyToggleOn(this);
                }
                if (bOn != bWas) onValueChanged.Invoke(bOn);
            }
        }

        // A toggle made under an object with a ToggleGroup joins it, as a scene's toggles are wired.
        internal override void Made()
        {
            AddText(gameObject, "Label");
            Transform p = transform.parent;
            tgGroup = p != null ? (ToggleGroup)p.gameObject.Find(typeof(ToggleGroup)) : null;
            if (tgGroup) tgGroup.toggles.Add(this);
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle t)
        {
            foreach (Toggle other in toggles.ToArray())
            {
                if (other != t && other.isOn) other.isOn = false;
            }
        }

        public bool AnyTogglesOn()
        {
            return toggles.Any(t => t && t.isOn);
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return toggles.Where(t => t && t.isOn).ToArray();
        }
    }

    public class Dropdown : Selectable
    {
        private int iValue;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get { return iValue; }
            set
            {
                if (iValue == value) return;
                iValue = value;
                onValueChanged.Invoke(iValue);
            }
        }
    }

    // A drag moves the content with the pointer; each frame, as Unity's, the content fits its rows (the
    // scene's layout), an elastic view pulls it back within its bounds once let go, and a move raises onValueChanged.
    public class ScrollRect : MonoBehaviour
    {
        private float fVertical = 1f;
        private bool bDragging;
        private float fPointerY;
        private Vector3 v3Last;
        public RectTransform content;
        public Vector2 velocity;
        public MovementType movementType = MovementType.Elastic;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();

        // A new position raises onValueChanged.
        public float verticalNormalizedPosition
        {
            get { return fVertical; }
            set
            {
                if (fVertical == value) return;
                fVertical = value;
                onValueChanged.Invoke(new Vector2(0f, value));
            }
        }

        // The scene's content, or the viewport's first child as a scroll view is laid out.
        private RectTransform Content()
        {
            Transform viewport = content == null ? transform.Find("Viewport") : null;
            if (viewport != null && viewport.children.Count > 0) content = (RectTransform)viewport.children[0];
            return content;
        }

        // StandIn.Fire hands over the drag events; the pointer is Input.mousePosition.
        internal void Dragged(EventSystems.EventTriggerType id)
        {
            RectTransform rt = Content();
            if (rt != null && bDragging && id == EventSystems.EventTriggerType.Drag) rt.localPosition += new Vector3(0f, Input.mousePosition.y - fPointerY, 0f);
            bDragging = id == EventSystems.EventTriggerType.BeginDrag || (bDragging && id != EventSystems.EventTriggerType.EndDrag);
            fPointerY = Input.mousePosition.y;
        }

        void LateUpdate()
        {
            RectTransform rt = Content();
            if (rt == null) return;
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, HorizontalOrVerticalLayoutGroup.RowsHeight(rt));
            float fY = rt.localPosition.y, fMax = Mathf.Max(0f, rt.sizeDelta.y - ((RectTransform)transform).sizeDelta.y);
            float fOver = fY < 0f ? fY : fY > fMax ? fY - fMax : 0f;
            if (!bDragging && movementType == MovementType.Elastic && fOver != 0f) rt.localPosition -= new Vector3(0f, Mathf.Abs(fOver) < 1f ? fOver : fOver / 2f, 0f);
            if (!rt.localPosition.Equals(v3Last))
            {
                v3Last = rt.localPosition;
                onValueChanged.Invoke(new Vector2(0f, fVertical));
            }
        }

        public enum MovementType
        {
            Unrestricted,
            Elastic
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : MonoBehaviour
    {
        public bool childControlWidth = true;

        // The active children's heights.
        public float preferredHeight
        {
            get { return RowsHeight(transform); }
        }

        internal static float RowsHeight(Transform parent)
        {
            return parent.children.Where(t => t.gameObject.activeSelf).Sum(t => ((RectTransform)t).sizeDelta.y);
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
