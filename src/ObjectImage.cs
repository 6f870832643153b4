/// <summary>
/// 图片: placed by "pos", "size" and "rotate".
/// </summary>
public class ObjectImage : ObjectPiece
{
    protected override void SuperOnStart()
    {
        base.SuperOnStart();
        ObjIcon.sizeDelta = JsonVector("size");
    }
}
