/// <summary>
/// 火箭: placed by "pos" and "rotate", as EditRocket writes them.
/// </summary>
public class ObjectRocket : ObjectPiece
{
}
