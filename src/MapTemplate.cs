using System.Collections.Generic;

/// <summary>
/// 关卡表
/// </summary>
public class MapTemplate
{
    public string key;
    public int MapIndex;
    /// <summary>
    /// An empty slot in the table; the level list leaves it out.
    /// </summary>
    public bool IsNull;

    /// <summary>
    /// A new list of every level, in table order, so a caller may add to it.
    /// </summary>
    public static List<MapTemplate> Lis()
    {
        return new List<MapTemplate>(Dic().Values);
    }

    /// <summary>
    /// 加载数据表: levels "1" to "20"
    /// </summary>
    public static Dictionary<string, MapTemplate> Dic()
    {
        if (!msIsInit)
        {
            msIsInit = true;
            for (int i = 1; i <= 20; i++)
            {
                MapTemplate tMt = new MapTemplate();
                tMt.key = i + string.Empty;
                tMt.MapIndex = i;
                msData.Add(tMt.key, tMt);
            }
        }
        return msData;
    }

    protected static Dictionary<string, MapTemplate> msData = new Dictionary<string, MapTemplate>();
    protected static bool msIsInit = false;
}
