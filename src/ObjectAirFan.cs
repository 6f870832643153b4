/*
 * Pushes bodies that stay inside a rectangular trigger area along the icon's local right axis,
 * with its layout read from level JSON. Awake finds the icon, the area rect and its BoxCollider2D,
 * and subscribes to the area's ColliderMessage stay event. Start then sizes and places them from
 * Json_LineData, which must be assigned before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WNPlatformSDK;
using System;

/// <summary>
/// 吹风机
/// </summary>
public class ObjectAirFan : EffectWidget {
    public LitJson.JsonData Json_LineData;
    private RectTransform ObjIcon;
    private RectTransform ObjArea;
    private BoxCollider2D ObjAreaCollider;

    protected override void SuperOnAwake() {
        base.SuperOnAwake();
        InitUI();
    }

    protected override void SuperOnStart() {
        base.SuperOnStart();
        InitData();
    }

    private void InitUI() {
        ObjIcon = WJUtils.FindComponent<RectTransform>(this.gameObject, "ObjIcon");
        ObjArea = WJUtils.FindComponent<RectTransform>(this.gameObject, "area");
        ObjAreaCollider = WJUtils.FindComponent<BoxCollider2D>(this.gameObject, "area");
        ColliderMessage sColliderMessage = WJUtils.FindComponent<ColliderMessage>(this.gameObject, "area");

        sColliderMessage.ED_TriggerStay2D += EDTriggerStay2D;
    }

    /// <summary>
    /// 吹风机区域触发
    /// </summary>
    void EDTriggerStay2D(Collider2D other, ColliderMessage p2) {
        ColliderMessage colliderMessage = other.gameObject.GetComponent<ColliderMessage>();
        if (colliderMessage != null) {
            if (colliderMessage.mColliderType == ColliderMessage.ColliderType.PlayerBall) {
                // Force is applied on every physics step the body stays inside. transform.right is
                // a unit vector, so balls get 1 unit of force per step and GravitySolid bodies get
                // 20.
                other.GetComponent<Rigidbody2D>().AddForce(ObjIcon.transform.right);
            } else if (colliderMessage.mColliderType == ColliderMessage.ColliderType.GravitySolid) {
                other.GetComponent<Rigidbody2D>().AddForce(ObjIcon.transform.right * 20);
            }
        } else {
            // Drawn line pieces carry no ColliderMessage of their own. They are matched by the
            // cc2d name that LineTool gives its capsules, or by DrawStart, and the push goes to
            // the parent's Rigidbody2D.
            if (other.name == "cc2d" || other.name == "DrawStart") {
                colliderMessage = other.transform.parent.gameObject.GetComponent<ColliderMessage>();
                if (colliderMessage.mColliderType == ColliderMessage.ColliderType.Line) {
                    other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(ObjIcon.transform.right);
                }
            }
        }
    }

    public void InitData() {
        string[] size = Json_LineData["area"].ToString().Split('|');
        string[] pos = Json_LineData["pos"].ToString().Split('|');
        float rotate = float.Parse(Json_LineData["rotate"].ToString());

        ObjArea.sizeDelta = new Vector2(float.Parse(size[0]), float.Parse(size[1]));
        ObjIcon.anchoredPosition = new Vector2(float.Parse(pos[0]), float.Parse(pos[1]));
        ObjIcon.transform.localEulerAngles = new Vector3(0, 0, rotate);
        // Offsetting by half the width makes the box start at the area's origin and extend along
        // its +x. For example, area 400|200 gives offset (200, 0) and a box spanning 0 to 400.
        ObjAreaCollider.offset = new Vector2(ObjArea.sizeDelta.x * 0.5f, 0);
        ObjAreaCollider.size = ObjArea.sizeDelta;
    }


}
