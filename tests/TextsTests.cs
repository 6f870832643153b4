/*
 * Tests the StringsTemplate string table and the Common helpers built on it, looking entries up by
 * "@" keys. Each language test first calls Table.Reload, which writes a language into the setting
 * asset and empties the cached data and the init flag. The Chinese test puts English back in a
 * finally block, so the changed setting does not outlast that test even when its assertion fails.
 */
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextsTests : Scene
{
    /// <summary>Lets a test reload the table after changing the language setting.</summary>
    class Table : StringsTemplate
    {
        public static void Reload(SystemLanguage language)
        {
            IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language = language;
            msData.Clear();
            msIsInit = false;
        }
    }

    [Fact]
    public void EnglishTextsAndLookups()
    {
        Table.Reload(SystemLanguage.English);
        Assert.Equal("LEVEL {0}", StringsTemplate.Tem("@1009").text);
        Assert.Single(StringsTemplate.Lis("@1001"));
        // "@10" is not itself an entry, so the list comes back empty.
        Assert.Empty(StringsTemplate.Lis("@10"));
        // An unknown key gives null rather than throwing.
        Assert.Null(StringsTemplate.Tem("@9999"));
        Assert.Equal("Location error", Common.GetString("@1079"));

        var root = new GameObject("root");
        // The label is parented under root so that FindComponent can find it by name below root.
        new GameObject("lb_title").AddComponent<Text>().transform.parent = root.transform;
        // The template "LEVEL {0}" gets "1-10" in its slot, which gives the "LEVEL 1-10" checked
        // below.
        Common.SetString(root, "lb_title", "@1009", "1-10");
        Assert.Equal("LEVEL 1-10", WJUtils.FindComponent<Text>(root, "lb_title").text);
    }

    [Fact]
    public void ChineseWhenTheSettingSaysChinese()
    {
        Table.Reload(SystemLanguage.Chinese);
        try
        {
            Assert.Equal("关卡 {0}", StringsTemplate.Tem("@1009").text);
        }
        finally
        {
            Table.Reload(SystemLanguage.English);
        }
    }

    [Fact]
    public void TheShippedSettingIsEnglish()
    {
        Assert.Equal(SystemLanguage.English, Resources.Load<SettingAsset>("SettingAsset").Language);
    }
}
