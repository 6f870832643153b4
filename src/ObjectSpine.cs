using UnityEngine;

/// <summary>
/// 角色: the character Spine/level_"path" at "linepos", and its target zone at "target_pos" turned
/// by "target_rot", as EditSpine writes them. The ball wins on touching the zone.
/// </summary>
public class ObjectSpine : ObjectPiece
{
    /// <summary>
    /// The character, loaded at Start.
    /// </summary>
    public GameObject mGadian;

    private RectTransform sp_target;

    protected override void SuperOnAwake()
    {
        base.SuperOnAwake();
        sp_target = WJUtils.FindComponent<RectTransform>(gameObject, "sp_target");
    }

    protected override void SuperOnStart()
    {
        string path = Json_LineData["path"].ToString();
        mGadian = Common.InstantiateDump("Spine/level_" + path + "/level_" + path, gameObject);
        // The scale the editor shows the character at.
        mGadian.transform.localScale = new Vector3(50, 50, 1);
        mGadian.transform.localPosition = JsonVector("linepos");
        sp_target.anchoredPosition = JsonVector("target_pos");
        sp_target.localEulerAngles = new Vector3(0, 0, JsonFloat("target_rot"));
    }

    /// <summary>
    /// The character plays its win animation.
    /// </summary>
    public void GameSucceed()
    {
        mGadian.GetComponent<Animator>().Play("win");
    }
}
