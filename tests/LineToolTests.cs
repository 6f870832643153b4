/*
 * Checks LineTool's geometry on strokes built by Line: capsules per segment, a polygon ring around
 * a stroke, signed and unsigned angles, and a sampled circle.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LineToolTests : Scene
{
    static LineRenderer Line(params float[] xy)
    {
        var line = new GameObject("line").AddComponent<LineRenderer>();
        line.startWidth = 4;
        // Flat x,y pairs become positions with z 0; an odd last value is dropped by the halving.
        line.positionCount = xy.Length / 2;
        for (int i = 0; i < xy.Length / 2; i++) line.SetPosition(i, new Vector3(xy[2 * i], xy[2 * i + 1]));
        return line;
    }

    [Fact]
    public void CapsulePerSegmentTurnedAlongIt()
    {
        var line = Line(0, 0, 10, 0, 10, 10);
        var parent = new GameObject("parent").transform;
        var open = LineTool.TrajectoryCreateCollider(line, parent, 6).Cast<CapsuleCollider2D>().ToList();
        Assert.Equal(2, open.Count);
        // Segment (0,0) to (10,0) is 10 long; the capsule adds start width 4 to give 14, takes
        // height 6 from the third argument and sits at the midpoint (5,0).
        Assert.Equal(new Vector2(14, 6), open[0].size);
        Assert.Equal(new Vector3(5, 0, 0), open[0].transform.localPosition);
        Assert.Equal(0, open[0].transform.localEulerAngles.z, 3);
        Assert.Equal(90, open[1].transform.localEulerAngles.z, 3);
        Assert.All(open, c => Assert.Same(parent, c.transform.parent));

        // With loop on, a closing segment runs from (10,10) back to (0,0): length sqrt(200) plus
        // 4, heading (-10,-10), that is 225 degrees, with density 2.
        var loop = LineTool.TrajectoryCreateCollider(line, parent, 6, 2f, true).Cast<CapsuleCollider2D>().ToList();
        Assert.Equal(3, loop.Count);
        Assert.Equal((float)System.Math.Sqrt(200) + 4, loop[2].size.x, 3);
        Assert.Equal(225, loop[2].transform.localEulerAngles.z, 3);
        Assert.Equal(2f, loop[2].density);
        Assert.Empty(LineTool.TrajectoryCreateCollider(Line(0, 0), parent, 6));
    }

    [Fact]
    public void OutlineRingsAnOpenStroke()
    {
        var line = Line(0, 0, 10, 0, 20, 0);
        var poly = line.gameObject.AddComponent<PolygonCollider2D>();
        Assert.Same(poly, LineTool.TrajectoryCreatePolygonCollider(line, 2));
        // Width 2 puts edges 1 above and below: the top side runs forward, then the bottom side
        // back.
        var expected = new[] { new Vector2(0, 1), new Vector2(10, 1), new Vector2(20, 1), new Vector2(20, -1), new Vector2(10, -1), new Vector2(0, -1) };
        Assert.Equal(expected, poly.points);

        var dot = Line(5, 5);
        var dotPoly = dot.gameObject.AddComponent<PolygonCollider2D>();
        // A single point gives no outline: null comes back and the line's collider is switched
        // off.
        Assert.Null(LineTool.TrajectoryCreatePolygonCollider(dot, 2));
        Assert.False(dotPoly.enabled);
    }

    [Fact]
    public void AnglesAndCirclePoints()
    {
        Assert.Equal(90, LineTool.GetAngleMin(new Vector3(0, 0), new Vector3(1, 0), new Vector3(1, 1)), 3);
        Assert.Equal(-90, LineTool.GetAngleMin(new Vector3(0, 0), new Vector3(1, 0), new Vector3(1, -1)), 3);
        // A straight run gives 180 whose sign is not checked.
        Assert.Equal(180, System.Math.Abs(LineTool.GetAngleMin(new Vector3(0, 0), new Vector3(1, 0), new Vector3(2, 0))), 3);
        Assert.Equal(180, LineTool.GetAngleMin(new Vector3(1, 0), new Vector3(1, 0), new Vector3(1, 1)), 3);
        Assert.Equal(90, LineTool.GetAngle(new Vector3(0, 0), new Vector3(1, 0), new Vector3(1, 1)), 3);
        Assert.Equal(0, LineTool.GetAngle(new Vector3(0, 0), new Vector3(1, 0), new Vector3(2, 0)), 3);

        var circle = LineTool.GetDrawCircleCollider();
        // Radius 50 from the top, 25 points per clockwise quarter turn, and three extra repeating
        // the start.
        Assert.Equal(103, circle.Length);
        Assert.Equal(new Vector2(0, 50), circle[0]);
        Assert.Equal(new Vector2(50, 0), circle[25]);
        Assert.Equal(circle.Take(3), circle.Skip(100));
    }
}
