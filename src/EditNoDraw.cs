/*
 * A no-draw zone in the map editor: a rectangle with a position, a size and a rotation about z. An
 * EditFixation handle drags and resizes it, and an EditorLis toolbar centres, mirrors or sets its
 * angle. After every change the handle is reset to the icon's current values and the toolbar's
 * angle input is kept in step, so the three stay consistent. LoadJson and ToJson use the same
 * "x|y" text format for size and position, with the rotation stored as a string.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class EditNoDraw : MonoBehaviour
{
    public ED_Void EveneBtnSelect; 
    private RectTransform ObjIcon;
    private LineRenderer Line_Track;

    private EditFixation Editor_Fixation;


    private BoxCollider2D sBoxCollider2D;
    EditorLis sEditorLis;

    private bool isSelect = true;
    /// <summary>
    /// Shows or hides the handle and toolbar together; it relies on the references assigned in
    /// Awake.
    /// </summary>
    public bool  IsSelect
    {
        set
        {
            this.isSelect = value;

            Editor_Fixation.gameObject.SetActive(isSelect);
            sEditorLis.gameObject.SetActive(isSelect);
        }
        get
        {
            return this.isSelect;
        }
    }
    private void Awake( )
    {
        InitUI();
    }

    private void InitUI()
    {
        ObjIcon = WJUtils.FindComponent<RectTransform>(this.gameObject, "ObjIcon");
        sBoxCollider2D = WJUtils.FindComponent<BoxCollider2D>(this.gameObject, "ObjIcon");
        Line_Track = WJUtils.FindComponent<LineRenderer>(this.gameObject, "Line_Track");

        WJUtils.FindComponent<RectTransform>(this.gameObject, "btn_select").gameObject.AddComponent<Button>().onClick.AddListener(OnClickSelect);

        Editor_Fixation = WJUtils.FindComponent<EditFixation>(this.gameObject, "Editor_Fixation");
        Editor_Fixation.Event_DragSize += OnChangeSize;

        sEditorLis = PanelManager.Create<EditorLis>("UI/Prefab/Edit/EditorLis", this.gameObject, panel =>
        {
            panel.EditorTypr = EditMapEditor.TagerType.NoDraw;
            panel.ED_Centered += OnClickCentered;
            panel.ED_Mirroring += OnClickMirroring;
            panel.ED_ChangeRectObj_01 += OnChangeAngles01;
        });
    }

    void OnClickCentered()
    {
        // Moves the zone onto the vertical centre line and keeps its height, for example (80, 200)
        // becomes (0, 200). Size and rotation do not change.
        ObjIcon.anchoredPosition = new Vector2(0, ObjIcon.anchoredPosition.y);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, ObjIcon.localEulerAngles.z);
    }

    void OnClickMirroring()
    {
        // Negates only x, so the rotation is not mirrored; a zone at (80, 200) tilted 30° ends up
        // at (-80, 200), still tilted 30°.
        ObjIcon.anchoredPosition = new Vector2(ObjIcon.anchoredPosition.x * -1 , ObjIcon.anchoredPosition.y);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, ObjIcon.localEulerAngles.z);
    }

    void OnChangeAngles01(float angles)
    {
        // Called from the toolbar's angle input; the handle is reset so its frame matches the new
        // rotation.
        ObjIcon.localEulerAngles = new Vector3(0, 0, angles);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, angles);
    }

    void OnChangeSize(Vector2 p1 , Vector2 p2 , float p3)
    {
        // Applies the handle's position, size and angle in one step, then echoes the angle back to
        // the toolbar input.
        ObjIcon.anchoredPosition = p1;
        ObjIcon.sizeDelta = p2;
        ObjIcon.localEulerAngles = new Vector3(0, 0, p3);
        sEditorLis.ChangeInput01(p3);
    }

    private void OnClickSelect()
    {
        if (EveneBtnSelect != null)
            EveneBtnSelect();
    }

    public void LoadJson(JsonData Json_LineData)
    {
        // All three keys are required. For example, size "200|50", pos "80|-30" and rotate "45"
        // give a 200×50 zone at (80, -30) turned 45°.
        string[] size = Json_LineData["size"].ToString().Split('|');
        string[] pos = Json_LineData["pos"].ToString().Split('|');
        float rotate = float.Parse(Json_LineData["rotate"].ToString());

        ObjIcon.anchoredPosition = new Vector2(float.Parse(pos[0]), float.Parse(pos[1]));
        ObjIcon.sizeDelta = new Vector2(float.Parse(size[0]), float.Parse(size[1]));
        ObjIcon.localEulerAngles = new Vector3(0, 0, rotate);

        // The handle and toolbar read the angle back from localEulerAngles, so a stored rotate of
        // -30 is shown as 330.
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, ObjIcon.localEulerAngles.z);
        sEditorLis.ChangeInput01( ObjIcon.localEulerAngles.z);
    }

    public string ToJson()
    {
        string json = "\"name\":\"Edit_NoDraw\",";

        json = json + "\"size\":\"" + ObjIcon.sizeDelta.x + "|" + ObjIcon.sizeDelta.y + "\",";

        json = json + "\"pos\":\"" + ObjIcon.anchoredPosition.x + "|" + ObjIcon.anchoredPosition.y + "\",";

        // The z angle comes from localEulerAngles and is written as Unity reports it, within 0 to
        // 360, so a zone loaded with -30 is saved as 330.
        json = json + "\"rotate\":\"" + ObjIcon.localEulerAngles.z + "\"";

        return json;
    }




}
