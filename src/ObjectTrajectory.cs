/// <summary>
/// 轨道: a line like ObjectLine, whose collider is one outline around the whole track.
/// </summary>
public class ObjectTrajectory : ObjectLine
{
    protected override void CreateCollider()
    {
        LineTool.TrajectoryCreatePolygonCollider(Line_Track, Line_Track.startWidth, 1f, Line_Track.loop);
    }
}
