// The data tables in Resources/Data, read by their readers as the login scene starts them; the
// stat events (Util.DoEvent) and the language choice that the texts follow.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class DataTests
{
    // The login scene's line for the readers; each reads its table in Start.
    static void ReadTables()
    {
        World.Reset();
        Engine.Apply(null, "add Data readItemData readdecorateItemData readLevelData readPropertityData readAllTextData otherInfo readSpaceData");
        Engine.Step();
    }

    [Fact]
    public void ReadersReadTheShippedTables()
    {
        ReadTables();
        itemDataList items = readItemData.itemDataList;
        Assert.Equal(new[] { 10001, 10002, 10003 }, items["itemType", E_itemType.食物.ToString()].ConvertAll(x => x.itemID));
        Assert.Equal(new[] { 20001, 20002 }, items["itemType", E_itemType.药水.ToString()].ConvertAll(x => x.itemID));
        itemData free = items["itemID", "10001"][0];
        Assert.Equal(E_effectProperity1.饱食值, free.effectProperity1);
        Assert.Equal(20, free.effectProperityValue1);
        Assert.Equal(99, free.PileAmount);
        Assert.Equal(10, free.GoldPrice);
        // The SAVE row makes ITEM's fields.
        var itemType = readXML.AddITEMType();
        Assert.Equal(2, itemType.Count);
        Assert.Equal("int", itemType["itemID"]);
        Assert.Equal("int", itemType["itemCount"]);

        decorateitemDataList decs = readdecorateItemData.itemDataList;
        Assert.Equal(3, decs.Count);
        Assert.Equal("花盆", decs["itemID", "30001"][0].itemName);
        Assert.Equal(100, decs["itemID", "30001"][0].GoldPrice);
        Assert.Equal(10, decs["itemID", "30003"][0].GemPrice);

        Assert.Equal(new ArrayList { "10002|2", "10003|1", "30001|30001", "null" }, readLevelData.getInfo(2));
        Assert.Equal(new ArrayList { -1, 0, 2, 2, -1, 5 }, readPropertityData.getInfo((int)eventname.点台灯));
        foreach (eventname e in Enum.GetValues(typeof(eventname)))
            Assert.NotNull(readPropertityData.getInfo((int)e));

        var room6 = readSpaceData.spaceDataInfo["6"];
        Assert.Equal("float", room6[1]["type"]);
        Assert.Equal("20", room6[1]["宽"]);
        Assert.Equal("8", room6[3]["高度"]);

        string[] line6 = Resources.Load<TextAsset>("Data/cqpipiminigamejiangli").text.Split('\n')[6].Split('\t');
        Assert.Equal(100, int.Parse(line6[1]));
        Assert.Equal(500, int.Parse(line6[2]));
    }

    [Fact]
    public void TextsComeInEachTablesLanguages()
    {
        ReadTables();
        Assert.Equal(new[] { "Chinese", "English", "Japanese" }, otherInfo.allCountry);
        Assert.Equal(new[] { "Chinese", "English", "Japanese" }, readAllTextData.allCountry);
        GameManager.CurLanguage = "Chinese";
        Assert.Equal("开始游戏", otherInfo.getInfo(1));
        Assert.Equal("金币不足", readAllTextData.getInfo(3));
        GameManager.CurLanguage = "English";
        Assert.Equal("Start", otherInfo.getInfo(1));
        Assert.Equal("Not enough coins", readAllTextData.getInfo(3));
        // A missing text id or language gives an empty text.
        Assert.Equal(string.Empty, otherInfo.getInfo(999));
        Assert.Equal(string.Empty, readAllTextData.getInfo(999));
        GameManager.CurLanguage = "French";
        Assert.Equal(string.Empty, otherInfo.getInfo(1));
    }

    [Fact]
    public void EmptyAndZeroCellsAndMissingRows()
    {
        ReadTables();
        // Level 1 has empty ids, level 3 "0" ids: both keep their slot as "null".
        Assert.Equal(new ArrayList { "null", "null", "null", "null" }, readLevelData.getInfo(1));
        Assert.Equal(new ArrayList { "10001|3", "null", "null", "null" }, readLevelData.getInfo(3));
        Assert.Null(readLevelData.getInfo(99));
        Assert.Null(readPropertityData.getInfo(99));
        // Empty event cells count 0.
        Assert.Equal(new ArrayList { 0, 5, 0, 0, 0, 10 }, readPropertityData.getInfo((int)eventname.清理垃圾一次));
        // Empty and "0" numeric/enum cells give 0.
        itemData food = readItemData.itemDataList["itemID", "10002"][0];
        Assert.Equal(0, food.GemPrice);
        Assert.Equal(E_equipPos.无, food.equipPos);
        Assert.Equal(0, readItemData.itemDataList["itemID", "10001"][0].useLevelLimitLow);
        Assert.Equal(E_effectProperity2.无, readItemData.itemDataList["itemID", "10001"][0].effectProperity2);
    }

    [Fact]
    public void DoEventAddsTheEventsValues()
    {
        World.Reset();
        Avatar avatar = World.StartGame();
        avatar.level = 1; avatar.exp = 0;
        avatar.eat = 50; avatar.healthy = 50; avatar.sleep = 50; avatar.happy = 50; avatar.shit = 50;

        // 点台灯: -1, 0, 2, 2, -1 scaled by the multiple; exp 5 as given.
        Util.DoEvent(avatar, eventname.点台灯, 2.5f);
        Assert.Equal(new[] { 48, 50, 55, 55, 48, 5 }, new[] { avatar.eat, avatar.healthy, avatar.sleep, avatar.happy, avatar.shit, avatar.exp });

        // 清理垃圾一次 is outside the plain list: its 10 is a percentage of 0.8 × the level's max exp.
        avatar.exp = 0;
        Util.DoEvent(avatar, eventname.清理垃圾一次, 1);
        Assert.Equal((int)Math.Ceiling(10 * 0.01f * avatar.getCru_Level_MaxExpValue() * 0.8f), avatar.exp);

        // From level 4 on every event's exp is such a percentage.
        avatar.level = 4; avatar.exp = 0;
        Util.DoEvent(avatar, eventname.点台灯, 1);
        Assert.Equal((int)Math.Ceiling(5 * 0.01f * avatar.getCru_Level_MaxExpValue() * 0.8f), avatar.exp);

        // An event with no row changes nothing.
        Util.DoEvent(avatar, (eventname)99, 1);
        Assert.Equal(57, avatar.happy);
    }

    [Fact]
    public void LanguageIsPickedAndTextShowFollowsASwitch()
    {
        SystemLanguage system = Application.systemLanguage;
        try
        {
            // A saved choice wins over the system language.
            World.Reset();
            Application.systemLanguage = SystemLanguage.English;
            PlayerPrefs.SetInt("passNewPlayer", 1);
            PlayerPrefs.SetString("language", "Japanese");
            Engine.LoadScene("login");
            Engine.Step(2);
            Assert.Equal("Japanese", GameManager.CurLanguage);

            // A new player gets the system language; Chinese variants are Chinese, others English.
            World.Reset();
            Application.systemLanguage = SystemLanguage.ChineseTraditional;
            Engine.LoadScene("login");
            Engine.Step(2);
            Assert.Equal("Chinese", GameManager.CurLanguage);
            World.Reset();
            Application.systemLanguage = SystemLanguage.French;
            Engine.LoadScene("login");
            Engine.Step(2);
            Assert.Equal("English", GameManager.CurLanguage);

            Engine.Apply(null, "add Canvas/title RectTransform Text TextShow");
            Engine.Apply(null, "set Canvas/title TextShow.textID 1");
            Engine.Step(2);
            Text title = Engine.Find("Canvas/title").GetComponent<Text>();
            Assert.Equal("Start", title.text);
            GameManager.CurLanguage = "Japanese";
            Engine.Step(2);
            Assert.Equal("スタート", title.text);
            Assert.Equal("Japanese", PlayerPrefs.GetString("language"));
        }
        finally { Application.systemLanguage = system; }
    }
}
