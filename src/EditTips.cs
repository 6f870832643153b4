/*
 * Edits a polyline of draggable points that is drawn twice: once by a LineRenderer and once by a
 * chain of stretched dotted-line images, whose buttons select the whole element. Each point record
 * keeps a PointIndex giving its place along the line, which is separate from its place in
 * Lis_LinePointData. The handle's GameObject name holds the same number, so clicks and drags can
 * find the point again. Adding, removing or moving a point updates those indices and names;
 * UpdateLineTrack then rewrites the LineRenderer positions and UpdateLineImage rebuilds the
 * images. SelcetIndex is the list position of the point whose edit panel is open, and every panel
 * button acts on it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using System;
using System.IO;

public class EditTips : MonoBehaviour
{
    public ED_Void EveneBtnSelect;
    /// <summary>
    /// When true, the EditorLis panel stays hidden in Start and in the IsSelect setter.
    /// </summary>
    public bool isTestLine=false;
    private LineRenderer Line_Side;
    private RectTransform Rect_Side;
    public RectTransform Editor;
    private Transform EditorPoint;
    private CanvasGroup EditorPointGroup;
    private RectTransform PointModel;

    private Image Sp_Dotline;

    private bool IsLoop;

    /// <summary>
    /// Shows the point handles and Editor only while selected, and tints the select image of every
    /// current dotted segment at alpha 0.5 or 0.01; the segments stay in place either way.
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
            EditorPoint.gameObject.SetActive(isSelect);
            Editor.gameObject.SetActive(isSelect);
            if (isTestLine)
            {
                sEditorLis.gameObject.SetActive(false);
            }
            else
            {
                sEditorLis.gameObject.SetActive(isSelect);
            }

            if (isSelect)
            {
                for (int i = 0; i < Lis_Image.Count; i++)
                {
                    WJUtils.FindComponent<Image>(Lis_Image[i].gameObject, "select").color = new Color(0, 0, 0, 0.5f);

                }
            }
            else
            {
                for (int i = 0; i < Lis_Image.Count; i++)
                {
                    WJUtils.FindComponent<Image>(Lis_Image[i].gameObject, "select").color = new Color(0, 0, 0, 0.01f);

                }
            }
        }
    }
    /// <summary>
    /// The initializer does not run the setter, so the child objects keep their scene state until
    /// IsSelect is first assigned.
    /// </summary>
    private bool isSelect = true;

    private EditorLis sEditorLis;

    private void Awake()
    {
        Editor = WJUtils.FindComponent<RectTransform>(gameObject, "Editor");
        Line_Side = WJUtils.FindComponent<LineRenderer>(gameObject, "Line");
        Rect_Side = WJUtils.FindComponent<RectTransform>(gameObject, "Line");
        EditorPoint = WJUtils.FindComponent<Transform>(gameObject, "EditorPoint");
        EditorPointGroup = WJUtils.FindComponent<CanvasGroup>(gameObject, "EditorPoint");
        PointModel = WJUtils.FindComponent<RectTransform>(gameObject, "PointModel");
        Sp_Dotline = WJUtils.FindComponent<Image>(gameObject, "dotline");
        sEditorLis = PanelManager.Create<EditorLis>("UI/Prefab/Edit/EditorLis", gameObject,
           (EditorLis panel) =>
           {
               panel.EditorTypr = EditMapEditor.TagerType.Tips;
           });
        // The line gets its material in Awake, before Start or LoadJson adds any points.
        ClickNewTexture();
    }

    private void Start()
    {


        // Default points are added only if fewer than two positions exist, so if LoadJson ran
        // between Awake and Start with two or more points, the pair at (-100, -100) and (100,
        // -100) is skipped.
        if (Line_Side.positionCount < 2)
        {
            CreatePoint(new Vector2(-100, -100));
            CreatePoint(new Vector2(100, -100));
        }
        // The template is hidden only after the defaults have been cloned from it; each clone is
        // activated in the LinePointData constructor anyway.
        PointModel.gameObject.SetActive(false);
        WJUtils.FindComponent<RectTransform>(PointModel.gameObject, "PointEditPanel").gameObject.SetActive(false);

        if (isTestLine)
        {
            sEditorLis.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the line's previous material before assigning a new one built from the
    /// UI/Unlit/Detail shader, with the texture that UGUITexture returns for the key component.
    /// </summary>
    private void ClickNewTexture()
    {
        string ColorIndex = "component";
        Destroy(Line_Side.material);
        Line_Side.material = new Material(Shader.Find("UI/Unlit/Detail"));
        Line_Side.material.mainTexture = UGUITexture.GetLineTexture(ColorIndex);
    }

    

    #region 节点相关
    /// <summary>
    /// Holds one point: its place along the line in PointIndex, its cloned handle named after that
    /// index, and the handle's coordinate inputs. The constructor clones the template under the
    /// given parent, places it and fills both inputs with its starting coordinates.
    /// </summary>
    private class LinePointData
    {
        public int PointIndex = 0;
        public RectTransform Rect_Point;
        public RectTransform PointEditPanel;
        public InputField Input_X;
        public InputField Input_Y;
        public LinePointData(int index, Vector2 pos, RectTransform model, Transform parent)
        {
            PointIndex = index;
            Rect_Point = Instantiate(model, parent);
            Rect_Point.anchoredPosition = pos;
            Rect_Point.name = string.Empty + PointIndex;
            Rect_Point.gameObject.SetActive(true);
            Input_X = WJUtils.FindComponent<InputField>(Rect_Point.gameObject, "Input_x");
            Input_Y = WJUtils.FindComponent<InputField>(Rect_Point.gameObject, "Input_y");
            Input_X.text = string.Empty + Rect_Point.anchoredPosition.x;
            Input_Y.text = string.Empty + Rect_Point.anchoredPosition.y;
        }
    }

    private List<LinePointData> Lis_LinePointData = new List<LinePointData>();
    private List<Image> Lis_Image = new List<Image>();


    /// <summary>
    /// Inserts a point beside an existing one. Every point at or after the insertion index moves up
    /// by one, then all handles are renamed. E.g. with indices 0, 1, 2, a right add on 1 inserts at
    /// 2 and the old 2 becomes 3; a left add on 1 inserts at 1, and the old 1 and 2 become 2 and 3.
    /// </summary>
    private void CreatePoint(int index, Vector2 pos, bool isRight)
    {
        Debug.Log(index);
        index = isRight ? index + 1 : index;
        for (int i = 0; i < Lis_LinePointData.Count; i++)
        {
            if (index <= Lis_LinePointData[i].PointIndex)
            {
                Lis_LinePointData[i].PointIndex++;
            }
        }

        CreatePoint(index, pos);

        // Renaming has to follow the shift, because clicks and drags find a point by parsing its
        // handle name.
        for (int i = 0; i < Lis_LinePointData.Count; i++)
        {
            Lis_LinePointData[i].Rect_Point.name = Lis_LinePointData[i].PointIndex + string.Empty;
        }
        UpdateLineTrack();
    }
    /// <summary>
    /// Appends a point at the end of the line. positionCount is raised first so that SetPosition at
    /// the new last index is in range.
    /// </summary>
    private void CreatePoint(Vector2 pos)
    {
        int index = Lis_LinePointData.Count;
        LinePointData data = CreatePoint(index, pos);
        Line_Side.positionCount = Lis_LinePointData.Count;
        Line_Side.SetPosition(index, data.Rect_Point.anchoredPosition);
        UpdateLineTrack();
    }

    /// <summary>
    /// Builds and wires one point. Its buttons call parameterless handlers that act on SelcetIndex,
    /// so they assume the point of the open panel is the selected one.
    /// </summary>
    private LinePointData CreatePoint(int index,Vector2 pos)
    {
        LinePointData data = new LinePointData(index, pos, PointModel, EditorPoint);


        data.PointEditPanel = WJUtils.FindComponent<RectTransform>(data.Rect_Point.gameObject, "PointEditPanel");
        WJUtils.FindComponent<Button>(data.Rect_Point.gameObject, "LeftAdd").onClick.AddListener(LeftAdd);
        WJUtils.FindComponent<Button>(data.Rect_Point.gameObject, "RightAdd").onClick.AddListener(RightAdd);
        WJUtils.FindComponent<Button>(data.Rect_Point.gameObject, "Destroy").onClick.AddListener(DestroyPoint);
        WJUtils.FindComponent<Button>(data.Rect_Point.gameObject, "ClosePanel").onClick.AddListener(ClosePointPanel);

        WJUtils.FindComponent<InputField>(data.Rect_Point.gameObject, "Input_x").onEndEdit.AddListener(InputPointX);
        WJUtils.FindComponent<InputField>(data.Rect_Point.gameObject, "Input_y").onEndEdit.AddListener(InputPointY);

        data.Rect_Point.GetComponent<UGUIDrag>().Event_Draging += DragMovePoint;
        data.Rect_Point.GetComponent<UGUIDrag>().Event_Click += OnClickOpenEditPanel;

        Lis_LinePointData.Add(data);
        // The edit panel is moved out of the handle into EditorPoint, at its centre, so it no
        // longer follows the handle and has to be destroyed separately in DestroyPoint.
        data.PointEditPanel.parent = EditorPoint.transform;
        data.PointEditPanel.anchoredPosition = Vector2.zero;
        data.PointEditPanel.gameObject.SetActive(false);
        return data;
    }

    /// <summary>
    /// Positions are written by PointIndex, not by list order, so the rendered line follows the
    /// index chain.
    /// </summary>
    private void UpdateLineTrack()
    {
        Line_Side.positionCount = Lis_LinePointData.Count;

        for (int i = 0; i < Lis_LinePointData.Count; i++)
        {
            Line_Side.SetPosition(Lis_LinePointData[i].PointIndex, Lis_LinePointData[i].Rect_Point.anchoredPosition);
        }
        UpdateLineImage();
    }
    /// <summary>
    /// Discards every segment image and rebuilds the chain, finding each index from 0 upward by
    /// searching all points. vec1 carries the previous point, and each later index adds a segment
    /// from it. With three points, segments run 0-1 and 1-2, plus 2-0 when IsLoop is set; a single
    /// point gives no segment.
    /// </summary>
    private void UpdateLineImage()
    {

        for (int i = 0; i < Lis_Image.Count; i++)
        {
            Destroy(Lis_Image[i].gameObject);
        }
        Lis_Image.Clear();

        Vector2 vec1 = Vector2.zero;
        for (int i = 0; i < Lis_LinePointData.Count; i++)
        {
            if (i == 0)
            {
                for (int j = 0; j < Lis_LinePointData.Count; j++)
                {
                    if (Lis_LinePointData[j].PointIndex == 0)
                    {
                        vec1 = Lis_LinePointData[j].Rect_Point.anchoredPosition;
                    }
                }
            }
            else
            {
                Vector2 vec2 = Vector2.zero;
                for (int j = 0; j < Lis_LinePointData.Count; j++)
                {
                    if (Lis_LinePointData[j].PointIndex == i)
                    {
                        vec2 = Lis_LinePointData[j].Rect_Point.anchoredPosition;
                    }
                }
                CreateImage(vec1, vec2);
                vec1 = vec2;
                if (i == Lis_LinePointData.Count - 1 && IsLoop)
                {
                    for (int j = 0; j < Lis_LinePointData.Count; j++)
                    {
                        if (Lis_LinePointData[j].PointIndex == 0)
                        {
                            vec2 = Lis_LinePointData[j].Rect_Point.anchoredPosition;
                        }
                    }
                    CreateImage(vec1, vec2);
                }
            }
        }
    }
    /// <summary>
    /// Stretches a clone of the dotted template between two points. Its width is their distance,
    /// its centre is their midpoint, and its z rotation is the angle that WJUtils.CalcIncludedAngle
    /// returns from the +x axis to the direction. E.g. a (0, 0) and b (100, 0) give width 100 at
    /// (50, 0). The height stays the sprite's own.
    /// </summary>
    private void CreateImage(Vector2 a, Vector2 b)
    {
        Image im = Instantiate(Sp_Dotline, transform);
        im.gameObject.SetActive(true);
        var distance = Vector2.Distance(a, b);
        im.rectTransform.sizeDelta = new Vector2(distance, im.sprite.textureRect.height);
        im.rectTransform.anchoredPosition = (b + a) * .5f;
        im.rectTransform.localEulerAngles = new Vector3(0, 0, WJUtils.CalcIncludedAngle(new Vector2(1, 0), (b - a).normalized));
        Lis_Image.Add(im);
        // Clicking a segment selects the whole element through EveneBtnSelect.
        WJUtils.FindComponent<Button>(im.gameObject, "select").onClick.AddListener(OnClickSelect);
    }

    /// <summary>
    /// The list position, not the PointIndex, of the point whose panel is open; -1 when none is
    /// open.
    /// </summary>
    int SelcetIndex = -1;
    /// <summary>
    /// Closes any open panel first, so only one is open at a time. The handle's name is parsed back
    /// to a PointIndex, and a non-numeric name opens nothing.
    /// </summary>
    private void OnClickOpenEditPanel(RectTransform p1)
    {
        if (SelcetIndex != -1)
        {
            Lis_LinePointData[SelcetIndex].PointEditPanel.gameObject.SetActive(false);
            SelcetIndex = -1;
        }
        int index = 0;
        if (int.TryParse(p1.name, out index))
        {
            for (int i = 0; i < Lis_LinePointData.Count; i++)
            {
                if (Lis_LinePointData[i].PointIndex == index)
                {
                    SelcetIndex = i;
                    Lis_LinePointData[SelcetIndex].PointEditPanel.gameObject.SetActive(true);
                    break;
                }
            }
        }
    }
    private void InputPointX(string arg0)
    {
        if (SelcetIndex != -1)
        {
            try
            {
                // An empty field counts as 0; any other text that float.Parse rejects is rethrown
                // to the caller.
                if (arg0 == string.Empty)
                {
                    arg0 = "0";
                }
                Lis_LinePointData[SelcetIndex].Rect_Point.anchoredPosition = new Vector2(float.Parse(arg0), Lis_LinePointData[SelcetIndex].Rect_Point.anchoredPosition.y);
                // Runs the drag handler so the inputs and the rendered line match the typed value.
                DragMovePoint(Lis_LinePointData[SelcetIndex].Rect_Point, Lis_LinePointData[SelcetIndex].Rect_Point.anchoredPosition);
            }
            catch (Exception)
            {

                throw;
            }
        }
        // Runs even when no point is selected.
        UpdateLineTrack();
    }
    private void InputPointY(string arg0)
    {
        if (SelcetIndex != -1)
        {
            try
            {
                // As for x, an empty field counts as 0.
                if (arg0 == string.Empty)
                {
                    arg0 = "0";
                }
                Lis_LinePointData[SelcetIndex].Rect_Point.anchoredPosition = new Vector2(Lis_LinePointData[SelcetIndex].Rect_Point.anchoredPosition.x, float.Parse(arg0));
                DragMovePoint(Lis_LinePointData[SelcetIndex].Rect_Point, Lis_LinePointData[SelcetIndex].Rect_Point.anchoredPosition);
            }
            catch (Exception)
            {

                throw;
            }
        }
        UpdateLineTrack();
    }
    private void LeftAdd()
    {
        if (SelcetIndex != -1)
        {
            Lis_LinePointData[SelcetIndex].PointEditPanel.gameObject.SetActive(false);
            // The new point sits 60 units to the left of the selected one and takes its index;
            // e.g. a point at (100, -100) gets a neighbour at (40, -100).
            CreatePoint(Lis_LinePointData[SelcetIndex].PointIndex, Lis_LinePointData[SelcetIndex].Rect_Point.anchoredPosition - new Vector2(60, 0), false);
            SelcetIndex = -1;
        }
        UpdateLineTrack();
    }
    private void RightAdd()
    {
        if (SelcetIndex != -1)
        {
            Lis_LinePointData[SelcetIndex].PointEditPanel.gameObject.SetActive(false);
            // The new point sits 60 units to the right and one index later; e.g. (100, -100) gives
            // (160, -100).
            CreatePoint(Lis_LinePointData[SelcetIndex].PointIndex, Lis_LinePointData[SelcetIndex].Rect_Point.anchoredPosition + new Vector2(60, 0), true);
            SelcetIndex = -1;
        }
        UpdateLineTrack();
    }
    /// <summary>
    /// Removes the selected point and closes the gap. Every later index drops by one and its handle
    /// is renamed, so removing 1 from 0, 1, 2 turns the old 2 into 1.
    /// </summary>
    private void DestroyPoint()
    {
        if (SelcetIndex != -1)
        {
            for (int i = 0; i < Lis_LinePointData.Count; i++)
            {
                if (Lis_LinePointData[SelcetIndex].PointIndex < Lis_LinePointData[i].PointIndex)
                {
                    Lis_LinePointData[i].PointIndex--;
                    Lis_LinePointData[i].Rect_Point.name = Lis_LinePointData[i].PointIndex + string.Empty;
                }
            }

            Destroy(Lis_LinePointData[SelcetIndex].Rect_Point.gameObject);
            // The panel was moved out of the handle, so it is destroyed on its own.
            Destroy(Lis_LinePointData[SelcetIndex].PointEditPanel.gameObject);
            // SelcetIndex is a list position, so it is the right index for RemoveAt.
            Lis_LinePointData.RemoveAt(SelcetIndex);
            SelcetIndex = -1;
        }

        // This shrinks positionCount to the remaining points.
        UpdateLineTrack();
    }

    private void ClosePointPanel()
    {
        if (SelcetIndex != -1)
        {
            Lis_LinePointData[SelcetIndex].PointEditPanel.gameObject.SetActive(false);
            SelcetIndex = -1;
        }
    }

    /// <summary>
    /// Moves the line's own RectTransform, whose position ToJson saves as linepos.
    /// </summary>
    private void DragMoveLine(RectTransform p1, Vector2 p2)
    {
        Rect_Side.anchoredPosition = p2;
    }
    /// <summary>
    /// Handles a drag after UGUIDrag has moved the handle. Dragging opens the point's panel if it
    /// is closed, copies the new coordinates into its inputs and updates that single line position.
    /// Only the segment images are rebuilt, not every line position.
    /// </summary>
    private void DragMovePoint(RectTransform p1, Vector2 p2)
    {
        int index = 0;
        if (int.TryParse(p1.name, out index))
        {
            for (int i = 0; i < Lis_LinePointData.Count; i++)
            {
                if (Lis_LinePointData[i].PointIndex == index)
                {
                    if (!Lis_LinePointData[i].PointEditPanel.gameObject.activeSelf)
                    {
                        OnClickOpenEditPanel(Lis_LinePointData[i].Rect_Point);
                    }
                    Lis_LinePointData[i].Input_X.text = Lis_LinePointData[i].Rect_Point.anchoredPosition.x + string.Empty;
                    Lis_LinePointData[i].Input_Y.text = Lis_LinePointData[i].Rect_Point.anchoredPosition.y + string.Empty;
                    Line_Side.SetPosition(Lis_LinePointData[i].PointIndex, Lis_LinePointData[i].Rect_Point.anchoredPosition);
                    break;
                }
            }

        }
        UpdateLineImage();
    }

    private void OnClickSelect()
    {
        if (EveneBtnSelect != null)
        {
            EveneBtnSelect();
        }
    }
    #endregion
    #region 配置文件
    /// <summary>
    /// Sets both the closing segment of the LineRenderer and the dotted closing segment.
    /// </summary>
    public void TogglIsLoop(bool arg0)
    {
        IsLoop = arg0;
        Line_Side.loop = IsLoop;
        UpdateLineTrack();
    }
    /// <summary>
    /// Returns catchKey when reading the key throws, such as when it is missing. For loop the
    /// fallback is 1, so files without it load as looping.
    /// </summary>
    private string TryGetData(JsonData Json_LineData, string key, string catchKey = "")
    {
        try
        {
            return Json_LineData[key].ToString();
        }
        catch (Exception)
        {
        }
        return catchKey;
    }
    /// <summary>
    /// Points are appended after any already present. Fewer than two positions are replaced by two
    /// defaults at (200, 0) and (-200, 0).
    /// </summary>
    public void LoadLineJson(List<Vector2> lis_Position)
    {
        if (lis_Position.Count < 2)
        {
            CreatePoint(new Vector2(200, 0));
            CreatePoint(new Vector2(-200, 0));
        }
        else
        {
            for (int i = 0; i < lis_Position.Count; i++)
            {
                CreatePoint(lis_Position[i]);
            }
        }

    }

    /// <summary>
    /// Writes the LineRenderer positions in line order as flat x|y| pairs; e.g. the points (-100,
    /// -100) and (100, -100) give -100|-100|100|-100|.
    /// </summary>
    public string LineToJson()
    {
        string Model = string.Empty;
        for (int i = 0; i < Line_Side.positionCount; i++)
        {
            Model += Line_Side.GetPosition(i).x + "|" + Line_Side.GetPosition(i).y + "|";
        }
        return Model;
    }

    public void LoadJson(JsonData Json_LineData)
    {
        // loop is saved as a bare number. Any value other than 1 turns looping off, and a
        // non-integer throws.
        bool loop = int.Parse(TryGetData(Json_LineData, "loop", "1")) == 1;

        string[] vec = TryGetData(Json_LineData, "vec").Split('|');
        List<Vector2> jsonPos = new List<Vector2>();
        // The trailing | leaves an empty last entry, which stopping before Length - 1 skips:
        // -100|-100|100|-100| splits into five entries and yields two points. A missing vec gives
        // no points.
        for (int i = 0; i < vec.Length - 1; i += 2)
        {
            float vecx = float.Parse(vec[i]);
            float vecy = float.Parse(vec[i + 1]);
            jsonPos.Add(new Vector2(vecx, vecy));
        }

        // Points are appended to any already present, and Start skips its defaults if at least two
        // exist.
        for (int i = 0; i < jsonPos.Count; i++)
        {
            CreatePoint(jsonPos[i]);
        }
        // Applied last, so the closing segment is drawn over the loaded points.
        TogglIsLoop(loop);
    }

    /// <summary>
    /// Returns members without braces for the caller to wrap. linepos here is the line's own
    /// offset, and vec holds the points in the LineToJson format.
    /// </summary>
    public string ToJson()
    {
        string Model = "\"name\":\"Edit_Tips\",";
        Model += "\"linepos\":\"" + Rect_Side.anchoredPosition.x + "|" + Rect_Side.anchoredPosition.y + "\",";
        Model += "\"loop\":" + (IsLoop ? 1 : 0) + ",";

        string VecPoint = string.Empty;
        for (int i = 0; i < Line_Side.positionCount; i++)
        {
            VecPoint += Line_Side.GetPosition(i).x + "|" + Line_Side.GetPosition(i).y + "|";
        }
        Model += "\"vec\":\"" + VecPoint + "\"";
        return Model;
    }
    #endregion
}
