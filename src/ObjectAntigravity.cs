/*
 * Inverts gravity for bodies inside a rectangular trigger zone and restores it when they leave.
 * Awake finds the icon Image and BoxCollider2D on the same child and hooks the enter and exit
 * events of its ColliderMessage. Start lays out the zone from Json_LineData and sets the speed of
 * a RawImageMove child.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WNPlatformSDK;
using System;

/// <summary>
/// 反重力区
/// </summary>
public class ObjectAntigravity : EffectWidget {
    public LitJson.JsonData Json_LineData;
    private Image mRaw_ObjIcon;
    private BoxCollider2D sBoxCollider;

    private Vector3[] mLis_Position;
    private Vector2[] mLis_Position2D;

    protected override void SuperOnAwake() {
        base.SuperOnAwake();
        InitUI();
    }
    protected override void SuperOnStart() {
        base.SuperOnStart();
        InitData();
    }
    private void InitUI() {
        mRaw_ObjIcon = WJUtils.FindComponent<Image>(this.gameObject, "ObjIcon");
        sBoxCollider = WJUtils.FindComponent<BoxCollider2D>(this.gameObject, "ObjIcon");
        ColliderMessage sColliderMessage = WJUtils.FindComponent<ColliderMessage>(this.gameObject, "ObjIcon");

        sColliderMessage.ED_TriggerEnter2D += OnObjTriggerEnter;
        sColliderMessage.ED_TriggerExit2D += OnObjTriggerExit;
    }

    private void OnObjTriggerEnter(Collider2D other, ColliderMessage p2) {
        ColliderMessage colliderMessage = other.gameObject.GetComponent<ColliderMessage>();
        if (colliderMessage != null) {
            if (colliderMessage.mColliderType == ColliderMessage.ColliderType.PlayerBall) {
                // Balls and GravitySolid bodies are treated alike: gravityScale -1 makes gravity
                // pull them the other way at the same strength.
                other.GetComponent<Rigidbody2D>().gravityScale = -1;
            } else if (colliderMessage.mColliderType == ColliderMessage.ColliderType.GravitySolid) {
                other.GetComponent<Rigidbody2D>().gravityScale = -1;
            }
        } else {
            if (other.name == "cc2d" || other.name == "DrawStart") {
                colliderMessage = other.transform.parent.gameObject.GetComponent<ColliderMessage>();
                if (colliderMessage.mColliderType == ColliderMessage.ColliderType.Line) {
                    other.transform.parent.gameObject.GetComponent<Rigidbody2D>().gravityScale = -1;
                }
            }
        }
    }

    private void OnObjTriggerExit(Collider2D other, ColliderMessage p2) {
        ColliderMessage colliderMessage = other.gameObject.GetComponent<ColliderMessage>();
        if (colliderMessage != null) {
            if (colliderMessage.mColliderType == ColliderMessage.ColliderType.PlayerBall) {
                // Exit sets 1 rather than the value the body had before entering, so any body
                // leaves with a scale of 1.
                other.GetComponent<Rigidbody2D>().gravityScale = 1;
            } else if (colliderMessage.mColliderType == ColliderMessage.ColliderType.GravitySolid) {
                other.GetComponent<Rigidbody2D>().gravityScale = 1;
            }
        } else {
            // A line is several cc2d pieces on one parent body. The parent flips when the first
            // piece enters and flips back when any single piece leaves, even while other pieces
            // remain inside.
            if (other.name == "cc2d" || other.name == "DrawStart") {
                colliderMessage = other.transform.parent.gameObject.GetComponent<ColliderMessage>();
                if (colliderMessage.mColliderType == ColliderMessage.ColliderType.Line) {
                    other.transform.parent.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
                }
            }
        }
    }

    private void InitData() {

        // This zone reads its size from the size key, where the fan uses area. The values are w|h
        // and x|y strings split on '|'.
        string[] size = Json_LineData["size"].ToString().Split('|');
        string[] pos = Json_LineData["pos"].ToString().Split('|');
        float rotate = float.Parse(Json_LineData["rotate"].ToString());

        mRaw_ObjIcon.rectTransform.anchoredPosition = new Vector2(float.Parse(pos[0]), float.Parse(pos[1]));
        mRaw_ObjIcon.rectTransform.sizeDelta = new Vector2(float.Parse(size[0]), float.Parse(size[1]));
        // The collider gets the image's size with no offset, so it stays centred on the icon, and
        // the rotation set below turns both.
        sBoxCollider.size = new Vector2(float.Parse(size[0]), float.Parse(size[1]));
        mRaw_ObjIcon.rectTransform.localEulerAngles = new Vector3(0, 0, rotate);
        RawImageMove sRawImageMove = WJUtils.FindComponent<RawImageMove>(this.gameObject, "sp_moveuv");
        sRawImageMove.HorizontalSpeed = 0.3f;
    }
}
