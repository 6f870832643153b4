/// <summary>
/// 实体物件编辑
/// </summary>
public class EditSolidObj
{
    /// <summary>
    /// A solid's "functiontype"; 0, which none of these has, is a plain solid.
    /// </summary>
    public enum AttributeType
    {
        Gravity = 1,
        Seesaw,
        FixedRotation,
        Move,
        Pitfall,
        Spring,
        UnableDraw,
    }
}
