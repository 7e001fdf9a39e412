/*
 * Forwards pointer down, up and click events to the other UI objects under the pointer, so objects
 * behind this one also react. Each handler raycasts again and sends the event to every hit except
 * the object the event already reports as hit.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UiPenetration : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
    public void OnPointerDown(PointerEventData eventData) {
        this.PassEvent(eventData, ExecuteEvents.pointerDownHandler);
    }
    public void OnPointerUp(PointerEventData eventData) {
        this.PassEvent(eventData, ExecuteEvents.pointerUpHandler);
    }
    public void OnPointerClick(PointerEventData eventData) {
        // A click is also sent as a submit to the objects underneath that do not handle clicks themselves.
        this.PassSubmit(eventData);
        this.PassEvent(eventData, ExecuteEvents.pointerClickHandler);
    }
    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler {
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results);
        // The object the original raycast hit is skipped so it does not get the event twice.
        GameObject current = data.pointerCurrentRaycast.gameObject;
        for (int i = 0; i < results.Count; i++) {
            if (current != results[i].gameObject) {
                ExecuteEvents.Execute(results[i].gameObject, data, function);
            }
        }
    }
    private void PassSubmit(PointerEventData data) {
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results);
        GameObject current = data.pointerCurrentRaycast.gameObject;
        for (int i = 0; i < results.Count; i++) {
            GameObject target = results[i].gameObject;
            // Only hits without a click handler get the submit, so click handlers get just the
            // click from PassEvent.
            if (current != target && !ExecuteEvents.CanHandleEvent<IPointerClickHandler>(target)) {
                ExecuteEvents.Execute(target, data, ExecuteEvents.submitHandler);
            }
        }
    }
}
