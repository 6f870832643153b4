/*
 * Shows one arc sprite as an editable image. The EditFixation handle and the EditorLis panel both
 * edit it, and the image's RectTransform is the single source of position, size and angle. Drags
 * on the handle arrive in OnChangeSize, which moves the image and copies the angle into the panel.
 * Panel actions (centre, mirror, angle) change the image first and then call SetSizeStart, so the
 * handle is rebuilt around the new rect. LoadJson and ToJson read and write the texture, position,
 * size and rotation fields.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;
using LitJson;
/// <summary>
/// 单个编辑功能
/// </summary>
public class EditTipsArc : MonoBehaviour
{
    /// <summary>
    /// 选中时 回调
    /// </summary>
    public ED_Void EveneBtnSelect;

    private string TextureName = "curvebig";

    private Image ObjIcon;//图标
    private RectTransform RectEditor;//编辑器
    private RectTransform TrackContent;

    private RectTransform TrackModel;
    /// <summary>
    /// 编辑组件
    /// </summary>
    private EditFixation Editor_Fixation;
    /// <summary>
    /// 编辑框
    /// </summary>
    private EditorLis sEditorLis;

    private Button Btn_Icon_image;

	public bool IsSelect
	{

		get {return isSelect;}

		set
		{

			isSelect = value;

            // The icon button is disabled while selected, so clicking the icon can raise
            // EveneBtnSelect only from the unselected state.
            Btn_Icon_image.interactable = !isSelect;

			    RectEditor.gameObject.SetActive(isSelect);
			    Editor_Fixation.gameObject.SetActive(isSelect);
			    sEditorLis.gameObject.SetActive(isSelect);
		}
	}

	private bool isSelect = true;
    void Awake()
    {
        ObjIcon = WJUtils.FindComponent<Image>(gameObject, "ObjIcon");
        // The Button is added at runtime rather than found on the prefab, and its click goes
        // through OnClickSelect.
        Btn_Icon_image = ObjIcon.gameObject.AddComponent<Button>();
        Btn_Icon_image.onClick.AddListener(OnClickSelect);

        RectEditor = WJUtils.FindComponent<RectTransform>(gameObject, "Editor");
        TrackContent = WJUtils.FindComponent<RectTransform>(gameObject, "TrackContent");
        Editor_Fixation = WJUtils.FindComponent<EditFixation>(gameObject, "Editor_Fixation");
        // The handle reports position, size and z angle together on every size drag.
        Editor_Fixation.Event_DragSize += OnChangeSize;


        sEditorLis = PanelManager.Create<EditorLis>("UI/Prefab/Edit/EditorLis"
                , gameObject
                , (EditorLis panel) => {
                    panel.EditorTypr = EditMapEditor.TagerType.TipsArc;
                    panel.ED_Centered += OnClickCentered;
                    panel.ED_Mirroring += OnClickMirroring;
                    panel.ED_ChangeRectObj_01 += OnChangeAngles01;

    });
    }

    /// <summary>
    /// 置中
    /// </summary>
    void OnClickCentered()
    {

        // Only x is zeroed, so (120, -40) becomes (0, -40); the handle is then reset from the
        // moved rect so it stays over the image.
        ObjIcon.rectTransform.anchoredPosition = new Vector2(0, ObjIcon.rectTransform.anchoredPosition.y);

        Editor_Fixation.SetSizeStart(ObjIcon.rectTransform.anchoredPosition, ObjIcon.rectTransform.sizeDelta, ObjIcon.rectTransform.localEulerAngles.z);
    }

    /// <summary>
    /// 镜像
    /// </summary>
    void OnClickMirroring()
    {
        // Flips x about the parent's anchor, so (120, -40) becomes (-120, -40); running it twice
        // restores the start.
        ObjIcon.rectTransform.anchoredPosition = new Vector2(ObjIcon.rectTransform.anchoredPosition.x * -1, ObjIcon.rectTransform.anchoredPosition.y);

        Editor_Fixation.SetSizeStart(ObjIcon.rectTransform.anchoredPosition, ObjIcon.rectTransform.sizeDelta, ObjIcon.rectTransform.localEulerAngles.z);
    }


    void Start()
    {
    }

    public void ClickNewTexture(string p)
    {
        ObjIcon.sprite = Resources.Load<Sprite>("UI/Texture/Line/" + p);
        // SetNativeSize overwrites sizeDelta with the sprite's own size, which is why the handle
        // is reset on the next line.
        ObjIcon.SetNativeSize();
        Editor_Fixation.SetSizeStart(ObjIcon.rectTransform.anchoredPosition, ObjIcon.rectTransform.sizeDelta, ObjIcon.rectTransform.localEulerAngles.z);
    }

    /// <summary>
    /// 改变大小
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    private void OnChangeSize(Vector2 p1,Vector2 p2, float p3)
    {
        ObjIcon.rectTransform.anchoredPosition = p1;
        ObjIcon.rectTransform.sizeDelta = p2;
        ObjIcon.rectTransform.localEulerAngles = new Vector3(0, 0, p3);

        // Keeps the panel's angle input in step with a rotation made by dragging the handle.
        sEditorLis.ChangeInput01(p3);
    }

    /// <summary>
    /// 改变角度
    /// </summary>
    /// <param name="angles"></param>
    void OnChangeAngles01(float angles)
    {
        ObjIcon.rectTransform.localEulerAngles = new Vector3(0, 0, angles);// 旋转方向

        // Passes the typed angle on directly; localEulerAngles.z is read back by Unity in the 0 to
        // 360 range, so an input of -30 would read as 330.
        Editor_Fixation.SetSizeStart(ObjIcon.rectTransform.anchoredPosition, ObjIcon.rectTransform.sizeDelta, angles);
    }



    void OnClickSelect()
    {
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }

    }

    /// <summary>
    /// Expects "texture", "linepos", "size" and "rotate"; the pair values are "x|y" strings read
    /// with float.Parse. ClickNewTexture runs before the size is applied, so the stored size
    /// replaces the sprite's native size.
    /// </summary>
    public void LoadJson(JsonData Json_LineData)
    {
        string linetype = Json_LineData["texture"].ToString();
        string[] linepos = Json_LineData["linepos"].ToString().Split('|');
        string[] linesize = Json_LineData["size"].ToString().Split('|');
        float rotate = float.Parse(Json_LineData["rotate"].ToString());

        TextureName = linetype;
        ClickNewTexture(linetype);
        ObjIcon.rectTransform.localEulerAngles = new Vector3(0, 0, rotate);
        ObjIcon.rectTransform.sizeDelta = new Vector2(float.Parse(linesize[0]), float.Parse(linesize[1]));
        ObjIcon.rectTransform.anchoredPosition = new Vector2(float.Parse(linepos[0]), float.Parse(linepos[1]));

        // The handle is reset only after rotation, size and position are all applied, so it
        // matches the loaded rect.
        Editor_Fixation.SetSizeStart(ObjIcon.rectTransform.anchoredPosition, ObjIcon.rectTransform.sizeDelta, ObjIcon.rectTransform.localEulerAngles.z);
        sEditorLis.ChangeInput01(rotate);
    }

    /// <summary>
    /// 导出json
    /// </summary>
    public string ToJson()
    {
        // Fields are returned without enclosing braces. The texture is the current sprite's name,
        // and rotate is localEulerAngles.z, so a rotation set as -30 is written as "330".
        string Json_Bond = "\"name\":\"Edit_TipsArc\",";
        Json_Bond += "\"texture\":\"" + ObjIcon.sprite.name + "\",";
        Json_Bond = Json_Bond + "\"linepos\":\"" + ObjIcon.rectTransform.anchoredPosition.x + "|" + ObjIcon.rectTransform.anchoredPosition.y + "\",";
        Json_Bond = Json_Bond + "\"size\":\"" + ObjIcon.rectTransform.sizeDelta.x + "|" + ObjIcon.rectTransform.sizeDelta.y + "\",";
        Json_Bond = Json_Bond + "\"rotate\":\"" + ObjIcon.rectTransform.localEulerAngles.z + "\"";
        return Json_Bond;
    }
}
