/// <summary>
/// 图片: placed by "pos", "size" and "rotate".
/// </summary>
public class ObjectImage : ObjectSizedPiece
{
}
