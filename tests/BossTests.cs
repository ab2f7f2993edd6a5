/*
 * Runs BossEnemy and the final Oz fight, OzEnemyEx, frame by frame through Host.Step, in a scene
 * the constructor rebuilds for every test. The scene holds a Game object, the named state and
 * cut-in pictures, a sound source, the message texts and a PlayerChar whose BossHeroine only
 * records what reaches PlayerDameji. Draws are made predictable by using reflection to swap the
 * private static rand field of UnityEngine.Random for a Rolls queue; Dispose puts the saved
 * generator back, so a Roll in one test cannot leak into the next. Mor and Oz assemble the enemies
 * from Body, Prefab and Tama, and the tests then check positions, velocities, sounds, sprites,
 * game state and switches at chosen frame counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// ボスに触れたものを覚えておくだけのヒロイン
public class BossHeroine : MonoBehaviour {
    /// <summary>
    /// Each PlayerDameji call appends its ResInfos, so tests read damage and attacker name from
    /// here and count hits; the heroine's HP is never changed.
    /// </summary>
    public List<Common.ResInfos> hits = new List<Common.ResInfos>();
    void PlayerDameji(Common.ResInfos info) { hits.Add(info); }
}

/// <summary>
/// ボス（BossEnemy と BossAI）とオズの最終戦（OzEnemyEx）
/// </summary>
public class BossTests : IDisposable {

    // 代役の Random が引く数を決めた順に返す（尽きたら 0）
    private class Rolls : System.Random {
        public Queue<double> q = new Queue<double>();
        /// <summary>
        /// Once the queue is empty every draw reads 0, so anything drawn after the planned rolls
        /// behaves as a roll of 0.
        /// </summary>
        public override double NextDouble() { return q.Count > 0 ? q.Dequeue() : 0; }
    }

    /// <summary>
    /// The private static field that holds the generator behind UnityEngine.Random; writing it by
    /// reflection lets a test choose every draw.
    /// </summary>
    private static readonly FieldInfo RandField = typeof(UnityEngine.Random).GetField("rand", BindingFlags.NonPublic | BindingFlags.Static);
    /// <summary>
    /// Read when the test instance is built, before any Roll, so Dispose can restore the generator
    /// that other tests expect.
    /// </summary>
    private readonly object insRand = RandField.GetValue(null);

    private GameObject insPlayer;
    private BossHeroine insHeroine;
    private AudioSource insSe;
    private List<AudioClip> lstSe = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
    private Sprite sprHalf = new Sprite(), sprBreak = new Sprite(), sprDown = new Sprite();

    public BossTests()
    {
        Host.Clear();
        // A fresh array for each test, so switches 1, 20 and 21 all start false.
        Game.gameSwitch = new bool[100];
        Game.isCameraVibre = false;
        Game.ItemList = new ItemReader("ItemData").GetTypeCsvData;
        // HP 40 of 40; the Oz test relies on this maximum to put a quarter at 10.
        Game.gSemeraInfo = new Common.typeCharacterParams { intLv = 1, intMHp = 40, intHp = 40 };
        new GameObject("Game").AddComponent<Game>();
        // Named objects; the defeat test later finds EnemyState and EnemyCutIn by name to read
        // their sprites.
        foreach (string strName in new[] { "EnemyState", "EnemyCutIn", "SemeraCutIn", "OzState", "OzCutIn" })
        {
            new GameObject(strName).AddComponent<SpriteRenderer>();
        }
        insSe = new GameObject("SeAudio").AddComponent<AudioSource>();
        new GameObject("MessageText").AddComponent<Text>();
        new GameObject("SkipNaviText").AddComponent<Text>();
        insPlayer = new GameObject("PlayerChar");
        // Tagged Player and placed at x = 3, to the right of bosses built at the origin, which is
        // why the first laser faces 90 degrees.
        insPlayer.tag = "Player";
        insPlayer.AddComponent<BoxCollider>();
        insHeroine = insPlayer.AddComponent<BossHeroine>();
        insPlayer.transform.position = new Vector3(3, 0, 0);
    }

    public void Dispose()
    {
        RandField.SetValue(null, insRand);
    }

    private static void Roll(params int[] rolls)
    {
        Rolls r = new Rolls();
        // (n + 0.5) / 9 lands mid-way in the n-th of nine equal slices of [0, 1). For example, 5
        // gives 5.5 / 9 = 0.611, and 0.611 × 9 = 5.5 truncates back to 5 with half a slice of
        // margin either side.
        foreach (int n in rolls) r.q.Enqueue((n + 0.5) / 9);
        RandField.SetValue(null, r);
    }

    private static GameObject Prefab(string strName)
    {
        GameObject go = new GameObject(strName);
        // The tag equals the name, so clones renamed with "(Clone)" can still be counted with
        // FindGameObjectsWithTag.
        go.tag = strName;
        go.AddComponent<BoxCollider>();
        return Host.MakePrefab(go);
    }

    private static GameObject Child(GameObject insParent, string strName)
    {
        GameObject go = new GameObject(strName);
        go.transform.SetParent(insParent.transform);
        return go;
    }

    // プレハブと同じ組み：体、攻撃点、壁センサー（MoveSerch）
    private static GameObject Body(string strName)
    {
        GameObject go = new GameObject(strName);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<CapsuleCollider>();
        Child(go, "EnemyAttackPoint").AddComponent<BoxCollider>();
        GameObject insSerch = Child(go, "MoveSerch");
        insSerch.AddComponent<SphereCollider>();
        insSerch.AddComponent<WallChkker>();
        return go;
    }

    private static GameObject Tama()
    {
        GameObject go = Prefab("Tama");
        go.AddComponent<TamaMove>();
        return go;
    }

    private BossEnemy Mor()
    {
        GameObject go = Body("Mor");
        go.transform.FindChild("EnemyAttackPoint").gameObject.AddComponent<BossAttackPoint>();
        BossEnemy insBoss = go.AddComponent<BossEnemy>();
        insBoss.strEnemyName = "モア";
        insBoss.intEnemyMaxHp = 20;
        insBoss.intEnemyAtt = 7;
        insBoss.intEnemyDef = 2;
        insBoss.intEnemyLv = 5;
        insBoss.intEnemyExp = 30;
        insBoss.KnockBackPower = 3;
        insBoss.intEquipWeponNo = 8;    // 鉄の剣 +5
        insBoss.intEquipArmorNo = 3;    // 旅の鎧 防御+3、耐久10
        insBoss.insTarget = insPlayer;
        insBoss.sprDown = sprDown;
        insBoss.sprArmorHalfBreak = sprHalf;
        insBoss.sprArmorBreak = sprBreak;
        insBoss.insLaserPrepab = Prefab("Laser");
        insBoss.insTamaPrepab = Tama();
        GameObject insBurst = Prefab("Burst");
        insBurst.AddComponent<Burst>();
        insBoss.insBurstPrepab = insBurst;
        insBoss.insHitEffectSmall = insBoss.insHitEffectRarge = Prefab("Effect");
        insBoss.EventScriptCsvName = "BossEvent";
        insBoss.intUseGameSwichNo = 20;
        insBoss.intMoveStartSwichNo = 21;
        insBoss.SeDatas = lstSe;
        return insBoss;
    }

    private static Vector3 Pos(string strTag)
    {
        // Single throws unless exactly one object carries the tag, so Pos also checks that count.
        return GameObject.FindGameObjectsWithTag(strTag).Single().transform.position;
    }

    [Fact]
    public void BossRunsEachRolledActionThroughItsFramesAndRollsAgainWhenItEnds()
    {
        BossEnemy insBoss = Mor();
        Transform trBoss = insBoss.transform;
        Rigidbody insBody = insBoss.GetComponent<Rigidbody>();
        Game.gameSwitch[21] = true;
        // Plans the actions 5, 6, 7, 8, 2 and 3; after them every draw reads 0.
        Roll(5, 6, 7, 8, 2, 3);

        // 5 レーザー：ヒロインの方（右）を向き、子として一度だけ出て 730 フレーム続く
        Host.Step();
        Transform trLaser = trBoss.FindChild("Laser(Clone)");
        // The heroine lies to the right. Quaternion.eulerAngles rounds to four decimals, which
        // lets this compare against exactly 90.
        Assert.Equal(90f, trLaser.eulerAngles.y);
        // 731 frames later there is still one laser and no shot, so the laser neither repeats nor
        // lets the next action start early.
        Host.Step(731);
        Assert.Single(GameObject.FindGameObjectsWithTag("Laser"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Tama"));

        // 6 三方向：向きに合わせて広がる
        Host.Step();
        // Sorting by z speed makes the check independent of spawn order: one shot runs straight
        // along x at 5 and two spread by ±2.5 in z.
        Assert.Equal(new[] { (5f, -2.5f), (5f, 0f), (5f, 2.5f) }, GameObject.FindGameObjectsWithTag("Tama")
            .Select(go => go.GetComponent<TamaMove>()).Select(t => (t.fMoveSpeedX, t.fMoveSpeedZ)).OrderBy(v => v.Item2));
        Host.Step(51);

        // 7 追尾弾：PlayerChar を狙う
        Host.Step();
        // Single with a predicate also proves there is only one homing shot. Its damage of 7 is
        // the bare attack, without the weapon's 5.
        TamaMove insHoming = GameObject.FindGameObjectsWithTag("Tama").Select(go => go.GetComponent<TamaMove>()).Single(t => t.isHomingFlg);
        Assert.Same(insPlayer, insHoming.insTargetChar);
        Assert.Equal(7, insHoming.intDamejiPoint);
        Host.Step(21);

        // 8 はモアでは 9 の急襲：上がり、止まり、ヒロインの上へ動き、落ちる
        Host.Step();
        // When the swoop starts, the capsule collider is off and an EffectBool child is attached.
        Assert.False(insBoss.GetComponent<CapsuleCollider>().enabled);
        Assert.NotNull(trBoss.FindChild("EffectBool"));
        Host.Step(19);
        // Twenty frames in, the vertical speed is 0; 21 frames later it is 14, and one frame after
        // that the body turns kinematic.
        Assert.Equal(0f, insBody.velocity.y);
        Host.Step(21);
        Assert.Equal(14f, insBody.velocity.y, 3);
        Host.Step();
        Assert.True(insBody.isKinematic);
        // After 49 more frames the boss is above the heroine at x = 3 with physics back on; two
        // frames later the vertical speed is below 14.
        Host.Step(49);
        Assert.Equal(3f, trBoss.position.x);
        Assert.False(insBody.isKinematic);
        Host.Step(2);
        Assert.True(insBody.velocity.y < 14f);

        // 着地（落ちるのは物理の仕事）：バーストが 4 フレームだけ触れたヒロインを LaserColiderHit へ渡す
        trBoss.position = new Vector3(3, -1, 0);
        Host.Step();
        Assert.Equal(0.25f, trBoss.position.y);
        Assert.True(insBoss.GetComponent<CapsuleCollider>().enabled && insBody.isKinematic && Game.isCameraVibre);
        GameObject insBurst = trBoss.FindChild("Burst(Clone)").gameObject;
        Host.Step(3);
        insBurst.SendMessage("OnTriggerEnter", insPlayer.GetComponent<Collider>());
        // 12 is the attack of 7 plus the weapon's 5, the same sum as a body hit.
        Assert.Equal(12, insHeroine.hits.Single().intDamejiPoint);
        Host.Step();
        // A second touch one frame later adds nothing, and on the frame after that the burst's
        // collider is off.
        insBurst.SendMessage("OnTriggerEnter", insPlayer.GetComponent<Collider>());
        Assert.Single(insHeroine.hits);
        Host.Step();
        Assert.False(insBurst.GetComponent<Collider>().enabled);

        // 2 追跡と 3 逃走（EnemyAI へ渡す）：120 フレーム左のヒロインへ、60 フレーム離れる
        Host.Step(32);
        Assert.False(insBody.isKinematic);
        insPlayer.transform.position = new Vector3(-3, 0, 0);
        Host.Step(120);
        // Chasing for 120 frames moves the boss from x = 3 to -1, which is 4 / 120 = 1/30 per
        // frame. Fleeing for 60 frames at the same rate adds 2, reaching 1. The 3 means three
        // decimal places.
        Assert.Equal(-1f, trBoss.position.x, 3);
        Host.Step(61);
        Assert.Equal(1f, trBoss.position.x, 3);
        Host.Step(2);
        // Every draw now returns 0, and two more frames leave x at 1.
        Assert.Equal(1f, trBoss.position.x, 3);
    }

    [Fact]
    public void BossHitWearsItsArmourIsBlockedAtItsDefenceAndBeatenItGivesItsExperience()
    {
        Game.gSemeraInfo.ArmorState = (int)Common.ARMOR_STATE.BREAK;    // ヒロインの鎧は関わらない
        BossEnemy insBoss = Mor();
        Rigidbody insBody = insBoss.GetComponent<Rigidbody>();
        SpriteRenderer insState = GameObject.Find("EnemyState").GetComponent<SpriteRenderer>();
        SpriteRenderer insCutIn = GameObject.Find("EnemyCutIn").GetComponent<SpriteRenderer>();
        Host.Step();

        // 体当たり：攻撃力 7 + 武器 5
        GameObject insPoint = insBoss.transform.FindChild("EnemyAttackPoint").gameObject;
        // A collider that is not the heroine's is ignored, so the list ends up holding only the
        // heroine's hit.
        insPoint.SendMessage("OnTriggerEnter", new GameObject("Wall").AddComponent<BoxCollider>());
        insPoint.SendMessage("OnTriggerEnter", insPlayer.GetComponent<Collider>());
        Assert.Equal(12, insHeroine.hits.Single().intDamejiPoint);
        Assert.Equal("モア", insHeroine.hits.Single().strName);

        // 防御 2 + 鎧 3 = 5 以下は止まるが、鎧は一当たりごとに減る（10 → 5 で半壊）
        for (int i = 0; i < 5; i++) insBoss.SendMessage("EnemyDameji", 5);
        Assert.Equal(Enumerable.Repeat(lstSe[1], 5), insSe.playedOneShots);
        Assert.Same(sprHalf, insState.sprite);
        Assert.Same(sprHalf, insCutIn.sprite);

        // 6 は通って 1 の傷、光るが鎧があるので飛ばない
        insBoss.SendMessage("EnemyDameji", 6);
        Assert.Same(lstSe[0], insSe.playedOneShots.Last());
        Host.Step();
        Assert.Equal(Color.red, insBoss.GetComponent<SpriteRenderer>().color);
        // Zero velocity: while armour remains a hit that gets through does not knock the boss
        // back.
        Assert.Equal(Vector3.zero, insBody.velocity);
        Host.Step(20);

        // 鎧が尽きると壊れた絵と音、防御は 2 だけになり、当たれば飛ぶ
        for (int i = 0; i < 4; i++) insBoss.SendMessage("EnemyDameji", 1);
        Assert.Single(insSe.playedOneShots, lstSe[3]);
        Assert.Same(sprBreak, insState.sprite);
        // Without armour the defence is 2, so a hit of 3 does 1 damage and knocks the boss along
        // -z at KnockBackPower 3.
        insBoss.SendMessage("EnemyDameji", 3);
        Assert.Equal(new Vector3(0, 0, -3), insBody.velocity);
        Host.Step(21);

        // 倒れる：止まり、台本を流し、経験値を渡し、スイッチを立て、カットインを戻す
        insBoss.SendMessage("EnemyDameji", 30);
        Host.Step();
        Assert.Equal("ぐっ…", GameObject.Find("MessageText").GetComponent<Text>().text);
        Assert.True(insBody.isKinematic);
        Assert.Same(sprDown, insBoss.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        // Experience, switch 20 and the cut-in reset all arrive on the frame after the event
        // starts.
        Assert.Equal(0, Game.gSemeraInfo.intExp);
        Host.Step();
        Assert.Equal(30, Game.gSemeraInfo.intExp);
        Assert.True(Game.gameSwitch[20]);
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.Equal(new Vector3(Common.ENEMY_CUTIN_INIT_XPOS, Common.ENEMY_CUTIN_INIT_YPOS, Common.ENEMY_CUTIN_INIT_ZPOS), insCutIn.transform.localPosition);
        Assert.False(insBoss.enabled);
    }

    private OzEnemyEx Oz()
    {
        GameObject go = Body("Oz");
        go.transform.FindChild("EnemyAttackPoint").gameObject.AddComponent<OzAttackPoint>();
        OzEnemyEx insOz = go.AddComponent<OzEnemyEx>();
        insOz.strEnemyName = "オズ";
        insOz.intEnemyMaxHp = 30;
        insOz.intEnemyAtt = 6;
        insOz.intEnemyDef = 4;
        insOz.KnockBackPower = 3;
        insOz.insTarget = insPlayer;
        insOz.insLaserPrepab = Prefab("Laser");
        insOz.insTamaPrepab = Tama();
        insOz.insMagicSquerePrepab = Prefab("Circle");
        insOz.EventScriptCsvName = "BossEvent";
        insOz.SeDatas = lstSe;
        return insOz;
    }

    [Fact]
    public void OzWalksBesideHerWarpsToHerAndLeavesWhenHerHpFallsToAQuarter()
    {
        OzEnemyEx insOz = Oz();
        Transform trOz = insOz.transform;
        // Starts the heroine at (2, 0, 1) and plans the draws 0, 0, 1 and 8.
        insPlayer.transform.position = new Vector3(2, 0, 1);
        Roll(0, 0, 1, 8);
        Host.Step();

        // 壁に触れている間、センサーは前の目標を保つ
        GameObject insSerch = trOz.FindChild("MoveSerch").gameObject;
        // Enter and exit on MoveSerch bracket two frames during which the heroine jumps to x = -2.
        // Oz is still right of 0, so it kept heading to the old target.
        insSerch.SendMessage("OnTriggerEnter", insPlayer.GetComponent<Collider>());
        insPlayer.transform.position = new Vector3(-2, 0, 1);
        Host.Step(2);
        insSerch.SendMessage("OnTriggerExit", insPlayer.GetComponent<Collider>());
        Assert.True(trOz.position.x > 0);

        // 1 歩き：保った目標 (2, 0.2) の 0.1 以内に着けば終わり、次の 8 ワープは 0 フレーム目から
        Host.Step(58);
        Assert.Equal(2f, trOz.position.x, 0.1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Circle"));
        Host.Step();
        // The first circle appears at Oz's x and z, at height 0.
        Assert.Equal(new Vector3(trOz.position.x, 0, trOz.position.z), Pos("Circle"));
        CapsuleCollider insCol = insOz.GetComponent<CapsuleCollider>();
        // The capsule stays on for 99 more frames and goes off on the next. It is back 100 frames
        // later, with Oz at the heroine's current (-2, 0, 1) and a circle 2.3 above that spot.
        Host.Step(99);
        Assert.True(insCol.enabled);
        Host.Step();
        Assert.False(insCol.enabled);
        Host.Step(100);
        Assert.True(insCol.enabled);
        Assert.Equal(new Vector3(-2, 0, 1), trOz.position);
        Assert.Contains(new Vector3(-2, 2.3f, 1), GameObject.FindGameObjectsWithTag("Circle").Select(go => go.transform.position));
        // 160 frames later Oz is held kinematic at y = 2; after 20 more frames it drops with a
        // vertical speed of -80.
        Host.Step(160);
        Rigidbody insBody = insOz.GetComponent<Rigidbody>();
        Assert.True(insBody.isKinematic);
        Assert.Equal(2f, trOz.position.y);
        Host.Step(20);
        Assert.False(insBody.isKinematic);
        Assert.Equal(-80f, insBody.velocity.y, 3);

        // 体当たりは攻撃力 6。防御 4 以下の攻撃は止まり、越えれば光って飛ぶ
        trOz.FindChild("EnemyAttackPoint").SendMessage("OnTriggerEnter", insPlayer.GetComponent<Collider>());
        Assert.Equal(6, insHeroine.hits.Single().intDamejiPoint);
        // 4 equals the defence of 4, so only sound 1 plays and the sprite stays white. 9 gets
        // through, turns Oz red and knocks it along -z at 3.
        insOz.SendMessage("EnemyDameji", 4);
        Host.Step();
        Assert.Same(lstSe[1], insSe.playedOneShots.Single());
        Assert.Equal(Color.white, insOz.GetComponent<SpriteRenderer>().color);
        insOz.SendMessage("EnemyDameji", 9);
        Host.Step();
        Assert.Equal(-3f, insBody.velocity.z);
        Assert.Equal(Color.red, insOz.GetComponent<SpriteRenderer>().color);

        // ヒロインの HP が 4 分の 1 以下で事件が流れ、スイッチ 1 が立ち、オズは消える
        Game.gSemeraInfo.intHp = 11;
        Host.Step();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Game.gSemeraInfo.intHp = 10;
        Host.Step();
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        Assert.Equal("ぐっ…", GameObject.Find("MessageText").GetComponent<Text>().text);
        Host.Step();
        Assert.True(Game.gameSwitch[1]);
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        // Find returns null once Oz has been removed.
        Assert.Null(GameObject.Find("Oz"));
    }
}
