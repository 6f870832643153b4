/*
 * Lets the user pick a pen prefab from a scrolling template list, or by typing its name, and then
 * instantiates and animates it under this object, storing only the prefab name. The ListScrollRect
 * builds rows through InstantiateItem and refreshes them through UpdateItemInfo; both are keyed by
 * the row's modelIndex in mDic_PenItem. A row click (SelectPen), the name field's end edit and
 * LoadJson all go through ChangeTexture. ChangeTexture destroys the previous instance before
 * loading the next and turns the new instance's sp_pen image into a button that raises
 * EveneBtnSelect.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;
using LitJson;
public class EditTipsPen : MonoBehaviour
{
    private ListScrollRect mListView;
    private Dictionary<int, EditListItem> mDic_PenItem = new Dictionary<int, EditListItem>();
    private List<PenTemplate> lis_PenTemplate = new List<PenTemplate>();
    /// <summary>
    /// 选中时 回调
    /// </summary>
    public ED_Void EveneBtnSelect;
    private EditorLis sEditorLis;

    private RectTransform TrackContent;
    private RectTransform TrackModel;

    #region 预制
    private RectTransform Editor_Prefab;//编辑器
    private InputField Input_PrefabName;
    private GameObject ScenePrefab;
    private string MapSpritePath = "Assets/Game/Resources/UI/Prefab/TipsPen/";
    public List<string> AllSpriteName = new List<string>();
    private string ScenePrefabName = string.Empty;
    #endregion
    /// <summary>
    /// 是不是选中状态
    /// </summary>
    public bool IsSelect
    {

        get { return isSelect; }

        set
        {

            isSelect = value;

            // Selection only shows or hides the EditorLis panel.
            sEditorLis.gameObject.SetActive(isSelect);
        }
    }

    private bool isSelect = true;
    void Awake()
    {
        sEditorLis = PanelManager.Create<EditorLis>("UI/Prefab/Edit/EditorLis"
            , gameObject
            , (EditorLis panel) => {
                panel.EditorTypr = EditMapEditor.TagerType.TipsPen;
            });

        Input_PrefabName = WJUtils.FindComponent<InputField>(gameObject, "PrefabName"); Input_PrefabName.onEndEdit.AddListener(ChangeTexture);
        Editor_Prefab = WJUtils.FindComponent<RectTransform>(gameObject, "Editor_Prefab");

        TrackContent = WJUtils.FindComponent<RectTransform>(gameObject, "TrackContent");
        TrackModel = WJUtils.FindComponent<RectTransform>(gameObject, "TrackModel");

        lis_PenTemplate = PenTemplate.Lis();
        mListView = WJUtils.FindComponent<ListScrollRect>(gameObject, "TrackContent");
        mListView.ED_UpdateItem += UpdateItemInfo;
        // One row per pen template; the list view calls InstantiateItem for each row object it
        // builds.
        mListView.ListViewTranCount(lis_PenTemplate.Count, InstantiateItem);
    }

    /// <summary>
    /// 初始化显示
    /// </summary>
    /// <param name="modelIndex"></param>
    /// <param name="dataIndex"></param>
    /// <returns></returns>
    Transform InstantiateItem(int modelIndex, int dataIndex)
    {
        PenTemplate temp = null;
        // A dataIndex past the end of the list is swallowed here, so the row is still built with a
        // null template.
        try
        {
            temp = lis_PenTemplate[dataIndex];
        }
        catch (Exception) { }

        RectTransform rect_item = Instantiate <RectTransform>(TrackModel, mListView.transform);
        rect_item.gameObject.SetActive(true);


        EditListItem item = EditListItem.Create(temp, rect_item, SelectPen, EditListItem.ItemType.Pen);

        item.name = modelIndex + "";
        // Dictionary.Add throws on a repeated key, so each modelIndex must be built only once.
        mDic_PenItem.Add(modelIndex, item);
        return item.transform;
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    /// <param name="modelIndex"></param>
    /// <param name="dataIndex"></param>
    void UpdateItemInfo(int modelIndex, int dataIndex)
    {
        //避免赋值为空报空
        if (mDic_PenItem.ContainsKey(modelIndex)
                && lis_PenTemplate.Count > dataIndex)
        {
            // Rows are reused, so a refresh swaps the template shown by the row object at
            // modelIndex; rows not yet built and indices past the list end are skipped.
            mDic_PenItem[modelIndex].SetPenTemplate = (lis_PenTemplate[dataIndex]);
        }
    }

    void SelectPen(PenTemplate temp)
    {
        ChangeTexture(temp.PrefabName);
    }

    void ChangeTexture(string texture_name)
    {
        if (ScenePrefab != null)
        {
            // The previous instance is destroyed first, so switching pens does not leave both pens
            // under this object.
            Destroy(ScenePrefab);
        }
        try
        {
            // These are set before loading, so if loading fails both still hold the requested name
            // and ToJson exports it.
            Input_PrefabName.text = texture_name;
            ScenePrefabName = texture_name;
            ScenePrefab = Common.InstantiateDump("UI/Prefab/TipsPen/" + texture_name, gameObject);

            // The prefab's Animator must have a state with the same name as the prefab.
            ScenePrefab.GetComponent<Animator>().Play(texture_name);

            // The pen image is made clickable: it becomes a raycast target, gets its own
            // GraphicRaycaster, and gets a Button that raises EveneBtnSelect.
            WJUtils.FindComponent<Image>(ScenePrefab.gameObject, "sp_pen").raycastTarget = true;
            WJUtils.FindComponent<Image>(ScenePrefab.gameObject, "sp_pen").gameObject.AddComponent<GraphicRaycaster>();
            WJUtils.FindComponent<RectTransform>(ScenePrefab.gameObject, "sp_pen").gameObject.AddComponent<Button>().onClick.AddListener(OnClickSelect);

            OnClickOpenEditorLis();
        }
        catch (Exception) { Debug.LogError("没有这个物体的预制"); return; }
    }


    /// <summary>
    /// 编辑框
    /// </summary>
    void OnClickOpenEditorLis()
    {
        // Hides the Editor_Prefab picker after a pen loads successfully.
        Editor_Prefab.gameObject.SetActive(false);
    }
    void OnClickSelect()
    {
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }
    }
    public void LoadJson(JsonData Json_LineData)
    {
        string pen_name = Json_LineData["prefab_name"].ToString();
        ChangeTexture(pen_name);
    }

    /// <summary>
    /// 导出json
    /// </summary>
    public string ToJson()
    {
        string Json_Bond = "\"name\":\"Edit_TipsPen\",";
        // Before any pen is chosen, ScenePrefabName is the empty string it starts with.
        Json_Bond = Json_Bond + "\"prefab_name\":\"" + ScenePrefabName + "\"";
        return Json_Bond;
    }

}
