/// <summary>
/// 传送带: placed by "pos" and "rotate".
/// </summary>
public class ObjectConveyor : ObjectPiece
{
}
