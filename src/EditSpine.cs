/*
 * Edits one animated character placed in a level. A draggable handle fixes where the character
 * stands, a rotatable target area is adjusted through a fixation child, and a scrolling list of
 * templates picks which character to load. Choosing a template or typing a name calls
 * OnChangeSpineName, which replaces the loaded character under this object and puts it at the
 * handle. Drags, the centre and mirror events of the EditorLis panel, and LoadJson move the handle
 * and the loaded character together. ToJson writes the name, target pose and handle position as
 * JSON members that LoadJson reads back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using LitJson;

public class EditSpine : MonoBehaviour
{
   
    private Button Btn_Drag_Spine;
    private UGUIDrag Drag_Drag_Spine;
    public ED_Void EveneBtnSelect;
    private EditFixation Target_Fixation;

    private EditorLis sEditorLis;

    /// <summary>
    /// Shows the target fixation and the EditorLis panel only while selected. The handle itself
    /// stays active and is only tinted, at alpha 0.5 when selected and 0.01 otherwise, so it can
    /// still be clicked to select again.
    /// </summary>
    public bool IsSelect
    {
        get
        {
            return isSelect;
        }
        set
        {
            isSelect = value;
            Target_Fixation.gameObject.SetActive(isSelect);
            sEditorLis.gameObject.SetActive(isSelect);
            if (isSelect)
            {
                Drag_Spine.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
            }
            else
            {
                Drag_Spine.GetComponent<Image>().color = new Color(0, 0, 0, 0.01f);
            }
        }
    }
    /// <summary>
    /// The initializer does not run the setter, so the child objects keep their scene state until
    /// IsSelect is first assigned.
    /// </summary>
    private bool isSelect = true;

    private RectTransform Editor_Prefab;
    private RectTransform Sp_target;
    private RectTransform Drag_Spine;
    private InputField Input_SpineName;

    private GameObject Level_Spine;

    /// <summary>
    /// The last name requested, stored even when loading fails, and written as path by ToJson.
    /// </summary>
    private string SpinePath = string.Empty;
    private void Awake()
    {
        Sp_target = WJUtils.FindComponent<RectTransform>(gameObject, "sp_target");
        // The handle child carries a RectTransform, a Button and a UGUIDrag, all found by the name
        // Drag_Spine: a click selects, and a drag runs DragSpine.
        Drag_Spine = WJUtils.FindComponent<RectTransform>(gameObject, "Drag_Spine");
        Btn_Drag_Spine = WJUtils.FindComponent<Button>(gameObject, "Drag_Spine");
        Drag_Drag_Spine = WJUtils.FindComponent<UGUIDrag>(gameObject, "Drag_Spine");
        Drag_Drag_Spine.Event_Draging += DragSpine;
        Btn_Drag_Spine.onClick.AddListener(OnClickSelect);

        WJUtils.FindComponent<Button>(gameObject, "sp_target").onClick.AddListener(OnClickSelect);

        Editor_Prefab = WJUtils.FindComponent<RectTransform>(gameObject, "Editor_Prefab");
        Input_SpineName = WJUtils.FindComponent<InputField>(gameObject, "SpineName");
        Input_SpineName.onEndEdit.AddListener(OnChangeSpineName);

        Target_Fixation = WJUtils.FindComponent<EditFixation>(gameObject, "Target_Fixation");
        Target_Fixation.Event_DragSize += TargetDragSize;


        TrackModel = WJUtils.FindComponent<RectTransform>(gameObject, "TrackModel");
        lis_SpineTemplate = SpineTemplate.Lis();

        mListView = WJUtils.FindComponent<ListScrollRect>(gameObject, "TrackContent");
        mListView.ED_UpdateItem += UpdateItemInfo;

        // The templates must be loaded first, because their count is passed here; the list view
        // builds rows through InstantiateItem and refills them through UpdateItemInfo.
        mListView.ListViewTranCount(lis_SpineTemplate.Count, InstantiateItem);
        // The panel is set to the Spine editor type, and its centre and mirror events move the
        // handle.
        sEditorLis = PanelManager.Create<EditorLis>("UI/Prefab/Edit/EditorLis", gameObject,
           (EditorLis panel) =>
           {
               panel.EditorTypr = EditMapEditor.TagerType.Spine;
               panel.ED_Centered += OnClickCentered;
               panel.ED_Mirroring += OnClickMirroring;
           });

    }
    private RectTransform TrackModel;
    private ListScrollRect mListView;
    private Dictionary<int, EditListItem> mDic_SpineItem = new Dictionary<int, EditListItem>();
    private List<SpineTemplate> lis_SpineTemplate = new List<SpineTemplate>();
    private void Start()
    {
        // Runs after Awake has given the list view its item factory and update callback, so the
        // first refresh can use both.
        mListView.UpdateShow();
    }

    /// <summary>
    /// 显示每一条
    /// </summary>
    /// <param name="modelIndex">Model列表的下标</param>
    /// <param name="dataIndex">数据列表的下标</param>
    /// <returns></returns>
    private Transform InstantiateItem(int modelIndex, int dataIndex)
    {
        // An index past the template list is caught, which leaves spine null, so a row is still
        // built with no template.
        SpineTemplate spine = null;
        try
        {
            spine = lis_SpineTemplate[dataIndex];
        }
        catch (Exception)
        {
        }
        RectTransform item = Instantiate(TrackModel, mListView.transform);
        item.gameObject.SetActive(true);
        var sItem = EditListItem.Create(spine, item, SelectSpine, EditListItem.ItemType.Spine);
        sItem.name = modelIndex + string.Empty;
        // Rows are keyed by model index; Dictionary.Add throws if the same model index is built
        // twice.
        mDic_SpineItem.Add(modelIndex, sItem);
        return sItem.transform;
    }

    private void UpdateItemInfo(int modelIndex, int dataIndex)
    {
        // A model index that was never built, or a data index at or past the template count,
        // leaves the row unchanged.
        if (mDic_SpineItem.ContainsKey(modelIndex) && lis_SpineTemplate.Count > dataIndex)
        {
            mDic_SpineItem[modelIndex].SetSpineTemplate = lis_SpineTemplate[dataIndex];
        }
    }

    private void OnClickCentered()
    {
        // Only x is reset, so centering keeps the height; e.g. (120, 40) becomes (0, 40).
        Drag_Spine.anchoredPosition = new Vector2(0, Drag_Spine.anchoredPosition.y);
        if (Level_Spine != null)
            Level_Spine.transform.localPosition = Drag_Spine.anchoredPosition;
    }
    private void OnClickMirroring()
    {
        // The handle is mirrored across the vertical axis, e.g. (120, 40) becomes (-120, 40), and a
        // loaded character follows it.
        Drag_Spine.anchoredPosition = new Vector2(Drag_Spine.anchoredPosition.x * -1, Drag_Spine.anchoredPosition.y);
        if (Level_Spine != null)
            Level_Spine.transform.localPosition = Drag_Spine.anchoredPosition;
    }
    private void TargetDragSize(Vector2 p1, Vector2 p2 , float p3)
    {
        // Copies the position and z rotation reported by the fixation onto the target.
        Sp_target.anchoredPosition = p1;
        Sp_target.localEulerAngles = new Vector3(0, 0, p3);
    }
    private void DragSpine(RectTransform p1, Vector2 p2)
    {
        // When unselected, the handle snaps back to the character, so a drag has no lasting
        // effect. With no character loaded, the handle alone moves.
        if (Level_Spine != null && isSelect)
        {
            Level_Spine.transform.localPosition = p1.anchoredPosition;
        }
        else if (Level_Spine != null)
        {
            Drag_Spine.anchoredPosition = Level_Spine.transform.localPosition;
        }
    }

    private void OnClickSelect()
    {
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }
    }
    private void SelectSpine(SpineTemplate temp)
    {
        OnChangeSpineName(temp.key);
    }
    /// <summary>
    /// Serves both typed names and template picks. The old character is destroyed first, so at most
    /// one is loaded at a time. A name such as 3 resolves to the resource Spine/level_3/level_3.
    /// </summary>
    private void OnChangeSpineName(string arg0)
    {
        if (Level_Spine != null)
            Destroy(Level_Spine.gameObject);
        SpinePath = arg0;
        try
        {
            Level_Spine = Common.InstantiateDump("Spine/level_" + arg0 + "/level_" + arg0, gameObject);
            Level_Spine.transform.localScale = new Vector3(50, 50, 1);
            Level_Spine.transform.localPosition = Drag_Spine.localPosition;
            OnClickOpenEditorLis();
        }
        catch (Exception)
        {
            Level_Spine = null;
            Debug.LogError("没有这个动画");
        }
    }
    private void OnClickOpenEditorLis()
    {
        Editor_Prefab.gameObject.SetActive(false);
    }


    #region 保存载入配置文件



    /// <summary>
    /// Expects the members path, linepos and target_pos as x|y strings, and target_rot. A missing
    /// member, or a value float.Parse rejects, throws out of this method.
    /// </summary>
    public void LoadJson(JsonData Json_LineData)
    {
        string[] LineData = Json_LineData["linepos"].ToString().Split('|');
        string path = Json_LineData["path"].ToString();
        Debug.Log(path);
        // A character that loads takes the saved position below; with none, the handle keeps it.
        OnChangeSpineName(path);

        // For example, linepos 120|40 puts the handle at (120, 40).
        Drag_Spine.anchoredPosition = new Vector2(float.Parse(LineData[0]), float.Parse(LineData[1]));
        if (Level_Spine != null)
            Level_Spine.transform.localPosition = new Vector3(float.Parse(LineData[0]), float.Parse(LineData[1]), 0);
        string[] target = Json_LineData["target_pos"].ToString().Split('|');
        float targetRot = float.Parse(Json_LineData["target_rot"].ToString());
        Sp_target.anchoredPosition = new Vector2(float.Parse(target[0]), float.Parse(target[1]));
        Sp_target.localEulerAngles = new Vector3(0, 0, targetRot);
        Target_Fixation.SetSizeStart(Sp_target.anchoredPosition, Sp_target.sizeDelta, Sp_target.localEulerAngles.z);
        // Only the input text is set here, because OnChangeSpineName has already loaded the
        // character above.
        Input_SpineName.text = path;
    }

    /// <summary>
    /// Returns members without enclosing braces, so the caller has to wrap them. Rotation is read
    /// from localEulerAngles, so a loaded -30 is saved as 330.
    /// </summary>
    public string ToJson()
    {
        string Model = "\"name\":\"Edit_Spine\",";
        Model += "\"path\":\""+ SpinePath + "\",";
        Model += "\"target_pos\":\"" + Sp_target.anchoredPosition.x + "|" + Sp_target.anchoredPosition.y + "\",";
        Model += "\"target_rot\":\"" +  Sp_target.localEulerAngles.z + "\",";
        Model += "\"linepos\":\""+ Drag_Spine.anchoredPosition.x + "|" + Drag_Spine.anchoredPosition.y + "\"";

        return Model;
    }
    #endregion
}
