/*
 * Checks floor setup, floor and boss-room events, lifts, the armour trap and sensor components by
 * building named objects and prefabs, then stepping the host and asserting positions,
 * Game.instance.state and game switches. Grid writes 50×50 CSV grids into the host's resource
 * folder, and floors read them by the names set on them. Stage adds the Game, message texts, SE
 * source and tagged player that every play scene here needs. Wall and EnemyPrefab make the prefabs
 * floors clone, and EndScript finishes a running script the same way in each event test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// 階の仕事：階の組み立てとイベント、ボス部屋の入口、リフト、鎧の罠、センサー
/// </summary>
public class FloorTests {

    public FloorTests()
    {
        Host.Clear();
        // The switch array is static and floor events set it, so it is zeroed here to stop one
        // test's switches from changing another's outcome.
        Array.Clear(Game.gameSwitch);
    }

    // 50×50 のマップ／敵配置を書く（行, 列, 値 の三つ組で 0 以外のマスを指す）
    private static void Grid(string strName, params int[] cells)
    {
        // Cells come as full (row, column, value) triples, and zero cells are omitted. Row r
        // becomes line r of the file with its 50 columns joined by commas, so Grid(name) with no
        // cells writes an all-zero grid.
        int[,] grid = new int[50, 50];
        for (int i = 0; i < cells.Length; i += 3)
        {
            grid[cells[i], cells[i + 1]] = cells[i + 2];
        }
        File.WriteAllLines(Path.Combine(Host.resourcesPath, "CsvData", strName + ".csv"),
            Enumerable.Range(0, 50).Select(r => string.Join(",", Enumerable.Range(0, 50).Select(c => grid[r, c]))));
    }

    // プレイ場面に必ずある物
    private static GameObject Stage()
    {
        new GameObject("Game").AddComponent<Game>();
        new GameObject("MessageText").AddComponent<Text>();
        new GameObject("SkipNaviText").AddComponent<Text>();
        new GameObject("SeAudio").AddComponent<AudioSource>();
        GameObject insPlayer = new GameObject("PlayerChar");
        // The floor test checks that spawned enemies target this object.
        insPlayer.tag = "Player";
        return insPlayer;
    }

    private static GameObject Wall(string strName, float y)
    {
        GameObject insWall = new GameObject(strName);
        insWall.tag = "Wall";
        insWall.transform.position = new Vector3(0, y, 0);
        // The y given here is the height the clone keeps; x and z come from the grid cell.
        return Host.MakePrefab(insWall);
    }

    /// <summary>
    /// isFall sets the enemy's encounter flag. In the floor test a non-falling prefab at y 2 spawns
    /// at 0.25, while a falling one keeps y 2.
    /// </summary>
    private static GameObject EnemyPrefab(string strName, float y, bool isFall)
    {
        GameObject insEnemy = new GameObject(strName);
        insEnemy.transform.position = new Vector3(0, y, 0);
        insEnemy.AddComponent<Animator>();
        insEnemy.AddComponent<SpriteRenderer>();
        insEnemy.AddComponent<Rigidbody>();
        insEnemy.AddComponent<BoxCollider>();
        insEnemy.AddComponent<CapsuleCollider>();
        insEnemy.AddComponent<Enemy>().isFallEncount = isFall;
        GameObject insAttack = new GameObject("EnemyAttackPoint");
        insAttack.AddComponent<BoxCollider>();
        insAttack.transform.SetParent(insEnemy.transform);
        return Host.MakePrefab(insEnemy);
    }

    private static Vector3 At(string strName)
    {
        return GameObject.Find(strName).transform.position;
    }

    private static void EndScript()
    {
        // Z is held across two Steps to end the script, then released so later frames don't see
        // it.
        Host.Press(KeyCode.Z);
        Host.Step(2);
        Host.Release(KeyCode.Z);
    }

    [Fact]
    public void Floor1BuildsWallsAndEnemiesThenPlaysOzsEventOnce()
    {
        GameObject insPlayer = Stage();
        Rigidbody insOzBody = new GameObject("OzSdChar").AddComponent<Rigidbody>();
        insOzBody.isKinematic = true;
        // A cell becomes a position of (column + 0.5, height, row + 0.5). For example, map cell
        // row 2, column 3, value 2 gives High at (3.5, 1.5, 2.5), and enemy cell row 3, column 4
        // gives Bat at (4.5, 2, 3.5).
        Grid("FloorMap1", 2, 3, 2, 4, 1, 1);
        Grid("FloorEnemy1", 1, 2, 1, 3, 4, 2);
        Floor1Event insFloor = new GameObject("Floor1").AddComponent<Floor1Event>();
        insFloor.EventScriptCsvName = "FloorEvent";
        insFloor.MapChipCsvName = "FloorMap1";
        insFloor.EnemyPosCsvName = "FloorEnemy1";
        // Cell values index these lists directly, so slot 0 stays null to match the 0 cells that
        // place nothing.
        insFloor.insWallPrepabs = new List<GameObject> { null, Wall("Low", 0.5f), Wall("High", 1.5f) };
        insFloor.insEnemyPrepabs = new List<GameObject> { null, EnemyPrefab("Slime", 2f, false), EnemyPrefab("Bat", 2f, true) };

        Host.Step();
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Wall").Length);
        Assert.Equal(new Vector3(3.5f, 1.5f, 2.5f), At("High(Clone)"));
        Assert.Equal(new Vector3(1.5f, 0.5f, 4.5f), At("Low(Clone)"));
        Assert.Equal(new Vector3(2.5f, 0.25f, 1.5f), At("Slime(Clone)"));
        Assert.Equal(new Vector3(4.5f, 2f, 3.5f), At("Bat(Clone)"));
        foreach (string strEnemy in new[] { "Slime(Clone)", "Bat(Clone)" })
        {
            Enemy insEnemy = GameObject.Find(strEnemy).GetComponent<Enemy>();
            Assert.Same(insPlayer, insEnemy.insTarget);
            // The starting direction is only required to be one of the four values 0 to 3.
            Assert.InRange(insEnemy.InitiraizeMuki, 0, 3);
        }

        // The Oz event is running within 10 frames and the Oz body stays kinematic. Ending the
        // script sets SW_COMPLETE_OZ_EVENT, disables the floor and releases the body.
        Host.Step(10);
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        Assert.True(insOzBody.isKinematic);
        EndScript();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.True(Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_OZ_EVENT]);
        Assert.False(insFloor.enabled);
        Assert.False(insOzBody.isKinematic);
    }

    [Fact]
    public void Floor1AfterItsNormalEventSkipsToPlayAtTheStoredSpot()
    {
        GameObject insPlayer = Stage();
        // These objects belong only to the first-visit events and must be gone once those events
        // are done.
        string[] eventObjects = { "OzSdChar", "OzState", "OzCutIn", "Shatter2", "EventTriger1" };
        foreach (string strName in eventObjects)
        {
            new GameObject(strName);
        }
        AudioSource insBgm = new GameObject("BgmAudio").AddComponent<AudioSource>();
        SpriteRenderer insFade = new GameObject("FeadeSprite").AddComponent<SpriteRenderer>();
        Grid("FloorEmpty");
        Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_OZ_EVENT] = true;
        Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_1] = true;
        Game.vec3EventUsePos = new Vector3(7, 0.25f, 9);
        Floor1Event insFloor = new GameObject("Floor1").AddComponent<Floor1Event>();
        insFloor.EventScriptCsvName = "FloorEvent";
        insFloor.MapChipCsvName = insFloor.EnemyPosCsvName = "FloorEmpty";
        insFloor.BgmDatas = new List<AudioClip> { new AudioClip(), new AudioClip() };

        // With both switches set, 2 Steps move the player to the stored spot, remove the event
        // objects, play BGM 1 and leave the fade clear with play running.
        Host.Step(2);
        Assert.Equal(Game.vec3EventUsePos, insPlayer.transform.position);
        Assert.All(eventObjects, strName => Assert.Null(GameObject.Find(strName)));
        Assert.Same(insFloor.BgmDatas[1], insBgm.clip);
        Assert.True(insBgm.isPlaying);
        Assert.Equal(Color.clear, insFade.color);
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
    }

    [Fact]
    public void Floors2And3BuildTheirPartsAndPlayTheirEventsOnce()
    {
        Stage();
        // Map cell (5, 6) and enemy cell (7, 8) give (6.5, 0.5, 5.5) and (8.5, 0.25, 7.5) by the
        // same column and row + 0.5 rule.
        Grid("FloorMap2", 5, 6, 1);
        Grid("FloorEnemy2", 7, 8, 1);
        Floor2Event insFloor2 = new GameObject("Floor2").AddComponent<Floor2Event>();
        insFloor2.EventScriptCsvName = "FloorEvent";
        insFloor2.MapChipCsvName = "FloorMap2";
        insFloor2.EnemyPosCsvName = "FloorEnemy2";
        insFloor2.insWallPrepabs = new List<GameObject> { null, Wall("Block", 0.5f) };
        insFloor2.insEnemyPrepabs = new List<GameObject> { null, EnemyPrefab("Slime", 2f, false) };
        Host.Step(10);
        Assert.Equal(new Vector3(6.5f, 0.5f, 5.5f), At("Block(Clone)"));
        Assert.Equal(new Vector3(8.5f, 0.25f, 7.5f), At("Slime(Clone)"));
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        EndScript();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.True(Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_2]);
        Assert.False(insFloor2.enabled);

        Host.Clear();
        Stage();
        // Floor 3 gets no enemy CSV name, yet it still builds its walls and plays its event.
        Floor3Event insFloor3 = new GameObject("Floor3").AddComponent<Floor3Event>();
        insFloor3.EventScriptCsvName = "FloorEvent";
        insFloor3.MapChipCsvName = "FloorMap2";
        insFloor3.insWallPrepabs = new List<GameObject> { null, Wall("Block", 0.5f) };
        Host.Step(10);
        Assert.Equal(new Vector3(6.5f, 0.5f, 5.5f), At("Block(Clone)"));
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        EndScript();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.True(Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_3]);

        // 済んだ階に戻ると、イベントなしでそのまま遊べる
        Grid("FloorEmpty");
        Host.Clear();
        Stage();
        insFloor2 = new GameObject("Floor2").AddComponent<Floor2Event>();
        insFloor2.EventScriptCsvName = "FloorEvent";
        insFloor2.MapChipCsvName = insFloor2.EnemyPosCsvName = "FloorEmpty";
        Host.Step();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Host.Clear();
        Stage();
        insFloor3 = new GameObject("Floor3").AddComponent<Floor3Event>();
        insFloor3.EventScriptCsvName = "FloorEvent";
        insFloor3.MapChipCsvName = "FloorEmpty";
        Host.Step();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);

        Host.Clear();
        Stage();
        // This floor builds its walls and goes straight to GAMESTART without playing a script.
        Floor1EventMorInit insMorInit = new GameObject("Floor1Mor").AddComponent<Floor1EventMorInit>();
        insMorInit.MapChipCsvName = "FloorMap2";
        insMorInit.insWallPrepabs = new List<GameObject> { null, Wall("Block", 0.5f) };
        Host.Step();
        Assert.Equal(new Vector3(6.5f, 0.5f, 5.5f), At("Block(Clone)"));
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
    }

    private static void BossRoom<T>(Action<T, Sprite> setUp, Common.GAME_SWITCH swStart, Common.GAME_SWITCH swComplete) where T : MonoBehaviour, new()
    {
        Host.Clear();
        Stage();
        SpriteRenderer insCutIn = new GameObject("EnemyCutIn").AddComponent<SpriteRenderer>();
        SpriteRenderer insState = new GameObject("EnemyState").AddComponent<SpriteRenderer>();
        GameObject insRoom = new GameObject("BossRoom");
        T insTrigger = insRoom.AddComponent<T>();
        Sprite sprBoss = new Sprite();
        setUp(insTrigger, sprBoss);
        Host.Step(5);
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.Equal("", GameObject.Find("MessageText").GetComponent<Text>().text);

        insRoom.SendMessage("OnTriggerEnter", new GameObject("Anyone").AddComponent<BoxCollider>());
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        Assert.True(Game.gameSwitch[(int)swStart]);
        Assert.Same(sprBoss, insCutIn.sprite);
        Assert.Same(sprBoss, insState.sprite);
        Host.Step(5);
        Assert.NotEqual("", GameObject.Find("MessageText").GetComponent<Text>().text);
        EndScript();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.True(Game.gameSwitch[(int)swComplete]);
    }

    [Fact]
    public void BossRoomTriggersShowTheBossAndPlayTheirScriptOnTouch()
    {
        BossRoom<Floor3VsMore>((t, spr) => { t.EventScriptCsvName = "FloorEvent"; t.sprStandPicMor = spr; },
            Common.GAME_SWITCH.SW_START_BOSS_EVENT_1, Common.GAME_SWITCH.SW_COMPLETE_BOSS_EVENT_1);
        BossRoom<Floor3VsOz>((t, spr) => { t.EventScriptCsvName = "FloorEvent"; t.sprStandPicOz = spr; },
            Common.GAME_SWITCH.SW_START_OZ_EVENT_2, Common.GAME_SWITCH.SW_COMPLETE_OZ_EVENT_2);
    }

    [Fact]
    public void LiftsGoBackAndForthAndCarryOnlyThePlayerLayer()
    {
        // kind 0, 1 and 2 select the x, y or z axis. The lift travels between -1 and +1 on that
        // axis at 0.25 per frame.
        Vector3[] axes = { new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1) };
        for (int kind = 0; kind < axes.Length; kind++)
        {
            Host.Clear();
            GameObject insPlayer = new GameObject("PlayerChar");
            BoxCollider insFeet = new GameObject("Feet").AddComponent<BoxCollider>();
            insFeet.gameObject.layer = LayerMask.NameToLayer("Player");
            LiftMove insLift = new GameObject("Lift").AddComponent<LiftMove>();
            insLift.intLiftAttri = kind;
            insLift.fLiftSpeed = 0.25f;
            insLift.vec3MinPos = axes[kind] * -1f;
            insLift.vec3MaxPos = axes[kind];

            // Feet is on the Player layer, and from then on PlayerChar sits exactly on the lift
            // every frame.
            insLift.SendMessage("OnTriggerEnter", insFeet);
            List<float> path = new List<float>();
            for (int i = 0; i < 40; i++)
            {
                Host.Step();
                Assert.Equal(insLift.transform.position, insPlayer.transform.position);
                // Only one axis moves, so summing x, y and z gives the lift's position along that
                // axis.
                path.Add(insLift.transform.position.x + insLift.transform.position.y + insLift.transform.position.z);
            }
            // The extremes may pass the bounds by at most one 0.25 step. 40 frames are enough to
            // reach 1 and come back to -1, and a minimum after the first maximum shows the lift
            // turned around.
            Assert.InRange(path.Min(), -1.25f, -1f);
            Assert.InRange(path.Max(), 1f, 1.25f);
            Assert.True(path.LastIndexOf(path.Min()) > path.IndexOf(path.Max()));

            insLift.SendMessage("OnTriggerExit", insFeet);
            // Once the feet have left, a collider off the Player layer does not make the lift
            // carry PlayerChar. For 3 frames the lift moves while the player stays put.
            insLift.SendMessage("OnTriggerEnter", new GameObject("Box").AddComponent<BoxCollider>());
            Vector3 vec3Left = insPlayer.transform.position;
            Host.Step(3);
            Assert.Equal(vec3Left, insPlayer.transform.position);
            Assert.NotEqual(vec3Left, insLift.transform.position);
        }
    }

    [Fact]
    public void TrapTakesIntactArmourOnceAndRefillsHp()
    {
        // 本物の PlayerControl が載った PlayerChar の場面（HP 30、防御 3、旅の鎧 +3）
        new PlayerTests();
        // The trap runs a script, so the message and skip texts it writes to are added here.
        new GameObject("MessageText").AddComponent<Text>();
        new GameObject("SkipNaviText").AddComponent<Text>();
        GameObject insPlayer = GameObject.Find("PlayerChar");
        Collider insPlayerCol = insPlayer.AddComponent<BoxCollider>();
        GameObject insTrapObj = new GameObject("Trap");
        SpriteRenderer insTrapSpr = insTrapObj.AddComponent<SpriteRenderer>();
        Trap insTrap = insTrapObj.AddComponent<Trap>();
        insTrap.strEventScriptName = "FloorEvent";
        insTrap.intSwitchNo = 30;
        Common.ResInfos insHit = new Common.ResInfos();
        insHit.intDamejiPoint = 10;
        // The 10-point hit minus defence 3 and armour 3 costs 4 HP, so 30 - 4 = 26.
        insPlayer.SendMessage("PlayerDameji", insHit);
        Host.Step(20);
        Assert.Equal(26, Game.gSemeraInfo.intHp);

        // Half-broken armour hides the trap and makes touching it do nothing.
        Game.gSemeraInfo.ArmorState = (int)Common.ARMOR_STATE.HARF_BREAK;
        Host.Step();
        Assert.False(insTrapSpr.enabled);
        insTrapObj.SendMessage("OnTriggerEnter", insPlayerCol);
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);

        // With intact armour the trap is shown. A rock does nothing, while the player's collider
        // starts EVENT and drops SP to 0 at once.
        Game.gSemeraInfo.ArmorState = (int)Common.ARMOR_STATE.NONE_BREAK;
        Host.Step();
        Assert.True(insTrapSpr.enabled);
        insTrapObj.SendMessage("OnTriggerEnter", new GameObject("Rock").AddComponent<BoxCollider>());
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        insTrapObj.SendMessage("OnTriggerEnter", insPlayerCol);
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        Assert.Equal(0, Game.gSemeraInfo.intSp);
        Host.Step(5);
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);

        // 終わって数フレーム：HP は満タン、SP は 0、法被を着て、外した鎧の防御は数えない
        EndScript();
        Host.Step(3);
        Common.typeCharacterParams info = Game.gSemeraInfo;
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        // Item ids 0, 1, 9, 4 keep their get indexes 0 to 3 in order, and the equipped weapon's
        // index still points at its own item.
        Assert.Equal((int)Common.ARMOR_STATE.BREAK, info.ArmorState);
        Assert.Equal(new[] { 0, 1, 9, 4 }, info.insGetItems.Select(item => item.intId));
        Assert.Equal(new[] { 0, 1, 2, 3 }, info.insGetItems.Select(item => item.intGetIndex));
        Assert.Equal(info.insEquipWepon.intId, info.insGetItems[info.insEquipWepon.intGetIndex].intId);
        Assert.Equal("法被", info.insEquipArmor.strName);
        Assert.Equal(30, info.intHp);
        Assert.Equal(0, info.intSp);
        Assert.False(insTrapSpr.enabled);
        // Only defence 3 counts now, so the same hit costs 7 HP: 30 - 7 = 23.
        insPlayer.SendMessage("PlayerDameji", insHit);
        Host.Step();
        Assert.Equal(23, Game.gSemeraInfo.intHp);

        // Setting the armour intact again does not bring the trap back: it stays hidden and
        // touching it leaves play running.
        Game.gSemeraInfo.ArmorState = (int)Common.ARMOR_STATE.NONE_BREAK;
        Host.Step();
        insTrapObj.SendMessage("OnTriggerEnter", insPlayerCol);
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.False(insTrapSpr.enabled);
    }

    // センサーの親（プレイヤーや敵）が受ける通知を記録する
    private class SensorParent : MonoBehaviour {
        /// <summary>
        /// Notices are appended in arrival order, so the test can compare the whole sequence.
        /// </summary>
        public List<string> notices = new List<string>();
        void WireAreaIn() { notices.Add("WireAreaIn"); }
        void WireAreaOut() { notices.Add("WireAreaOut"); }
        void WallColiderIn() { notices.Add("WallColiderIn"); }
        void WallColiderExit() { notices.Add("WallColiderExit"); }
    }

    [Fact]
    public void SensorsPassTouchAndLeavingToTheirParent()
    {
        SensorParent insParent = new GameObject("Body").AddComponent<SensorParent>();
        GameObject insWire = new GameObject("WireChk");
        insWire.AddComponent<PlayerWireChk>();
        insWire.transform.SetParent(insParent.transform);
        GameObject insWall = new GameObject("WallChk");
        insWall.AddComponent<WallChkker>();
        insWall.transform.SetParent(insParent.transform);
        Collider insOther = new GameObject("Ground").AddComponent<BoxCollider>();
        Host.Step();

        // The wire sensor reports stay and exit as WireAreaIn and WireAreaOut, and the wall sensor
        // reports enter and exit as WallColiderIn and WallColiderExit. All of them arrive on the
        // parent.
        insWire.SendMessage("OnTriggerStay", insOther);
        insWire.SendMessage("OnTriggerExit", insOther);
        insWall.SendMessage("OnTriggerEnter", insOther);
        insWall.SendMessage("OnTriggerExit", insOther);
        Assert.Equal(new[] { "WireAreaIn", "WireAreaOut", "WallColiderIn", "WallColiderExit" }, insParent.notices);
    }
}
