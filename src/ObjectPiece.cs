using UnityEngine;

/// <summary>
/// Base of the preview's pieces: Start places ObjIcon at the node's "pos" ("x|y") and "rotate"
/// (degrees); pieces whose node says otherwise override SuperOnStart.
/// </summary>
public class ObjectPiece : EffectWidget
{
    /// <summary>
    /// The piece's node, set before Start, which reads it.
    /// </summary>
    public LitJson.JsonData Json_LineData;
    public RectTransform ObjIcon;

    private Rigidbody2D sRigidbody2D;

    protected override void SuperOnAwake()
    {
        base.SuperOnAwake();
        ObjIcon = WJUtils.FindComponent<RectTransform>(gameObject, "ObjIcon");
    }

    protected override void SuperOnStart()
    {
        base.SuperOnStart();
        ObjIcon.anchoredPosition = JsonVector("pos");
        ObjIcon.localEulerAngles = new Vector3(0, 0, JsonFloat("rotate"));
    }

    protected float JsonFloat(string key)
    {
        return float.Parse(Json_LineData[key].ToString());
    }

    /// <summary>
    /// The node's "x|y" value of key, so "120|-40" gives (120, -40).
    /// </summary>
    protected Vector2 JsonVector(string key)
    {
        string[] xy = Json_LineData[key].ToString().Split('|');
        return new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
    }

    /// <summary>
    /// The node's "x|y|x|y|" points of key; the trailing "|" leaves an empty last entry, so
    /// "0|0|100|0|" gives (0,0) and (100,0).
    /// </summary>
    protected Vector3[] JsonPoints(string key)
    {
        string[] vec = Json_LineData[key].ToString().Split('|');
        Vector3[] points = new Vector3[vec.Length / 2];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = new Vector3(float.Parse(vec[i * 2]), float.Parse(vec[i * 2 + 1]), 0);
        }
        return points;
    }

    /// <summary>
    /// Gives ObjIcon its body, as ObjectBall does: none until this is called, later calls do
    /// nothing.
    /// </summary>
    public void OpenRigidbody()
    {
        if (sRigidbody2D == null)
        {
            sRigidbody2D = ObjIcon.gameObject.AddComponent<Rigidbody2D>();
            sRigidbody2D.simulated = true;
            sRigidbody2D.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        }
    }
}
