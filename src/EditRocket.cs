/*
 * Editor widget for one rocket piece. It keeps an icon's position and z rotation in step with a
 * drag handle and an editor list panel, and saves them to and loads them from JSON. Angle, centre
 * and mirror actions from the list panel move the icon and re-seed the handle through
 * SetSizeStart. Drags on the handle move the icon and write the angle back into the list panel, so
 * both controls always agree.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class EditRocket : MonoBehaviour {

    #region Public 属性
    /// <summary>
    /// Shows or hides the editor list and the drag handle together. The backing field starts true
    /// without running this setter, so both keep their existing visibility until the property is
    /// assigned.
    /// </summary>
    public bool IsSelect {
      get {
        return isSelect;
      }
      set {
        isSelect = value;
        sEditorLis.gameObject.SetActive (isSelect);
        Editor_Fixation.gameObject.SetActive (isSelect);
      }
    }
    #endregion

    #region Public 变量
    /// <summary>
    /// Raised when the icon's select button is clicked; nothing happens if no handler is attached.
    /// </summary>
    public ED_Void EveneBtnSelect;
    #endregion

    #region Private 变量
    private RectTransform ObjIcon;
    private EditFixation Editor_Fixation;
    private EditorLis sEditorLis;

    private bool isSelect = true;
    #endregion

    #region Unity 回调方法
    void Awake () {
      InitUI ();
    }
    #endregion

    #region Private 方法
    void InitUI () {
      ObjIcon = WJUtils.FindComponent<RectTransform> (this.gameObject, "ObjIcon");
      // The Button component is added at runtime to the btn_select object, then routed to
      // OnClickSelect.
      Button btn_select = WJUtils.FindComponent<RectTransform> (this.gameObject, "btn_select").gameObject.AddComponent<Button> ();
      btn_select.onClick.AddListener (OnClickSelect);
      Editor_Fixation = WJUtils.FindComponent<EditFixation> (this.gameObject, "Editor_Fixation");
      Editor_Fixation.Event_DragSize += OnChangeSize;
      sEditorLis = PanelManager.Create<EditorLis> ("UI/Prefab/Edit/EditorLis", this.gameObject, panel => {
        panel.EditorTypr = EditMapEditor.TagerType.Rocket;
        // 点击回归中心
        panel.ED_Centered += OnClickCentered;
        // 点击镜像键
        panel.ED_Mirroring += OnClickMirroring;
        // 单轴 角度发生改变
        panel.ED_ChangeRectObj_01 += OnChangeAngles01;
      });

    }


  private void OnClickCentered()
    {
      // Keeps y and sets x to zero, so (120, 40) becomes (0, 40), then re-seeds the handle to
      // match.
      ObjIcon.anchoredPosition = new Vector2(0, ObjIcon.anchoredPosition.y);
      Editor_Fixation.SetSizeStart (ObjIcon.anchoredPosition, ObjIcon.sizeDelta, ObjIcon.localEulerAngles.z);
    }

    private void OnClickMirroring()
    {
        // Negates x only, so (120, 40) becomes (-120, 40), then re-seeds the handle.
        ObjIcon.anchoredPosition = new Vector2(ObjIcon.anchoredPosition.x * -1, ObjIcon.anchoredPosition.y);
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, ObjIcon.localEulerAngles.z);
    }
    
    void OnChangeAngles01 (float angles) {
      ObjIcon.localEulerAngles = new Vector3 (0, 0, angles);
      Editor_Fixation.SetSizeStart (ObjIcon.anchoredPosition, ObjIcon.sizeDelta, angles);
    }
    /// <summary>
    /// The handle reports a position, a second vector that is ignored here, and an angle; the angle
    /// is also pushed into the list panel's input.
    /// </summary>
    void OnChangeSize (Vector2 p1, Vector2 p2, float p3) {
      ObjIcon.anchoredPosition = p1;
      ObjIcon.localEulerAngles = new Vector3 (0, 0, p3);
      sEditorLis.ChangeInput01(p3);
    }
    private void OnClickSelect()
    {
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }
    }
    #endregion

    #region Public 方法
    public void LoadJson(JsonData Json_LineData)
    {
        // Position is stored as "x|y", so "120|-35" becomes (120, -35). A value with fewer than
        // two parts throws.
        string[] posstr = Json_LineData["pos"].ToString().Split('|');
        var angles = float.Parse(Json_LineData["rotate"].ToString());

        ObjIcon.localEulerAngles = new Vector3(0, 0, angles);
        ObjIcon.anchoredPosition = new Vector2(float.Parse(posstr[0]), float.Parse(posstr[1]));

        // The angle is read back from localEulerAngles, which Unity keeps in the 0 to 360 range,
        // so a stored -90 reaches the handle and list panel as 270.
        Editor_Fixation.SetSizeStart(ObjIcon.anchoredPosition, ObjIcon.sizeDelta, ObjIcon.localEulerAngles.z);
        sEditorLis.ChangeInput01(ObjIcon.localEulerAngles.z);
    }

    public string ToJson()
    {
        // Returns key-value pairs without braces, with every value written as a string, such as
        // "name":"Edit_Rocket","pos":"120|-35","rotate":"270". The caller must wrap them into an
        // object.
        string rs = "\"name\":\"Edit_Rocket\",";
        rs += "\"pos\":\"" + ObjIcon.anchoredPosition.x + "|" + ObjIcon.anchoredPosition.y + "\",";
        rs += "\"rotate\":\"" + ObjIcon.localEulerAngles.z + "\"";
        return rs;
    }
    #endregion
}
