/*
 * Covers the field enemy (Enemy with its attack point and sight child), the Mor and Oz fights,
 * enemy shots and the enemy life gauge, building each scene by hand and advancing it with
 * Host.Step. Stage clears the host and rebuilds the shared objects, and it runs again for every
 * table row so no row sees another's enemies. The constructor only resets switches and the
 * heroine's stats. Tests then change those stats directly, because the Heroine receiver records
 * hits without touching HP. Field, Foe and Picture assemble the parts the scripts expect, and
 * Strike and SendMessage deliver the trigger events by hand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// 敵の仕事：野の敵（Enemy と EnemyAI）、モアとオズ、敵の弾とゲージ
/// </summary>
public class EnemyTests {

    // PlayerControl の代わりの小さな受け手
    public class Heroine : MonoBehaviour {
        /// <summary>
        /// Records every ResInfos it is sent and never changes the heroine's HP, which is why the
        /// Oz tests set intHp themselves.
        /// </summary>
        public List<Common.ResInfos> hits = new List<Common.ResInfos>();
        void PlayerDameji(Common.ResInfos typResInfo) { hits.Add(typResInfo); }
    }

    private Heroine insHeroine;
    private Collider insHeroineCol;

    public EnemyTests()
    {
        Host.Clear();
        Game.gameSwitch = new bool[100];
        // HP 20 of 20 puts a quarter of the maximum at 5 for the floor-1 Oz test.
        Game.gSemeraInfo = new Common.typeCharacterParams { intLv = 1, intMHp = 20, intHp = 20, intAtt = 12 };
    }

    // 場面：Game、SeAudio、メッセージ窓、"PlayerChar"（タグ "Player"）
    private void Stage(Vector3 vec3Heroine)
    {
        // Wipes whatever the previous call built, so each table row starts from an empty scene.
        Host.Clear();
        new GameObject("Game").AddComponent<Game>();
        new GameObject("SeAudio").AddComponent<AudioSource>();
        new GameObject("MessageText").AddComponent<Text>();
        new GameObject("SkipNaviText").AddComponent<Text>();
        GameObject insPlayer = new GameObject("PlayerChar");
        insPlayer.tag = "Player";
        insPlayer.transform.position = vec3Heroine;
        insHeroine = insPlayer.AddComponent<Heroine>();
        insHeroineCol = insPlayer.AddComponent<BoxCollider>();
    }

    private static GameObject Child(GameObject insParent, string strName)
    {
        GameObject insChild = new GameObject(strName);
        insChild.transform.SetParent(insParent.transform);
        // Every child gets a BoxCollider, so the attack point can be checked for enabled and both
        // children can receive triggers.
        insChild.AddComponent<BoxCollider>();
        return insChild;
    }

    // 野の敵を、プレハブと同じ部品で。的は EnemyPosReder と同じく "PlayerChar"
    private static Enemy Field(int intPatern, Vector3 vec3Pos)
    {
        GameObject insEnemy = new GameObject("Enemy");
        insEnemy.transform.position = vec3Pos;
        insEnemy.AddComponent<Animator>();
        insEnemy.AddComponent<SpriteRenderer>();
        insEnemy.AddComponent<Rigidbody>();
        insEnemy.AddComponent<BoxCollider>();
        insEnemy.AddComponent<CapsuleCollider>();
        Enemy insInfo = insEnemy.AddComponent<Enemy>();
        insInfo.strEnemyName = "スライム";
        insInfo.intAIMovePatern = intPatern;
        // The tests below expect one frame's step of 0.1 from this speed.
        insInfo.moveSpead = 6f;
        insInfo.intEnemyMaxHp = 10;
        insInfo.intEnemyAtt = 4;
        insInfo.intEnemyDef = 2;
        insInfo.intEnemyLv = 1;
        insInfo.intEnemyExp = 30;
        // The revival wait, seen as the "+ 5" in the death test.
        insInfo.intRivaivalTime = 5;
        insInfo.KnockBackPower = 3f;
        insInfo.SeDatas = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip() };
        insInfo.HitEffectSmall = Host.MakePrefab(new GameObject("HitEffect"));
        // Found by name, so Stage must have run first or the target is null.
        insInfo.insTarget = GameObject.Find("PlayerChar");
        Child(insEnemy, "EnemyAttackPoint").AddComponent<EnemyAttackPoint>();
        GameObject insEye = Child(insEnemy, "SerchEye");
        insEye.layer = LayerMask.NameToLayer("Ignore Raycast");
        insEye.AddComponent<SerchEye>();
        return insInfo;
    }

    private static void Near(Vector3 vec3Expect, Vector3 vec3Actual)
    {
        // Accepts a difference under 0.001; on failure both vectors are printed with one decimal.
        Assert.True((vec3Expect - vec3Actual).magnitude < 1e-3f, "expected " + vec3Expect + " got " + vec3Actual);
    }

    /// <summary>
    /// One frame's step. V(1, 1) is 0.1 in both x and z, a diagonal that is not normalised.
    /// </summary>
    private static Vector3 V(float x, float z) { return new Vector3(x, 0, z) * 0.1f; }

    [Fact]
    public void FieldEnemyMovesByThePatternsKeypadCodes()
    {
        // 往復：200 フレーム進み、1 フレーム止まり、向きを返す
        foreach (var row in new[] { (1, V(-1, 0)), (2, V(0, -1)), (3, V(-1, -1)), (4, V(1, -1)) })
        {
            Stage(new Vector3(9, 0, 9));
            Transform insEnemy = Field(row.Item1, Vector3.zero).transform;
            Host.Step(200);
            Near(row.Item2 * 200, insEnemy.position);
            Host.Step();
            Near(row.Item2 * 200, insEnemy.position);
            Host.Step();
            Near(row.Item2 * 199, insEnemy.position);
        }
        // 追う・逃げる：z が 0.1 より離れていれば斜め、次に x、どちらも 0.1 以内なら z
        foreach (var row in new[] {
            (7, new Vector3(2, 0, 2), V(1, 1)), (7, new Vector3(0.15f, 0, 0.05f), V(1, 0)), (7, new Vector3(0.05f, 0, -0.08f), V(0, -1)),
            (6, new Vector3(2, 0, 2), V(-1, -1)), (6, new Vector3(0.15f, 0, 0.05f), V(-1, 0)), (6, new Vector3(0.05f, 0, -0.08f), V(0, 1)) })
        {
            Stage(row.Item2);
            Transform insEnemy = Field(row.Item1, Vector3.zero).transform;
            Host.Step();
            Near(row.Item3, insEnemy.position);
        }
        // 落ちて現れる：ヒロインより下に来るまで落ち、それから巡回か追跡
        foreach (var row in new[] { (8, V(0, -1)), (9, V(0, 1)), (10, V(-1, 0)), (11, V(1, 0)), (12, V(1, 1)) })
        {
            Stage(new Vector3(5, 0, 5));
            // It starts at y = 4, above the heroine's 0; after two frames the position is
            // unchanged, but gravity is on and the speed is falling.
            Enemy insEnemy = Field(row.Item1, new Vector3(0, 4, 0));
            Rigidbody insBody = insEnemy.GetComponent<Rigidbody>();
            Host.Step(2);
            Near(new Vector3(0, 4, 0), insEnemy.transform.position);
            Assert.True(insBody.useGravity && insBody.velocity.y < 0);
            // Putting it below 0 by hand places it under the heroine. Within three frames gravity
            // is off and three steps in the row's direction have been made.
            insEnemy.transform.position = new Vector3(0, -0.5f, 0);
            Host.Step(3);
            Assert.False(insBody.useGravity);
            Near(new Vector3(0, -0.5f, 0) + row.Item2 * 3, insEnemy.transform.position);
        }
        // ランダム：100 フレーム立ち、選んだコードで 100 フレーム動く
        Stage(new Vector3(9, 0, 9));
        // No Roll here, so the draw comes from the current generator and any listed step is
        // accepted.
        Transform insRandom = Field(5, Vector3.zero).transform;
        Host.Step(100);
        Near(Vector3.zero, insRandom.position);
        Host.Step();
        Vector3 vec3Step = insRandom.position;
        // Contains relies on Vector3's tolerant equality.
        Assert.Contains(vec3Step, new[] { V(0, 0), V(-1, -1), V(0, -1), V(1, -1), V(-1, 0), V(1, 0), V(-1, 1), V(0, 1) });
        Host.Step(99);
        Near(vec3Step * 100, insRandom.position);
        // 見回し：61 フレームごとに向きを変え、動かない
        Stage(new Vector3(9, 0, 9));
        Enemy insLook = Field(13, Vector3.zero);
        Animator insAnime = insLook.GetComponent<Animator>();
        Host.Step();
        Assert.StartsWith("Idle_", insAnime.currentState);
        // Forcing Look makes the turn visible: 60 frames later it is still Look, and one frame
        // more gives an Idle_ state.
        insAnime.Play("Look");
        Host.Step(60);
        Assert.Equal("Look", insAnime.currentState);
        Host.Step();
        Assert.StartsWith("Idle_", insAnime.currentState);
        Near(Vector3.zero, insLook.transform.position);
    }

    [Fact]
    public void FieldEnemyHitFlashesThenDiesFadesGivesExpOnceAndRevivesAtItsStart()
    {
        Stage(new Vector3(9, 0, 9));
        Enemy insEnemy = Field(1, Vector3.zero);
        SpriteRenderer insSprite = insEnemy.GetComponent<SpriteRenderer>();
        Rigidbody insBody = insEnemy.GetComponent<Rigidbody>();
        Collider insAttackPoint = insEnemy.transform.FindChild("EnemyAttackPoint").GetComponent<BoxCollider>();
        List<AudioClip> lstSe = GameObject.Find("SeAudio").GetComponent<AudioSource>().playedOneShots;
        // The trigger uses Game.gSemeraInfo.intAtt, so each hit's strength is set just before it.
        PlayerAttackArea insSword = new GameObject("AttackPoint").AddComponent<PlayerAttackArea>();
        Host.Step(10);

        // 防御以下：音だけ
        Game.gSemeraInfo.intAtt = 2;
        insSword.SendMessage("OnTriggerEnter", insEnemy.GetComponent<BoxCollider>());
        Assert.Equal(new[] { insEnemy.SeDatas[2] }, lstSe);
        Host.Step();
        Assert.Equal(Color.white, insSprite.color);
        Assert.Equal(V(-11, 0), insEnemy.transform.position);

        // 本当の当たり：30 フレーム赤白に点滅、向き (3 = 右) に押される、動かない
        Game.gSemeraInfo.intAtt = 11;
        Game.gSemeraInfo.srtCharcterDirection = 3;
        insSword.SendMessage("OnTriggerEnter", insEnemy.GetComponent<BoxCollider>());
        Assert.Equal(insEnemy.SeDatas[0], lstSe[1]);
        Assert.Equal(new Vector3(3, 0, 0), insBody.velocity);
        Host.Step();
        Assert.Equal(Color.red, insSprite.color);
        // It is red one frame after the hit and white 29 frames later. Through those 30 frames the
        // attack point is off and it stands still; then it walks again.
        Host.Step(29);
        Assert.Equal(Color.white, insSprite.color);
        Assert.False(insAttackPoint.enabled);
        Assert.Equal(V(-11, 0), insEnemy.transform.position);
        Host.Step();
        Assert.True(insAttackPoint.enabled);
        Host.Step();
        Assert.Equal(V(-12, 0), insEnemy.transform.position);

        // 倒す：点滅の後に消えてゆき、経験値は一度だけ
        Game.gSemeraInfo.intAtt = 12;
        insSword.SendMessage("OnTriggerEnter", insEnemy.GetComponent<BoxCollider>());
        Host.Step(31);
        // Three hit sounds come before the death sound, so it sits at index 3.
        Assert.Equal(insEnemy.SeDatas[1], lstSe[3]);
        Assert.Equal(30, Game.gSemeraInfo.intExp);
        Assert.True(insBody.isKinematic);
        Assert.False(insEnemy.GetComponent<BoxCollider>().enabled);
        // Alpha is below 0.3 after 18 more frames and reaches 0 after 6 more.
        Host.Step(18);
        Assert.True(insSprite.color.a < 0.3f);
        Host.Step(6);
        Assert.Equal(0f, insSprite.color.a);
        // Moved away so the revival visibly brings it back to its start.
        insEnemy.transform.position = new Vector3(3, -5, 3);

        // intRivaivalTime (5) フレーム待って、出た所に満タンで戻る
        Host.Step(7 + 5);
        Assert.Equal(0f, insSprite.color.a);
        Host.Step();
        Assert.Equal(Vector3.zero, insEnemy.transform.position);
        Assert.Equal(1f, insSprite.color.a);
        Assert.False(insBody.isKinematic);
        Assert.True(insEnemy.GetComponent<BoxCollider>().enabled && insAttackPoint.enabled);
        Assert.Equal(30, Game.gSemeraInfo.intExp);
        // 満タン：9 の傷では倒れず、また 30 フレーム点滅して動き出す
        Game.gSemeraInfo.intAtt = 11;
        insSword.SendMessage("OnTriggerEnter", insEnemy.GetComponent<BoxCollider>());
        Host.Step();
        Assert.Equal(Color.red, insSprite.color);
        Host.Step(30);
        Assert.True(insAttackPoint.enabled);
        Assert.Equal(30, Game.gSemeraInfo.intExp);
    }

    [Fact]
    public void AttackPointHurtsThePlayerAndSendsAChaserBackToItsStart()
    {
        // A heroine at x = 30 keeps the chaser heading right for the whole test.
        Stage(new Vector3(30, 0, 0));
        Enemy insEnemy = Field(7, Vector3.zero);
        GameObject insPoint = insEnemy.transform.FindChild("EnemyAttackPoint").gameObject;
        Host.Step(10);
        insPoint.SendMessage("OnTriggerEnter", insHeroineCol);
        // 4 is the enemy's attack.
        Assert.Equal(4, insHeroine.hits[0].intDamejiPoint);
        Assert.Equal("スライム", insHeroine.hits[0].strName);

        // 出た所へ 100 フレームまで戻り、それから追い直す
        insEnemy.transform.position = V(150, 0);
        Host.Step(100);
        Near(V(50, 0), insEnemy.transform.position);
        Host.Step(2);
        Near(V(51, 0), insEnemy.transform.position);
        // 出た所の 0.1 以内に着けば早く終わる
        insPoint.SendMessage("OnTriggerEnter", insHeroineCol);
        // From 0.35 the start is only a few steps away, so the return ends early and after six
        // frames it stands at 0.15.
        insEnemy.transform.position = new Vector3(0.35f, 0, 0);
        Host.Step(6);
        Near(new Vector3(0.15f, 0, 0), insEnemy.transform.position);
    }

    [Fact]
    public void SightSwitchesTheEnemyToItsSightedPattern()
    {
        Stage(new Vector3(3, 0, 0));
        // Pattern 0 keeps it still until sight switches it to pattern 7.
        Enemy insEnemy = Field(0, Vector3.zero);
        insEnemy.isSerchEye = true;
        insEnemy.intChangedSerchEyeAIPatern = 7;
        Host.Step(5);
        Near(Vector3.zero, insEnemy.transform.position);
        // A trigger from the heroine on SerchEye switches it to pattern 7, and the next frame
        // takes a chasing step to V(1, 0).
        insEnemy.transform.FindChild("SerchEye").SendMessage("OnTriggerEnter", insHeroineCol);
        Host.Step();
        Near(V(1, 0), insEnemy.transform.position);

        // SerchPlayerChangeAI：後ろ向き (1) は +z、前向き (0) は -z を、30 度以内で最初に当たる物なら
        foreach (var row in new[] {
            (1, new Vector3(2, 0, 5), false, true), (1, new Vector3(3, 0, 5), false, false), (1, new Vector3(0, 0, 5), true, false),
            (0, new Vector3(1, 0, -5), false, true), (0, new Vector3(3, 0, -5), false, false), (2, new Vector3(-5, 0, 0), false, false) })
        {
            // Each row is (direction, heroine, wall, expected). (2, 0, 5) is atan(2/5) = 21.8
            // degrees off +z, so it is seen. (3, 0, 5) is 31.0 degrees, so it is missed. (0, 0, 5)
            // lies behind the wall at z = 2.5. Direction 0 sees (1, 0, -5) at 11.3 degrees off -z.
            Stage(row.Item2);
            if (row.Item3)
            {
                GameObject insWall = new GameObject("Wall");
                insWall.transform.position = new Vector3(0, 0, 2.5f);
                insWall.AddComponent<BoxCollider>();
            }
            Enemy insEye = Field(0, Vector3.zero);
            insEye.isSerchEye = true;
            insEye.intChangedSerchEyeAIPatern = 7;
            insEye.InitiraizeMuki = (short)row.Item1;
            Host.Step();
            Assert.Equal(row.Item4, insEye.SerchPlayerChangeAI());
            Host.Step();
            // Whether it has moved one frame later matches what SerchPlayerChangeAI returned.
            Assert.Equal(row.Item4, insEye.transform.position != Vector3.zero);
        }
    }

    private static SpriteRenderer Picture(string strName)
    {
        // Gives each picture a sprite, so later null checks prove the code cleared it.
        SpriteRenderer insSpr = new GameObject(strName).AddComponent<SpriteRenderer>();
        insSpr.sprite = new Sprite();
        return insSpr;
    }

    // 昔の戦いの敵：絵と当たり判定と、倒された時の出来事
    private static T Foe<T>(string strEvent) where T : MonoBehaviour, new()
    {
        GameObject insFoe = new GameObject("Foe");
        insFoe.AddComponent<SpriteRenderer>();
        insFoe.AddComponent<CapsuleCollider>();
        T insScript = insFoe.AddComponent<T>();
        foreach (var f in new[] { ("intMHp", (object)10), ("intAtt", 6), ("intDef", 2), ("intLv", 1), ("intExp", 40), ("EventScriptCsvName", strEvent),
            ("insSeAudio", GameObject.Find("SeAudio").GetComponent<AudioSource>()), ("SeDatas", new List<AudioClip> { new AudioClip() }) })
        {
            // GetField finds only public fields. A missing name gives null and then a
            // NullReferenceException, so every T must declare all eight with matching types.
            typeof(T).GetField(f.Item1).SetValue(insScript, f.Item2);
        }
        return insScript;
    }

    private void Strike(Component insFoe, int intAtt)
    {
        Game.gSemeraInfo.intAtt = intAtt;
        // Each strike adds a new AttackPoint object; the next Stage clears them.
        new GameObject("AttackPoint").AddComponent<PlayerAttackArea>().SendMessage("OnTriggerEnter", insFoe.GetComponent<CapsuleCollider>());
    }

    [Fact]
    public void MorHurtsByTouchAndWhenBeatenPlaysItsEventGivesExpAndResumes()
    {
        Stage(Vector3.zero);
        SpriteRenderer insCutIn = Picture("EnemyCutIn");
        SpriteRenderer insState = Picture("EnemyState");
        Transform insSemera = Picture("SemeraCutIn").transform;
        EnemyMor insMor = Foe<EnemyMor>("EnemyEvent");
        insMor.sprMoreDown = new Sprite();
        Host.Step();
        insMor.SendMessage("OnTriggerEnter", insHeroineCol);
        // Touch damage equals the attack of 6 set by Foe.
        Assert.Equal(6, insHeroine.hits[0].intDamejiPoint);
        Assert.Equal("モア", insHeroine.hits[0].strName);

        // 7 - 2 = 5 of 10 HP: one sound plays and the game keeps running. The second strike
        // reaches 0.
        Strike(insMor, 7);
        Host.Step();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.Single(insMor.insSeAudio.playedOneShots);
        Strike(insMor, 7);
        Host.Step();
        Assert.Equal(insMor.sprMoreDown, insMor.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        Assert.Null(insCutIn.sprite);
        Assert.Null(insState.sprite);
        Assert.False(insMor.GetComponent<CapsuleCollider>().enabled);
        // Read from the EnemyEvent script.
        Assert.Equal("倒した", GameObject.Find("MessageText").GetComponent<Text>().text);
        // Experience 40, switch 6 and the cut-in resets arrive on the frame after the event
        // starts.
        Assert.Equal(0, Game.gSemeraInfo.intExp);
        Host.Step();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.True(Game.gameSwitch[6]);
        Assert.Equal(40, Game.gSemeraInfo.intExp);
        Assert.Equal(new Vector3(Common.ENEMY_CUTIN_INIT_XPOS, Common.ENEMY_CUTIN_INIT_YPOS, Common.ENEMY_CUTIN_INIT_ZPOS), insCutIn.transform.localPosition);
        Assert.Equal(new Vector3(Common.PLAYER_CUTIN_INIT_XPOS, Common.PLAYER_CUTIN_INIT_YPOS, Common.PLAYER_CUTIN_INIT_ZPOS), insSemera.localPosition);
    }

    [Fact]
    public void OzHurtsByTouchEndsTheGameWhenBeatenAndOnFloor1PlaysItsEventOnceWhenSheIsLow()
    {
        Stage(Vector3.zero);
        EnemyOz insOz = Foe<EnemyOz>("EnemyEvent");
        insOz.sprOzDown = new Sprite();
        Host.Step();
        insOz.SendMessage("OnTriggerEnter", insHeroineCol);
        Assert.Equal(6, insHeroine.hits[0].intDamejiPoint);
        Assert.Equal("オズ", insHeroine.hits[0].strName);
        // 12 - 2 = 10 takes all 10 HP at once.
        Strike(insOz, 12);
        Assert.Single(insOz.insSeAudio.playedOneShots);
        Host.Step();
        Assert.Equal(insOz.sprOzDown, insOz.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        Assert.False(insOz.GetComponent<CapsuleCollider>().enabled);
        // The ending level loads only on the frame after the event starts.
        Assert.Null(Host.loadedLevel);
        Host.Step();
        Assert.Equal("ENDING", Host.loadedLevel);

        // 1 階：鎧が壊れ、HP が最大の 4 分の 1 以下になったら一度だけ
        Stage(Vector3.zero);
        SpriteRenderer insOzState = Picture("OzState");
        SpriteRenderer insOzCutIn = Picture("OzCutIn");
        EnemyOz_floor1 insOz1 = Foe<EnemyOz_floor1>("EnemyEvent");
        Game.gSemeraInfo.ArmorState = 2;
        // A maximum of 20 puts a quarter at 5, so HP 6 starts nothing yet.
        Game.gSemeraInfo.intHp = 6;
        Host.Step();
        insOz1.SendMessage("OnTriggerEnter", insHeroineCol);
        // A collider that is not the heroine's is ignored, leaving the single hit of 6.
        insOz1.SendMessage("OnTriggerEnter", insOzState.gameObject.AddComponent<BoxCollider>());
        Assert.Equal(new[] { 6 }, insHeroine.hits.ConvertAll(r => r.intDamejiPoint));
        Assert.Equal("オズ", insHeroine.hits[0].strName);
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Game.gSemeraInfo.intHp = 5;
        // At 5 the event starts: the state sprite is cleared while the cut-in holds a sprite.
        Host.Step();
        Assert.Equal(Game.STATE.EVENT, Game.instance.state);
        Assert.Null(insOzState.sprite);
        Assert.NotNull(insOzCutIn.sprite);
        Host.Step();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
        Assert.Null(insOzCutIn.sprite);
        Assert.True(Game.gameSwitch[1]);
        // HP is still 5, yet no second event starts: it runs once.
        Host.Step();
        Assert.Equal(Game.STATE.GAMESTART, Game.instance.state);
    }

    [Fact]
    public void EnemyShotsMoveOnlyInPlayHomeInForAWhileHurtHerAndVanish()
    {
        Stage(new Vector3(10, 1, 0));
        // BossAI と同じく、プレハブから親なしで出す
        GameObject insPrefab = Host.MakePrefab(new GameObject("Tama"));
        insPrefab.AddComponent<SphereCollider>();
        insPrefab.AddComponent<TamaMove>().intDamejiPoint = 3;
        // Speeds of 6 and -3 move the shot 0.1 and -0.05 per frame.
        TamaMove insPlain = Object.Instantiate(insPrefab).GetComponent<TamaMove>();
        insPlain.fMoveSpeedX = 6;
        insPlain.fMoveSpeedZ = -3;
        TamaMove insHoming = Object.Instantiate(insPrefab).GetComponent<TamaMove>();
        insHoming.isHomingFlg = true;
        // It first heads toward (10, 1, 0): +0.1 in x and y, and 0 in z, where it is level with
        // the heroine.
        insHoming.fMoveSpeedX = insHoming.fMoveSpeedY = insHoming.fMoveSpeedZ = 6;
        insHoming.insTargetChar = GameObject.Find("PlayerChar");
        Host.Step();
        Near(new Vector3(0.1f, 0, -0.05f), insPlain.transform.position);
        Near(new Vector3(0.1f, 0.1f, 0), insHoming.transform.position);

        // 10 フレームごとに向き直す
        insHeroine.transform.position = new Vector3(-10, -1, 3);
        Host.Step(9);
        Near(new Vector3(1, 1, 0), insHoming.transform.position);
        Host.Step();
        Near(new Vector3(0.9f, 0.9f, 0.1f), insHoming.transform.position);
        // 止めている間は動かず、数えもしない
        Game.instance.state = Game.STATE.EVENT;
        Host.Step(5);
        Near(new Vector3(0.9f, 0.9f, 0.1f), insHoming.transform.position);
        Near(new Vector3(1.1f, 0, -0.55f), insPlain.transform.position);
        Game.instance.state = Game.STATE.GAMESTART;
        // 1000 フレームの後はまっすぐ
        Host.Step(988);
        Vector3 vec3Prev = insHoming.transform.position;
        Host.Step();
        Vector3 vec3Last = insHoming.transform.position;
        insHeroine.transform.position = vec3Last - (vec3Last - vec3Prev) * 1000;
        Host.Step(10);
        Near(vec3Last + (vec3Last - vec3Prev) * 10, insHoming.transform.position);

        // ヒロインに当たれば傷つけて消え、地面・壁・彼女の弾でも消える
        insPlain.SendMessage("OnTriggerEnter", insHeroineCol);
        // A destroyed object converts to false.
        Assert.False(insPlain);
        Assert.Equal(3, insHeroine.hits[0].intDamejiPoint);
        // Grounds, Wall and PlayerTama destroy the shot without hurting anyone; an Untagged object
        // leaves it alone.
        foreach (string strTag in new[] { "Grounds", "Wall", "PlayerTama", "Untagged" })
        {
            TamaMove insTama = Object.Instantiate(insPrefab).GetComponent<TamaMove>();
            GameObject insThing = new GameObject(strTag);
            insThing.tag = strTag;
            insTama.SendMessage("OnTriggerEnter", insThing.AddComponent<BoxCollider>());
            Assert.Equal(strTag != "Untagged", !insTama);
        }
        Assert.Single(insHeroine.hits);

        // 急襲の EffectBool（BossAI.ArealReid が作るように消えない弾）は傷つけて残る
        TamaMove insEffect = Object.Instantiate(insPrefab).GetComponent<TamaMove>();
        insEffect.isPlayerHitDestoroy = false;
        insEffect.SendMessage("OnTriggerEnter", insHeroineCol);
        // With isPlayerHitDestoroy off, the shot does its damage and stays.
        Assert.True(insEffect);
        Assert.Equal(3, insHeroine.hits[1].intDamejiPoint);
    }

    [Fact]
    public void EnemyLifeGageFollowsItsEnemyOnTheScreen()
    {
        Stage(Vector3.zero);
        new GameObject("Canvas").AddComponent<Canvas>();
        GameObject insCamera = new GameObject("Main Camera");
        insCamera.tag = "MainCamera";
        insCamera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        LifeGageEnemy insGage = new GameObject("Enemy").AddComponent<LifeGageEnemy>();
        // The meter prefab is instantiated under Canvas and found below as Canvas/Meter(Clone).
        insGage.meterPrepab = Host.MakePrefab(new GameObject("Meter")).AddComponent<Slider>();
        insGage.offSet = new Vector2(0, 30);
        Host.Step();
        Transform insMeter = GameObject.Find("Canvas/Meter(Clone)").transform;
        // At the origin the meter's y of 414 includes offSet's 30, and its z of 10 matches the
        // camera's distance. Moving the enemy by (5, 2) moves the meter by (5, 2).
        Assert.Equal(new Vector3(512, 414, 10), insMeter.position);
        insGage.transform.position = new Vector3(5, 2, 0);
        Host.Step();
        Assert.Equal(new Vector3(517, 416, 10), insMeter.position);
    }
}
