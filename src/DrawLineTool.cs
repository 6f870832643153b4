using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The player's one stroke per preview: pressing starts the line, each point dragged through
/// adds its segment's length through EventDrawIn, and releasing gives the line its colliders and
/// body, then raises EventDrawLineOver. Later strokes draw nothing.
/// </summary>
public class DrawLineTool : EffectWidget, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public ED_Void EventDrawLineOver;
    public ED_Void_F EventDrawIn;

    private LineRenderer Line_Draw;
    private bool mIsDrawing;
    private bool mIsDrawOver;

    protected override void SuperOnAwake()
    {
        base.SuperOnAwake();
        Line_Draw = WJUtils.FindComponent<LineRenderer>(gameObject, "Line");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (mIsDrawOver)
            return;
        mIsDrawing = true;
        AddPoint(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!mIsDrawing)
            return;
        Vector3 last = Line_Draw.GetPosition(Line_Draw.positionCount - 1);
        AddPoint(eventData.position);
        if (EventDrawIn != null)
            EventDrawIn(Vector3.Distance(last, Line_Draw.GetPosition(Line_Draw.positionCount - 1)));
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!mIsDrawing)
            return;
        mIsDrawing = false;
        mIsDrawOver = true;

        // The pieces go under the line, which holds the ColliderMessage and the body, so the fan
        // and the antigravity zone find the whole stroke from any piece.
        LineTool.TrajectoryCreateCollider(Line_Draw, Line_Draw.transform, Line_Draw.startWidth);
        PolygonCollider2D drawStart = new GameObject("DrawStart").AddComponent<PolygonCollider2D>();
        drawStart.transform.SetParent(Line_Draw.transform, false);
        drawStart.transform.localPosition = Line_Draw.GetPosition(0);
        drawStart.points = LineTool.GetDrawCircleCollider(Line_Draw.startWidth * 0.5f);
        Line_Draw.gameObject.AddComponent<ColliderMessage>().mColliderType = ColliderMessage.ColliderType.Line;
        Line_Draw.gameObject.AddComponent<Rigidbody2D>();

        if (EventDrawLineOver != null)
            EventDrawLineOver();
    }

    /// <summary>
    /// Pointer positions are in canvas units; the line keeps them in its own space.
    /// </summary>
    private void AddPoint(Vector2 position)
    {
        Line_Draw.positionCount++;
        Line_Draw.SetPosition(Line_Draw.positionCount - 1, Line_Draw.transform.InverseTransformPoint(position));
    }
}
