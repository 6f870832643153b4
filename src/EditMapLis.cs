/*
 * Lists every level as a thumbnail in groups of ten and keeps the chosen save folder, both in
 * PlayerPrefs and in two static paths. Awake loads the templates, replays levels added in earlier
 * sessions, loads one thumbnail per template and hands the list view callbacks that build items,
 * group headers and refresh visible items. Thumbnails in mLis_Texture share indices with
 * lis_MapTemplate, so the texture list is rebuilt whenever the template list grows. Choosing a
 * level hides this list and opens the editor panel, and closing the editor shows the list again,
 * which re-runs OnEnable and reloads the thumbnails.
 */
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class EditMapLis : MonoBehaviour
{
    /// <summary>
    /// Static folder paths shared with the editor panel; they stay empty until a folder is set, and
    /// SelectLevel refuses to open a level while either is empty.
    /// </summary>
    public static string MapConfig = string.Empty;
    public static string MapBrief = string.Empty;

    /// <summary>
    /// Number of levels added through the add button, persisted so Awake can rebuild the same extra
    /// templates in every session.
    /// </summary>
    int AddMapConfig = 0;
    EditMapEditor sEditMapEditor;

    private int mGroupItemCount = 10;

    private ScrollRect mScrollRect;
    private ListScrollRect mListView;

    private Dictionary<int, MapGarde> mDic_MapGarde = new Dictionary<int, MapGarde>();
    private List<MapTemplate> lis_MapTemplate = MapTemplate.Lis();
    private List<Texture2D> mLis_Texture = new List<Texture2D>();
    /// <summary>
    /// The thumbnails made from the folder's bytes, destroyed at the next reload.
    /// </summary>
    private List<Texture2D> mLis_BriefTexture = new List<Texture2D>();

    private RectTransform mContent;
    private RectTransform mGardeModel;
    private RectTransform mGroupTitle;

    private InputField input;
    string path;
    private void Awake()
    {
        input = WJUtils.FindComponent<InputField>(this.gameObject, "InputPath");
        input.onEndEdit.AddListener(OnEndEditPath);
        path = PlayerPrefs.GetString("Edit_MapConfigPath", string.Empty);
        if (path != string.Empty)
        {
            MapConfig = path + "/MapConfig/";
            MapBrief = path + "/MapBrief/";
            input.text = path;
        }


        WJUtils.FindComponent<Button>(this.gameObject, "btn_update").onClick.AddListener(OnClickAddOneLevel);

        mScrollRect = WJUtils.FindComponent<ScrollRect>(this.gameObject, "Scroll View");
        mListView = WJUtils.FindComponent<ListScrollRect>(this.gameObject, "Content");

        mContent = WJUtils.FindComponent<RectTransform>(this.gameObject, "Content");
        mGroupTitle = WJUtils.FindComponent<RectTransform>(this.gameObject, "GroupTitle");
        mGardeModel = WJUtils.FindComponent<RectTransform>(this.gameObject, "GardeModel");
        this.lis_MapTemplate = MapTemplate.Lis();
        this.lis_MapTemplate.RemoveAll(temp => temp.IsNull);
        AddMapConfig = PlayerPrefs.GetInt("Edit_MapConfigAddCount", 0);

        // Added templates live only in memory, so each stored addition is recreated here before
        // thumbnails and the list are built.
        for (int i = 0; i < AddMapConfig; i++)
            NewMapConfig();

        InitTexture();

        mListView.ED_UpdateItem += UpdateItemInfo;
        mListView.ListViewTranCount(lis_MapTemplate.Count, InstantiateItem, mGroupItemCount, InstantiateGroup);

        // Runs the thumbnail reload and list refresh again a tenth of a second after startup.
        Invoke("OnEnable", 0.1f);
    }

    void OnClickAddOneLevel()
    {
        // Adds a group of ten levels and saves the running count after each one. For example,
        // with 50 templates the list grows to 60, and the view then scrolls to index 50, the first
        // new level.
        for (int i = 0; i < mGroupItemCount; i++)
        {
            AddMapConfig += 1;
            PlayerPrefs.SetInt("Edit_MapConfigAddCount", AddMapConfig);
            PlayerPrefs.Save();
            NewMapConfig();
        }
        InitTexture();
        mListView.ListViewTranCount(lis_MapTemplate.Count);
        mListView.UpdateShow();

        ContentToMaxMap(lis_MapTemplate.Count - mGroupItemCount);
    }

    void NewMapConfig()
    {
        // Continues from the last template, so the list must hold at least one entry and its key
        // must parse as an integer; for example, key "57" with MapIndex 57 yields key "58" and
        // MapIndex 58.
        MapTemplate temp1 = lis_MapTemplate[lis_MapTemplate.Count - 1];
        MapTemplate temp2 = new MapTemplate();
        int key = int.Parse(temp1.key) + 1;
        temp2.key = key + string.Empty;
        temp2.MapIndex = temp1.MapIndex + 1;
        temp2.IsNull = false;
        lis_MapTemplate.Add(temp2);
    }

    private void OnEnable()
    {
        InitTexture();
        mListView.UpdateShow();
    }

    void InitTexture()
    {
        // Builds one texture per template in the same order, which UpdateItemInfo depends on. It
        // reads image bytes from the MapBrief folder first and falls back to Resources with the
        // same path when no bytes come back. Only textures made here are destroyed; Resources
        // assets stay.
        foreach (Texture2D old in mLis_BriefTexture)
        {
            Destroy(old);
        }
        mLis_BriefTexture.Clear();
        mLis_Texture.Clear();

        for (int i = 0; i < lis_MapTemplate.Count; i++)
        {
            Texture2D texture;
            byte[] tempBytes = ResourceManager.LoadImageByte(MapBrief, "level_" + lis_MapTemplate[i].key);
            if (tempBytes != null)
            {
                texture = new Texture2D(256, 256);
                texture.LoadImage(tempBytes);
                mLis_BriefTexture.Add(texture);
            }
            else
            {
                texture = Resources.Load<Texture2D>(MapBrief + "level_" + lis_MapTemplate[i].key);
            }

            mLis_Texture.Add(texture);
        }
    }
    #region 内容适配
    void ContentToMaxMap(int count)
    {
        // The item's anchored y is negated, so the tween moves the content until that item reaches
        // the top; once the one-second OutQuint tween completes, the view refreshes its visible
        // items for the new position.
        float newY = mListView.GetAnchoredPositionByDataIndex(count).y;
        newY = -newY;

        DOTween.To(() =>
        {
            return mContent.anchoredPosition.y;
        }, a =>
        {
            mContent.anchoredPosition = new Vector2(mContent.anchoredPosition.x, a);

        }, newY,
        1).SetEase(Ease.OutQuint).OnComplete(() =>
        {
            mListView.UpdateShow();
        });
    }
    #endregion

    #region 滚动容器内容
    /// <summary>
    /// 初始化单个关卡信息 
    /// </summary>
    /// <param name="modelIndex"></param>
    /// <param name="dataIndex"></param>
    /// <returns></returns>
    Transform InstantiateItem(int modelIndex, int dataIndex)
    {
        // If dataIndex lies outside the list, the exception is swallowed and MapGarde.Create
        // receives a null template.
        MapTemplate temp = null;
        try
        {
            temp = this.lis_MapTemplate[dataIndex];
        }
        catch (System.Exception)
        {

        }

        RectTransform element = Instantiate(mGardeModel, mListView.transform);
        element.gameObject.SetActive(true);
        MapGarde garde = MapGarde.Create(temp, element, SelectLevel);

        garde.name = modelIndex + string.Empty;
        // Each pooled item is keyed by its model index; Dictionary.Add throws if the same
        // modelIndex is created twice.
        mDic_MapGarde.Add(modelIndex, garde);

        return garde.transform;
    }

    Transform InstantiateGroup(int dataIndex)
    {
        RectTransform element = Instantiate(mGroupTitle);
        // The header shows the MapIndex of the group's first level plus nine; for example, group 2
        // reads template 20, and if its MapIndex is 21 the title is "21-30".
        Common.SetString(element.gameObject, "lb_title", "@1009", this.lis_MapTemplate[dataIndex * mGroupItemCount].MapIndex.ToString() + "-" + (this.lis_MapTemplate[dataIndex * mGroupItemCount].MapIndex + mGroupItemCount - 1).ToString());
        return element.transform;
    }

    void UpdateItemInfo(int modelIndex, int dataIndex)
    {
        // Rebinds a recycled item to new data only when that item exists and the index is within
        // the template list. The texture at the same index is assumed to exist, which holds after
        // InitTexture has run for the current list.
        if (mDic_MapGarde.ContainsKey(modelIndex) && lis_MapTemplate.Count > dataIndex)
        {
            mDic_MapGarde[modelIndex].SetEditMapTemplate = lis_MapTemplate[dataIndex];
            mDic_MapGarde[modelIndex].SetMapTexture = mLis_Texture[dataIndex];
        }
    }
    #endregion

    #region 选中某个等级
    /// <summary>
    /// 选中关卡
    /// </summary>
    /// <param name="temp"></param>
    private void SelectLevel(MapTemplate temp)
    {
        if (MapConfig == string.Empty || MapBrief == string.Empty)
        {
            Debug.LogError(Common.GetString("@1078"));
            return;
        }

        sEditMapEditor = PanelManager.Create<EditMapEditor>("UI/Prefab/Edit/Edit_MapEditor", GameObject.Find("Canvas"), panel =>
        {
            panel.mMapTemplate = temp;
            panel.Event_CloseMapEditor = CloseMapEditor;
            panel.MapConfig = EditMapLis.MapConfig;
            panel.MapBrief = EditMapLis.MapBrief;
        });

        // The list stays hidden until CloseMapEditor reactivates it.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 自定义路径
    /// </summary>
    /// <param name="arg0"></param>
    void OnEndEditPath(string arg0)
    {
        if (arg0 == string.Empty)
        {
            // An empty entry restores the text to the path loaded in Awake and keeps the current
            // folders.
            input.text = path;
            Debug.LogError(Common.GetString("@1079"));
            return;
        }

        EditMapLis.MapConfig = arg0 + "/MapConfig/";
        EditMapLis.MapBrief = arg0 + "/MapBrief/";

        // Asks ResourceManager to create both subfolders before the path is persisted and the
        // thumbnails are reloaded from it.
        ResourceManager.CreateFile(EditMapLis.MapConfig);
        ResourceManager.CreateFile(EditMapLis.MapBrief);

        PlayerPrefs.SetString("Edit_MapConfigPath", arg0);
        PlayerPrefs.Save();

        OnEnable();
    }

    /// <summary>
    /// 关闭编辑关卡信息
    /// </summary>
    private void CloseMapEditor()
    {
        sEditMapEditor.DirectDestroy();
        sEditMapEditor = null;
        this.gameObject.SetActive(true);
    }
    #endregion
}
