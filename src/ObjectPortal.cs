/*
 * Sets up a pair of portals from the piece's node. Awake finds Portal_01 and Portal_02, and Start
 * gives both one texture and each its own position and turn. Start does not call the base, so
 * ObjIcon is never placed by "pos" or "rotate".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 传送门: two portals sharing the texture "texture", at "linepos01"/"linepos02" turned by
/// "rotate01"/"rotate02", as EditPortal writes them.
/// </summary>
public class ObjectPortal : ObjectPiece
{
    private RawImage Portal_01;
    private RawImage Portal_02;

    protected override void SuperOnAwake()
    {
        base.SuperOnAwake();
        Portal_01 = WJUtils.FindComponent<RawImage>(gameObject, "Portal_01");
        Portal_02 = WJUtils.FindComponent<RawImage>(gameObject, "Portal_02");
    }

    protected override void SuperOnStart()
    {
        Portal_01.texture = UGUITexture.Getexture(Json_LineData["texture"].ToString());
        // Both portals use the texture loaded for the first.
        Portal_02.texture = Portal_01.texture;
        Portal_01.rectTransform.anchoredPosition = JsonVector("linepos01");
        Portal_02.rectTransform.anchoredPosition = JsonVector("linepos02");
        Portal_01.rectTransform.localEulerAngles = new Vector3(0, 0, JsonFloat("rotate01"));
        Portal_02.rectTransform.localEulerAngles = new Vector3(0, 0, JsonFloat("rotate02"));
    }
}
