using UnityEngine.UI;

/// <summary>
/// 存钱罐: placed by "pos" and "rotate", as EditPig writes them; shows the level's coin total.
/// </summary>
public class ObjectPig : ObjectPiece
{
    private Text Tx_Coin;

    protected override void SuperOnAwake()
    {
        base.SuperOnAwake();
        Tx_Coin = WJUtils.FindComponent<Text>(gameObject, "Tx_Coin");
    }

    public void SetTotalCoin(int num)
    {
        Tx_Coin.text = num + string.Empty;
    }
}
