// Stand-in for Unity's UnityEngine.EventSystems (UIBehaviour, EventSystem, pointer event data and
// handler interfaces). Unity itself is not here: no graphic raycasting is done; the console player
// sets which UI object the pointer is on (EventSystem.pointerOverObject) and calls the handlers.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        public static EventSystem current
        {
            get
            {
                m_EventSystems.RemoveAll(e => e == null);
                return m_EventSystems.Count > 0 ? m_EventSystems[0] : null;
            }
        }

        GameObject m_PointerOverObject;

        /// <summary>The UI object the pointer is on, set by the player (null: none).</summary>
        public GameObject pointerOverObject
        {
            get { return m_PointerOverObject; }
            set { m_PointerOverObject = value; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            m_EventSystems.Remove(this);
            base.OnDisable();
        }

        public bool IsPointerOverGameObject()
        {
            return m_PointerOverObject != null && m_PointerOverObject.activeInHierarchy;
        }

        /// <summary>The pointed UI object, then its ancestors that hold a raycast-target Graphic, topmost first (3D objects are no UI hits).</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (!IsPointerOverGameObject() || !(m_PointerOverObject.transform is RectTransform)) return;
            raycastResults.Add(new RaycastResult { gameObject = m_PointerOverObject });
            for (var t = m_PointerOverObject.transform.parent; t != null; t = t.parent)
            {
                var g = t.GetComponent<Graphic>();
                if (g != null && g.isActiveAndEnabled && g.raycastTarget)
                    raycastResults.Add(new RaycastResult { gameObject = t.gameObject });
            }
        }
    }

    public abstract class AbstractEventData { }

    public class BaseEventData : AbstractEventData
    {
        /// <summary>
        /// The eventSystem argument is dropped here, unlike Unity, whose BaseEventData keeps it and
        /// uses it to reach the current input module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// Only Left and Right exist in this stub, unlike Unity, which also has Middle = 2.
        /// </summary>
        public enum InputButton { Left = 0, Right = 1 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    /// <summary>
    /// Only the hit object is held here, unlike Unity's RaycastResult, which also carries the
    /// raycasting module, distance, depth, sorting data and world position of the hit.
    /// </summary>
    public struct RaycastResult
    {
        GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } set { m_GameObject = value; } }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
