/*
 * Drives the equipment menu through key presses on a scene built by hand. BuildScene sets up the
 * objects, then each test presses C to open the menu, the arrows and Z to choose and equip, and X
 * to back out. After each step the tests check the game state, the text fields, the list rows and
 * the sounds played. BuildScene fills the shared fields for the menu, its canvas, the play canvas,
 * the hint text and the audio source, so it must run before Key, Row, Move or Open are used. Row
 * turns a list slot into one string, so a single Assert.Equal can check its name, durability, id
 * and equip mark together.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// 装備メニューの仕事：C で開き、武器・防具を選んで装備し、X で閉じる
/// </summary>
public class MenuTests {

    /// <summary>
    /// The menu's hidden height: the tests tell the slid-out position from the stop height 0 by
    /// comparing against it.
    /// </summary>
    private const float INIT_Y = 5f;
    /// <summary>
    /// These fields are filled by BuildScene and stay null until it has run.
    /// </summary>
    private MenuState insMenu;
    private Transform insMenuCanvas;
    private Canvas insPlayCanvas;
    private Text insNavi;
    private AudioSource insAudio;

    public MenuTests()
    {
        // xUnit makes a new instance for each test, so each test starts on a cleared host.
        Host.Clear();
    }

    // 道筋の各段を作り（あれば使い）、最後の物を返す
    private static GameObject Make(Transform root, string strPath)
    {
        // The path is walked one segment at a time. A child found by FindChild is reused, and a
        // missing one is created and parented. So after "PanelStateLeft/PlayerName", the path
        // "PanelStateLeft/txtLV" adds only txtLV under the same panel.
        Transform t = root;
        foreach (string strName in strPath.Split('/'))
        {
            Transform next = t.FindChild(strName);
            if (next == null)
            {
                next = new GameObject(strName).transform;
                next.SetParent(t);
            }
            t = next;
        }
        return t.gameObject;
    }

    /// <summary>
    /// Txt and Bar take paths relative to the menu canvas, the same ones BuildScene passed to Make.
    /// </summary>
    private Text Txt(string strPath)
    {
        return insMenuCanvas.FindChild(strPath).GetComponent<Text>();
    }

    private Slider Bar(string strPath)
    {
        return insMenuCanvas.FindChild(strPath).GetComponent<Slider>();
    }

    // 新しいゲームの主人公と所持品、ゲーム、二つのキャンバス、ヒント、装備アイコン、メニュー
    private void BuildScene()
    {
        // The init object and the new heroine are stepped once before Game and the menu exist.
        // Later asserts read Game.ItemList and the heroine's stats.
        new GameObject("Init").AddComponent<InitGames>().ItemScriptCsvName = "ItemData";
        StartTests.NewHeroine();
        Host.Step();

        // The tests keep the play canvas and the hint text so they can check both are switched off
        // and on around the menu.
        new GameObject("Game").AddComponent<Game>();
        insPlayCanvas = new GameObject("Canvas").AddComponent<Canvas>();
        insNavi = new GameObject("SkipNaviText").AddComponent<Text>();
        new GameObject("NowWepon").AddComponent<SpriteRenderer>();

        GameObject insCanvasObj = new GameObject("MenuCanvas");
        insCanvasObj.AddComponent<Canvas>();
        insCanvasObj.AddComponent<RectTransform>();
        insMenuCanvas = insCanvasObj.transform;
        // These are the text fields that receive status values. Entries sharing a panel name end
        // up under one panel object, because Make reuses it.
        foreach (string strPath in new[] { "PanelStateLeft/PlayerName", "PanelStateLeft/txtLV", "PanelStateRight/txtExp",
            "PanelStateRight/txtNext", "PanelStateLeft/txtHP", "PanelStateLeft/txtSP", "PanelStateLeft/txtAtt",
            "PanelStateRight/txtDef", "PanelStateLeft/txtTotalAtt", "PanelStateRight/txtTotalDef",
            "PanelStateLeft/txtAttAddPoint", "PanelStateRight/txtDefAddPoint", "txtItemInfo" })
        {
            Make(insMenuCanvas, strPath).AddComponent<Text>();
        }
        foreach (string strView in new[] { "WeponItemView/WeponSlider", "ArmorView/ArmorSlider" })
        {
            // Each entry names a view and its slider. "WeponItemView/WeponSlider" gives the view
            // WeponItemView with a ScrollRect, a Viewport/Content holder for the rows, and a child
            // slider WeponSlider.
            GameObject insView = Make(insMenuCanvas, strView.Split('/')[0]);
            insView.AddComponent<ScrollRect>();
            Make(insView.transform, "Viewport/Content").AddComponent<RectTransform>();
            Make(insView.transform, strView.Split('/')[1]).AddComponent<Slider>();
        }

        // This is the row template: the Text holds the name, and the child texts hold the equip
        // mark, durability and id. Row reads these same child names back from the created rows.
        GameObject insSlot = new GameObject("ItemText");
        Text insSlotText = insSlot.AddComponent<Text>();
        foreach (string strName in new[] { "ItemEquipMark", "ItemTaikyu", "ItemID" })
        {
            Make(insSlot.transform, strName).AddComponent<Text>();
        }
        Host.MakePrefab(insSlot);

        GameObject insMenuObj = new GameObject("Menu");
        // The menu starts at INIT_Y with its three cursor children, before MenuState is added.
        insMenuObj.transform.localPosition = new Vector3(0, INIT_Y, 0);
        foreach (string strName in new[] { "Cursol1", "Cursol2Wepon", "Cursol2Armor" })
        {
            Make(insMenuObj.transform, strName);
        }
        insAudio = insMenuObj.AddComponent<AudioSource>();
        insMenu = insMenuObj.AddComponent<MenuState>();
        // The menu slides between finitPosY and fStopPosY at this speed. The first test expects it
        // to sit at exactly 0 one key press plus ten steps after C.
        insMenu.fMenuMoveSpeed = 60;
        insMenu.fStopPosY = 0;
        insMenu.finitPosY = INIT_Y;
        insMenu.TextPrepab = insSlotText;
        // The tests index these lists by Common enum values, so each list gets four entries.
        for (int i = 0; i < 4; i++)
        {
            insMenu.lstWeponIconSpr.Add(new Sprite());
            insMenu.insCursolSe.Add(new AudioClip());
        }
        // One step lets MenuState start with every field above already set.
        Host.Step();
    }

    private static void Key(KeyCode key)
    {
        // The key is down for exactly one step and released after it.
        Host.Press(key);
        Host.Step();
        Host.Release(key);
    }

    // 枠の 名前|耐久度|番号|装備印
    private string Row(string strList, int i)
    {
        // "Wepon" maps to WeponItemView, and any other list name maps to ArmorView. The result is
        // "name|durability|id|mark", with E only when the mark text is enabled, so an equipped bow
        // reads "長弓|25/ 25|3|E" and an empty slot "|||".
        Transform t = insMenuCanvas.FindChild((strList == "Wepon" ? "WeponItemView" : "ArmorView") + "/Viewport/Content/" + strList + "TextArea(" + i + ")");
        return string.Join("|", t.GetComponent<Text>().text, t.FindChild("ItemTaikyu").GetComponent<Text>().text,
            t.FindChild("ItemID").GetComponent<Text>().text, t.FindChild("ItemEquipMark").GetComponent<Text>().enabled ? "E" : "");
    }

    private static void Move(int intRows)
    {
        // A positive count presses Down, a negative count presses Up, and 0 presses nothing.
        // Move(-1) is one Up.
        for (int i = 0; i < System.Math.Abs(intRows); i++)
        {
            Key(intRows > 0 ? KeyCode.DownArrow : KeyCode.UpArrow);
        }
    }

    private void Open()
    {
        Key(KeyCode.C);
        // Ten steps cover the slide-in. The assert makes a failed opening show up here rather than
        // in a later check.
        Host.Step(10);
        Assert.Equal(Game.STATE.MENU, Game.instance.state);
    }

    [Fact]
    public void MenuKeySlidesTheMenuInWithHerStatusAndXSlidesItBackOut()
    {
        BuildScene();
        Game.gSemeraInfo.intHp = 12;
        Game.gSemeraInfo.intSp = 4;
        Canvas insCanvas = insMenuCanvas.GetComponent<Canvas>();
        // 防具の枠も武器の枠と同じ高さで一段ずつ下がる
        Transform insWepons = insMenuCanvas.FindChild("WeponItemView/Viewport/Content");
        Transform insArmors = insMenuCanvas.FindChild("ArmorView/Viewport/Content");
        // Six rows per list already exist before the menu is opened, and each armor row sits at
        // the same height as its weapon row.
        Assert.All(Enumerable.Range(0, 6), i => Assert.Equal(insWepons.FindChild("WeponTextArea(" + i + ")").position.y,
            insArmors.FindChild("ArmorTextArea(" + i + ")").position.y));

        // One step after C the menu is mid-slide: the state is MENU_START, it is below INIT_Y, and
        // both canvases are hidden.
        Key(KeyCode.C);
        Assert.Equal(Game.STATE.MENU_START, Game.instance.state);
        Assert.True(insMenu.transform.localPosition.y < INIT_Y);
        Assert.False(insPlayCanvas.enabled);
        Assert.False(insCanvas.enabled);
        Host.Step(10);
        Assert.Equal(Game.STATE.MENU, Game.instance.state);
        Assert.Equal(0f, insMenu.transform.localPosition.y);
        Assert.True(insCanvas.enabled);
        // Only the opening sound has been played at this point.
        Assert.Equal(new[] { insMenu.insCursolSe[(int)Common.CURSOL.MENU_KIDOU] }, insAudio.playedOneShots);
        // The total attack and defence are base 5 and 3 plus the add values of items 9 and 3. HP
        // and SP are right-aligned to width four, as in "  12/   30".
        Assert.Equal(new[] { "セメラ", "2", "150", "50", "  12/   30", "   4/   10", "5", "3",
            "" + (5 + Game.ItemList[9].intAddAtt), "" + (3 + Game.ItemList[3].intAddDef) },
            new[] { "PanelStateLeft/PlayerName", "PanelStateLeft/txtLV", "PanelStateRight/txtExp", "PanelStateRight/txtNext",
                "PanelStateLeft/txtHP", "PanelStateLeft/txtSP", "PanelStateLeft/txtAtt", "PanelStateRight/txtDef",
                "PanelStateLeft/txtTotalAtt", "PanelStateRight/txtTotalDef" }.Select(path => Txt(path).text));
        // Each list shows its items followed by one blank row. The E mark sits on the equipped bow
        // and the equipped armor.
        Assert.Equal(new[] { "素手|-/ -|0|", "長弓|25/ 25|3|E", "薬草| 3/  3|4|", "|||" },
            Enumerable.Range(0, 4).Select(i => Row("Wepon", i)));
        Assert.Equal(new[] { "法被|-/ -|1|", "旅の鎧|10/ 10|2|E", "|||" }, Enumerable.Range(0, 3).Select(i => Row("Armor", i)));
        Assert.True(insNavi.enabled);

        // X mirrors the opening: MENU_END with both canvases hidden during the slide, then
        // GAMESTART back at INIT_Y.
        Key(KeyCode.X);
        Assert.Equal(Game.STATE.MENU_END, Game.instance.state);
        Assert.False(insCanvas.enabled);
        Assert.False(insPlayCanvas.enabled);
        Host.Step(10);
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.Equal(INIT_Y, insMenu.transform.localPosition.y);
        Assert.True(insPlayCanvas.enabled);
        Assert.False(insNavi.enabled);
        // Weapon row i and armor row i are joined as "||id|" + "||id|". So after closing, every
        // row's name, durability and mark are empty, and only the id text may keep digits.
        Assert.All(Enumerable.Range(0, 6), i => Assert.Matches(@"^\|\|\d*\|\|\|\d*\|$", Row("Wepon", i) + Row("Armor", i)));

        // 二度目も開く音が鳴り、一覧は積み増されない
        Open();
        Assert.Equal(2, insAudio.playedOneShots.Count(se => se == insMenu.insCursolSe[(int)Common.CURSOL.MENU_KIDOU]));
        // The slider's maximum is checked on the second opening, after the list has been filled
        // twice.
        Assert.Equal(3f, Bar("WeponItemView/WeponSlider").maxValue);
    }

    [Fact]
    public void ArrowsPickAListAndZEquipsFromIt()
    {
        BuildScene();
        // Five more items push the weapon list past the six visible rows.
        foreach (int id in new[] { 2, 5, 6, 7, 8 })
        {
            Common.AddGetItem(Game.ItemList[id]);
        }
        float fCursolY = insMenu.transform.FindChild("Cursol2Wepon").localPosition.y;
        Open();

        // With two top entries, Right and Left both wrap. The two Lefts leave the weapon entry
        // selected before Z.
        Key(KeyCode.RightArrow);
        Assert.Equal("防具の装備変更を行います。", Txt("txtItemInfo").text);
        Key(KeyCode.RightArrow);
        Assert.Equal("武器・アイテムの装備変更を行います。", Txt("txtItemInfo").text);
        Key(KeyCode.LeftArrow);
        Assert.Equal("防具の装備変更を行います。", Txt("txtItemInfo").text);
        Key(KeyCode.LeftArrow);

        // 七つ目で一覧が一つずれる。上げて下げても最後まで届く
        Key(KeyCode.Z);
        Assert.Equal(Game.STATE.MENU_WEPON_EQUIP, Game.instance.state);
        // Six Downs reach the seventh entry and scroll the list by one, so row 0 now shows the
        // bow. Up then Down must land on the same entry, with the slider still at 1.
        Move(6);
        Move(-1);
        Move(1);
        Assert.Equal(1f, Bar("WeponItemView/WeponSlider").value);
        Assert.Equal("長弓|25/ 25|3|E", Row("Wepon", 0));
        Assert.Equal("鉄の剣|30/ 30|9|", Row("Wepon", 5));
        Assert.Equal(Game.ItemList[8].strItemInfo, Txt("txtItemInfo").text);
        // The attack difference for the highlighted item is shown, with its sign, while choosing.
        Assert.Equal("+4", Txt("PanelStateLeft/txtAttAddPoint").text);
        Assert.True(Txt("PanelStateLeft/txtAttAddPoint").enabled);

        // Z equips the highlighted item. The icon number picks the NowWepon sprite from
        // lstWeponIconSpr, and the E mark moves from row 0 to row 5.
        Key(KeyCode.Z);
        Assert.Equal(8, Game.gSemeraInfo.insEquipWepon.intId);
        Assert.Equal((int)Common.WEPON_ICON.WEPON_NORMAL, Game.intPlyerEquipIconNo);
        Assert.Same(insMenu.lstWeponIconSpr[Game.intPlyerEquipIconNo], GameObject.Find("NowWepon").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("10", Txt("PanelStateLeft/txtTotalAtt").text);
        Assert.Equal(new[] { "長弓|25/ 25|3|", "鉄の剣|30/ 30|9|E" }, new[] { Row("Wepon", 0), Row("Wepon", 5) });
        // X from the equip list returns to MENU and hides the difference text.
        Key(KeyCode.X);
        Assert.Equal(Game.STATE.MENU, Game.instance.state);
        Assert.False(Txt("PanelStateLeft/txtAttAddPoint").enabled);

        Key(KeyCode.RightArrow);
        Key(KeyCode.Z);
        Assert.Equal(Game.STATE.MENU_ARMOR_EQUIP, Game.instance.state);
        // Two Downs from the top highlight the third armor row, which Z then equips.
        Move(2);
        Key(KeyCode.Z);
        Assert.Equal(7, Game.gSemeraInfo.insEquipArmor.intId);
        Assert.Equal((int)Common.ARMOR_STATE.NONE_BREAK, Game.gSemeraInfo.ArmorState);
        Assert.Equal("9", Txt("PanelStateRight/txtTotalDef").text);
        Assert.Equal("鋼の鎧|16/ 16|8|E", Row("Armor", 2));
        Key(KeyCode.X);
        Assert.Equal(Game.STATE.MENU, Game.instance.state);

        // 道具が減ってから開き直すと、武器のカーソルと一覧は先頭から
        Key(KeyCode.X);
        Host.Step(10);
        // The heroine starts with five items, so removing five from index 5 drops exactly the
        // items this test added.
        Game.gSemeraInfo.insGetItems.RemoveRange(5, 5);
        Open();
        // After reopening, the weapon list and its cursor start from the top. The cursor height is
        // compared with the one recorded before the first opening, to four decimals.
        Key(KeyCode.LeftArrow);
        Key(KeyCode.Z);
        Host.Step();
        Assert.Equal(Game.ItemList[0].strItemInfo, Txt("txtItemInfo").text);
        Assert.Equal("素手|-/ -|0|", Row("Wepon", 0));
        Assert.Equal(fCursolY, insMenu.transform.FindChild("Cursol2Wepon").localPosition.y, 4);
    }

    [Fact]
    public void IconFollowsTheKindArmourStateTheDurabilityAndTheDifferenceItsSign()
    {
        BuildScene();
        foreach (int id in new[] { 5, 6 })
        {
            Common.AddGetItem(Game.ItemList[id]);
        }
        // The element is changed on a local copy and stored back into the list. Its durability is
        // set to one above half of its maximum.
        Common.typeItemParams insWorn = Game.gSemeraInfo.insGetItems[2];
        insWorn.intNowAp = insWorn.intMaxAp / 2 + 1;
        Game.gSemeraInfo.insGetItems[2] = insWorn;
        // A copy of item 7 is added at exactly half of its maximum durability.
        insWorn = Game.ItemList[7];
        insWorn.intNowAp = insWorn.intMaxAp / 2;
        Common.AddGetItem(insWorn);
        Open();

        // 武器・アイテム：素手, 長弓(矢 1), 薬草, 魔法の水, 三連の弓(矢 2)
        Key(KeyCode.Z);
        // Each pair is (rows to move, expected icon). From the top the cursor goes 0→2 (herb), 2→1
        // (bow), 1→3 (water), 3→4 (triple bow), and Z equips each one.
        foreach (int[] step in new[] { new[] { 2, (int)Common.WEPON_ICON.WEPON_HPITEM }, new[] { -1, (int)Common.WEPON_ICON.WEPON_AIRWAY },
            new[] { 2, (int)Common.WEPON_ICON.WEPON_SPITEM }, new[] { 1, (int)Common.WEPON_ICON.WEPON_NORMAL } })
        {
            Move(step[0]);
            Key(KeyCode.Z);
            Assert.Equal(step[1], Game.intPlyerEquipIconNo);
        }
        Key(KeyCode.X);

        // 防具：法被, 旅の鎧(半分より上), 鋼の鎧(ちょうど半分)。防御 3 + 旅の鎧 3 が今の合計
        Key(KeyCode.RightArrow);
        Key(KeyCode.Z);
        // The cursor starts on 法被. Its difference of -3 from the current total is shown in
        // magenta.
        Host.Step();
        Text insDiff = Txt("PanelStateRight/txtDefAddPoint");
        Assert.Equal(new object[] { "-3", Color.magenta }, new object[] { insDiff.text, insDiff.color });
        // Equipping 法被 sets the armor state to BREAK, and its own difference becomes +0 in white.
        // Moving to 旅の鎧 shows +3 in cyan.
        Key(KeyCode.Z);
        Assert.Equal((int)Common.ARMOR_STATE.BREAK, Game.gSemeraInfo.ArmorState);
        Assert.Equal(new object[] { "+0", Color.white }, new object[] { insDiff.text, insDiff.color });
        Move(1);
        Assert.Equal(new object[] { "+3", Color.cyan }, new object[] { insDiff.text, insDiff.color });
        Key(KeyCode.Z);
        Assert.Equal((int)Common.ARMOR_STATE.NONE_BREAK, Game.gSemeraInfo.ArmorState);
        // Equipping 鋼の鎧, held at exactly half durability, gives HARF_BREAK, while 旅の鎧 above half
        // gave NONE_BREAK.
        Move(1);
        Key(KeyCode.Z);
        Assert.Equal((int)Common.ARMOR_STATE.HARF_BREAK, Game.gSemeraInfo.ArmorState);
    }
}
