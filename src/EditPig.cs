/*
 * Keeps a pig icon, its EditFixation handles and its EditorLis panel in step. Panel actions such
 * as centre, mirror and angle entry change ObjIcon and then call SetSizeStart so the handles
 * follow. Handle drags change ObjIcon and show the new angle in the panel. LoadJson and ToJson
 * carry the icon's position and rotation.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using UnityEngine.EventSystems;

class EditPig:MonoBehaviour
{

    public ED_Void EveneBtnSelect;

    
    private EditFixation Editor_Fixation;
    private RectTransform ObjIcon;

    private EditorLis sEditorLis;

    private bool isSelect = true;

    void Awake()
    {
        InitUI();
    }

    private void InitUI()
    {
        ObjIcon = WJUtils.FindComponent<RectTransform>(gameObject, "ObjIcon");
        Editor_Fixation = WJUtils.FindComponent<EditFixation>(gameObject, "Editor_Fixation");
        Editor_Fixation.Event_DragSize += OnChangeSize;
        Button btn_select = WJUtils.FindComponent<RectTransform>(this.gameObject, "btn_select").gameObject.AddComponent<Button>();
        btn_select.onClick.AddListener(OnClickSelect);

        sEditorLis = PanelManager.Create<EditorLis>("UI/Prefab/Edit/EditorLis", this.gameObject, (panel) => 
        {
            panel.EditorTypr = EditMapEditor.TagerType.Pig;
            panel.ED_Centered += OnClickCentered;
            panel.ED_Mirroring += OnClickMirroring;
            panel.ED_ChangeRectObj_01 += OnChangeAngles01;
        });
    }

    /// <summary>
    /// The setter shows or hides both the handles and the panel; it needs InitUI to have run first,
    /// since both references are filled there.
    /// </summary>
    public bool IsSelect
    {
        set
        {
            isSelect = value;
            Editor_Fixation.gameObject.SetActive(isSelect);
            sEditorLis.gameObject.SetActive(isSelect);
        }
        get
        {
            return isSelect;
        }
    }

    private void OnClickCentered()
    {
        // Only x is reset, so centring keeps the height; the handles are then re-seeded from the
        // new transform.
        ObjIcon.anchoredPosition = new Vector2(0, ObjIcon.anchoredPosition.y);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, ObjIcon.localEulerAngles.z);
    }

    private void OnClickMirroring()
    {
        // Mirrors about the horizontal centre: an x of 120 becomes -120 and y is kept.
        ObjIcon.anchoredPosition = new Vector2(ObjIcon.anchoredPosition.x * -1, ObjIcon.anchoredPosition.y);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, ObjIcon.localEulerAngles.z);
    }

    private void OnChangeAngles01(float angles)
    {
        ObjIcon.localEulerAngles = new Vector3(0, 0, angles);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, angles);
    }

    /// <summary>
    /// Values come from the handles, so they are applied without calling SetSizeStart again; the
    /// angle field shows the new angle.
    /// </summary>
    private void OnChangeSize(Vector2 p1, Vector2 p2, float p3)
    {
        ObjIcon.anchoredPosition = p1;
        ObjIcon.sizeDelta = p2;
        ObjIcon.localEulerAngles = new Vector3(0, 0, p3);
        sEditorLis.ChangeInput01(p3);
    }

    private void OnClickSelect()
    {
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }
    }

    public void LoadJson(JsonData Json_LineData)
    {
        // pos is stored as "x|y", so "120|-40" splits and parses into (120, -40). Size is not
        // read, so the icon keeps its current sizeDelta.
        var linepos = Json_LineData["pos"].ToString().Split(new char[] { '|' });
        var rotate = float.Parse(Json_LineData["rotate"].ToString());
        var poss = new Vector2(float.Parse(linepos[0]), float.Parse(linepos[1]));
        ObjIcon.anchoredPosition = poss;
        ObjIcon.localEulerAngles = new Vector3(0, 0, rotate);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, ObjIcon.localEulerAngles.z);
    }

    public string ToJson()
    {
        // Builds the members of a JSON object without the surrounding braces, with every value
        // quoted as a string. rotate is localEulerAngles.z, which Unity reports in 0–360, so a -30
        // rotation is saved as 330.
        var json = "\"name\":\"Edit_Pig\",";
        json += "\"pos\":\"" + ObjIcon.anchoredPosition.x + "|" + ObjIcon.anchoredPosition.y + "\"," ;
        json += "\"rotate\":\"" + ObjIcon.localEulerAngles.z + "\"";
        return json;
    }
}
