using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示文字: the text prefab "prefab_name", its Text at "pos", as EditTipsText shows it.
/// </summary>
public class ObjectTipsText : ObjectPiece
{
    protected override void SuperOnStart()
    {
        string txt_name = Json_LineData["prefab_name"].ToString();
        GameObject ScenePrefab = Common.InstantiateDump("UI/Prefab/TipsText/" + txt_name, gameObject);
        // The Text is named by the key of the template whose PrefabName matches.
        EditStringTemplate temp = EditStringTemplate.Lis().Find(t => t.PrefabName == txt_name);
        WJUtils.FindComponent<Text>(ScenePrefab, temp.StringTempKey).rectTransform.anchoredPosition = JsonVector("pos");
    }
}
