/// <summary>
/// 固定物件: placed by "pos" and "rotate"; Fix10 to Fix12 and Fix19 to Fix21 get their body when
/// drawing ends.
/// </summary>
public class ObjectFix : ObjectPiece
{
}
