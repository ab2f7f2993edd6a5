using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// ボスに触れたものを覚えておくだけのヒロイン
public class BossHeroine : MonoBehaviour {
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
        public override double NextDouble() { return q.Count > 0 ? q.Dequeue() : 0; }
    }

    private static readonly FieldInfo RandField = typeof(UnityEngine.Random).GetField("rand", BindingFlags.NonPublic | BindingFlags.Static);
    private readonly object insRand = RandField.GetValue(null);

    private GameObject insPlayer;
    private BossHeroine insHeroine;
    private AudioSource insSe;
    private List<AudioClip> lstSe = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
    private Sprite sprHalf = new Sprite(), sprBreak = new Sprite(), sprDown = new Sprite();

    public BossTests()
    {
        Host.Clear();
        Game.gameSwitch = new bool[100];
        Game.isCameraVibre = false;
        Game.ItemList = new ItemReader("ItemData").GetTypeCsvData;
        Game.gSemeraInfo = new Common.typeCharacterParams { intLv = 1, intMHp = 40, intHp = 40 };
        new GameObject("Game").AddComponent<Game>();
        foreach (string strName in new[] { "EnemyState", "EnemyCutIn", "SemeraCutIn", "OzState", "OzCutIn" })
        {
            new GameObject(strName).AddComponent<SpriteRenderer>();
        }
        insSe = new GameObject("SeAudio").AddComponent<AudioSource>();
        new GameObject("MessageText").AddComponent<Text>();
        new GameObject("SkipNaviText").AddComponent<Text>();
        insPlayer = new GameObject("PlayerChar");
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
        foreach (int n in rolls) r.q.Enqueue((n + 0.5) / 9);
        RandField.SetValue(null, r);
    }

    private static GameObject Prefab(string strName)
    {
        GameObject go = new GameObject(strName);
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
        return GameObject.FindGameObjectsWithTag(strTag).Single().transform.position;
    }

    [Fact]
    public void BossRunsEachRolledActionThroughItsFramesAndRollsAgainWhenItEnds()
    {
        BossEnemy insBoss = Mor();
        Transform trBoss = insBoss.transform;
        Rigidbody insBody = insBoss.GetComponent<Rigidbody>();
        Game.gameSwitch[21] = true;
        Roll(5, 6, 7, 8, 2);

        // 5 レーザー：ヒロインの方（右）を向き、子として一度だけ出て 730 フレーム続く
        Host.Step();
        Transform trLaser = trBoss.FindChild("Laser(Clone)");
        Assert.Equal(90f, trLaser.eulerAngles.y);
        Host.Step(731);
        Assert.Single(GameObject.FindGameObjectsWithTag("Laser"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Tama"));

        // 6 三方向：向きに合わせて広がる
        Host.Step();
        Assert.Equal(new[] { (5f, -2.5f), (5f, 0f), (5f, 2.5f) }, GameObject.FindGameObjectsWithTag("Tama")
            .Select(go => go.GetComponent<TamaMove>()).Select(t => (t.fMoveSpeedX, t.fMoveSpeedZ)).OrderBy(v => v.Item2));
        Host.Step(51);

        // 7 追尾弾：PlayerChar を狙う
        Host.Step();
        TamaMove insHoming = GameObject.FindGameObjectsWithTag("Tama").Select(go => go.GetComponent<TamaMove>()).Single(t => t.isHomingFlg);
        Assert.Same(insPlayer, insHoming.insTargetChar);
        Assert.Equal(7, insHoming.intDamejiPoint);
        Host.Step(21);

        // 8 はモアでは 9 の急襲：上がり、止まり、ヒロインの上へ動き、落ちる
        Host.Step();
        Assert.False(insBoss.GetComponent<CapsuleCollider>().enabled);
        Assert.NotNull(trBoss.FindChild("EffectBool"));
        Host.Step(19);
        Assert.Equal(0f, insBody.velocity.y);
        Host.Step(21);
        Assert.Equal(14f, insBody.velocity.y, 3);
        Host.Step();
        Assert.True(insBody.isKinematic);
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
        Assert.Equal(12, insHeroine.hits.Single().intDamejiPoint);
        Host.Step();
        insBurst.SendMessage("OnTriggerEnter", insPlayer.GetComponent<Collider>());
        Assert.Single(insHeroine.hits);
        Host.Step();
        Assert.False(insBurst.GetComponent<Collider>().enabled);

        // 2 追跡（EnemyAI へ渡す）：120 フレーム左のヒロインへ
        Host.Step(32);
        Assert.False(insBody.isKinematic);
        insPlayer.transform.position = new Vector3(-3, 0, 0);
        Host.Step(120);
        Assert.Equal(-1f, trBoss.position.x, 3);
        Host.Step(2);
        Assert.Equal(-1f, trBoss.position.x, 3);
    }
}
