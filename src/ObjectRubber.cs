/// <summary>
/// 橡皮: placed by "pos", "size" and "rotate".
/// </summary>
public class ObjectRubber : ObjectPiece
{
    protected override void SuperOnStart()
    {
        base.SuperOnStart();
        ObjIcon.sizeDelta = JsonVector("size");
    }
}
