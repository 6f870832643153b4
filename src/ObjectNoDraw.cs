/// <summary>
/// 禁止画线区: placed by "pos", "size" and "rotate".
/// </summary>
public class ObjectNoDraw : ObjectPiece
{
    protected override void SuperOnStart()
    {
        base.SuperOnStart();
        ObjIcon.sizeDelta = JsonVector("size");
    }
}
