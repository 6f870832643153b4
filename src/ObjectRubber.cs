/// <summary>
/// 橡皮: placed by "pos", "size" and "rotate".
/// </summary>
public class ObjectRubber : ObjectSizedPiece
{
}
