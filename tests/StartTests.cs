/*
 * Tests the game's startup code (item table loading, the title menu, new-game setup and the
 * opening event) by building GameObjects in code and advancing them frame by frame with Host.Step.
 * Results are read from Game's static fields (ItemList, gameSwitch, gSemeraInfo) and from Host's
 * record of level loads and quit requests. Parallel runs are turned off and Host.Clear runs before
 * each test, so state from one test does not leak into the next.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 代役のエンジンは場面を一つしか持たないので、テストは順に走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 起動の仕事：アイテム表の読込、タイトルメニュー、新しいゲーム、オープニング
/// </summary>
public class StartTests {

    public StartTests()
    {
        // xUnit creates a new instance for every test, so this reset runs before each one.
        Host.Clear();
    }

    private static void LoadItems()
    {
        // Only the CSV name is set here; the following Step runs a frame, and in that frame
        // InitGames fills Game.ItemList.
        new GameObject("Init").AddComponent<InitGames>().ItemScriptCsvName = "ItemData";
        Host.Step();
    }

    // 新しいゲームの主人公（セメラ、HP 30、SP 10、攻撃 5、防御 3、Lv 2、経験 150）
    internal static void NewHeroine()
    {
        PlayerInitInfoSet insInit = new GameObject("PlayerInit").AddComponent<PlayerInitInfoSet>();
        insInit.strCharMame = "セメラ";
        insInit.intDefaultHp = 30;
        insInit.intDefaultSp = 10;
        insInit.intDefaultAttack = 5;
        insInit.intDefaultDeffence = 3;
        insInit.intDefaultLv = 2;
        insInit.intDefaultExp = 150;
    }

    [Fact]
    public void InitGamesPutsEveryRowOfTheItemTableIntoItemList()
    {
        LoadItems();

        string[] rows = File.ReadAllLines(Path.Combine(Host.resourcesPath, "CsvData/ItemData.csv"));
        // Equal counts mean every line of the file becomes one item, so the table has no header
        // row.
        Assert.Equal(rows.Length, Game.ItemList.Count);
        string[] bow = rows[9].Split(',');
        Common.typeItemParams item = Game.ItemList[9];
        // The item id is the row index: row 9 becomes the item with id 9.
        Assert.Equal(9, item.intId);
        Assert.Equal(bow[0], item.strName);
        Assert.Equal(bow[1], item.strItemInfo);
        // Columns 2 to 7 map, in this order, to max HP, max SP, max AP, attack, defence and the
        // extra value.
        Assert.Equal(new[] { bow[2], bow[3], bow[4], bow[5], bow[6], bow[7] },
            new[] { item.intAddMaxHp, item.intAddMaxSp, item.intMaxAp, item.intAddAtt, item.intAddDef, item.intEtcAdd }
                .Select(v => v.ToString()));
        Assert.Equal(bow[8], item.strAttri);
        Assert.Equal(new[] { bow[9], bow[10], bow[11], bow[12] },
            new[] { item.intMoney, item.intSpUsePoint, item.intAirWay, item.intNowAp }.Select(v => v.ToString()));
        // Row 9 has an air-way value of 1, which the new-game test relies on when it expects the
        // air-way weapon icon.
        Assert.Equal(1, item.intAirWay);
        // The no-weapon entry uses -1 as its max AP.
        Assert.Equal(-1, Game.ItemList[Common.WEPON_NONE_ID].intMaxAp);
    }

    private static Text Label(GameObject insUI, string strName, float y)
    {
        GameObject insLabel = new GameObject(strName);
        // The tag is set to the same string as the name.
        insLabel.tag = strName;
        insLabel.transform.SetParent(insUI.transform);
        insLabel.transform.position = new Vector3(0, y, 0);
        // With an x scale of 4, the BoxCollider gives the label a wide area that a click can hit.
        insLabel.transform.localScale = new Vector3(4, 1, 1);
        insLabel.AddComponent<BoxCollider>();
        return insLabel.AddComponent<Text>();
    }

    private static void ClickAt(float y)
    {
        // The click is made at a vertical offset of y from the screen centre, matching the world y
        // passed to Label.
        Host.Click(new Vector3(Screen.width / 2, Screen.height / 2 + y, 0));
        Host.Step();
    }

    [Fact]
    public void TitleMenuSelectsOnTheFirstClickAndRunsOnTheSecond()
    {
        GameObject insCamera = new GameObject("Main Camera");
        insCamera.tag = "MainCamera";
        insCamera.AddComponent<Camera>();
        insCamera.transform.position = new Vector3(0, 0, -10);
        GameObject insTitle = new GameObject("Title");
        insTitle.AddComponent<AudioSource>();
        insTitle.AddComponent<MenuClick>();
        GameObject insUI = new GameObject("UI");
        Text insNew = Label(insUI, "NewGame", 0);
        Text insExit = Label(insUI, "Exit", -2);
        Host.Step();

        // A first click only selects: the label turns yellow and no level loads.
        ClickAt(0);
        Assert.Equal(new Color(1, 1, 0, 1), insNew.color);
        Assert.Null(Host.loadedLevel);

        // Selecting another label puts the earlier one back to white.
        ClickAt(-2);
        Assert.Equal(new Color(1, 1, 0, 1), insExit.color);
        Assert.Equal(Color.white, insNew.color);
        Assert.False(Host.quitAsked);

        // A second click on the selected label runs it, so Exit asks to quit.
        ClickAt(-2);
        Assert.True(Host.quitAsked);

        // After Exit has run, NewGame needs a new first click to select it before a second click
        // loads OpEvent.
        ClickAt(0);
        Assert.Null(Host.loadedLevel);
        ClickAt(0);
        Assert.Equal("OpEvent", Host.loadedLevel);
    }

    [Fact]
    public void NewGameSetsStatsClearsSwitchesAndGivesTheStartingItems()
    {
        LoadItems();
        // A switch is set beforehand so the test can show that new-game setup clears it.
        Game.gameSwitch[5] = true;
        NewHeroine();
        Host.Step();

        Common.typeCharacterParams info = Game.gSemeraInfo;
        Assert.Equal("セメラ", info.strName);
        Assert.Equal(new[] { 30, 30, 10, 10, 5, 3, 2, 150 },
            new[] { info.intMHp, info.intHp, info.intMSp, info.intSp, info.intAtt, info.intDef, info.intLv, info.intExp });
        Assert.DoesNotContain(true, Game.gameSwitch);
        // The starting items get ids 0, 1, 3, 9, 4 with get indexes 0 to 4, so the weapon (id 9)
        // has index 3 and the armour (id 3) has index 2.
        Assert.Equal(new[] { 0, 1, 3, 9, 4 }, info.insGetItems.Select(item => item.intId));
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, info.insGetItems.Select(item => item.intGetIndex));
        Assert.Equal(9, info.insEquipWepon.intId);
        Assert.Equal(3, info.insEquipWepon.intGetIndex);
        Assert.Equal(3, info.insEquipArmor.intId);
        Assert.Equal(2, info.insEquipArmor.intGetIndex);
        Assert.Equal((int)Common.WEPON_ICON.WEPON_AIRWAY, Game.intPlyerEquipIconNo);
    }

    [Fact]
    public void OpeningPlaysItsScriptAndThenAsksForFloor1()
    {
        new GameObject("Game").AddComponent<Game>();
        GameObject insOp = new GameObject("OPEvent");
        insOp.AddComponent<AudioSource>();
        insOp.AddComponent<OPEvent>().EventScriptCsvName = "OpEvent";
        SpriteRenderer insCover = new GameObject("FeadeSprite").AddComponent<SpriteRenderer>();
        Text insNavi = new GameObject("SkipNaviText").AddComponent<Text>();
        Text insMessage = new GameObject("MessageText").AddComponent<Text>();

        // 最初の行：黒い覆いが 32 フレームで消える
        Host.Step(2);
        // After two frames the skip hint is visible.
        Assert.Equal("　Xでスキップ　", insNavi.text);
        Assert.True(insNavi.enabled);
        Host.Step(32);
        Assert.Equal(0f, insCover.color.a);
        Host.Step();
        Assert.Equal("塔の奥に魔物が住みついて、もう長い。", insMessage.text);

        Host.Press(KeyCode.Z);
        Host.Step();
        // Pressing Z first clears the message, and the next line appears one frame later.
        Assert.Equal("", insMessage.text);
        Host.Step();
        Assert.Equal("セメラ：\nわたしが行く。\nこの手で取り戻すんだ。", insMessage.text);
        Assert.Null(Host.loadedLevel);

        Host.Press(KeyCode.Z);
        // The last Z starts a 40-frame fade back to opaque; the hint is hidden and Floor1 is
        // requested.
        Host.Step(40);
        Assert.Equal(1f, insCover.color.a);
        Assert.False(insNavi.enabled);
        Assert.Equal("Floor1", Host.loadedLevel);
    }
}
