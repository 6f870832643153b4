/*
 * Exercises each editor piece's own controls: angle fields, Mirroring and Centered buttons, Move,
 * Size and Rotate handles, pickers and point panels. Each test then saves, closes and reopens
 * level 1 and checks both the written JSON and that the rebuilt piece sits where it was left. Open
 * builds the editor and runs the test's commands, and SaveAndReopen performs the round trip. The
 * static helpers read positions, angles, placeholders, line points and child counts from the
 * scene. Several handle drags follow one rule: a Size handle sits at a frame corner, so the new
 * size is twice the corner's offset from the centre.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each piece editor's own controls, then Save, Close and reopen, through the first commit's code.
/// </summary>
public class PieceEditorTests : Scene
{
    string LevelFile => Path.Combine(Dir, "MapConfig", "level_1.json");

    /// <summary>Starts as the program does, opens level 1 and runs the commands.</summary>
    void Open(params string[] lines)
    {
        // The editor list goes on a fresh Canvas with no setup callback, then the folder is typed
        // and entry 0, the level saved to level_1.json, is opened before the test's own commands.
        GameObject canvas = new GameObject("Canvas");
        PanelManager.Create<EditMapLis>("UI/Prefab/Edit/EditMapLis", canvas, null);
        Do("type InputPath " + Dir, "click Content/0");
        Do(lines);
    }

    string SaveAndReopen()
    {
        // Close and a new click on entry 0 rebuild every piece from the file just written, so
        // later assertions see the reloaded scene while the returned text is what Save wrote.
        Do("click Btn_Save", "click Btn_Close", "click Content/0");
        return File.ReadAllText(LevelFile);
    }

    static RectTransform Rect(string path) => (RectTransform)Host.Find(path).transform;
    static string Placeholder(string piece, string field) => Host.Find(piece + "/" + field + "/Placeholder").GetComponent<Text>().text;
    static bool Shown(string path) => Host.Find(path).activeSelf;

    static string Points(string path)
    {
        LineRenderer line = Host.Find(path).GetComponent<LineRenderer>();
        // Each point becomes x,y and points are joined with ';', so (-100,-100) and (100,-100)
        // give "-100,-100;100,-100"; z is dropped.
        return string.Join(";", Enumerable.Range(0, line.positionCount).Select(i => line.GetPosition(i).x + "," + line.GetPosition(i).y));
    }

    static int Count(string path, string name)
    {
        Transform t = Host.Find(path).transform;
        // Counts only direct children with exactly that name, not deeper descendants.
        return Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).name == name);
    }

    static void Place(string path, float x, float y, float angle)
    {
        // Both checks are exact; the angle is the z of localEulerAngles, which Unity reports in 0
        // to 360, so a typed -90 is expected as 270.
        Assert.Equal(new Vector2(x, y), Rect(path).anchoredPosition);
        Assert.Equal(angle, Rect(path).localEulerAngles.z);
    }

    [Fact]
    public void PortalAnglesAndBothFrames()
    {
        const string P = "Edit_Portal(Clone)";
        // Frame 01 is dragged from -200,0 to -250,80; clicking Portal_02 then selects the second
        // end, which hides frame 01.
        Open("click Add_Portal", "drag " + P + "/Editor_Fixation_01/Move -200 0 -250 80", "click " + P + "/Portal_02");
        Assert.False(Shown(P + "/Editor_Fixation_01"));
        // Mirroring now acts on the selected end 02 alone, since end 01 is still saved at -250|80;
        // the 45 typed into Input_Angle_01 sets end 01 and leaves end 02's 270.
        Do("drag " + P + "/Editor_Fixation_02/Rotate 200 90 300 0", "click " + P + "/Mirroring", "type " + P + "/Input_Angle_01 45");
        Assert.Equal("270", Placeholder(P, "Input_Angle_02"));

        string saved = SaveAndReopen();
        // The node keeps the texture name with both ends' positions and angles, and reopening puts
        // each portal, frame 02 and the RawImage texture back.
        Assert.Contains("\"texture\":\"portal\",\"linepos01\":\"-250|80\",\"linepos02\":\"-200|0\",\"rotate01\":\"45\",\"rotate02\":\"270\"}", saved);
        Place(P + "/Portal_01", -250, 80, 45);
        Place(P + "/Portal_02", -200, 0, 270);
        Place(P + "/Editor_Fixation_02", -200, 0, 270);
        Assert.Equal("portal", Host.Find(P + "/sp_p_02").GetComponent<RawImage>().texture.name);
        Assert.Equal("45", Placeholder(P, "Input_Angle_01"));
        Assert.Equal("270", Placeholder(P, "Input_Angle_02"));
    }

    [Fact]
    public void TipsArcLoadsBackAtItsSavedSize()
    {
        const string P = "Edit_TipsArc(Clone)";
        // The Size handle starts at (200,100) and is dragged to (300,150): twice (300,150) makes
        // the arc 600 by 300. The move to -100,50 is then mirrored to 100,50.
        Open("click Add_TipsArc", "drag " + P + "/Editor_Fixation/Size 200 100 300 150",
            "drag " + P + "/Editor_Fixation/Move 0 0 -100 50", "click " + P + "/Mirroring", "type " + P + "/Input_Angle_01 20");

        Assert.Equal("{\"root\":[{\"name\":\"Edit_TipsArc\",\"texture\":\"curvebig\",\"linepos\":\"100|50\",\"size\":\"600|300\",\"rotate\":\"20\"}]}", SaveAndReopen());
        // Reopening finds the sprite by the saved texture name and gives both the icon and its
        // frame the saved 600 by 300.
        Image icon = Host.Find(P + "/ObjIcon").GetComponent<Image>();
        Assert.Equal("curvebig", icon.sprite.name);
        Assert.Equal(new Vector2(600, 300), icon.rectTransform.sizeDelta);
        Assert.Equal(new Vector2(600, 300), Rect(P + "/Editor_Fixation").sizeDelta);
        Place(P + "/ObjIcon", 100, 50, 20);
        Assert.Equal("20", Placeholder(P, "Input_Angle_01"));
    }

    [Fact]
    public void PrefabNameFieldAndArtFolderPicker()
    {
        const string P = "Edit_Prefab(Clone)";
        // The art folder is built under Dir with an 8 by 8 tree.png and an empty .meta beside it,
        // and Dir becomes the working directory until the finally block restores the old one.
        string art = Path.Combine(Dir, "Assets", "[UnpackedResources]", "Scattered UI", "Game", "Scene");
        Directory.CreateDirectory(art);
        File.WriteAllBytes(Path.Combine(art, "tree.png"), new Texture2D(8, 8).EncodeToPNG());
        File.WriteAllText(Path.Combine(art, "tree.png.meta"), "");
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(Dir);
        try
        {
            // Typing tree into PrefabName leaves a single picker entry, named tree; Icon_image
            // measures 200 by 240.
            Open("click Add_Prefab", "type " + P + "/PrefabName tree");
            Assert.Equal(new Vector2(200, 240), Rect(P + "/Icon_image").sizeDelta);
            Assert.Equal(1, Host.Find(P + "/TrackContent").transform.childCount);
            Assert.Equal("tree", Host.Find(P + "/TrackContent/name").GetComponent<Text>().text);

            // Picking the entry builds exactly one P_tree(Clone), which the move then places at
            // 50,60; EditorLis stays hidden after the pick until Setting shows it again.
            Do("click " + P + "/TrackContent/btn_select", "drag " + P + "/Editor_Fixation/Move 0 0 50 60");
            Assert.False(Shown(P + "/EditorLis"));
            Assert.Equal(1, Count(P, "P_tree(Clone)"));
            Place(P + "/P_tree(Clone)", 50, 60, 0);
            Do("click " + P + "/Editor_Fixation/Setting");
            Assert.True(Shown(P + "/EditorLis"));

            // Prefab nodes keep their angle under rot, not rotate; on reopen the frame takes the
            // 200 by 240 size and PrefabName is filled in again.
            Assert.Equal("{\"root\":[{\"name\":\"Edit_Prefab\",\"prefab_name\":\"tree\",\"pos\":\"50|60\",\"rot\":\"0\"}]}", SaveAndReopen());
            Place(P + "/P_tree(Clone)", 50, 60, 0);
            Assert.Equal(new Vector2(200, 240), Rect(P + "/Editor_Fixation").sizeDelta);
            Assert.Equal("tree", Host.Find(P + "/PrefabName").GetComponent<InputField>().text);
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
    }

    [Fact]
    public void TipsPenPickerMakesTheAnimatedPenThatSelects()
    {
        const string P = "Edit_TipsPen(Clone)";
        Open("click Add_TipsPen");
        Assert.Equal("pen_01", Host.Find(P + "/TrackContent/0/name").GetComponent<Text>().text);
        // Adding a rocket deselects the pen, hiding Editor_Prefab and the EditorLis clone;
        // clicking sp_pen selects the pen again.
        Do("click " + P + "/TrackContent/0/btn_select", "click Add_Rocket");
        Assert.False(Shown(P + "/Editor_Prefab"));
        Assert.False(Shown(P + "/EditorLis(Clone)"));
        Do("click " + P + "/sp_pen");
        Assert.True(Shown(P + "/EditorLis(Clone)"));

        // Only the start is compared: the pen node holds just prefab_name and comes before the
        // rocket's node.
        Assert.StartsWith("{\"root\":[{\"name\":\"Edit_TipsPen\",\"prefab_name\":\"pen_01\"},", SaveAndReopen());
        // The rebuilt pen instance's Animator plays the state that carries the prefab's name.
        Assert.Equal("pen_01", Host.Find(P + "/pen_01(Clone)").GetComponent<Animator>().currentState);
        Assert.False(Shown(P + "/Editor_Prefab"));
    }

    [Fact]
    public void TipsTextPickerAndDragMask()
    {
        const string P = "Edit_TipsText(Clone)";
        // The dragmask goes to -85,210 and Mirroring then leaves the picked text at 85,210.
        Open("click Add_TipsText", "click " + P + "/TrackContent/0/btn_select", "drag " + P + "/dragmask 0 0 -85 210", "click " + P + "/Mirroring");
        Text text = Host.Find(P + "/text_01(Clone)/@1105").GetComponent<Text>();
        // The text takes no raycasts; it is dragged through dragmask and selected through
        // selectmask.
        Assert.False(text.raycastTarget);
        Assert.Equal(new Vector2(85, 210), text.rectTransform.anchoredPosition);
        // Adding a rocket deselects the text and hides dragmask; a click on selectmask shows it
        // again.
        Do("click Add_Rocket");
        Assert.False(Shown(P + "/dragmask"));
        Do("click " + P + "/selectmask");
        Assert.True(Shown(P + "/dragmask"));

        // pos is written before prefab_name; on reopen both the text and selectmask sit at 85,210,
        // with selectmask shown.
        Assert.StartsWith("{\"root\":[{\"name\":\"Edit_TipsText\",\"pos\":\"85|210\",\"prefab_name\":\"text_01\"},", SaveAndReopen());
        Place(P + "/text_01(Clone)/@1105", 85, 210, 0);
        Place(P + "/selectmask", 85, 210, 0);
        Assert.True(Shown(P + "/selectmask"));
    }

    [Fact]
    public void SpinePickerHandleAndTargetFrame()
    {
        const string P = "Edit_Spine(Clone)";
        // The handle dragged to 120,-40 is mirrored to -120,-40. The target frame moves from 0,200
        // to 100,300, and its Rotate handle, 115 above that centre, is dragged to (0,300),
        // straight left, which gives 90 degrees.
        Open("click Add_Spine", "click " + P + "/TrackContent/0/btn_select", "drag " + P + "/Drag_Spine 0 0 120 -40", "click " + P + "/Mirroring",
            "drag " + P + "/Target_Fixation/Move 0 200 100 300", "drag " + P + "/Target_Fixation/Rotate 100 415 0 300");
        // The picked spine instance is scaled 50 in x and y.
        Assert.Equal(new Vector3(50, 50, 1), Host.Find(P + "/level_1(Clone)").transform.localScale);
        Place(P + "/level_1(Clone)", -120, -40, 0);

        // path holds "1" for the instance level_1(Clone); the target frame is saved as target_pos
        // and target_rot, and the handle as linepos.
        Assert.Equal("{\"root\":[{\"name\":\"Edit_Spine\",\"path\":\"1\",\"target_pos\":\"100|300\",\"target_rot\":\"90\",\"linepos\":\"-120|-40\"}]}", SaveAndReopen());
        Place(P + "/level_1(Clone)", -120, -40, 0);
        Place(P + "/Drag_Spine", -120, -40, 0);
        Place(P + "/sp_target", 100, 300, 90);
        Place(P + "/Target_Fixation", 100, 300, 90);
        Assert.Equal("1", Host.Find(P + "/SpineName").GetComponent<InputField>().text);
        Assert.False(Shown(P + "/Editor_Prefab"));
    }

    [Fact]
    public void PiecesWithNothingPickedKeepTheirHandlesThroughSaveAndReopen()
    {
        // No entry is picked for the spine, the text or the prefab, so each piece has only its
        // handle to move.
        Open("click Add_Spine", "drag Edit_Spine(Clone)/Drag_Spine 0 0 120 -40", "click Add_TipsText", "drag Edit_TipsText(Clone)/dragmask 0 0 30 -60",
            "click Add_Prefab", "drag Edit_Prefab(Clone)/Editor_Fixation/Move 0 0 50 60");
        Place("Edit_Spine(Clone)/Drag_Spine", 120, -40, 0);

        // With nothing picked, each node still saves its handle's place and an empty name, and the
        // spine keeps the default target 0|200 at 0 degrees.
        Assert.Equal("{\"root\":[{\"name\":\"Edit_Spine\",\"path\":\"\",\"target_pos\":\"0|200\",\"target_rot\":\"0\",\"linepos\":\"120|-40\"},"
            + "{\"name\":\"Edit_TipsText\",\"pos\":\"30|-60\",\"prefab_name\":\"\"},{\"name\":\"Edit_Prefab\",\"prefab_name\":\"\",\"pos\":\"50|60\",\"rot\":\"0\"}]}", SaveAndReopen());
        Place("Edit_Spine(Clone)/Drag_Spine", 120, -40, 0);
        Place("Edit_Spine(Clone)/Target_Fixation", 0, 200, 0);
        Place("Edit_TipsText(Clone)/dragmask", 30, -60, 0);
        Place("Edit_Prefab(Clone)/Icon_image", 50, 60, 0);
        // Reopening puts every handle back without a NullReferenceException in the host's output.
        Assert.DoesNotContain("NullReferenceException", Output.ToString());
    }

    [Fact]
    public void TipsPointsAreAddedTypedDraggedAndDeleted()
    {
        const string P = "Edit_Tips(Clone)";
        // EditorPoint/0 selects the first point and RightAdd inserts one to its right: -100 plus
        // 60 gives -40,-100.
        Open("click Add_Tips", "click " + P + "/EditorPoint/0", "click " + P + "/PointEditPanel#1/RightAdd");
        Assert.Equal("-100,-100;-40,-100;100,-100", Points(P + "/Line"));
        // LeftAdd on point 2, at 100, inserts one to its left: 100 minus 60 gives 40,-100.
        Do("click " + P + "/EditorPoint/2", "click " + P + "/PointEditPanel#2/LeftAdd");
        Assert.Equal("-100,-100;-40,-100;40,-100;100,-100", Points(P + "/Line"));
        // Typing moves the last point to 150,50, and the drag takes point 0 from (-100,-100) to
        // (-150,0), which panel #1's Input_x then shows.
        Do("click " + P + "/EditorPoint/3", "type " + P + "/PointEditPanel#2/Input_x 150", "type " + P + "/PointEditPanel#2/Input_y 50",
            "drag " + P + "/EditorPoint/0 -100 -100 -150 0");
        Assert.Equal("-150", Host.Find(P + "/PointEditPanel#1/Input_x").GetComponent<InputField>().text);
        // Destroy on point 1 removes -40,-100, leaving three points.
        Do("click " + P + "/EditorPoint/1", "click " + P + "/PointEditPanel#3/Destroy");
        Assert.Equal("-150,0;40,-100;150,50", Points(P + "/Line"));

        // vec stores the points as x|y pairs, each followed by '|'; loop 0 marks an open line.
        Assert.Equal("{\"root\":[{\"name\":\"Edit_Tips\",\"linepos\":\"0|0\",\"loop\":0,\"vec\":\"-150|0|40|-100|150|50|\"}]}", SaveAndReopen());
        Assert.Equal("-150,0;40,-100;150,50", Points(P + "/Line"));
        Place(P + "/EditorPoint/2", 150, 50, 0);
        // An open line of three points is drawn with two dotline segments.
        Assert.Equal(2, Count(P, "dotline(Clone)"));
    }

    [Fact]
    public void MountPointCentresMirrorsAndShowsItsFramesAngle()
    {
        const string P = "Edit_MountPoint(Clone)";
        // The Rotate handle, 90 above the centre at 120,40, is dragged to (20,40), straight left,
        // which shows 90 in the angle field.
        Open("click Add_MountPoint", "drag " + P + "/Editor_Fixation/Move 0 0 120 40", "drag " + P + "/Editor_Fixation/Rotate 120 130 20 40");
        Assert.Equal("90", Placeholder(P, "Input_Angle_01"));
        // After mirroring, the icon and the frame are both at -120,40 and both read angle 0.
        Do("click " + P + "/Mirroring");
        Place(P + "/ObjIcon", -120, 40, 0);
        Place(P + "/Editor_Fixation", -120, 40, 0);
        // Centered zeroes x, so the node is saved as 0|40 with no angle field at all.
        Do("click " + P + "/Centered");

        Assert.Equal("{\"root\":[{\"name\":\"Edit_MountPoint\",\"pos\":\"0|40\"}]}", SaveAndReopen());
        Place(P + "/ObjIcon", 0, 40, 0);
        // The rebuilt frame measures 100 by 100.
        Assert.Equal(new Vector2(100, 100), Rect(P + "/Editor_Fixation").sizeDelta);
    }

    [Fact]
    public void NoDrawResizesMirrorsAndTurns()
    {
        const string P = "Edit_NoDraw(Clone)";
        // The Size handle dragged to (250,100) gives 500 by 200; the move to 80,200 is mirrored to
        // -80,200, and the typed -30 is stored as 330.
        Open("click Add_NoDraw", "drag " + P + "/Editor_Fixation/Size 150 50 250 100", "drag " + P + "/Editor_Fixation/Move 0 0 80 200",
            "click " + P + "/Mirroring", "type " + P + "/Input_Angle_01 -30");

        Assert.Equal("{\"root\":[{\"name\":\"Edit_NoDraw\",\"size\":\"500|200\",\"pos\":\"-80|200\",\"rotate\":\"330\"}]}", SaveAndReopen());
        Place(P + "/ObjIcon", -80, 200, 330);
        Assert.Equal(new Vector2(500, 200), Rect(P + "/ObjIcon").sizeDelta);
        Assert.Equal("330", Placeholder(P, "Input_Angle_01"));
    }

    [Fact]
    public void RocketMovesTurnsAndCentres()
    {
        const string P = "Edit_Rocket(Clone)";
        // Centered zeroes only x, so 120,-35 becomes 0,-35; the typed -90 reads back as 270.
        Open("click Add_Rocket", "drag " + P + "/Editor_Fixation/Move 0 0 120 -35", "type " + P + "/Input_Angle_01 -90", "click " + P + "/Centered");
        Place(P + "/Editor_Fixation", 0, -35, 270);

        Assert.Equal("{\"root\":[{\"name\":\"Edit_Rocket\",\"pos\":\"0|-35\",\"rotate\":\"270\"}]}", SaveAndReopen());
        Place(P + "/ObjIcon", 0, -35, 270);
        Assert.Equal("270", Placeholder(P, "Input_Angle_01"));
    }

    [Fact]
    public void ATurnedFramesHandlesWorkAlongItsOwnAxes()
    {
        const string F = "Edit_NoDraw(Clone)/Editor_Fixation";
        // Turned 90, the frame's own axes are rotated, so the Size drag to world (-50,250) is
        // (250,50) along them, giving 500 by 100. The Move drag still places the icon at 10,20.
        Open("click Add_NoDraw", "type Edit_NoDraw(Clone)/Input_Angle_01 90", "drag " + F + "/Size -50 150 -50 250", "drag " + F + "/Move 0 0 10 20");
        RectTransform icon = Rect("Edit_NoDraw(Clone)/ObjIcon");
        Assert.Equal(500, icon.sizeDelta.x, 3);
        Assert.Equal(100, icon.sizeDelta.y, 3);
        Assert.Equal(new Vector2(10, 20), icon.anchoredPosition);

        // The Rotate handle now sits 90 to the left of the centre at 10,20; dragging it to
        // (10,-80), straight below, gives 180.
        Do("drag " + F + "/Rotate -80 20 10 -80");
        Assert.Equal(180, icon.localEulerAngles.z, 3);
        Assert.Equal("180", Placeholder("Edit_NoDraw(Clone)", "Input_Angle_01"));
    }

    [Fact]
    public void AHandWrittenTipsNodeWithoutLoopIsAClosedPath()
    {
        Open();
        // The file is overwritten after the level is open, and the Close and reopen that follow
        // build from it.
        File.WriteAllText(LevelFile, "{\"root\":[{\"name\":\"Edit_Tips\",\"vec\":\"0|0|100|0|100|100|\"}]}");
        Do("click Btn_Close", "click Content/0");
        // With no loop field the path is closed: three points give three dotline segments, and
        // Save writes loop 1.
        Assert.True(Host.Find("Edit_Tips(Clone)/Line").GetComponent<LineRenderer>().loop);
        Assert.Equal(3, Count("Edit_Tips(Clone)", "dotline(Clone)"));
        Assert.Contains("\"loop\":1,", SaveAndReopen());
    }

    [Fact]
    public void ATextOpensAtItsDraggedMaskAndAnUnselectedSpinesHandleSnapsBack()
    {
        // The text's mask is dragged to 30,-60 before its entry is picked. The spine is deselected
        // by adding a rocket before its handle is dragged.
        Open("click Add_TipsText", "drag Edit_TipsText(Clone)/dragmask 0 0 30 -60", "click Edit_TipsText(Clone)/TrackContent/0/btn_select",
            "click Add_Spine", "click Edit_Spine(Clone)/TrackContent/0/btn_select", "click Add_Rocket", "drag Edit_Spine(Clone)/Drag_Spine 0 0 120 -40");
        // The text opens at the mask's place, while the unselected spine's handle and instance
        // stay at 0,0.
        Place("Edit_TipsText(Clone)/text_01(Clone)/@1105", 30, -60, 0);
        Place("Edit_Spine(Clone)/Drag_Spine", 0, 0, 0);
        Place("Edit_Spine(Clone)/level_1(Clone)", 0, 0, 0);
    }
}
