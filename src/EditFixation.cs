using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The move, resize and rotate frame of a piece. It sits beside the piece's icon, so its anchored
/// position, size and angle are the icon's; dragging a handle changes them and raises
/// Event_DragSize.
/// </summary>
public class EditFixation : MonoBehaviour
{
    public ED_3Param<Vector2, Vector2, float> Event_DragSize;
    public ED_Void Event_Setting;

    private RectTransform mRect;
    private RectTransform Move;
    private RectTransform Size;
    private RectTransform Rotate;

    void Awake()
    {
        mRect = GetComponent<RectTransform>();
        Move = WJUtils.FindComponent<RectTransform>(gameObject, "Move");
        Size = WJUtils.FindComponent<RectTransform>(gameObject, "Size");
        Rotate = WJUtils.FindComponent<RectTransform>(gameObject, "Rotate");
        WJUtils.FindComponent<UGUIDrag>(gameObject, "Move").Event_Draging += DragMove;
        WJUtils.FindComponent<UGUIDrag>(gameObject, "Size").Event_Draging += DragSize;
        WJUtils.FindComponent<UGUIDrag>(gameObject, "Rotate").Event_Draging += DragRotate;
        WJUtils.FindComponent<Button>(gameObject, "Setting").onClick.AddListener(OnClickSetting);
        PlaceHandles();
    }

    /// <summary>
    /// Sets the frame without raising Event_DragSize.
    /// </summary>
    public void SetSizeStart(Vector2 pos, Vector2 size, float angle)
    {
        mRect.anchoredPosition = pos;
        mRect.sizeDelta = size;
        mRect.localEulerAngles = new Vector3(0, 0, angle);
        PlaceHandles();
    }

    private void PlaceHandles()
    {
        Move.anchoredPosition = Vector2.zero;
        Move.sizeDelta = mRect.sizeDelta;
        Size.anchoredPosition = mRect.sizeDelta * 0.5f;
        Rotate.anchoredPosition = new Vector2(0, mRect.sizeDelta.y * 0.5f + 40);
    }

    /// <summary>
    /// The frame follows the move handle.
    /// </summary>
    private void DragMove(RectTransform rect, Vector2 position)
    {
        mRect.position = Move.position;
        DragOver();
    }

    /// <summary>
    /// The size handle is a corner: the frame keeps its centre and reaches it on both sides.
    /// </summary>
    private void DragSize(RectTransform rect, Vector2 position)
    {
        mRect.sizeDelta = new Vector2(Mathf.Abs(Size.anchoredPosition.x) * 2, Mathf.Abs(Size.anchoredPosition.y) * 2);
        DragOver();
    }

    /// <summary>
    /// The frame turns so that its top points at the pointer.
    /// </summary>
    private void DragRotate(RectTransform rect, Vector2 position)
    {
        Vector2 centre = mRect.position;
        mRect.localEulerAngles = new Vector3(0, 0, WJUtils.CalcIncludedAngle(new Vector2(0, 1), position - centre));
        DragOver();
    }

    private void DragOver()
    {
        PlaceHandles();
        if (Event_DragSize != null)
        {
            Event_DragSize(mRect.anchoredPosition, mRect.sizeDelta, mRect.localEulerAngles.z);
        }
    }

    private void OnClickSetting()
    {
        if (Event_Setting != null)
        {
            Event_Setting();
        }
    }
}
