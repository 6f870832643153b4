/*
 * Manages one placed scene prefab in a UI editor. Awake finds the child widgets and wires their
 * events. Start lists every non-.meta file under the sprite folder and adds a button for each to a
 * list. Choosing a name, from a list button or by ending an edit in the name field, swaps in that
 * prefab through ChangeTexture. Drags reported by EditFixation move and rotate the icon and the
 * prefab together, and LoadJson and ToJson restore and save the name, position and rotation.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 预制编辑
/// </summary>
public class EditPrefab : MonoBehaviour
{

    /// <summary>
    /// Called by OnClickSelect when the icon is clicked; nothing in this class assigns it, and
    /// while it is null a click does nothing.
    /// </summary>
    public ED_Void EveneBtnSelect;

    private RawImage Icon_image;

    private EditFixation Editor_Fixation;

    private RectTransform EditorLis;

    private RectTransform TrackContent;

    private RectTransform TrackModel;

    private Button Btn_Icon_image;

    private InputField Input_PrefabName;

    #region "私有变量"

    /// <summary>
    /// The one prefab instance now shown; ChangeTexture destroys it before creating the next.
    /// </summary>
    private GameObject ScenePrefab;
    //最终显示的属性
    bool isSelect = true;
    /// <summary>
    /// 是否选中该物件
    /// </summary>
    /// <returns></returns>
    public bool IsSelect
    {
        get { return isSelect; }
        // Needs Awake to have run, since it uses Editor_Fixation and EditorLis; the true default
        // above is never pushed to the widgets until this setter is called.
        set
        {
            isSelect = value;
            Editor_Fixation.gameObject.SetActive(isSelect);
            EditorLis.gameObject.SetActive(isSelect);

        }
    }
    /// <summary>
    /// 预制地址
    /// </summary>
    private string MapSpritePath = "Assets/[UnpackedResources]/Scattered UI/Game/Scene/";
    /// <summary>
    /// 预制的名称
    /// </summary>
    public List<string> AllSpriteName = new List<string>();

    /// <summary>
    /// ChangeTexture sets this before it tries to load, so ToJson saves the name even when no
    /// prefab for it exists.
    /// </summary>
    private string ScenePrefabName = string.Empty;
    #endregion

    private void Awake()
    {
        Icon_image = WJUtils.FindComponent<RawImage>(gameObject, "Icon_image");
        WJUtils.FindComponent<Button>(gameObject, "CloseEditorLis").onClick.AddListener(OnClickSetting);
        EditorLis = WJUtils.FindComponent<RectTransform>(gameObject, "EditorLis");
        TrackContent = WJUtils.FindComponent<RectTransform>(gameObject, "TrackContent");
        TrackModel = WJUtils.FindComponent<RectTransform>(gameObject, "TrackModel");


        // The icon gets its Button at runtime, so clicking it raises EveneBtnSelect.
        Btn_Icon_image = Icon_image.gameObject.AddComponent<Button>();
        Btn_Icon_image.onClick.AddListener(OnClickSelect);


        Editor_Fixation = WJUtils.FindComponent<EditFixation>(gameObject, "Editor_Fixation");
        Editor_Fixation.Event_DragSize += OnChangeSize;
        Editor_Fixation.Event_Setting += OnClickSetting;

        Input_PrefabName = WJUtils.FindComponent<InputField>(gameObject, "PrefabName");
        Input_PrefabName.onEndEdit.AddListener(ChangeTexture);
    }

    void Start()
    {
        // A missing folder leaves the list empty. The name is cut at the first dot, so "a.b.png"
        // gives "a", and files sharing a name in different subfolders give duplicate entries.
        if (Directory.Exists(MapSpritePath))
        {
            DirectoryInfo Dir = new DirectoryInfo(MapSpritePath);
            FileInfo[] Allfile = Dir.GetFiles("*", SearchOption.AllDirectories);
            for (int i = 0; i < Allfile.Length; i++)
            {
                if (Allfile[i].Name.EndsWith(".meta"))
                {
                    continue;
                }
                AllSpriteName.Add(Allfile[i].Name.Split('.')[0]);
            }
        }


        for (int i = 0; i < AllSpriteName.Count; i++)
        {
            RectTransform Item = Instantiate<RectTransform>(TrackModel, TrackContent.transform);
            Item.gameObject.SetActive(true);
            // A copy made in each loop pass, so each button's delegate keeps its own name.
            string texture = AllSpriteName[i];
            WJUtils.FindComponent<Text>(Item.gameObject, "name").text = texture;
            WJUtils.FindComponent<Button>(Item.gameObject, "btn_select").onClick.AddListener(delegate ()
            {
                OnClickSetting();
                Debug.Log(texture);
                ChangeTexture(texture);
            });
        }
    }
    //拖动回调
    private void OnChangeSize(Vector2 p1, Vector2 p2, float p3)
    {
        // p2 is not used here; the size comes only from the prefab, in ChangeTexture.
        Icon_image.rectTransform.anchoredPosition = p1;
        Icon_image.rectTransform.localEulerAngles = new Vector3(0, 0, p3);

        if (ScenePrefab)
        {
            ScenePrefab.transform.localPosition = p1;
            ScenePrefab.transform.localEulerAngles = new Vector3(0, 0, p3);
        }
    }
    /// <summary>
    /// 改变
    /// </summary>
    private void ChangeTexture(string texture_name)
    {
        if (ScenePrefab != null)
        {
            Destroy(ScenePrefab);
        }

        try
        {
            Input_PrefabName.text = texture_name;
            ScenePrefabName = texture_name;
            // For example, "tree" loads "UI/Prefab/ScenePrefab/P_tree". If any step here throws,
            // the error is only logged, and the field and name set above keep the new value.
            ScenePrefab = Common.InstantiateDump("UI/Prefab/ScenePrefab/P_" + texture_name, gameObject);
            ScenePrefab.transform.localPosition = Icon_image.transform.localPosition;
            ScenePrefab.transform.localEulerAngles = Icon_image.transform.localEulerAngles;
            // Sizes the icon to the prefab so the drag handles cover it.
            Icon_image.rectTransform.sizeDelta = ScenePrefab.gameObject.GetComponent<RectTransform>().sizeDelta;
        }
        catch (Exception)
        {
            Debug.LogError("没有这个物体的预制");

        }

    }

    /// <summary>
    /// 打开设置面板
    /// </summary>
    private void OnClickSetting()
    {
        EditorLis.gameObject.SetActive(!EditorLis.gameObject.activeSelf);
    }

    private void OnClickSelect()
    {
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }
    }


    /// <summary>
    /// 读取数据初始化
    /// </summary>
    /// <param name="Json_LineData"></param>
    public void LoadJson(JsonData Json_LineData)
    {
        // Expects string values, such as pos "10|-5" and rot "90"; a missing key or a bad number
        // throws, and float.Parse follows the current culture.
        string PrefabName = Json_LineData["prefab_name"].ToString();
        string[] Position = Json_LineData["pos"].ToString().Split('|');
        string Roation = Json_LineData["rot"].ToString();

        Icon_image.rectTransform.anchoredPosition = new Vector2(float.Parse(Position[0]), float.Parse(Position[1]));
        Icon_image.rectTransform.localEulerAngles = new Vector3(0, 0, float.Parse(Roation));

        ChangeTexture(PrefabName);

        // Runs after ChangeTexture so that the handles start with the prefab's size.
        Editor_Fixation.SetSizeStart(Icon_image.rectTransform.anchoredPosition, Icon_image.rectTransform.sizeDelta, Icon_image.rectTransform.localEulerAngles.z);
    }

    public string ToJson()
    {
        // Returns the members without braces, so the caller must wrap them. Numbers use default
        // ToString formatting, which follows the current culture.
        string Str_Json = "\"name\":\"Edit_Prefab\",";
        Str_Json += "\"prefab_name\":\"" + ScenePrefabName + "\",";
        // The icon's position and rotation are saved, as LoadJson reads them; a loaded decoration
        // always shares them.
        Str_Json += "\"pos\":\"" + Icon_image.rectTransform.anchoredPosition.x + "|" + Icon_image.rectTransform.anchoredPosition.y + "\",";
        Str_Json += "\"rot\":\"" + Icon_image.rectTransform.localEulerAngles.z + "\"";
        return Str_Json;
    }
}
