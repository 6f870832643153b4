/*
 * Drives the level list screen through host commands such as typing a folder into InputPath,
 * clicking and waiting, then checks objects found by path and the console Output. Each test opens
 * with Start and goes on with Do, and a second Start shows which values outlast a restart.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelListTests : Scene
{
    static string TextOf(string path) => Host.Find(path).GetComponent<Text>().text;

    [Fact]
    public void FolderIsMadeKeptAndAnEmptyEntryRefused()
    {
        Start("type InputPath " + Dir);
        Assert.True(Directory.Exists(Path.Combine(Dir, "MapConfig")));
        Assert.True(Directory.Exists(Path.Combine(Dir, "MapBrief")));
        // The stored config path is the typed folder plus /MapConfig/, trailing slash included.
        Assert.Equal(Dir + "/MapConfig/", EditMapLis.MapConfig);

        Start("type InputPath \"\"");
        Assert.Contains("Error: Location error", Output.ToString());
        // After the restart the field still holds Dir, so the empty entry changed nothing and the
        // earlier folder, MapBrief path included, was kept.
        Assert.Equal(Dir, Host.Find("InputPath").GetComponent<InputField>().text);
        Assert.Equal(Dir + "/MapBrief/", EditMapLis.MapBrief);
    }

    [Fact]
    public void LevelsShowInGroupsOfTenWithThumbnails()
    {
        Directory.CreateDirectory(Path.Combine(Dir, "MapBrief"));
        File.WriteAllBytes(Path.Combine(Dir, "MapBrief", "level_2.png"), new Texture2D(64, 48).EncodeToPNG());
        Start("type InputPath " + Dir, "wait 0.2");
        Assert.Equal("LEVEL 1-10", TextOf("Content/lb_title#1"));
        Assert.Equal("LEVEL 11-20", TextOf("Content/lb_title#2"));
        // Levels count from 1 and entries from 0, so level_2.png belongs to Content/1.
        Assert.Equal("LEVEL 2", TextOf("Content/1/lb_name"));
        Assert.Equal(64, Host.Find("Content/1/sp_icon").GetComponent<RawImage>().texture.width);
        Assert.Null(Host.Find("Content/0/sp_icon").GetComponent<RawImage>().texture);
        // Each later entry sits lower, with a smaller local y.
        Assert.True(Host.Find("Content/1").transform.localPosition.y < Host.Find("Content/0").transform.localPosition.y);

        Texture old = Host.Find("Content/1/sp_icon").GetComponent<RawImage>().texture;
        Do("type InputPath " + Dir);
        // Typing the same folder again must leave the earlier thumbnail testing false and give the
        // entry a texture again.
        Assert.False(old);
        Assert.True(Host.Find("Content/1/sp_icon").GetComponent<RawImage>().texture);
    }

    [Fact]
    public void TenAddedLevelsOutlastARestartAndTheListScrollsToThem()
    {
        Start("click btn_update", "wait 1.5");
        Assert.Equal("LEVEL 30", TextOf("Content/29/lb_name"));
        Assert.Equal("LEVEL 21-30", TextOf("Content/lb_title#3"));
        // With ten more levels the last index is 29; the list must scroll to entry 20, its y
        // matching minus that entry's y to two decimal places.
        Assert.Equal(-Host.Find("Content/20").transform.localPosition.y, Host.Find("Content").transform.localPosition.y, 2);

        // A restart with no commands still lists LEVEL 30, so the added levels were saved.
        Start();
        Assert.Equal("LEVEL 30", TextOf("Content/29/lb_name"));
    }

    [Fact]
    public void ALevelOpensOnlyWithAFolderAndClosesBackToTheList()
    {
        Start("click Content/0");
        Assert.Contains("Error: Please enter output location first", Output.ToString());
        Assert.Null(GameObject.Find("Edit_MapEditor(Clone)"));

        Do("type InputPath " + Dir, "click Content/0");
        Assert.False(Host.Find("EditMapLis(Clone)").activeSelf);
        Assert.NotNull(GameObject.Find("Edit_MapEditor(Clone)"));

        Do("click Btn_Close");
        Assert.True(Host.Find("EditMapLis(Clone)").activeSelf);
        Assert.Null(GameObject.Find("Edit_MapEditor(Clone)"));
    }
}
