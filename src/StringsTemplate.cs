/*
 * Keeps display strings in one static table keyed by codes such as "@1001", filled lazily in
 * Chinese or English and queried by exact key or by key prefix. Dic fills msData the first time
 * any method runs, picking the language once from the settings asset, and returns the shared
 * table. Lis and Tem both call Dic first, so callers never need a separate setup call. Tem joins
 * its arguments with ":" and does one exact dictionary lookup, while Lis turns them into a
 * ":"-terminated prefix and scans every entry. msIsInit and msData are the only shared state, and
 * nothing in this class resets either, so the language chosen on first use stays in force
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 多语言
/// </summary>
public class StringsTemplate
{
    /// <summary>
    /// Dic sets this to the same string the entry is stored under in msData, so an entry returned
    /// by Lis or Tem still carries its own lookup key.
    /// </summary>
    public string key;
    /// <summary>
    /// The string for the language picked when the table was filled. It may hold "\n" line breaks
    /// or a {0} composite-format item, so it is not always ready to show as is.
    /// </summary>
    public string text;

    /// <summary>
    /// 通过关键字查找语言数据数组
    /// </summary>
    /// <param name="keys">Keys.</param>
    public static List<StringsTemplate> Lis(params object[] keys)
    {
        // Called only for its side effect of filling msData on first use. The returned dictionary
        // is ignored because it is the same static object scanned below.
        Dic();

        // Each argument is turned into text and followed by ":", so Lis("@1001") builds "@1001:"
        // and Lis("a", 5) builds "a:5:". With no arguments the prefix stays empty. A null argument
        // makes o.ToString() throw a NullReferenceException.
        string key = string.Empty;
        foreach (object o in keys)
        {
            key = key + o.ToString() + ":";
        }
        // A new list is made on every call, so a caller gets an empty list, not null, when nothing
        // matches and may change the list freely.
        List<StringsTemplate> list = new List<StringsTemplate>();

        // Every entry is visited, so the cost grows with the table size. Results come back in the
        // dictionary's enumeration order, not sorted by key.
        foreach (KeyValuePair<string, StringsTemplate> kv in msData)
        {
            // A ":" is added to the stored key before comparing, so matches only happen on whole
            // ":"-separated parts. For example, "@1001:" starts with the prefix "@1001:" and
            // matches, but the prefix "@10:" fails because "@1001:" has "0" where the prefix has
            // ":". An empty prefix matches every entry, so Lis() returns the whole table.
            if ((kv.Key.ToString() + ":").StartsWith(key))
            {
                // The list holds the same instances that msData holds. Changing key or text
                // through a returned entry changes what later Tem and Lis calls see.
                list.Add(kv.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// 加载数据表（多语言项）
    /// </summary>
    public static Dictionary<string, StringsTemplate> Dic()
    {
        // This guard makes the fill run only once. Every later call skips straight to returning
        // the table that already exists.
        if (!msIsInit)
        {
            // The flag is set before any entry is added, so a later call never runs the fill
            // again, even if this run stops partway. Nothing here clears msData, so changing the
            // language setting later does not reload the texts.
            msIsInit = true;
            StringsTemplate tSt;
            // Reads the Language value from the settings asset through the reader's static
            // ScriptableObject property and lowercases its name. This is done once per fill, so
            // only the setting at the moment of first use counts.
            string language = TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language.ToString().ToLower();
            // Only a Language whose name lowercases to "chinese" picks the Chinese texts. Every
            // other value falls through to the English branch.
            if(language=="chinese")
            {
                // A new instance is made for each entry. If one object were reused, every key
                // would point at it and show only the last text written.
                tSt = new StringsTemplate();
                tSt.key = "@1001";
                tSt.text = "点击开始";
                // Dictionary.Add throws ArgumentException on a key that is already present, so
                // every key within one branch must be unique. Texts may repeat, as "@1005" and
                // "@1022" show.
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1002";
                tSt.text = "你在这里！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1003";
                tSt.text = "即将开放！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1004";
                tSt.text = "请先通过上一关！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1005";
                tSt.text = "下一关";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1006";
                tSt.text = "重新开始";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1007";
                tSt.text = "完成";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1008";
                tSt.text = "一款有趣的游戏 #捣蛋球球! 快来一起玩吧!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1009";
                // The {0} item is the slot for the value that goes into this text. The English
                // entry under the same key also has exactly one {0}, so the same format argument
                // fits either language.
                tSt.text = "关卡 {0}";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1010";
                // The "\n" forces a line break in the displayed text. The English entry for this
                // key puts its break in a different place, because each branch sets its own
                // breaks.
                tSt.text = "广告还未就绪，\n请稍后再试！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1011";
                tSt.text = "似乎网络出问题了，请重连后再试！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1012";
                tSt.text = "画一条线，让小球砸醒他!";
                msData.Add(tSt.key, tSt);


                tSt = new StringsTemplate();
                tSt.key = "@1013";
                tSt.text = "进度条表示画笔的墨水量，\n使用越少，越容易获得3星。";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1014";
                tSt.text = "当你无法通关或者无法获得3星时，可以点击“提示”按钮来获得提示。";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1015";
                tSt.text = "排行榜";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1016";
                tSt.text = "点赞";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1017";
                tSt.text = "分享";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1018";
                tSt.text = "恢复购买";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1019";
                tSt.text = "提示";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1020";
                tSt.text = "免费\n奖励";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1021";
                tSt.text = "再转一次";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1022";
                tSt.text = "下一关";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1023";
                tSt.text = "超级优惠包";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1024";
                tSt.text = "限时促销";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1025";
                // Amounts such as 5000 are written into the texts themselves. Changing a number in
                // one branch does not change the matching entry in the other branch.
                tSt.text = "5000\n金币";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1026";
                tSt.text = "5\n提示";
                msData.Add(tSt.key, tSt);


                tSt = new StringsTemplate();
                tSt.key = "@1027";
                tSt.text = "移除\n广告";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1028";
                tSt.text = "立即获得";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1029";
                tSt.text = "设置";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1030";
                tSt.text = "暂停";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1031";
                // Price and amount strings like this one are identical literals in both branches,
                // so they do not change with the language. Two keys can hold the same price text,
                // as "@1031" and "@1036" do.
                tSt.text = "$ 4.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1032";
                tSt.text = "$ 9.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1033";
                tSt.text = "+900";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1034";
                tSt.text = "$ 0.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1035";
                tSt.text = "+5000";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1036";
                tSt.text = "$ 4.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1037";
                tSt.text = "+11000";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1038";
                tSt.text = "$ 9.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1039";
                tSt.text = "+24000";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1040";
                tSt.text = "$ 19.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1041";
                tSt.text = "+100";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1042";
                tSt.text = "100";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1043";
                tSt.text = "小心掉下来的黄色球！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1044";
                tSt.text = "小心红色块，\n不要撞到它！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1045";
                tSt.text = "学会掌握平衡！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1046";
                tSt.text = "试试绿色的方块，\n能弹多高！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1047";
                tSt.text = "你需要看准机会！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1048";
                tSt.text = "等它转到合适的角度！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1049";
                tSt.text = "免费";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1050";
                tSt.text = "收集所有的三颗星";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1051";
                tSt.text = "跳过";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1052";
                tSt.text = "收集";
                msData.Add(tSt.key, tSt);


                tSt = new StringsTemplate();
                tSt.key = "@1053";
                tSt.text = "网格区域不能划线";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1054";
                tSt.text = "从一个传送门进去，从另一个出来。";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1055";
                tSt.text = "新手教程";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1056";
                tSt.text = "新增关卡";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1057";
                tSt.text = "复制";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1058";
                tSt.text = "删除";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1059";
                tSt.text = "结束编辑";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1060";
                tSt.text = "预览";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1061";
                tSt.text = "适配预览";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1062";
                tSt.text = "是否为引导关";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1063";
                tSt.text = "功能\n块";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1064";
                tSt.text = "其他";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1065";
                tSt.text = "以下是引导内容";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1066";
                tSt.text = "保存关卡";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1067";
                tSt.text = "退出并保存";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1068";
                tSt.text = "退出不保存";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1069";
                tSt.text = "退出前确认是否保存";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1070";
                tSt.text = "角度";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1071";
                tSt.text = "角度_01";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1072";
                tSt.text = "角度_02";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1073";
                tSt.text = "墨水量:";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1074";
                tSt.text = "结束预览";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1075";
                tSt.text = "1星";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1076";
                tSt.text = "2星";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1077";
                tSt.text = "3星";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1078";
                tSt.text = "请先输入关卡保存路径";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1079";
                tSt.text = "路径错误";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1080";
                tSt.text = "左边加点";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1081";
                tSt.text = "右边加点";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1082";
                tSt.text = "删除";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1083";
                tSt.text = "关闭UI";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1084";
                tSt.text = "宽度调整";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1085";
                tSt.text = "方向";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1086";
                tSt.text = "速度";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1087";
                tSt.text = "注意风的方向";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1088";
                tSt.text = "镜像";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1089";
                tSt.text = "居中";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1090";
                tSt.text = "火箭可以带走很多东西";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1091";
                tSt.text = "小心被带走！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1092";
                tSt.text = "可以把线固定在吸附点上";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1093";
                tSt.text = "以下是功能元件";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1094";
                tSt.text = "图片";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1095";
                tSt.text = "预制体";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                // Keys are not all numeric. "@TestA" and "@TestB" sit between "@1095" and "@1096"
                // in both branches and are looked up like any other key.
                tSt.key = "@TestA";
                tSt.text = "A组是默认组";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@TestB";
                tSt.text = "B组是难度测试组";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1096";
                tSt.text = "金币数";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1097";
                tSt.text = "开始";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1098";
                tSt.text = "解锁";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1099";
                tSt.text = "下一关";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1100";
                tSt.text = "过关";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1101";
                tSt.text = "即将上线";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1102";
                // The missing star count is filled into {0}. Keep the item in both languages so
                // callers can format either text the same way.
                tSt.text = "还需{0}个星星解锁新的关卡";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1103";
                tSt.text = "新的关卡即将上线!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1104";
                tSt.text = "解锁此关需要先完成之前的关卡";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1105";
                tSt.text = "让金币从画的线上滚进存钱罐。";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1106";
                tSt.text = "画线接住下落的存钱罐。";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1107";
                tSt.text = "下落的块会挡住金币。";
                msData.Add(tSt.key, tSt);

            }
            else
            {
                // The fallback branch defines the same keys as the Chinese branch. A key added to
                // only one branch would make Tem return null for it in the other language.
                tSt = new StringsTemplate();
                tSt.key = "@1001";
                tSt.text = "Tap to start";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1002";
                tSt.text = "You are here！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1003";
                tSt.text = "COMING SOON";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1004";
                tSt.text = "Pass The Previous Level To Unlock！";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1005";
                tSt.text = "NEXT LEVEL";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1006";
                tSt.text = "RETRY";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1007";
                tSt.text = "FINISH";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1008";
                tSt.text = "I am playing #Bad Balls! Let's play together!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1009";
                // Same key and {0} slot as the Chinese "@1009" entry, so one format call works no
                // matter which branch filled the table.
                tSt.text = "LEVEL {0}";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1010";
                tSt.text = "Ads are not ready yet.\nPlease try again in a few seconds.";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1011";
                tSt.text = "Internet connection lost, please check it out and try again.";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1012";
                tSt.text = "Draw a line and let the ball awaken him!";
                msData.Add(tSt.key, tSt);


                tSt = new StringsTemplate();
                tSt.key = "@1013";
                tSt.text = "The progress bar shows the usage of the ink, \nthe less you use, the easier you can get 3 stars.";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1014";
                tSt.text = "If you fail to complete a level or you can't get 3 stars, tap the hint button!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1015";
                tSt.text = "LEADERBORD";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1016";
                tSt.text = "RATE US";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1017";
                tSt.text = "SHARE";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1018";
                tSt.text = "RESTORE PURCHASE";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1019";
                tSt.text = "HINT";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1020";
                tSt.text = "FREE\nPRIZE";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1021";
                tSt.text = "SPIN AGAIN";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1022";
                tSt.text = "NEXT LEVEL";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1023";
                tSt.text = "Super Gift";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1024";
                tSt.text = "limited-time offer";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1025";
                tSt.text = "5000\ncoins";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1026";
                tSt.text = "5\nhints";
                msData.Add(tSt.key, tSt);


                tSt = new StringsTemplate();
                tSt.key = "@1027";
                tSt.text = "Remove\nADS";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1028";
                tSt.text = "Get Now";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1029";
                tSt.text = "SETTING";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1030";
                tSt.text = "PAUSE";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1031";
                tSt.text = "$ 4.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1032";
                tSt.text = "$ 9.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1033";
                tSt.text = "+900";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1034";
                tSt.text = "$ 0.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1035";
                tSt.text = "+5000";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1036";
                tSt.text = "$ 4.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1037";
                tSt.text = "+11000";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1038";
                tSt.text = "$ 9.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1039";
                tSt.text = "+24000";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1040";
                tSt.text = "$ 19.99";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1041";
                tSt.text = "+100";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1042";
                tSt.text = "100";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1043";
                tSt.text = "Watch out for the dropping yellow balls!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1044";
                tSt.text = "Be careful with the red blocks，\ndon't hit them!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1045";
                tSt.text = "Learn to balance!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1046";
                tSt.text = "Try the green blocks, \nhow far they can go?";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1047";
                tSt.text = "You need to seize the opportunity!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1048";
                tSt.text = "Wait for the right angle!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1049";
                tSt.text = "FREE";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1050";
                tSt.text = "COLLECT ALL 3 STARS?";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1051";
                tSt.text = "SKIP";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1052";
                tSt.text = "COLLECT";
                msData.Add(tSt.key, tSt);


                tSt = new StringsTemplate();
                tSt.key = "@1053";
                tSt.text = "Can not Draw a line in the Grid Zone";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1054";
                tSt.text = "Go in one portal and get out from another.";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1055";
                tSt.text = "Tutorial";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1056";
                tSt.text = "Add New Level";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1057";
                tSt.text = "Copy";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1058";
                tSt.text = "Delete";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1059";
                tSt.text = "End editting";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1060";
                tSt.text = "Preview";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1061";
                tSt.text = "Adaptation Preview";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1062";
                tSt.text = "Tutorial or not";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1063";
                tSt.text = "Functional\nblock";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1064";
                tSt.text = "Other";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1065";
                tSt.text = "Following\nis tutorial\ncontents";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1066";
                tSt.text = "Save level";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1067";
                tSt.text = "Exit & save";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1068";
                tSt.text = "Exit without saveing";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1069";
                tSt.text = "Please confirm \nsaving before exiting";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1070";
                tSt.text = "Angle";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1071";
                tSt.text = "Angle_01";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1072";
                tSt.text = "Angle_02";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1073";
                tSt.text = "Ink:";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1074";
                tSt.text = "Quit preview";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1075";
                tSt.text = "1Star";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1076";
                tSt.text = "2Stars";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1077";
                tSt.text = "3Stars";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1078";
                tSt.text = "Please enter output location first";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1079";
                tSt.text = "Location error";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1080";
                tSt.text = "Add a point on left";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1081";
                tSt.text = "Add a point on right";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1082";
                tSt.text = "Delete";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1083";
                tSt.text = "Turn off UI";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1084";
                tSt.text = "Adjust\nthe width";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1085";
                tSt.text = "Direction";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1086";
                tSt.text = "Speed";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1087";
                tSt.text = "Be carefully of the airflow direction!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1088";
                tSt.text = "Mirror";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1089";
                tSt.text = "Center";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1090";
                tSt.text = "Rockets can take something away";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1091";
                tSt.text = "Watch out for being taken away";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1092";
                tSt.text = "You can stick a line to the fixed point";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1093";
                tSt.text = "Following is Functional components";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1094";
                tSt.text = "Images";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1095";
                tSt.text = "Prefabs";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@TestA";
                tSt.text = "Group A Easy";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@TestB";
                tSt.text = "Group B Hard";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1096";
                tSt.text = "Coins";
                msData.Add(tSt.key, tSt);


                tSt = new StringsTemplate();
                tSt.key = "@1097";
                tSt.text = "START";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1098";
                tSt.text = "TO UNLOCK";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1099";
                tSt.text = "NEXT";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1100";
                tSt.text = "COMPLETE";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1101";
                tSt.text = "COMING SOON";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1102";
                // English counterpart of the Chinese "@1102" text. It keeps the single {0} slot
                // that the Chinese text uses for the same value.
                tSt.text = "You need another {0} Star to unlock new levels.";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1103";
                tSt.text = "New levels coming soon!";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1104";
                tSt.text = "Complete previous levels to unlock.";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1105";
                tSt.text = "Draw a line to save the coins into the piggy bank.";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1106";
                tSt.text = "Draw a line to hold the piggy bank.";
                msData.Add(tSt.key, tSt);

                tSt = new StringsTemplate();
                tSt.key = "@1107";
                tSt.text = "Coins may be warded off by the dropped block.";
                msData.Add(tSt.key, tSt);
                
            }
        }
        // Returns the shared static dictionary itself, not a copy. Entries a caller adds or
        // removes through it show up in every later Lis and Tem call.
        return msData;
    }

    /// <summary>
    /// 通过关键字查找多语言项
    /// </summary>
    public static StringsTemplate Tem(params object[] keys)
    {
        // Fills the table on first use, just as Lis does, so Tem works even when it is the first
        // call into the class.
        Dic();
        // The first argument seeds the key. With no arguments keys[0] throws
        // IndexOutOfRangeException, and a null first argument throws NullReferenceException.
        StringBuilder sb = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            // Each argument after the first is added after a ":" separator. For example,
            // Tem("@1001") looks up "@1001" and Tem("a", 2) looks up "a:2". This matches the way
            // Lis splits keys into parts, except that Tem adds no trailing ":".
            for (int i = 1; i < keys.Length; i++)
            {
                sb.Append(":").Append(keys[i].ToString());
            }
        }
        StringsTemplate mSt;
        // This is an exact, single lookup with no prefix matching. Only an entry whose whole key
        // equals the joined string is found.
        if (msData.TryGetValue(sb.ToString(), out mSt))
        {
            return mSt;
        }
        // A key that is not in the table gives null, not an exception, so callers must check the
        // result before reading text.
        return null;
    }
    /// <summary>
    /// One static table is shared by every caller and by derived classes, created when the type is
    /// first set up so it is never null here. It starts empty until Dic fills it.
    /// </summary>
    protected static Dictionary<string, StringsTemplate> msData = new Dictionary<string, StringsTemplate>();
    /// <summary>
    /// This flag stays false until the first Dic call and then stays true for as long as the type
    /// is loaded. Nothing in this class sets it back.
    /// </summary>
    protected static bool msIsInit = false;

}
