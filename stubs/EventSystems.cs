// Stand-in for Unity's UnityEngine.EventSystems (4.6/5.x): EventSystem.current with the selected
// object, pointer event data, the click handler interface and EventTrigger. No input module runs:
// the host delivers UI clicks itself (CONTRACT "UI click"), and nothing hit-tests UI rectangles,
// so IsPointerOverGameObject answers false.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        private GameObject m_CurrentSelected;

        // The enabled EventSystem of the scene; null when there is none.
        public static EventSystem current
        {
            get { return s_Current != null ? s_Current : null; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected != null ? m_CurrentSelected : null; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            m_CurrentSelected = selected;
        }

        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        protected virtual void OnEnable()
        {
            s_Current = this;
        }

        protected virtual void OnDisable()
        {
            if (s_Current == this)
            {
                s_Current = null;
            }
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public enum EventTriggerType
    {
        PointerClick = 4
    }

    // Calls the callbacks of its entries whose eventID matches the event received; subclasses
    // override the On* methods.
    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        private List<Entry> m_Delegates;

        public List<Entry> triggers
        {
            get { if (m_Delegates == null) m_Delegates = new List<Entry>(); return m_Delegates; }
            set { m_Delegates = value; }
        }

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry.eventID == id && entry.callback != null)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerClick, eventData);
        }
    }
}
