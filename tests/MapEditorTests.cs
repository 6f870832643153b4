/*
 * Drives the level editor end to end through typed host commands. Each test starts the program,
 * types the temporary levels folder, opens list entry 0 and edits pieces. It then checks the JSON
 * written to MapConfig/level_1.json and the scene rebuilt when the level is opened again.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapEditorTests : Scene
{
    string LevelFile => Path.Combine(Dir, "MapConfig", "level_1.json");

    [Fact]
    public void PigIsAddedEditedSavedAndReopened()
    {
        // After the move to 120,40, Mirroring negates x, so the pig is saved at -120|40 with the
        // typed angle 30; Close then returns to the level list.
        Start("type InputPath " + Dir, "click Content/0", "click Add_Pig",
            "drag Edit_Pig(Clone)/Editor_Fixation/Move 0 0 120 40",
            "type Edit_Pig(Clone)/Input_Angle_01 30",
            "click Edit_Pig(Clone)/Mirroring", "click Btn_Save", "click Btn_Close");
        Assert.Equal("{\"root\":[{\"name\":\"Edit_Pig\",\"pos\":\"-120|40\",\"rotate\":\"30\"}]}", File.ReadAllText(LevelFile));
        Assert.Null(GameObject.Find("EditPreview(Clone)"));
        // Back on the list, entry 0's sp_icon holds a texture 270 pixels wide once the level has
        // been saved.
        Assert.Equal(270, Host.Find("Content/0/sp_icon").GetComponent<RawImage>().texture.width);

        Do("click Content/0");
        var icon = (RectTransform)Host.Find("Edit_Pig(Clone)/ObjIcon").transform;
        Assert.Equal(new Vector2(-120, 40), icon.anchoredPosition);
        Assert.Equal(30, icon.localEulerAngles.z, 3);
        // A piece rebuilt from the file comes back unselected, with its Editor_Fixation frame
        // hidden.
        Assert.False(Host.Find("Edit_Pig(Clone)/Editor_Fixation").activeSelf);
    }

    [Fact]
    public void PiecesAreSelectedAloneDeletedAndCopied()
    {
        Start("type InputPath " + Dir, "click Content/0", "click Add_Rocket", "click Add_MountPoint");
        // Only the newest piece keeps its frame shown: adding the mount point hid the rocket's.
        Assert.False(Host.Find("Edit_Rocket(Clone)/Editor_Fixation").activeSelf);
        Assert.True(Host.Find("Edit_MountPoint(Clone)/Editor_Fixation").activeSelf);

        Do("click Edit_Rocket(Clone)/btn_select");
        Assert.True(Host.Find("Edit_Rocket(Clone)/Editor_Fixation").activeSelf);
        Assert.False(Host.Find("Edit_MountPoint(Clone)/Editor_Fixation").activeSelf);

        // Copy duplicates the rocket moved to 50,60 and selects the copy, #2, while the original,
        // #1, loses its frame.
        Do("drag Edit_Rocket(Clone)/Editor_Fixation/Move 0 0 50 60", "click Edit_Rocket(Clone)/Copy");
        Assert.True(Host.Find("Edit_Rocket(Clone)#2/Editor_Fixation").activeSelf);
        Assert.False(Host.Find("Edit_Rocket(Clone)#1/Editor_Fixation").activeSelf);

        Do("click Edit_MountPoint(Clone)/btn_select", "click Edit_MountPoint(Clone)/DestroyLine", "click Btn_Save");
        // The mount point removed through DestroyLine is gone from the file, leaving the two
        // rockets at the same place in creation order.
        Assert.Equal("{\"root\":[{\"name\":\"Edit_Rocket\",\"pos\":\"50|60\",\"rotate\":\"0\"},{\"name\":\"Edit_Rocket\",\"pos\":\"50|60\",\"rotate\":\"0\"}]}", File.ReadAllText(LevelFile));
    }

    [Fact]
    public void NodesWithoutAnEditorAreKeptAsTheyAre()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(LevelFile));
        // Edit_Ball has no editor piece here, yet its node is not lost on Save; it is written
        // after the rebuilt mount point.
        File.WriteAllText(LevelFile, "{\"root\":[{\"name\":\"Edit_Ball\",\"linepos\":\"0|300\"},{\"name\":\"Edit_MountPoint\",\"pos\":\"10|20\"}]}");
        Start("type InputPath " + Dir, "click Content/0", "click Btn_Save");
        Assert.Equal("{\"root\":[{\"name\":\"Edit_MountPoint\",\"pos\":\"10|20\"},{\"name\":\"Edit_Ball\",\"linepos\":\"0|300\"}]}", File.ReadAllText(LevelFile));
    }

    [Fact]
    public void PreviewShowsTheEditedLevelAndEnds()
    {
        Start("type InputPath " + Dir, "click Content/0", "click Add_Pig",
            "drag Edit_Pig(Clone)/Editor_Fixation/Move 0 0 -80 100", "click Btn_Preview");
        Assert.Equal(new Vector2(-80, 100), ((RectTransform)Host.Find("EditPreview(Clone)/Object_Pig(Clone)/ObjIcon").transform).anchoredPosition);
        // Preview shows the pig at the dragged -80,100 while nothing has been written to disk.
        Assert.False(File.Exists(LevelFile));

        Do("click Btn_EndPreview");
        // Ending the preview destroys it and leaves the editor with the pig still in place.
        Assert.Null(GameObject.Find("EditPreview(Clone)"));
        Assert.NotNull(GameObject.Find("Edit_Pig(Clone)"));
    }
}
