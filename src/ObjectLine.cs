using UnityEngine;

/// <summary>
/// 线: a ready-made line placed by "pos" and "rotate", its points in "vec", its width in "width"
/// and "loop" 1 when closed. It gets capsule pieces "cc2d" as a drawn line does.
/// </summary>
public class ObjectLine : ObjectPiece
{
    protected LineRenderer Line_Track;

    protected override void SuperOnAwake()
    {
        base.SuperOnAwake();
        Line_Track = WJUtils.FindComponent<LineRenderer>(gameObject, "ObjIcon");
    }

    protected override void SuperOnStart()
    {
        base.SuperOnStart();
        Line_Track.SetPositions(JsonPoints("vec"));
        Line_Track.startWidth = JsonFloat("width");
        Line_Track.endWidth = Line_Track.startWidth;
        Line_Track.loop = int.Parse(Json_LineData["loop"].ToString()) == 1;
        CreateCollider();
    }

    protected virtual void CreateCollider()
    {
        LineTool.TrajectoryCreateCollider(Line_Track, ObjIcon, Line_Track.startWidth, 1f, Line_Track.loop);
    }
}
