using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Moves its RectTransform with the pointer and reports each step and each click.
/// </summary>
public class UGUIDrag : MonoBehaviour, IDragHandler, IPointerClickHandler
{
    public ED_2Param<RectTransform, Vector2> Event_Draging;
    public ED_1Param<RectTransform> Event_Click;

    public void OnDrag(PointerEventData eventData)
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.position += (Vector3)eventData.delta;
        if (Event_Draging != null)
        {
            Event_Draging(rect, eventData.position);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Event_Click != null)
        {
            Event_Click(GetComponent<RectTransform>());
        }
    }
}
