// Stand-in for Unity's UnityEngine.EventSystems (4.6/5.x): EventSystem.current, pointer event data,
// the click handler interface and EventTrigger. No input module runs: the host delivers UI clicks
// itself (Click in host/Program.cs), so nothing is ever selected, and nothing hit-tests UI rectangles,
// so IsPointerOverGameObject answers false.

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

        // The enabled EventSystem of the scene; null when there is none.
        public static EventSystem current
        {
            get { return s_Current != null ? s_Current : null; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return null; }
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

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    // The game only subclasses it and overrides OnPointerClick (EventTriggerListener), so it keeps
    // no entries of its own.
    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }
}
