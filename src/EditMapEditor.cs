using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The editor of one level: opens its file, makes one piece editor per node it has an editor for
/// and keeps the other nodes as they are, adds, selects, deletes and copies pieces, and saves them
/// back.
/// </summary>
public class EditMapEditor : EffectWidget
{
    public enum TagerType
    {
        Fix,
        FallCoin,
        Pig,
        Trajectory,
        SolidObj,
        NoDraw,
        Tips,
        TipsArc,
        Portal,
        AirFan,
        Rocket,
        Conveyor,
        Antigravity,
        Rubber,
        MountPoint,
        TipsPen,
        TipsText,
        Spine,
    }

    public MapTemplate mMapTemplate;
    public ED_Void Event_CloseMapEditor;
    public string MapConfig = string.Empty;
    public string MapBrief = string.Empty;

    /// <summary>
    /// Node name to piece editor; each prefab is UI/Prefab/Edit/ plus the node name.
    /// </summary>
    private static readonly Dictionary<string, Type> msPieceTypes = new Dictionary<string, Type>()
    {
        { "Edit_Pig", typeof(EditPig) },
        { "Edit_Rocket", typeof(EditRocket) },
        { "Edit_MountPoint", typeof(EditMountPoint) },
        { "Edit_NoDraw", typeof(EditNoDraw) },
        { "Edit_Portal", typeof(EditPortal) },
        { "Edit_TipsArc", typeof(EditTipsArc) },
        { "Edit_Prefab", typeof(EditPrefab) },
        { "Edit_TipsPen", typeof(EditTipsPen) },
        { "Edit_TipsText", typeof(EditTipsText) },
        { "Edit_Spine", typeof(EditSpine) },
        { "Edit_Tips", typeof(EditTips) },
    };

    private RectTransform uEditParent;
    private List<dynamic> mLis_Piece = new List<dynamic>();
    /// <summary>
    /// Nodes with no editor, saved back unchanged.
    /// </summary>
    private List<string> mLis_KeepNode = new List<string>();

    protected override void SuperOnAwake()
    {
        uEditParent = WJUtils.FindComponent<RectTransform>(gameObject, "EditParent");
        WJUtils.FindComponent<Button>(gameObject, "Btn_Save").onClick.AddListener(OnClickSave);
        WJUtils.FindComponent<Button>(gameObject, "Btn_Close").onClick.AddListener(OnClickClose);
        WJUtils.FindComponent<Button>(gameObject, "Btn_Preview").onClick.AddListener(OnClickPreview);
        foreach (string name in msPieceTypes.Keys)
        {
            string pieceName = name;
            WJUtils.FindComponent<Button>(gameObject, name.Replace("Edit_", "Add_")).onClick.AddListener(() => OnClickAdd(pieceName));
        }
    }

    protected override void SuperOnStart()
    {
        LoadJson();
    }

    private string LevelFile
    {
        get { return MapConfig + "level_" + mMapTemplate.key + ".json"; }
    }

    private void LoadJson()
    {
        if (!File.Exists(LevelFile))
        {
            return;
        }
        foreach (JsonData node in JsonMapper.ToObject(File.ReadAllText(LevelFile))["root"])
        {
            if (msPieceTypes.ContainsKey(node["name"].ToString()))
            {
                AddPiece(node["name"].ToString()).LoadJson(node);
            }
            else
            {
                mLis_KeepNode.Add(node.ToJson());
            }
        }
        SelectPiece(null);
    }

    /// <summary>
    /// A new piece is selected alone; a new portal takes the portal texture.
    /// </summary>
    private void OnClickAdd(string name)
    {
        dynamic piece = AddPiece(name);
        if (name == "Edit_Portal")
        {
            piece.ChangeTexture("portal");
        }
        SelectPiece(piece);
    }

    private dynamic AddPiece(string name)
    {
        GameObject obj = Common.InstantiateDump("UI/Prefab/Edit/" + name, uEditParent.gameObject);
        dynamic piece = obj.GetComponent(msPieceTypes[name]) ?? obj.AddComponent(msPieceTypes[name]);
        piece.EveneBtnSelect = (ED_Void)(() => SelectPiece(piece));
        WJUtils.FindComponent<Button>(obj, "DestroyLine").onClick.AddListener(() => DestroyPiece(piece));
        WJUtils.FindComponent<Button>(obj, "Copy").onClick.AddListener(() => SelectPiece(CopyPiece(name, piece)));
        mLis_Piece.Add(piece);
        return piece;
    }

    private dynamic CopyPiece(string name, dynamic piece)
    {
        dynamic copy = AddPiece(name);
        copy.LoadJson(JsonMapper.ToObject("{" + piece.ToJson() + "}"));
        return copy;
    }

    private void DestroyPiece(dynamic piece)
    {
        mLis_Piece.Remove(piece);
        Destroy(((MonoBehaviour)piece).gameObject);
    }

    /// <summary>
    /// Selects the piece alone; null unselects every piece.
    /// </summary>
    private void SelectPiece(dynamic piece)
    {
        foreach (dynamic p in mLis_Piece)
        {
            p.IsSelect = ReferenceEquals(p, piece);
        }
    }

    /// <summary>
    /// {"root":[...]} from every piece's ToJson, then the kept nodes.
    /// </summary>
    private string ToJson()
    {
        List<string> nodes = new List<string>();
        foreach (dynamic piece in mLis_Piece)
        {
            nodes.Add("{" + piece.ToJson() + "}");
        }
        nodes.AddRange(mLis_KeepNode);
        return "{\"root\":[" + string.Join(",", nodes) + "]}";
    }

    /// <summary>
    /// Writes the level, then its thumbnail from a preview built for saving.
    /// </summary>
    private void OnClickSave()
    {
        string json = ToJson();
        File.WriteAllText(LevelFile, json);
        sSavePreview = PanelManager.Create<EditPreview>("UI/Prefab/Edit/EditPreview", gameObject, panel =>
        {
            panel.json = json;
            panel.IsSave = true;
        });
        // The preview builds its pieces when it starts, so the picture is taken after that.
        Invoke("SaveBrief", 0);
        Debug.Log("Saved " + LevelFile);
    }

    private EditPreview sSavePreview;

    private void SaveBrief()
    {
        Texture2D texture = new Texture2D(270, 480);
        texture.ReadPixels(new Rect(0, 0, 270, 480), 0, 0);
        texture.Apply();
        File.WriteAllBytes(MapBrief + "level_" + mMapTemplate.key + ".png", texture.EncodeToPNG());
        sSavePreview.DirectDestroy();
    }

    private void OnClickPreview()
    {
        EditPreview preview = PanelManager.Create<EditPreview>("UI/Prefab/Edit/EditPreview", gameObject, panel =>
        {
            panel.json = ToJson();
        });
        preview.EventEndPreviwe = preview.DirectDestroy;
    }

    private void OnClickClose()
    {
        if (Event_CloseMapEditor != null)
        {
            Event_CloseMapEditor();
        }
    }
}
