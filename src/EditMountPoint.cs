/*
 * A draggable mount-point marker in the map editor: an EditFixation handle moves the icon and an
 * EditorLis toolbar centres or mirrors it. Only the icon's anchored position is stored, and the
 * handle is always given a fixed 100×100 size. Both helpers are found or created in Awake, so
 * IsSelect, LoadJson and the toolbar actions depend on Awake having run.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class EditMountPoint : MonoBehaviour
{
    public ED_Void EveneBtnSelect; 
    private RectTransform ObjIcon;

    private EditFixation Editor_Fixation;
    EditorLis sEditorLis;

    private bool isSelect = true;
    /// <summary>
    /// Showing or hiding the toolbar and handle together marks the point as selected; setting it
    /// before Awake would touch unassigned references.
    /// </summary>
    public bool IsSelect
    {
        set
        {
            this.isSelect = value;
            sEditorLis.gameObject.SetActive(isSelect);
            Editor_Fixation.gameObject.SetActive(isSelect);
        }
        get
        {
            return this.isSelect;
        }
    }
    private void Awake()
    {
        InitUI();
    }

    private void InitUI()
    {
        ObjIcon = WJUtils.FindComponent<RectTransform>(this.gameObject, "ObjIcon");

        WJUtils.FindComponent<RectTransform>(this.gameObject, "btn_select").gameObject.AddComponent<Button>().onClick.AddListener(OnClickSelect);

        Editor_Fixation = WJUtils.FindComponent<EditFixation>(this.gameObject, "Editor_Fixation");
        Editor_Fixation.Event_DragSize += OnChangeSize;

        sEditorLis = PanelManager.Create<EditorLis>("UI/Prefab/Edit/EditorLis", this.gameObject, panel=> {
            panel.EditorTypr = EditMapEditor.TagerType.MountPoint;
            panel.ED_Centered += OnClickCentered;
            panel.ED_Mirroring += OnClickMirroring ;
        });
    }

    void OnClickCentered()
    {
        ObjIcon.anchoredPosition = new Vector2(0, ObjIcon.anchoredPosition.y);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, new Vector2(100, 100), ObjIcon.localEulerAngles.z);
    }

    void OnClickMirroring()
    {
        // Mirrors across the vertical centre line, so (120, 40) becomes (-120, 40); the handle is
        // then reset to the new position.
        ObjIcon.anchoredPosition = new Vector2(ObjIcon.anchoredPosition.x * -1 , ObjIcon.anchoredPosition.y);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, new Vector2(100, 100), ObjIcon.localEulerAngles.z );
    }

    void OnChangeSize(Vector2 p1 , Vector2 p2 , float p3)
    {
        // Only the dragged position is applied; the size argument is ignored and the rotation only
        // updates the toolbar's input.
        ObjIcon.anchoredPosition = p1;
        sEditorLis.ChangeInput01(p3);
    }

    private void OnClickSelect()
    {
        if (EveneBtnSelect != null)
            EveneBtnSelect();
    }

    public void LoadJson(JsonData Json_LineData)
    {

        // Expects "pos" in the form "x|y", for example "120|-40"; a missing key or a non-numeric
        // part throws.
        string[] Pos = Json_LineData["pos"].ToString().Split('|');

        ObjIcon.anchoredPosition = new Vector2(float.Parse(Pos[0]), float.Parse(Pos[1]));
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, new Vector2(100, 100), ObjIcon.localEulerAngles.z);
        sEditorLis.ChangeInput01(ObjIcon.localEulerAngles.z);
    }

    public string ToJson()
    {
        // Returns the object's fields without surrounding braces, for example
        // "name":"Edit_MountPoint","pos":"120|-40", so the caller must wrap it.
        string json = "\"name\":\"Edit_MountPoint\",";

        json = json + "\"pos\":\"" + ObjIcon.anchoredPosition.x + "|" + ObjIcon.anchoredPosition.y + "\"";

        return json;
    }




}
