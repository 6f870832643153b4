using UnityEngine;

/// <summary>
/// Tells the pieces a collider touches what it is, and hands its physics messages on with itself.
/// </summary>
public class ColliderMessage : MonoBehaviour
{
    public enum ColliderType
    {
        PlayerBall,
        GravitySolid,
        Line,
        DieBorder,
        DiePitfall,
    }

    public ColliderType mColliderType;

    public ED_2Param<Collider2D, ColliderMessage> ED_TriggerEnter2D;
    public ED_2Param<Collider2D, ColliderMessage> ED_TriggerStay2D;
    public ED_2Param<Collider2D, ColliderMessage> ED_TriggerExit2D;
    public ED_2Param<Collision2D, ColliderMessage> ED_CollisionEnter2D;
    /// <summary>
    /// Raised after ED_CollisionEnter2D when the other object has a tag.
    /// </summary>
    public ED_2Param<Collision2D, ColliderMessage> ED_CollisionTag;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (ED_TriggerEnter2D != null)
            ED_TriggerEnter2D(other, this);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (ED_TriggerStay2D != null)
            ED_TriggerStay2D(other, this);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (ED_TriggerExit2D != null)
            ED_TriggerExit2D(other, this);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (ED_CollisionEnter2D != null)
            ED_CollisionEnter2D(collision, this);
        if (collision.gameObject.tag != "Untagged" && ED_CollisionTag != null)
            ED_CollisionTag(collision, this);
    }
}
