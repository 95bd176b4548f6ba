/*
 * Variant of `ReEventTrigger` that turns drag, pointer down, click and pointer up into no-ops, so
 * the object cannot be picked up or snapped back. Drop, enter and exit still run the base
 * behavior. `ReEventTrigger` disables this component when a line is full, which stops it from
 * receiving events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class ReEventTrigger_Top : ReEventTrigger
{


    public override void OnDrag(PointerEventData eventData)
    {
        
    }

    public override void OnDrop(PointerEventData eventData)
    {
        base.OnDrop(eventData);

       
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        
    }

    public override void OnPointerClick(PointerEventData eventData)
    {

    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        
    }
}
