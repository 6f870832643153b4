/*
 * Spawns a coin behind the drop position and launches it downward with a random sideways nudge.
 */
using UnityEngine;

/// <summary>
/// 下座位置叠加金币
/// </summary>
internal class ObjectCoin : EffectWidget {

    /// <summary>下座</summary>
    public Transform fallcoinTran;

    public static ObjectCoin Create(ObjectFallCoin fallcoin, Transform tran) {
        GameObject obj = Common.InstantiateDump("UI/Prefab/Object/Object_Coin", fallcoin.transform.parent.gameObject);
        //添加在最下
        obj.transform.SetAsFirstSibling();
        obj.transform.Find("icon").localPosition = fallcoin.ObjIcon.localPosition + tran.up * -100f;

        ObjectCoin sObjectCoin = obj.AddComponent<ObjectCoin>();
        //是否需要记录下座
        sObjectCoin.fallcoinTran = tran;
        return sObjectCoin;
    }

    // Use this for initialization
    private void Start() {
        var rigidbody2D = WJUtils.FindComponent<RectTransform>(gameObject, "icon").GetComponent<Rigidbody2D>();
        // Create sets fallcoinTran right after AddComponent, before Start runs. The velocity is 10
        // down that transform's up axis plus 0.5 left or right at even odds, since Range(0,10)
        // yields 0 to 9.
        rigidbody2D.velocity = fallcoinTran.up * -10f + fallcoinTran.right * 0.5f * (UnityEngine.Random.Range(0, 10) >= 5 ? 1 : -1);
    }
}
