/*
 * Player ball that reports its own death and triggers the win. Awake tags the icon with a
 * PlayerBall ColliderMessage, which the fan and antigravity zones look for, and hooks its
 * collision and trigger events. Start sizes and places the ball from Json_LineData, and it has no
 * physics body until OpenRigidbody adds one. Touching a DieBorder trigger or DiePitfall collider
 * raises Event_BallDie once. Touching a SpineCollision-tagged object plays the victory effect and
 * calls sObjectSpine.GameSucceed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WNPlatformSDK;
using System;

/// <summary>
/// 目标物
/// </summary>
public class ObjectBall : EffectWidget {
    public LitJson.JsonData Json_LineData;
    public ED_1Param<ObjectBall> Event_BallDie;
    public Image Icon_ball;
    public ObjectSpine sObjectSpine;

    private Rigidbody2D sRigidbody2D;
    private ColliderMessage sColliderMessage;

    private RectTransform Rect_Rot;
    private ParticleSystem Effect_Victory;
    private ParticleSystem Effect_Defeated;
    //球是否死亡
    private bool mIsDie;
    public bool mIsWin;
    void Awake() {
        Icon_ball = WJUtils.FindComponent<Image>(this.gameObject, "Icon_ball");
        sColliderMessage = Icon_ball.gameObject.AddComponent<ColliderMessage>();
        sColliderMessage.mColliderType = ColliderMessage.ColliderType.PlayerBall;
        sColliderMessage.ED_CollisionEnter2D += CollisionEnter2D;
        sColliderMessage.ED_CollisionTag += CollisionTag;
        sColliderMessage.ED_TriggerEnter2D += TriggerEnter2D;

        Rect_Rot = WJUtils.FindComponent<RectTransform>(this.gameObject, "Rect_Rot");
        Effect_Victory = WJUtils.FindComponent<ParticleSystem>(this.gameObject, "Effect_Victory");
        Effect_Defeated = WJUtils.FindComponent<ParticleSystem>(this.gameObject, "Effect_Defeated");
    }

    void Start() {
        BallLoadJson(Json_LineData);
    }

    void Update() {
        if (sObjectSpine != null && sObjectSpine.mGadian != null) {
            // Each frame Rect_Rot is turned to face sObjectSpine's mGadian, while both are set.
            Rect_Rot.transform.LookAt(sObjectSpine.mGadian.transform);
        }
    }

    private void BallLoadJson(LitJson.JsonData Json_LineData) {
        string url = Json_LineData["icon"].ToString();
        string[] startpos = Json_LineData["linepos"].ToString().Split('|');
        string[] size = Json_LineData["size"].ToString().Split('|');
        Icon_ball.rectTransform.sizeDelta = new Vector2(float.Parse(size[0]), float.Parse(size[1]));
        Icon_ball.rectTransform.anchoredPosition = new Vector2(float.Parse(startpos[0]), float.Parse(startpos[1]));
    }

    private void TriggerEnter2D(Collider2D other, ColliderMessage self) {
        if (mIsDie) {
            return;
        }

        ColliderMessage colliderMessage = other.gameObject.GetComponent<ColliderMessage>();
        if (colliderMessage != null) {
            if (colliderMessage.mColliderType == ColliderMessage.ColliderType.DieBorder) {

                // The death event fires even when mIsWin is set; for a ball that already won, only
                // the crash visuals and sound are skipped.
                GameDefeated();

                if (mIsWin)
                    return;

                Icon_ball.enabled = false;
                Effect_Defeated.gameObject.SetActive(true);

                Common.PlaySoundEffect("SFX:crash");
            }
        }
    }

    private void CollisionTag(Collision2D other, ColliderMessage self) {
        // This path does not check mIsDie, so it can still run after a death.
        if (other.gameObject.tag == "SpineCollision") {
            //过关           
            Effect_Victory.gameObject.SetActive(true);
            Icon_ball.sprite = UGUIAtlas.GetSprite(UGUIAtlas.AtlasType.Game, "icon_ball_02");

            sObjectSpine.GameSucceed();
        }
    }

    private void CollisionEnter2D(Collision2D other, ColliderMessage self) {
        if (mIsDie) {
            return;
        }
        ColliderMessage colliderMessage = other.gameObject.GetComponent<ColliderMessage>();
        if (colliderMessage != null && colliderMessage.mColliderType == ColliderMessage.ColliderType.DiePitfall) {
            GameDefeated();

            if (mIsWin)
                return;

            Icon_ball.enabled = false;
            Effect_Defeated.gameObject.SetActive(true);

            Common.PlaySoundEffect("SFX:crash");
        }
    }

    private void GameDefeated() {
        mIsDie = true;
        if (Event_BallDie != null) {
            Event_BallDie(this);
        }
    }

    public void OpenRigidbody() {
        if (sRigidbody2D == null) {
            // The body is added on the first call only; later calls do nothing. Continuous
            // detection keeps this light 0.05 mass ball from passing through thin colliders, such
            // as line capsules, at speed.
            sRigidbody2D = Icon_ball.gameObject.AddComponent<Rigidbody2D>();
            sRigidbody2D.simulated = true;
            sRigidbody2D.mass = 0.05f;
            sRigidbody2D.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        }
    }
}
