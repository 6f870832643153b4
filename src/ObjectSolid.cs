using UnityEngine;

/// <summary>
/// 实体物件: placed by "pos", "size" and "rotate"; its collider takes its size. The prefab variant
/// (gravity, pitfall, ...) is chosen by EditPreview from "functiontype".
/// </summary>
public class ObjectSolid : ObjectSizedPiece
{
    protected override void SuperOnStart()
    {
        base.SuperOnStart();
        ObjIcon.GetComponent<BoxCollider2D>().size = ObjIcon.sizeDelta;
    }
}
