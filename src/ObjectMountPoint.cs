/// <summary>
/// 挂点: EditMountPoint writes only "pos".
/// </summary>
public class ObjectMountPoint : ObjectPiece
{
    protected override void SuperOnStart()
    {
        ObjIcon.anchoredPosition = JsonVector("pos");
    }
}
