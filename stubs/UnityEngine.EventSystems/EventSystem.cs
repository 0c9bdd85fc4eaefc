// Stand-in for Unity (UnityEngine.EventSystems): delivers the host's clicks to the UI object at a path.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current;

        // A click on the object at that path: its Selectables and click handlers receive it, as a pointer click would.
        internal static void DeliverClick(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null) { Debug.LogWarning("click: no active object at " + path); return; }
            PointerEventData data = new PointerEventData(current) { position = Input.mousePosition, pointerPress = go };
            ExecuteEvents.Execute<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown((PointerEventData)d));
            ExecuteEvents.Execute<IPointerUpHandler>(go, data, (h, d) => h.OnPointerUp((PointerEventData)d));
            if (!ExecuteEvents.Execute<IPointerClickHandler>(go, data, (h, d) => h.OnPointerClick((PointerEventData)d)))
                Debug.LogWarning("click: nothing at " + path + " takes a click");
        }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
        public GameObject pointerPress;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        // Calls the handlers of that kind on the object's active components; says whether there was one.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool any = false;
            if (!target.activeInHierarchy) return false;
            foreach (Component c in target.GetComponents<Component>())
                if (c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled)) { functor((T)(object)c, eventData); any = true; }
            return any;
        }
    }
}
