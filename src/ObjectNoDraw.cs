/// <summary>
/// 禁止画线区: placed by "pos", "size" and "rotate".
/// </summary>
public class ObjectNoDraw : ObjectSizedPiece
{
}
