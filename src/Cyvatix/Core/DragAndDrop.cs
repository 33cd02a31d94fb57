using UnityEngine;
using UnityEngine.EventSystems;


namespace Cyvatix.Core
{
    /// <summary>
    /// Компонент для перетаскивания объекта по сцене.
    /// </summary>
    public class DragAndDrop : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
    {
        /// <summary>
        /// Offset from the pointer to the object at press time, so the object does not jump to the
        /// cursor while dragging.
        /// </summary>
        private Vector3 m_clickDelta;
        /// <summary>
        /// Set only by a pointer press and cleared on disable. Drag callbacks are ignored until a
        /// press on this object has happened.
        /// </summary>
        private bool m_isSelected;

        /// <summary> Возникает при захвате объекта. Возвращает объект, на котором находится данный компонент. </summary>
        public EventGameObject OnTake;
        /// <summary> Возникает при отпускании объекта. Возвращает объект, на котором находится данный компонент. </summary>
        public EventGameObject OnDrop;

        /// <summary> Возникает при нажатии на объект и начале перетаскивания. </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!m_isSelected)
                return;
            OnTake.Invoke(gameObject);
        }

        /// <summary> Возникает при перетаскивании объекта. </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (!m_isSelected)
                return;
            SetDraggedPosition(eventData);
        }

        /// <summary> Возникает о прекращении перетаскивания объекта (при отпускании). </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (!m_isSelected)
                return;
            OnDrop.Invoke(gameObject);
        }

        /// <summary> Возникает при нажатии на объект. </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            // The offset must be captured at press time, before any drag event uses it in
            // SetDraggedPosition.
            m_clickDelta = transform.position - GetWorldPoint(eventData);
            m_isSelected = true;
        }

        private void SetDraggedPosition(PointerEventData data)
        {
            transform.position = GetWorldPoint(data) + m_clickDelta;
        }

        private Vector3 GetWorldPoint(PointerEventData data)
        {
            var cam = data.pressEventCamera;
            // Without a press camera the point is Vector3.zero, so the offset and the dragged
            // position are computed from the origin.
            return cam != null ? cam.ScreenToWorldPoint(data.position) : Vector3.zero;
        }

        /// <summary>
        /// Clears the selection so that a disabled object does not react to drag events left over
        /// from an earlier press.
        /// </summary>
        private void OnDisable()
        {
            m_isSelected = false;
        }
    }
}
