/// <summary>
/// A piece placed by "pos" and "rotate" and sized by "size" ("w|h").
/// </summary>
public class ObjectSizedPiece : ObjectPiece
{
    protected override void SuperOnStart()
    {
        base.SuperOnStart();
        ObjIcon.sizeDelta = JsonVector("size");
    }
}
