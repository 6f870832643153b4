/*
 * Lets the user pick a text prefab from a scrolling template list or by name, place it by
 * dragging, and save its name and position. The dragmask rect is the stored position. DragMove,
 * ChangeTexture and LoadJson move the text and selectmask to match it, while centring and
 * mirroring move the text and then copy its position back into both masks. When unselected, only
 * selectmask shows, and clicking it raises EveneBtnSelect; when selected, dragmask takes over for
 * dragging. Template rows and the name field both reach ChangeTexture, which replaces the previous
 * text instance.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;
using LitJson;
public class EditTipsText : MonoBehaviour
{
    private ListScrollRect mListView;
    private Dictionary<int, EditListItem> mDic_TextItem = new Dictionary<int, EditListItem>();
    private List<EditStringTemplate> lis_EditStringTemplate = new List<EditStringTemplate>();
    /// <summary>
    /// 选中时 回调
    /// </summary>
    public ED_Void EveneBtnSelect;
    private EditorLis sEditorLis;

    private RectTransform TrackContent;
    private RectTransform TrackModel;

    #region 预制
    private RectTransform Editor_Prefab;//编辑器
    private RectTransform selectmask;
    private RectTransform dragmask;

    private UnityEngine.UI.Text txt;
    private InputField Input_PrefabName;
    private GameObject ScenePrefab;
    private string MapSpritePath = "Assets/Game/Resources/UI/Prefab/TipsText/";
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

            // The two masks are never active together: selectmask catches the selecting click and
            // dragmask handles dragging.
            selectmask.gameObject.SetActive(!isSelect);

            dragmask.gameObject.SetActive(isSelect);

            sEditorLis.gameObject.SetActive(isSelect);
        }
    }

    private bool isSelect = true;
    void Awake()
    {

        Input_PrefabName = WJUtils.FindComponent<InputField>(gameObject, "PrefabName"); Input_PrefabName.onEndEdit.AddListener(ChangeTexture);


        selectmask = WJUtils.FindComponent<RectTransform>(gameObject, "selectmask");
        selectmask.gameObject.AddComponent<Button>().onClick.AddListener(BeginDraging);
        dragmask = WJUtils.FindComponent<RectTransform>(gameObject, "dragmask");
        // DragMove ignores both arguments and reads dragmask's own position, so it relies on the
        // drag having moved dragmask already.
        dragmask.gameObject.GetComponent<UGUIDrag>().Event_Draging += DragMove;

        Editor_Prefab = WJUtils.FindComponent<RectTransform>(gameObject, "Editor_Prefab");

        TrackContent = WJUtils.FindComponent<RectTransform>(gameObject, "TrackContent");
        TrackModel = WJUtils.FindComponent<RectTransform>(gameObject, "TrackModel");

        lis_EditStringTemplate = EditStringTemplate.Lis();
        mListView = WJUtils.FindComponent<ListScrollRect>(gameObject, "TrackContent");
        mListView.ED_UpdateItem += UpdateItemInfo;
        // One row per text template, built and refreshed the same way as the pen list.
        mListView.ListViewTranCount(lis_EditStringTemplate.Count, InstantiateItem);


        sEditorLis = PanelManager.Create<EditorLis>("UI/Prefab/Edit/EditorLis"
                , gameObject
                , (EditorLis panel) => {
                    panel.EditorTypr = EditMapEditor.TagerType.TipsText;
                    panel.ED_Centered += OnClickCentered;
                    panel.ED_Mirroring += OnClickMirroring;

                });
    }

    void OnClickCentered()
    {

        // Does nothing until a text loads. Centres x only; y is kept and both masks follow.
        if (txt == null) return;
        txt.rectTransform.anchoredPosition = new Vector2(0, txt.rectTransform.anchoredPosition.y);
        dragmask.anchoredPosition = txt.rectTransform.anchoredPosition;

        selectmask.anchoredPosition = dragmask.anchoredPosition;
    }

    void OnClickMirroring()
    {
        if (txt == null) return;
        // Mirrors x about the anchor, e.g. (80, 15) becomes (-80, 15); the masks then follow the
        // text.
        txt.rectTransform.anchoredPosition = new Vector2(txt.rectTransform.anchoredPosition.x * -1, txt.rectTransform.anchoredPosition.y);
        dragmask.anchoredPosition = txt.rectTransform.anchoredPosition;

        selectmask.anchoredPosition = dragmask.anchoredPosition;
    }

    void BeginDraging()
    {

        // A click on selectmask only raises EveneBtnSelect; this class does not change IsSelect
        // itself.
        OnClickSelect();
    }


    void DragMove(RectTransform p1, Vector2 p2)
    {
        // With no text loaded, dragmask moves alone, and the next text placed by ChangeTexture
        // starts at that position.
        if (txt != null)
        {
            txt.rectTransform.anchoredPosition = dragmask.anchoredPosition;

            selectmask.anchoredPosition = dragmask.anchoredPosition;
        }
    }
    /// <summary>
    /// 初始化显示
    /// </summary>
    /// <param name="modelIndex"></param>
    /// <param name="dataIndex"></param>
    /// <returns></returns>
    Transform InstantiateItem(int modelIndex, int dataIndex)
    {
        EditStringTemplate temp = null;
        try
        {
            // An out-of-range dataIndex leaves temp null, and the row is still built.
            temp = lis_EditStringTemplate[dataIndex];
        }
        catch (Exception) { }

        RectTransform rect_item = Instantiate <RectTransform>(TrackModel, mListView.transform);
        rect_item.gameObject.SetActive(true);


        EditListItem item = EditListItem.Create(temp, rect_item, SelectText, EditListItem.ItemType.Text);

        item.name = modelIndex + "";
        mDic_TextItem.Add(modelIndex, item);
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
        if (mDic_TextItem.ContainsKey(modelIndex)
                && lis_EditStringTemplate.Count > dataIndex)
        {
            mDic_TextItem[modelIndex].SetEditStringTemplate = (lis_EditStringTemplate[dataIndex]);
        }
    }

    void SelectText(EditStringTemplate temp)
    {
        ChangeTexture(temp.PrefabName);
    }

    void ChangeTexture(string texture_name)
    {
        if (ScenePrefab != null)
        {
            Destroy(ScenePrefab);
        }
        try
        {
            Input_PrefabName.text = texture_name;
            ScenePrefabName = texture_name;
            ScenePrefab = Common.InstantiateDump("UI/Prefab/TipsText/" + texture_name, gameObject);

            // The template is found again by prefab name to learn which child holds the Text. If
            // no template matches, temp is null, reading StringTempKey throws, and the catch below
            // logs the error.
            EditStringTemplate temp = EditStringTemplate.Lis().Find((EditStringTemplate t) =>
            {
                return t.PrefabName == texture_name;
            });

            txt = WJUtils.FindComponent<Text>(ScenePrefab.gameObject, temp.StringTempKey);
            // Turning off raycasts on the text lets clicks fall through to the masks on top of it.
            txt.raycastTarget = false;


            // The new text is placed where dragmask already is, so a position set by LoadJson or
            // an earlier drag carries over.
            txt.rectTransform.anchoredPosition = dragmask.anchoredPosition;

            selectmask.anchoredPosition = dragmask.anchoredPosition;

            // Both masks take the text's size so they cover the text exactly.
            dragmask.sizeDelta = txt.rectTransform.sizeDelta;

            selectmask.sizeDelta = txt.rectTransform.sizeDelta;

            OnClickOpenEditorLis();
        }
        catch (Exception) { Debug.LogError("没有这个物体的预制"); return; }
    }

    /// <summary>
    /// 编辑框
    /// </summary>
    void OnClickOpenEditorLis()
    {
        Editor_Prefab.gameObject.SetActive(false);
    }
    void OnClickSelect()
    {
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }
    }

    private string TryGetData(JsonData Json_LineData, string key, string catchKey = "")
    {
        try
        {
            return Json_LineData[key].ToString();
        }
        catch (Exception)
        {
            // Any failure to read the key, including a missing key, returns the fallback instead.
            return catchKey;
        }
    }
    public void LoadJson(JsonData Json_LineData)
    {
        string txt_name = Json_LineData["prefab_name"].ToString();

        // "pos" is optional; without it, dragmask keeps its current position. "12|-30" gives (12,
        // -30), and a value with fewer than two parts is ignored.
        if (((IDictionary)Json_LineData).Contains("pos") == true)
        {
            string[] pos = TryGetData(Json_LineData, "pos", string.Empty).Split('|');
            if (pos.Length >= 2)
            {
                dragmask.anchoredPosition = new Vector2(float.Parse(pos[0]), float.Parse(pos[1]));
            }
        }
        // This runs after the position is set, so the new text appears at the loaded position.
        ChangeTexture(txt_name);
    }

    /// <summary>
    /// 导出json
    /// </summary>
    public string ToJson()
    {
        // The position is read from dragmask, which the text follows, as "x|y", so (-85, 210) gives
        // "-85|210". The fields are returned without enclosing braces.
        string Json_Bond = "\"name\":\"Edit_TipsText\",";

        Json_Bond = Json_Bond + "\"pos\":\"" + dragmask.anchoredPosition.x + "|" + dragmask.anchoredPosition.y + "\",";

        Json_Bond = Json_Bond + "\"prefab_name\":\"" + ScenePrefabName + "\"";
        return Json_Bond;
    }

}
