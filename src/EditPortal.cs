/*
 * Edits a portal pair: two RectTransforms, each with its own EditFixation handle, sharing one
 * texture and one EditorLis panel. selectPortal records which portal was clicked last. It decides
 * which handle is shown and which portal the centre and mirror buttons act on, while the two angle
 * fields always map to portal 1 and portal 2. Handle drags update position and rotation and push
 * the angle into the matching field, and panel actions update the portal and re-seed its handle.
 * LoadJson and ToJson carry the texture name, both positions and both rotations.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using UnityEngine.EventSystems;

public class EditPortal : MonoBehaviour
{
    public ED_Void EveneBtnSelect;

    private RawImage sp_Portal_01;
    private RawImage sp_Portal_02;
    private RectTransform Portal_01;
    private RectTransform Portal_02;

    private EditFixation Editor_Fixation_01;
    private EditFixation Editor_Fixation_02;

    /// <summary>
    /// Name last passed to ChangeTexture; it is written to JSON so that a reload picks the same
    /// texture.
    /// </summary>
    private string SpriteName = string.Empty;
    /// <summary>
    /// Holds 1 or 2 as set by the portal buttons; it starts at 1, so portal 1's handle shows until
    /// the other portal is clicked.
    /// </summary>
    private int selectPortal = 1;

    private EditorLis sEditorLis;
    private bool isSelect = true;

    public bool IsSelect
    {
        set
        {
            isSelect = value;
            sEditorLis.gameObject.SetActive(isSelect);

            // Only the selected portal's handle is shown; hiding clears both handles.
            if(isSelect)
            {
                if(selectPortal == 1)
                {
                    Editor_Fixation_01.gameObject.SetActive(true);
                    Editor_Fixation_02.gameObject.SetActive(false);
                }
                else if(selectPortal == 2)
                {
                    Editor_Fixation_01.gameObject.SetActive(false);
                    Editor_Fixation_02.gameObject.SetActive(true);
                }
            }
            else
            {
                Editor_Fixation_01.gameObject.SetActive(false);
                Editor_Fixation_02.gameObject.SetActive(false);
            }
        }
        get
        {
            return isSelect;
        }
    }

    void Awake()
    {
        sp_Portal_01 = WJUtils.FindComponent<RawImage>(gameObject, "sp_p_01");
        sp_Portal_02 = WJUtils.FindComponent<RawImage>(gameObject, "sp_p_02");
        Portal_01 = WJUtils.FindComponent<RectTransform>(gameObject, "Portal_01");
        Portal_02 = WJUtils.FindComponent<RectTransform>(gameObject, "Portal_02");

        // Each portal gets a Button at runtime, so clicking a portal both selects it and raises
        // EveneBtnSelect.
        Button btn_select_01 = Portal_01.gameObject.AddComponent<Button>();
        btn_select_01.onClick.AddListener(OnClickSelect01);
        Button btn_select_02 = Portal_02.gameObject.AddComponent<Button>();
        btn_select_02.onClick.AddListener(OnClickSelect02);

        Editor_Fixation_01 = WJUtils.FindComponent<EditFixation>(gameObject, "Editor_Fixation_01");
        Editor_Fixation_01.Event_DragSize += OnChangeSize01;

        Editor_Fixation_02 = WJUtils.FindComponent<EditFixation>(gameObject, "Editor_Fixation_02");
        Editor_Fixation_02.Event_DragSize += OnChangeSize02;

        sEditorLis = PanelManager.Create<EditorLis>("UI/Prefab/Edit/EditorLis", this.gameObject, (panel) =>
        {
            panel.EditorTypr = EditMapEditor.TagerType.Portal;
            panel.ED_Centered += OnClickCentered;
            panel.ED_Mirroring += OnClickMirroring;
            panel.ED_ChangeRectObj_01 += OnChangeAngles01;
            panel.ED_ChangeRectObj_02 += OnChangeAngles02;
        });
    }

    private void OnClickCentered()
    {
        if (selectPortal == 1)
        {
            Portal_01.anchoredPosition = new Vector2(0, Portal_01.anchoredPosition.y);
            // Handles are always seeded with a fixed 100×100 size, since nothing here resizes a
            // portal.
            Editor_Fixation_01.SetSizeStart(Portal_01.anchoredPosition, new Vector2(100,100), Portal_01.localEulerAngles.z);
        }
        else if (selectPortal == 2)
        {
            Portal_02.anchoredPosition = new Vector2(0, Portal_02.anchoredPosition.y);
            Editor_Fixation_02.SetSizeStart(Portal_02.anchoredPosition, new Vector2(100, 100), Portal_02.localEulerAngles.z);
        }
    }

    private void OnClickMirroring()
    {
        if (selectPortal == 1)
        {
            Portal_01.anchoredPosition = new Vector2(Portal_01.anchoredPosition.x * -1, Portal_01.anchoredPosition.y);
            Editor_Fixation_01.SetSizeStart(Portal_01.anchoredPosition, new Vector2(100, 100), Portal_01.localEulerAngles.z);
        }
        else if (selectPortal == 2)
        {
            Portal_02.anchoredPosition = new Vector2(Portal_02.anchoredPosition.x * -1, Portal_02.anchoredPosition.y);
            Editor_Fixation_02.SetSizeStart(Portal_02.anchoredPosition, new Vector2(100, 100), Portal_02.localEulerAngles.z);
        }
    }

    /// <summary>
    /// Driven by the first angle field, so it always rotates portal 1 whatever selectPortal holds.
    /// </summary>
    private void OnChangeAngles01(float angles)
    {
        Portal_01.localEulerAngles = new Vector3(0, 0, angles);
        Editor_Fixation_01.SetSizeStart(Portal_01.anchoredPosition, new Vector2(100, 100), angles);
    }
    private void OnChangeAngles02(float angles)
    {
        Portal_02.localEulerAngles = new Vector3(0, 0, angles);
        Editor_Fixation_02.SetSizeStart(Portal_02.anchoredPosition, new Vector2(100, 100), Portal_02.localEulerAngles.z);
    }

    /// <summary>
    /// The size p2 from the handle is ignored, so a drag can move and rotate a portal but not
    /// resize it; the angle goes to the first field.
    /// </summary>
    private void OnChangeSize01(Vector2 p1, Vector2 p2, float p3)
    {
        Portal_01.anchoredPosition = p1;
        Portal_01.localEulerAngles = new Vector3(0, 0, p3);
        sEditorLis.ChangeInput01(p3);
    }

    private void OnChangeSize02(Vector2 p1, Vector2 p2, float p3)
    {
        Portal_02.anchoredPosition = p1;
        Portal_02.localEulerAngles = new Vector3(0, 0, p3);
        sEditorLis.ChangeInput02(p3);
    }

    void Start()
    {
        
    }

    /// <summary>
    /// selectPortal is set before the event is raised, so a listener that sets IsSelect sees the
    /// new portal and shows its handle.
    /// </summary>
    private void OnClickSelect01()
    {
        selectPortal = 1;
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }
    }

    private void OnClickSelect02()
    {
        selectPortal = 2;
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }
    }

    /// <summary>
    /// Both portals share one texture, looked up by name through UGUITexture.Getexture.
    /// </summary>
    public void ChangeTexture(string texture_name)
    {
        SpriteName = texture_name;
        sp_Portal_01.texture = UGUITexture.Getexture(texture_name);
        sp_Portal_02.texture = UGUITexture.Getexture(texture_name);
    }

    public void LoadJson(JsonData Json_LineData)
    {
        // linepos01 and linepos02 each hold "x|y"; ChangeTexture runs first so that SpriteName is
        // set for the next save.
        var spritename = Json_LineData["texture"].ToString();
        var linepos1 = Json_LineData["linepos01"].ToString().Split(new char[] { '|' });
        var linepos2 = Json_LineData["linepos02"].ToString().Split(new char[] { '|' });
        var rotate01 = float.Parse(Json_LineData["rotate01"].ToString());
        var rotate02 = float.Parse(Json_LineData["rotate02"].ToString());

        ChangeTexture(spritename);
        Portal_01.anchoredPosition = new Vector2(float.Parse(linepos1[0]), float.Parse(linepos1[1]));
        Portal_02.anchoredPosition = new Vector2(float.Parse(linepos2[0]), float.Parse(linepos2[1]));
        Portal_01.localEulerAngles = new Vector3(0, 0, rotate01);
        Portal_02.localEulerAngles = new Vector3(0, 0, rotate02);

        // After the transforms are set, both handles are re-seeded and both angle placeholders
        // show the loaded rotations, read back in Unity's 0–360 range.
        Editor_Fixation_01.SetSizeStart(Portal_01.anchoredPosition, new Vector2(100, 100), Portal_01.localEulerAngles.z);
        Editor_Fixation_02.SetSizeStart(Portal_02.anchoredPosition, new Vector2(100, 100), Portal_02.localEulerAngles.z);
        sEditorLis.ChangeInput01(Portal_01.localEulerAngles.z);
        sEditorLis.ChangeInput02(Portal_02.localEulerAngles.z);
    }

    public string ToJson()
    {
        // Produces the object's members without braces, all values as quoted strings, under the
        // same keys LoadJson reads.
        var json = "\"name\":\"Edit_Portal\",";
        json += "\"texture\":\"" + SpriteName + "\",";
        json += "\"linepos01\":\"" + Portal_01.anchoredPosition.x + "|" + Portal_01.anchoredPosition.y + "\",";
        json += "\"linepos02\":\"" + Portal_02.anchoredPosition.x + "|" + Portal_02.anchoredPosition.y + "\",";
        json += "\"rotate01\":\"" + Portal_01.localEulerAngles.z + "\",";
        json += "\"rotate02\":\"" + Portal_02.localEulerAngles.z + "\"";
        return json;
    }
}
