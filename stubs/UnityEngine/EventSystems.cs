// Stand-in for Unity's UnityEngine.EventSystems: the event data, the pointer handler interfaces and
// EventTrigger with its entries. StandIn.Click/Fire deliver the events a tap would.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseInputModule currentInputModule
        {
            get { return new BaseInputModule(); }
        }
    }

    // The pointer is where the host puts Input.mousePosition.
    public class BaseInputModule
    {
        public BaseInput input = new BaseInput();
    }

    public class BaseInput
    {
        public Vector2 mousePosition
        {
            get { return Input.mousePosition; }
        }
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public enum EventTriggerType
    {
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Drag = 5,
        Select = 9,
        Deselect = 10,
        BeginDrag = 13,
        EndDrag = 14
    }

    public class EventTrigger : MonoBehaviour
    {
        // Entries hold run-time listeners, which a copy made by Instantiate does not take.
        [NonSerialized]
        public List<Entry> triggers = new List<Entry>();

        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
    }
}
