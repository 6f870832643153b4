using UnityEngine;

/// <summary>
/// 提示笔: the pen prefab "prefab_name" playing its animation, as EditTipsPen shows it.
/// </summary>
public class ObjectTipsPen : ObjectPiece
{
    protected override void SuperOnStart()
    {
        string pen_name = Json_LineData["prefab_name"].ToString();
        // The Animator state has the prefab's name.
        Common.InstantiateDump("UI/Prefab/TipsPen/" + pen_name, gameObject).GetComponent<Animator>().Play(pen_name);
    }
}
