/// <summary>
/// 下落金币: placed by "pos" and "rotate", holding "num" coins.
/// </summary>
public class ObjectFallCoin : ObjectPiece
{
    /// <summary>
    /// Raised with the coin count when the piece starts.
    /// </summary>
    public ED_Void_I Callback;

    private int CoinNum;

    protected override void SuperOnStart()
    {
        base.SuperOnStart();
        CoinNum = int.Parse(Json_LineData["num"].ToString());
        if (Callback != null)
        {
            Callback(CoinNum);
        }
    }

    /// <summary>
    /// Drops every coin from under the icon, along its turned down axis.
    /// </summary>
    public void StartEffect()
    {
        for (int i = 0; i < CoinNum; i++)
        {
            ObjectCoin.Create(this, ObjIcon);
        }
    }
}
