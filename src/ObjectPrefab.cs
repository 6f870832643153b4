using UnityEngine;

/// <summary>
/// 场景预制: the scene prefab P_"prefab_name" at "pos" and "rot", as EditPrefab writes them.
/// </summary>
public class ObjectPrefab : ObjectPiece
{
    protected override void SuperOnStart()
    {
        GameObject ScenePrefab = Common.InstantiateDump("UI/Prefab/ScenePrefab/P_" + Json_LineData["prefab_name"].ToString(), gameObject);
        ScenePrefab.transform.localPosition = JsonVector("pos");
        ScenePrefab.transform.localEulerAngles = new Vector3(0, 0, JsonFloat("rot"));
    }
}
