using System.Collections.Generic;

/// <summary>
/// 提示笔表: each PrefabName is a prefab under UI/Prefab/TipsPen.
/// </summary>
public class PenTemplate
{
    public string key;
    public string PrefabName;

    public static List<PenTemplate> Lis()
    {
        List<PenTemplate> list = new List<PenTemplate>();
        PenTemplate tPt = new PenTemplate();
        tPt.key = "1";
        tPt.PrefabName = "pen_01";
        list.Add(tPt);
        return list;
    }
}

/// <summary>
/// 角色动画表: each key names Spine/level_key/level_key.
/// </summary>
public class SpineTemplate
{
    public string key;

    public static List<SpineTemplate> Lis()
    {
        List<SpineTemplate> list = new List<SpineTemplate>();
        SpineTemplate tSt = new SpineTemplate();
        tSt.key = "1";
        list.Add(tSt);
        return list;
    }
}

/// <summary>
/// 提示文字表: each PrefabName is a prefab under UI/Prefab/TipsText whose Text is named
/// StringTempKey.
/// </summary>
public class EditStringTemplate
{
    public string key;
    public string PrefabName;
    public string StringTempKey;

    public static List<EditStringTemplate> Lis()
    {
        List<EditStringTemplate> list = new List<EditStringTemplate>();
        EditStringTemplate tEt = new EditStringTemplate();
        tEt.key = "1";
        tEt.PrefabName = "text_01";
        tEt.StringTempKey = "@1105";
        list.Add(tEt);
        return list;
    }
}
