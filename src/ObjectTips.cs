using UnityEngine;

/// <summary>
/// 提示路径: the dotted hint path EditTips writes, at "linepos" through the points of "vec",
/// closed when "loop" is 1.
/// </summary>
public class ObjectTips : ObjectPiece
{
    protected override void SuperOnStart()
    {
        LineRenderer Line_Tips = ObjIcon.GetComponent<LineRenderer>();
        ObjIcon.anchoredPosition = JsonVector("linepos");
        Line_Tips.SetPositions(JsonPoints("vec"));
        Line_Tips.loop = int.Parse(Json_LineData["loop"].ToString()) == 1;
    }
}
