/*
 * Static geometry helpers that turn a LineRenderer's point list into 2D physics shapes.
 * TrajectoryCreateCollider builds one CapsuleCollider2D per segment under a given parent.
 * TrajectoryCreatePolygonCollider writes a single outline into the PolygonCollider2D already on
 * the renderer's object. That outline is built from miter offsets: GetAngleMin gives the signed
 * angle at each vertex, V3RotateAround turns a segment direction by half of it, and the offset
 * length is divided by the sine of that half angle. GetAngle, GetSinDir, GetTanDir and
 * GetVerticalDir support the angle tests, and GetDrawCircleCollider returns a ring of circle
 * points.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using Random = System.Random;
using WNPlatformSDK;
using DG.Tweening;

/// <summary>
/// Every member is static, so callers use it through the class name without an instance.
/// </summary>
public class LineTool : MonoBehaviour {

    /// <summary>
    /// 碰撞器生成路径
    /// </summary>
    /// <param name="lineRenderer">碰撞器画的线源数据</param>
    /// <param name="parent">生成父物体</param>
    /// <param name="width">线宽</param>
    /// <param name="density">碰撞体重量</param>
    /// <param name="isLoop">是否需要闭环</param>
    public static List<Collider2D> TrajectoryCreateCollider(LineRenderer lineRenderer, Transform parent, float width, float density = 1f, bool isLoop = false) {
        //获取Linerenderer的点
        Vector3[] poss = new Vector3[lineRenderer.positionCount];
        // Copies every point into poss; assigning them to the Vector2 locals below drops z.
        lineRenderer.GetPositions(poss);


        Vector2 point = Vector2.zero;
        Vector2 target = Vector2.zero;

        CapsuleCollider2D cc = null;

        List<Collider2D> lis = new List<Collider2D>();


        //获取点位置并生成Capsulecollid2D
        for (int i = 0, imax = poss.Length - 1; i < imax; i++) {
            point = poss[i];
            target = poss[i + 1];
            // ObjectAirFan and ObjectAntigravity look for the name cc2d in their trigger handlers
            // and then act on the piece's parent.
            cc = new GameObject("cc2d").AddComponent<CapsuleCollider2D>();
            // Length is the segment length plus the renderer's start width, so neighbouring
            // capsules overlap past each joint; thickness uses the width argument. Example: points
            // (0,0) and (3,4) with startWidth 0.2 give size (5.2, width).
            cc.size = new Vector2(Vector2.Distance(point, target) + lineRenderer.startWidth, width);
            cc.direction = CapsuleDirection2D.Horizontal;
            lis.Add(cc);
            var tran = cc.transform;
            // Position and rotation are set as local values under parent, so the points are used
            // as coordinates in parent's space. The example segment above gets its centre at (1.5,
            // 2).
            tran.parent = parent;
            tran.localScale = Vector3.one;
            tran.localPosition = (point + target) * 0.5f;
            //角度计算
            tran.localRotation = Quaternion.Euler(0, 0, WJUtils.CalcIncludedAngle(new Vector2(1, 0), (target - point).normalized));

            cc.density = density;
            //生成尾端与开端的collider 2D when true
            if (isLoop && i == imax - 1) {
                //end and start connect
                point = poss[i + 1];
                // On the last pass a closing capsule runs from the final point back to poss[0],
                // with the same sizing and density.
                target = poss[0];
                cc = new GameObject("cc2d").AddComponent<CapsuleCollider2D>();
                cc.size = new Vector2(Vector2.Distance(point, target) + lineRenderer.startWidth, width);
                cc.direction = CapsuleDirection2D.Horizontal;
                lis.Add(cc);
                tran = cc.transform;
                tran.parent = parent;
                tran.localScale = Vector3.one;
                tran.localPosition = (point + target) * 0.5f;
                //角度计算
                tran.localRotation = Quaternion.Euler(0, 0, WJUtils.CalcIncludedAngle(new Vector2(1, 0), (target - point).normalized));
                cc.density = density;
            }
        }
        return lis;
    }
    /// <summary>
    /// 物件碰撞器生成 uint16数量限制 
    /// </summary>
    public static PolygonCollider2D TrajectoryCreatePolygonCollider(LineRenderer lineRenderer, float line_width, float density = 1f, bool isLoop = false) {

        // The collider must already be on the LineRenderer's object; it is reused, not added. With
        // fewer than two points it is disabled and null is returned. Nothing here re-enables it on
        // a later call.
        PolygonCollider2D poly = lineRenderer.gameObject.GetComponent<PolygonCollider2D>();
        if (lineRenderer.positionCount < 2) {
            poly.enabled = false;
            return null;
        }
        // The first loop pushes one point per vertex on the left of the direction of travel. The
        // second loop pushes the right-hand points from last to first. With isLoop, two more
        // points at the last vertex close the band across the segment back to the first point.
        // That gives 2n points, or 2n+2 when looped.
        float half_line_width = line_width * 0.5f;

        List<Vector2> offsetPosition = new List<Vector2>();
        for (int i = 0; i < lineRenderer.positionCount; i++) {
            if (i == 0)//绘画起始绿色点，没有与开端相连接的绿色点判定
            {
                if (isLoop) {
                    // In a loop the start's previous vertex is the last point, so the start gets a
                    // miter like any middle vertex instead of a square end.
                    float angle = GetAngleMin(lineRenderer.GetPosition(lineRenderer.positionCount - 1), lineRenderer.GetPosition(0), lineRenderer.GetPosition(1));
                    var v3 = V3RotateAround(lineRenderer.GetPosition(1) - lineRenderer.GetPosition(0), angle * 0.5f);
                    //计算减去缩进过头的点的距离
                    float distantce = half_line_width;
                    float abAngle = Mathf.Abs(angle);
                    // Clamping to 40 degrees caps the miter length at half_line_width / sin(20°),
                    // about 2.92 times the half width. A 10 degree corner would otherwise reach
                    // half_line_width / sin(5°), about 11.5 times.
                    if (abAngle <= 40f) {
                        abAngle = 40;
                    }
                    float sinResult = Mathf.Sin(Mathf.Deg2Rad * (abAngle * 0.5f));
                    distantce = half_line_width / sinResult;
                    // A negative (right-hand) turn rotates v3 to the other side, so the length is
                    // negated to keep the point on the left edge.
                    if (angle < 0f) {
                        distantce = -distantce;
                    }

                    offsetPosition.Add(v3.normalized * distantce + lineRenderer.GetPosition(0));
                } else {
                    // Open start: the first segment turned 90 degrees counterclockwise is its left
                    // normal, so the point sits half a width to the left of the first point.
                    var v3 = V3RotateAround(lineRenderer.GetPosition(1) - lineRenderer.GetPosition(0), 90f);
                    offsetPosition.Add(v3.normalized * half_line_width + lineRenderer.GetPosition(0));
                }

            } else if (i == lineRenderer.positionCount - 1) {
                if (isLoop) {
                    float angle = GetAngleMin(lineRenderer.GetPosition(lineRenderer.positionCount - 2), lineRenderer.GetPosition(lineRenderer.positionCount - 1), lineRenderer.GetPosition(0));
                    var v3 = V3RotateAround(lineRenderer.GetPosition(0) - lineRenderer.GetPosition(lineRenderer.positionCount - 1), angle * 0.5f);
                    //计算减去缩进过头的点的距离
                    float distantce = half_line_width;
                    float abAngle = Mathf.Abs(angle);
                    if (abAngle <= 40f) {
                        abAngle = 40;
                    }
                    float sinResult = Mathf.Sin(Mathf.Deg2Rad * (abAngle * 0.5f));
                    distantce = half_line_width / sinResult;
                    if (angle < 0f) {
                        distantce = -distantce;
                    }
                    offsetPosition.Add(v3.normalized * distantce + lineRenderer.GetPosition(lineRenderer.positionCount - 1));
                } else {
                    // Open end: the last segment turned clockwise is its right normal, and the
                    // negative length flips it to the left, matching the other first-pass points.
                    var v3 = V3RotateAround(lineRenderer.GetPosition(i) - lineRenderer.GetPosition(i - 1), -90f);
                    offsetPosition.Add(v3.normalized * -half_line_width + lineRenderer.GetPosition(i));
                }

            } else {
                // For a straight run GetAngleMin returns 180, the next segment turned by 90 is its
                // left normal, and sin(90°) gives exactly half_line_width. For a left turn
                // (0,0)->(1,0)->(1,1) the angle is 90 and (0,1) turned by 45 is (-0.707, 0.707).
                // The length half_line_width / sin(45°) ≈ 1.414 × half_line_width then puts the
                // point at (1 - half_line_width, half_line_width), the inner corner.
                var angle = GetAngleMin(lineRenderer.GetPosition(i - 1), lineRenderer.GetPosition(i), lineRenderer.GetPosition(i + 1));
                var v3 = V3RotateAround(lineRenderer.GetPosition(i + 1) - lineRenderer.GetPosition(i), angle * 0.5f);
                //计算减去缩进过头的点的距离
                float distantce = half_line_width;
                float abAngle = Mathf.Abs(angle);
                if (abAngle <= 40f) {
                    abAngle = 40;
                }
                float sinResult = Mathf.Sin(Mathf.Deg2Rad * (abAngle * 0.5f));
                distantce = half_line_width / sinResult;
                if (angle < 0f) {
                    distantce = -distantce;
                }
                offsetPosition.Add(v3.normalized * distantce + lineRenderer.GetPosition(i));
            }
        }
        // Walking the vertices backwards makes the right-hand points follow the left-hand ones, so
        // the outline goes round the band without crossing itself.
        for (int i = lineRenderer.positionCount - 1; i >= 0; i--) {
            if (i == 0)//绘画起始绿色点，没有与开端相连接的绿色点判定
            {
                if (isLoop) {
                    float angle = GetAngleMin(lineRenderer.GetPosition(lineRenderer.positionCount - 1), lineRenderer.GetPosition(0), lineRenderer.GetPosition(1));
                    // The reversed direction P0-P1 turns v3 the other way, which puts this point
                    // on the right edge under the same sign rule as the first pass.
                    var v3 = V3RotateAround(lineRenderer.GetPosition(0) - lineRenderer.GetPosition(1), angle * 0.5f);
                    //计算减去缩进过头的点的距离
                    float distantce = half_line_width;
                    float abAngle = Mathf.Abs(angle);
                    if (abAngle <= 40f) {
                        abAngle = 40;
                    }
                    float sinResult = Mathf.Sin(Mathf.Deg2Rad * (abAngle * 0.5f));
                    distantce = half_line_width / sinResult;
                    if (angle < 0f) {
                        distantce = -distantce;
                    }
                    offsetPosition.Add(v3.normalized * distantce + lineRenderer.GetPosition(0));
                } else {
                    var v3 = V3RotateAround(lineRenderer.GetPosition(1) - lineRenderer.GetPosition(0), 90f);
                    // The negative length puts the open start point on the right edge, opposite
                    // its first-pass partner.
                    offsetPosition.Add(v3.normalized * -half_line_width + lineRenderer.GetPosition(0));
                }

            } else if (i == lineRenderer.positionCount - 1) {
                if (isLoop) {
                    var angle = GetAngleMin(lineRenderer.GetPosition(lineRenderer.positionCount - 2), lineRenderer.GetPosition(lineRenderer.positionCount - 1), lineRenderer.GetPosition(0));
                    var v3 = V3RotateAround(lineRenderer.GetPosition(lineRenderer.positionCount - 1) - lineRenderer.GetPosition(0), angle * 0.5f);

                    //计算减去缩进过头的点的距离
                    float distantce = half_line_width;
                    float abAngle = Mathf.Abs(angle);
                    if (abAngle <= 40f) {
                        abAngle = 40;
                    }
                    float sinResult = Mathf.Sin(Mathf.Deg2Rad * (abAngle * 0.5f));
                    distantce = half_line_width / sinResult;
                    if (angle < 0f) {
                        distantce = -distantce;
                    }

                    offsetPosition.Add(v3.normalized * distantce + lineRenderer.GetPosition(lineRenderer.positionCount - 1));
                } else {
                    var v3 = V3RotateAround(lineRenderer.GetPosition(i) - lineRenderer.GetPosition(i - 1), -90f);
                    // A positive length along the clockwise normal puts the open end point on the
                    // right edge.
                    offsetPosition.Add(v3.normalized * half_line_width + lineRenderer.GetPosition(i));
                }

            } else {
                var angle = GetAngleMin(lineRenderer.GetPosition(i - 1), lineRenderer.GetPosition(i), lineRenderer.GetPosition(i + 1));
                var v3 = V3RotateAround(lineRenderer.GetPosition(i + 1) - lineRenderer.GetPosition(i), angle * 0.5f);

                //计算减去缩进过头的点的距离
                float distantce = half_line_width;
                float abAngle = Mathf.Abs(angle);
                if (abAngle <= 40f) {
                    abAngle = 40;
                }
                float sinResult = Mathf.Sin(Mathf.Deg2Rad * (abAngle * 0.5f));
                distantce = half_line_width / sinResult;
                // The sign flips on a positive angle here, the reverse of the first pass, so each
                // middle point mirrors its left-edge partner onto the right edge.
                if (angle > 0f) {
                    distantce = -distantce;
                }

                offsetPosition.Add(v3.normalized * distantce + lineRenderer.GetPosition(i));
            }
        }

        if (isLoop) {
            // After the right edge ends at the first vertex, this point returns to the right edge
            // at the last vertex, and the next block adds its left edge. The polygon then closes
            // from there to the first left-edge point, forming the quad for the segment from the
            // last point to the first.
            var angle = GetAngleMin(lineRenderer.GetPosition(lineRenderer.positionCount - 2), lineRenderer.GetPosition(lineRenderer.positionCount - 1), lineRenderer.GetPosition(0));
            var v3 = V3RotateAround(lineRenderer.GetPosition(lineRenderer.positionCount - 1) - lineRenderer.GetPosition(0), angle * 0.5f);

            //计算减去缩进过头的点的距离
            float distantce = half_line_width;
            float abAngle = Mathf.Abs(angle);
            if (abAngle <= 40f) {
                abAngle = 40;
            }
            float sinResult = Mathf.Sin(Mathf.Deg2Rad * (abAngle * 0.5f));
            distantce = half_line_width / sinResult;
            if (angle < 0f) {
                distantce = -distantce;
            }

            offsetPosition.Add(v3.normalized * distantce + lineRenderer.GetPosition(lineRenderer.positionCount - 1));
        }



        if (isLoop) {
            var angle = GetAngleMin(lineRenderer.GetPosition(lineRenderer.positionCount - 2), lineRenderer.GetPosition(lineRenderer.positionCount - 1), lineRenderer.GetPosition(0));
            // Uses the same direction and sign as the first pass's looped end, so this repeats
            // that left-edge point of the last vertex.
            var v3 = V3RotateAround(lineRenderer.GetPosition(0) - lineRenderer.GetPosition(lineRenderer.positionCount - 1), angle * 0.5f);
            //计算减去缩进过头的点的距离
            float distantce = half_line_width;
            float abAngle = Mathf.Abs(angle);
            if (abAngle <= 40f) {
                abAngle = 40;
            }
            float sinResult = Mathf.Sin(Mathf.Deg2Rad * (abAngle * 0.5f));
            distantce = half_line_width / sinResult;
            if (angle < 0f) {
                distantce = -distantce;
            }

            offsetPosition.Add(v3.normalized * distantce + lineRenderer.GetPosition(lineRenderer.positionCount - 1));
        }



        // PolygonCollider2D.points takes a Vector2[], and setting it replaces the collider's
        // existing points.
        var array = new Vector2[offsetPosition.Count];
        for (int i = 0; i < offsetPosition.Count; i++) {
            array[i] = offsetPosition[i];
        }
        poly.points = array;
        return poly;
    }

    /// <summary>
    /// Signed interior angle at b between the arms towards a and c, in degrees within [-180, 180].
    /// Vector3.Angle gives the size, and the dot with the clockwise normal of a-&gt;b gives the
    /// sign. Example: a (0,0) and b (1,0) give +90 for c (1,1), -90 for c (1,-1) and 180 for c
    /// (2,0).
    /// </summary>
    public static float GetAngleMin(Vector3 a, Vector3 b, Vector3 c) {


        //判断小于180度 

        //1.判断顶点b到第一个点A的方向:b——a  
        Vector3 ba = b - a;

        //2.判断顶点b到第二个点c的方向:b——c  
        Vector3 bc = b - c;
        // Editor debug rays five units long, green along b-a and red along b-c; they do not change
        // the result.
        Debug.DrawLine(b, b + ba.normalized * 5, Color.green);
        Debug.DrawLine(b, b + bc.normalized * 5, Color.red);

        //4.判断ba和bc的左右关系，顶点b到第一点a的垂直正方向tbd垂直dir  
        Vector3 v = GetVerticalDir(b, a);
        float isRight = Vector3.Dot(v, bc);
        float angle = Vector3.Angle(ba, bc);
        // A dot of exactly zero, as with collinear points, is reported as 180.
        if (isRight < 0) {//右侧
            angle = -angle;
        } else if (isRight == 0)//平行180
        {
            angle = 180;
        }
        return angle;
    }

    /// <summary>
    /// Rotates source about the z axis by angle degrees, counterclockwise for positive values;
    /// (1,0,0) turned by 90 gives (0,1,0).
    /// </summary>
    public static Vector3 V3RotateAround(Vector3 source, float angle) {
        Quaternion q = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));
        return q * source;
    }

    /// <summary>获取夹角正弦值及方向
    /// <para>a1\a2向量及中心点b</para>
    /// </summary>
    public static float GetSinDir(Vector3 a, Vector3 b, Vector3 c) {
        //中心点的夹角平分线正弦值
        float dic = GetAngle(a, b, c) * 0.5f;
        // Half of GetAngle's turn angle. A straight run gives 0 and returns 0, a left 90 degree
        // turn gives sin(45°) ≈ 0.707, and a right one gives -0.707.
        if (dic == 0 || dic == 180) {
            return 0.0f;
        }
        float result = Mathf.Sin(dic * Mathf.Deg2Rad);
        return result;
    }
    /// <summary>
    /// Tangent of half the signed turn angle from GetAngle. A full reversal gives a 90 degree half
    /// angle and returns 0 instead of evaluating tan(90°).
    /// </summary>
    public static float GetTanDir(Vector3 a, Vector3 b, Vector3 c) {
        //中心点的夹角平分线正切值
        float dic = GetAngle(a, b, c) * 0.5f;
        if (dic == 90 || dic == 180) {
            return 0.0f;
        }
        float result = Mathf.Tan(dic * Mathf.Deg2Rad);
        return result;
    }
    /// <summary>
    /// Signed turning angle at b between the incoming direction a-&gt;b and the outgoing direction
    /// b-&gt;c. It is 0 for a straight run, positive for a left turn and negative for a right turn.
    /// Example: (0,0), (1,0), (1,1) gives +90.
    /// </summary>
    public static float GetAngle(Vector3 a, Vector3 b, Vector3 c) {


        //判断小于180度 

        //1.判断顶点b到第一个点A的方向:b——a  
        Vector3 ba = b - a;

        //2.判断顶点b到第二个点c的方向:b——c  
        Vector3 bc = c - b;

        Debug.DrawLine(b, b + ba.normalized * 5, Color.green);
        Debug.DrawLine(b, b + bc.normalized * 5, Color.red);

        //4.判断ba和bc的左右关系，顶点b到第一点a的垂直正方向tbd垂直dir  

        Vector3 v = GetVerticalDir(b, a);
        float isRight = Vector3.Dot(v, bc);

        float angle = Vector3.Angle(ba, bc);

        if (isRight > 0) {//右侧
            angle = -angle;
        }

        return angle;
    }

    /// <summary>
    /// The unit direction from b to a turned 90 degrees clockwise, its right-hand normal; (1,0)
    /// becomes (0,-1). Equal points give a zero vector.
    /// </summary>
    public static Vector3 GetVerticalDir(Vector3 a, Vector3 b) {
        Vector3 dir = a - b;
        Vector3 vertical_dir = Quaternion.Euler(0, 0, -90) * dir.normalized;
        return vertical_dir;
    }
    /// <summary>
    /// Returns pointCount+3 points on a circle of the given radius, the last three repeating the
    /// first three. Each point stores the sine in x and the cosine in y, so index 0 is (0, radius)
    /// and the points run clockwise. With the defaults, index 25 is (50, 0) and index 100 equals
    /// index 0.
    /// </summary>
    public static Vector2[] GetDrawCircleCollider(float radius = 50f, int pointCount = 100) {
        Vector2[] poss = new Vector2[pointCount + 3];
        for (int j = 0; j < pointCount + 3; j++) {
            float y = Mathf.Sin(360f * j / pointCount * Mathf.Deg2Rad) * radius;
            float x = Mathf.Cos(360f * j / pointCount * Mathf.Deg2Rad) * radius;
            // Wrapped indices are recomputed from j - pointCount, so they equal the first three
            // exactly instead of differing by rounding at 360 degrees and beyond.
            if (pointCount <= j) {
                y = Mathf.Sin(360f * (j - pointCount) / pointCount * Mathf.Deg2Rad) * radius;
                x = Mathf.Cos(360f * (j - pointCount) / pointCount * Mathf.Deg2Rad) * radius;
            }
            poss[j] = new Vector2(y, x);
        }

        return poss;
    }
}
