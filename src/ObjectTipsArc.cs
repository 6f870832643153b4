using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示弧线: the line texture "texture" at "linepos", "size" and "rotate", as EditTipsArc writes
/// them.
/// </summary>
public class ObjectTipsArc : ObjectPiece
{
    protected override void SuperOnStart()
    {
        ObjIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Texture/Line/" + Json_LineData["texture"].ToString());
        ObjIcon.anchoredPosition = JsonVector("linepos");
        ObjIcon.sizeDelta = JsonVector("size");
        ObjIcon.localEulerAngles = new Vector3(0, 0, JsonFloat("rotate"));
    }
}
