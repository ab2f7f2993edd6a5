/*
 * Tests the heroine's controller and the objects it spawns. The constructor builds a small field
 * scene, and the tests drive it with key presses, SendMessage calls and host steps. The scene
 * holds Game, new-game data, a status sprite, ground on the Ground layer, and PlayerChar with
 * PlayerControl wired to prefabs tagged with their own names, so Count can find spawned clones by
 * tag. Press, EquipWepon, Hit and Touch stand for a key tap, an equip change, an enemy hit and
 * something to collide with. Target records each damage amount it receives, so hit tests can
 * compare exact lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// 主人公の仕事：移動、ジャンプ、攻撃、道具、被弾、レベルアップ、弾と衝撃波、攻撃判定、ゲージ、外からの呼び出し
/// </summary>
public class PlayerTests {

    // 敵の代わり：受けたダメージを記録する
    public class Target : MonoBehaviour {
        /// <summary>
        /// Each EnemyDameji message appends its amount, so two hits in a row read as [6, 8].
        /// </summary>
        public List<int> damage = new List<int>();
        void EnemyDameji(int intPoint) { damage.Add(intPoint); }
    }

    private GameObject insPlayer;
    private Animator insAnim;
    private Rigidbody insBody;
    private AudioSource insSe;
    private SpriteRenderer insStateSpr, insCover, insCutIn, insWaku;
    /// <summary>
    /// The tests expect ArmorState 1 to show lstState[1] and ArmorState 2 to show lstState[2].
    /// </summary>
    private List<Sprite> lstState = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
    /// <summary>
    /// The NowWepon frame is expected to show this sprite once a weapon breaks.
    /// </summary>
    private Sprite insBareIcon = new Sprite();

    // 床のような場面：Game、初期化、状態表示、地面、PlayerChar とそのプレハブ
    public PlayerTests()
    {
        // xUnit builds a new instance for every test, so each test starts on a cleared host.
        Host.Clear();
        new GameObject("Game").AddComponent<Game>();
        new GameObject("Init").AddComponent<InitGames>().ItemScriptCsvName = "ItemData";
        StartTests.NewHeroine();
        GameObject insState = new GameObject("SemeraState");
        insStateSpr = insState.AddComponent<SpriteRenderer>();
        insState.AddComponent<Rigidbody>().isKinematic = true;
        new GameObject("SemeraCutIn").AddComponent<SpriteRenderer>();
        insWaku = new GameObject("NowWepon").AddComponent<SpriteRenderer>();
        insCover = new GameObject("Cover").AddComponent<SpriteRenderer>();
        insCutIn = new GameObject("BreakCutIn").AddComponent<SpriteRenderer>();
        // The break cut-in starts at x 2, and the armor test expects it at 0 four steps after the
        // armor breaks.
        insCutIn.transform.localPosition = new Vector3(2, 0, 0);
        GameObject insGround = new GameObject("Ground");
        // The ground is a 20×1×20 box on the Ground layer. The heroine stands at height 0.75 on
        // it, while y 5 serves as mid-air in the jump and flying tests.
        insGround.layer = LayerMask.NameToLayer("Ground");
        insGround.transform.localScale = new Vector3(20, 1, 20);
        insGround.AddComponent<BoxCollider>();

        insPlayer = new GameObject("PlayerChar");
        insPlayer.tag = "Player";
        insPlayer.transform.position = new Vector3(0, 0.75f, 0);
        insAnim = insPlayer.AddComponent<Animator>();
        insBody = insPlayer.AddComponent<Rigidbody>();
        // AttackPoint exists before PlayerControl is added. The attack test reads its position,
        // and the collider-window test parents an attack box under it.
        new GameObject("AttackPoint").transform.SetParent(insPlayer.transform);
        PlayerControl insControl = insPlayer.AddComponent<PlayerControl>();
        insControl.StateSprits = lstState;
        insControl.CharSeDatas = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip() };
        insControl.insDispColorChangeSprite = insCover;
        insControl.insBreakCutIn = insCutIn;
        insControl.insCanvas = new GameObject("Canvas").AddComponent<Canvas>();
        insControl.insBgmAudio = new GameObject("Bgm").AddComponent<AudioSource>();
        insSe = insControl.insSeAudio = new GameObject("Se").AddComponent<AudioSource>();
        // Each prefab is tagged with its own name, so Count("LvUp") and the like count the clones
        // that are live.
        insControl.insLvUpEffect = Prefab("LvUp");
        insControl.insHitEffectSmall = Prefab("HitS");
        insControl.insHitEffectRarge = Prefab("HitL");
        GameObject insTama = Prefab("PlayerTama");
        insTama.AddComponent<AudioSource>();
        // The bullet carries an AudioSource and its mover, and the mover spawns Vanish when the
        // bullet dies on a wall.
        insTama.AddComponent<PlayerTamaMove>().insDestoroyEffect = Prefab("Vanish");
        insControl.insTobidougPlepab = insTama;
        // The shock-wave prefab has a box and a sphere collider and an AudioSource. Its particle
        // child is parented before MakePrefab, and the test later finds that child on the clone.
        GameObject insShock = Prefab("Shock");
        insShock.AddComponent<AudioSource>();
        insShock.AddComponent<BoxCollider>();
        insShock.AddComponent<SphereCollider>();
        insShock.AddComponent<PlayerAttackShock>();
        GameObject insLine = new GameObject("parline1_add");
        insLine.AddComponent<ParticleSystem>();
        insLine.transform.SetParent(insShock.transform);
        Host.MakePrefab(insShock);
        insControl.insShockAttackPlepab = insShock;
        // Index 0 is the HP effect and index 1 the SP effect, as the counts of HpUp and SpUp show.
        insControl.lstItemUseEffect = new List<GameObject> { Prefab("HpUp"), Prefab("SpUp") };
        insControl.InitNowWeponSprite = insBareIcon;
        // One step lets PlayerControl start with everything assigned.
        Host.Step();
    }

    private static GameObject Prefab(string strName)
    {
        GameObject go = new GameObject(strName);
        go.tag = strName;
        return Host.MakePrefab(go);
    }

    private static int Count(string strTag)
    {
        // This counts only objects present now, so a destroyed clone no longer counts.
        return GameObject.FindGameObjectsWithTag(strTag).Length;
    }

    private static void Press(KeyCode key)
    {
        Host.Press(key);
        Host.Step();
        Host.Release(key);
    }

    // 持ち物に加えて装備する
    private static void EquipWepon(int intItemId)
    {
        Common.AddGetItem(Game.ItemList[intItemId]);
        // The last inventory entry is equipped, which the tests treat as the item just added.
        Game.gSemeraInfo.insEquipWepon = Game.gSemeraInfo.insGetItems.Last();
    }

    [Fact]
    public void ArrowsMoveAndFaceHerOnlyInGameStart()
    {
        Host.Press(KeyCode.LeftArrow);
        Host.Press(KeyCode.DownArrow);
        Host.Step();
        // One step with Left and Down moves her 5/60 on both x and z.
        Assert.Equal(new Vector3(-5f / 60, 0.75f, -5f / 60), insPlayer.transform.position);
        Assert.Equal("Walk_Flont", insAnim.currentState);
        // Releasing Down fires the Stop trigger, and she faces left on the next step. Left stays
        // held, so x reaches -15/60 over three steps.
        Host.Release(KeyCode.DownArrow);
        Host.Step();
        Assert.True(insAnim.triggers["Stop"]);
        Host.Step();
        Assert.Equal("Walk_Left", insAnim.currentState);
        Assert.Equal(2, Game.gSemeraInfo.srtCharcterDirection);

        // In EVENT, three steps with Right held leave her position and animation unchanged.
        Game.instance.state = Game.STATE.EVENT;
        Host.Press(KeyCode.RightArrow);
        Host.Step(3);
        Assert.Equal(new Vector3(-15f / 60, 0.75f, -5f / 60), insPlayer.transform.position);
        Assert.Equal("Walk_Left", insAnim.currentState);
    }

    [Fact]
    public void XJumpsOnlyFromTheGround()
    {
        Press(KeyCode.X);
        Assert.Equal(3.5f, insBody.velocity.y);
        insPlayer.transform.position = new Vector3(0, 5, 0);
        // At height 5 she is off the ground, so X leaves the vertical velocity as the first jump
        // set it.
        Press(KeyCode.X);
        Assert.Equal(3.5f, insBody.velocity.y);
    }

    [Fact]
    public void ZAttacksWithTheEquippedWeaponWhichWearsAndBreaks()
    {
        Press(KeyCode.Z);
        // Facing front puts AttackPoint 0.2 toward -z. The bow attack costs 2 SP (10→8), fires a
        // bullet of 6 damage, and wears inventory entry 3 from 25 to 24.
        Assert.Equal(new Vector3(0, 0.75f, -0.2f), insPlayer.transform.Find("AttackPoint").position);
        Assert.True(insAnim.triggers["Attack"]);
        Assert.Equal(8, Game.gSemeraInfo.intSp);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("PlayerTama")[0].GetComponent<PlayerTamaMove>().intEnemyDamejipoint);
        Assert.Equal(24, Game.gSemeraInfo.insGetItems[3].intNowAp);
        // With only 1 SP the bow fires nothing, and one bullet stays.
        Game.gSemeraInfo.intSp = 1;
        Press(KeyCode.Z);
        Assert.Equal(1, Count("PlayerTama"));

        // The triple bow with 10 SP adds three bullets (four in all) and costs 3 SP.
        EquipWepon(6);
        Game.gSemeraInfo.intSp = 10;
        Press(KeyCode.Z);
        Assert.Equal(4, Count("PlayerTama"));
        Assert.Equal(7, Game.gSemeraInfo.intSp);

        // Bare hands make no shock wave.
        Game.gSemeraInfo.insEquipWepon = Game.gSemeraInfo.insGetItems[0];
        Press(KeyCode.Z);
        Assert.Equal(0, Count("Shock"));
        EquipWepon(2);
        Press(KeyCode.Z);
        // Item 2 makes a shock wave of 8 damage. The same 8 goes to an enemy through a
        // PlayerAttackArea on AttackPoint.
        Assert.Equal(8, GameObject.Find("Shock(Clone)").GetComponent<PlayerAttackShock>().intDamejiPoint);
        Target insEnemy = new GameObject("Enemy").AddComponent<Target>();
        insPlayer.transform.Find("AttackPoint").gameObject.AddComponent<PlayerAttackArea>().SendMessage("OnTriggerEnter", insEnemy.gameObject.AddComponent<BoxCollider>());
        Assert.Equal(new[] { 8 }, insEnemy.damage);

        // At durability 1, the attack breaks the weapon. She returns to bare hands (id 0), item 8
        // leaves the inventory, NowWepon shows the bare icon, and the armor keeps its 10.
        EquipWepon(8);
        Game.gSemeraInfo.insEquipWepon.intNowAp = 1;
        Press(KeyCode.Z);
        Assert.Equal(0, Game.gSemeraInfo.insEquipWepon.intId);
        Assert.DoesNotContain(8, Game.gSemeraInfo.insGetItems.Select(item => item.intId));
        Assert.Same(insBareIcon, insWaku.sprite);
        Assert.Equal(10, Game.gSemeraInfo.insEquipArmor.intNowAp);
    }

    [Fact]
    public void ZWithAnItemRestoresUpToTheMaximumInsteadOfAttacking()
    {
        Game.gSemeraInfo.insEquipWepon = Game.gSemeraInfo.insGetItems[4];
        Game.gSemeraInfo.intHp = 5;
        Press(KeyCode.Z);
        // The herb restores 20 HP (5→25) with an HpUp effect and no bullet. The second use stops
        // at the maximum of 30.
        Assert.Equal(25, Game.gSemeraInfo.intHp);
        Assert.Equal(1, Count("HpUp"));
        Assert.Equal(0, Count("PlayerTama"));
        Press(KeyCode.Z);
        Assert.Equal(30, Game.gSemeraInfo.intHp);

        EquipWepon(5);
        Game.gSemeraInfo.intSp = 5;
        // Item 5 restores SP in the same way: 5→10.
        Press(KeyCode.Z);
        Assert.Equal(10, Game.gSemeraInfo.intSp);
        Assert.Equal(1, Count("SpUp"));
    }

    private void Hit(int intAtt, string strName = "スライム")
    {
        // A hit is a ResInfos carrying the damage and the enemy name, sent as PlayerDameji,
        // followed by one step.
        Common.ResInfos insRes = new Common.ResInfos();
        insRes.intDamejiPoint = intAtt;
        insRes.strName = strName;
        insPlayer.SendMessage("PlayerDameji", insRes);
        Host.Step();
    }

    [Fact]
    public void HitsOnTheGroundWearTheArmourUntilItBreaks()
    {
        // A 10-damage hit on the ground takes HP from 30 to 26, wears the armor from 10 to 9,
        // fires Dameji and spawns one small hit effect.
        Hit(10);
        Assert.Equal(26, Game.gSemeraInfo.intHp);
        Assert.Equal(9, Game.gSemeraInfo.insEquipArmor.intNowAp);
        Assert.True(insAnim.triggers["Dameji"]);
        Assert.Equal(1, Count("HitS"));
        // A second hit right away leaves HP at 26. After ten steps, a 3-damage hit still leaves HP
        // unchanged but wears the armor to 8.
        Hit(20);
        Assert.Equal(26, Game.gSemeraInfo.intHp);
        Host.Step(10);
        Hit(3);
        Assert.Equal(26, Game.gSemeraInfo.intHp);
        Assert.Equal(8, Game.gSemeraInfo.insEquipArmor.intNowAp);

        Host.Step(10);
        // At 6 durability, a 6-damage hit puts the armor into state 1 and swaps the status sprite.
        Game.gSemeraInfo.insEquipArmor.intNowAp = 6;
        Hit(6);
        Assert.Equal(1, Game.gSemeraInfo.ArmorState);
        Assert.Same(lstState[1], insStateSpr.sprite);

        Host.Step(10);
        Game.gSemeraInfo.insEquipArmor.intNowAp = 1;
        // At 1 durability the armor breaks into state 2: 法被 is worn in its place, the inventory
        // ids become 0, 1, 9, 4, and she is knocked into the air.
        Hit(6);
        Assert.Equal(2, Game.gSemeraInfo.ArmorState);
        Assert.Equal("法被", Game.gSemeraInfo.insEquipArmor.strName);
        Assert.Equal(new[] { 0, 1, 9, 4 }, Game.gSemeraInfo.insGetItems.Select(item => item.intId));
        Assert.True(insAnim.triggers["AirDameji"]);
        Host.Step(4);
        Assert.Equal(0f, insCutIn.transform.localPosition.x);
        Assert.Same(lstState[2], insStateSpr.sprite);
        insAnim.Play("Front_Fukitobi");
        Host.Step(60);
        insAnim.Play("Idle_Front");
        Host.Step();
        // After the knock-back ends, an attack leaves the inventory ids as they were.
        Press(KeyCode.Z);
        Assert.Equal(new[] { 0, 1, 9, 4 }, Game.gSemeraInfo.insGetItems.Select(item => item.intId));
    }

    [Fact]
    public void AHitInTheAirDriftsBackWhileSheFlies()
    {
        insPlayer.transform.position = new Vector3(0, 5, 0);
        Host.Step();
        // A hit at height 5 fires AirDameji instead of Dameji.
        Hit(10);
        Assert.True(insAnim.triggers["AirDameji"]);
        insAnim.Play("Front_Fukitobi");
        // Six steps in the knock-back state move her 0.02 along z. After that, Up walks her 5/60
        // further.
        Host.Step(6);
        Assert.Equal(new Vector3(0, 5, 0.02f), insPlayer.transform.position);
        insAnim.Play("Idle_Front");
        Host.Step();
        Press(KeyCode.UpArrow);
        Assert.Equal(new Vector3(0, 5, 0.02f + 5f / 60), insPlayer.transform.position);
    }

    [Theory]
    [InlineData("スライム", "GameOver")]
    [InlineData("大オーガ", "RargeOrggLost")]
    public void AtHpZeroTheScreenDarkensThenTheNextSceneLoads(string strName, string strScene)
    {
        // She stands at x 3 so that a stored event position equal to hers can be told from zero.
        insPlayer.transform.position = new Vector3(3, 0.75f, 0);
        Game.vec3EventUsePos = Vector3.zero;
        // 99 damage brings GAMEOVER and the game-over animation.
        Hit(99, strName);
        Assert.Equal(Game.STATE.GAMEOVER, Game.instance.state);
        Assert.Equal("GameOverAnime", insAnim.currentState);
        // After 399 steps the cover is fully black and no level has loaded. The next step loads
        // the scene chosen by the enemy's name.
        Host.Step(399);
        Assert.Equal(new Color(0, 0, 0, 1), insCover.color);
        Assert.Null(Host.loadedLevel);
        Host.Step();
        Assert.Equal(strScene, Host.loadedLevel);
        // Only a loss to 大オーガ stores her position as the event position.
        Assert.Equal(strName == "大オーガ", Game.vec3EventUsePos == insPlayer.transform.position);
    }

    [Fact]
    public void ExperienceFromAWeakerEnemyShrinksAndALevelReachesHer()
    {
        // Experience rises from 150 to 151.
        Common.GetExp(1, 0);
        Assert.Equal(151, Game.gSemeraInfo.intExp);
        // This gain lands exactly on 200 and reaches level 3, with a random attack of 7 or 8 and
        // one level-up effect. PlayerRecovery then fills HP to the new maximum of 41 or 42.
        Common.GetExp(53, 1);
        Assert.Equal(200, Game.gSemeraInfo.intExp);
        Assert.Equal(3, Game.gSemeraInfo.intLv);
        Assert.InRange(Game.gSemeraInfo.intAtt, 7, 8);
        Assert.Equal(1, Count("LvUp"));
        insPlayer.SendMessage("PlayerRecovery");
        Host.Step();
        Assert.InRange(Game.gSemeraInfo.intMHp, 41, 42);
        Assert.Equal(Game.gSemeraInfo.intMHp, Game.gSemeraInfo.intHp);
    }

    private static Collider Touch(string strTag)
    {
        // Makes an object tagged strTag with a Target and returns its collider, for passing to
        // trigger handlers.
        GameObject go = new GameObject(strTag);
        go.tag = strTag;
        go.AddComponent<Target>();
        return go.AddComponent<BoxCollider>();
    }

    [Fact]
    public void HerShotsAndShockWaveMoveInGameStartAndHurtEnemies()
    {
        Press(KeyCode.Z);
        GameObject insTama = GameObject.FindGameObjectsWithTag("PlayerTama")[0];
        Host.Step();
        // One step after firing, the bullet is at z 1 - 10/60. It does not move in EVENT.
        Assert.Equal(new Vector3(0, 0.75f, 1 - 10f / 60), insTama.transform.position);
        Game.instance.state = Game.STATE.EVENT;
        Host.Step();
        Assert.Equal(new Vector3(0, 0.75f, 1 - 10f / 60), insTama.transform.position);
        Game.instance.state = Game.STATE.GAMESTART;
        // An enemy takes the bullet's 6 damage and destroys it without the Vanish effect.
        Collider insEnemy = Touch("Enemy");
        insTama.SendMessage("OnTriggerStay", insEnemy);
        Assert.Equal(new[] { 6 }, insEnemy.GetComponent<Target>().damage);
        Assert.False(insTama);
        Assert.Equal(0, Count("Vanish"));
        // A wall destroys the bullet and spawns Vanish.
        Press(KeyCode.Z);
        GameObject.FindGameObjectsWithTag("PlayerTama")[0].SendMessage("OnTriggerStay", Touch("Wall"));
        Assert.Equal(1, Count("Vanish"));
        Assert.Equal(0, Count("PlayerTama"));

        EquipWepon(2);
        Press(KeyCode.Z);
        GameObject insShock = GameObject.Find("Shock(Clone)");
        AudioSource insSound = insShock.GetComponent<AudioSource>();
        Collider insCol = insShock.GetComponent<BoxCollider>();
        // The Press step plus seven more start the shock wave's sound. The box collider turns on
        // four steps after that.
        Host.Step(6);
        Assert.False(insSound.isPlaying);
        Host.Step();
        Assert.True(insSound.isPlaying);
        Host.Step(3);
        Assert.False(insCol.enabled);
        Host.Step();
        Assert.True(insCol.enabled && insShock.GetComponent<SphereCollider>().enabled);
        // Only the enemy is damaged, so its list grows to [6, 8].
        insShock.SendMessage("OnTriggerEnter", insEnemy);
        insShock.SendMessage("OnTriggerEnter", Touch("Wall"));
        Assert.Equal(new[] { 6, 8 }, insEnemy.GetComponent<Target>().damage);
        // The collider is on for one step. Four steps later the particle alpha is 0, and the wave
        // is destroyed on the step after.
        Host.Step();
        Assert.False(insCol.enabled);
        Host.Step(4);
        Assert.Equal(0f, insShock.transform.Find("parline1_add").GetComponent<ParticleSystem>().startColor.a, 4);
        Assert.True(insShock);
        Host.Step();
        Assert.False(insShock);
    }

    [Fact]
    public void TheAttackColliderIsOnOnlyInsideTheWindowOfTheLoop()
    {
        GameObject insOther = new GameObject("OtherAttack");
        insOther.tag = "PlayerAttack";
        BoxCollider insOtherCol = insOther.AddComponent<BoxCollider>();
        GameObject insArea = new GameObject("Attack");
        insArea.tag = "PlayerAttack";
        insArea.transform.SetParent(insPlayer.transform.Find("AttackPoint"));
        BoxCollider insCol = insArea.AddComponent<BoxCollider>();
        // Start 0.2 and end 0.4 bound the window during which the attack collider is on.
        AttackArea insWindow = new AttackArea();
        insWindow.strTagName = "PlayerAttack";
        insWindow.fStartFrame = 0.2f;
        insWindow.fEndFrame = 0.4f;

        // Entering the state turns off only the tagged collider under AttackPoint, and the one
        // elsewhere stays on.
        insWindow.OnStateEnter(insAnim, new AnimatorStateInfo("Front_Attack", 2, 0), 0);
        Assert.False(insCol.enabled);
        Assert.True(insOtherCol.enabled);
        // Updates at time 1.15 turn the collider on and updates at 0.25 turn it off. Exiting
        // leaves it off even after an update at 0.15.
        insWindow.OnStateUpdate(insAnim, new AnimatorStateInfo("Front_Attack", 2, 1.15f), 0);
        Assert.True(insCol.enabled);
        insWindow.OnStateUpdate(insAnim, new AnimatorStateInfo("Front_Attack", 2, 0.25f), 0);
        Assert.False(insCol.enabled);
        insWindow.OnStateUpdate(insAnim, new AnimatorStateInfo("Front_Attack", 2, 0.15f), 0);
        insWindow.OnStateExit(insAnim, new AnimatorStateInfo("Front_Attack", 2, 0.15f), 0);
        Assert.False(insCol.enabled);
    }

    [Fact]
    public void TheGaugesShowHerHpAndSpAndTheBarFollowsHer()
    {
        // The camera sits at z -10 facing the origin, for the life bar's screen placement.
        GameObject insCamera = new GameObject("Main Camera");
        insCamera.tag = "MainCamera";
        insCamera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Text insHp = new GameObject("Hp").AddComponent<Text>();
        insHp.gameObject.AddComponent<HpDisp>();
        Text insSp = new GameObject("Sp").AddComponent<Text>();
        insSp.gameObject.AddComponent<SpDisp>();
        GameObject insMeter = new GameObject("Meter");
        insMeter.AddComponent<Slider>();
        LifeGage insGage = insPlayer.AddComponent<LifeGage>();
        insGage.meterPrepab = Host.MakePrefab(insMeter).GetComponent<Slider>();
        insGage.offSet = new Vector2(0, 40);
        // After one attack (SP 8) and a 15-damage hit (HP 21), both texts use width-four fields.
        Press(KeyCode.Z);
        Hit(15);
        Assert.Equal("  21/   30", insHp.text);
        Assert.Equal("   8/   10", insSp.text);
        // The bar clone is placed under Canvas, and its value 0.7 is 21 over 30.
        Slider insBar = GameObject.Find("Canvas/Meter(Clone)").GetComponent<Slider>();
        Assert.Equal(0.7f, insBar.value, 4);
        // The bar follows her projected position plus the offset's 40 on y.
        Assert.Equal(new Vector3(512, 384 + 0.75f + 40, 10), insBar.transform.position);
    }

    [Fact]
    public void BouncesRecoveryAndTheWireAreaAreHandledWhenCalled()
    {
        // Each bounce message plays sound 2, so three plays in all. The third bounce also sets
        // vertical velocity 100 and the camera shake.
        insPlayer.SendMessage("AnimeBound1");
        insPlayer.SendMessage("AnimeBound2");
        Game.isCameraVibre = false;
        insPlayer.SendMessage("AnimeBound3");
        Assert.Equal(100f, insBody.velocity.y);
        Assert.True(Game.isCameraVibre);
        Assert.Equal(3, insSe.playedOneShots.Count(clip => clip == insPlayer.GetComponent<PlayerControl>().CharSeDatas[2]));

        Press(KeyCode.Z);
        GameObject insWire = new GameObject("WireChk");
        insWire.transform.SetParent(insPlayer.transform);
        insWire.AddComponent<PlayerWireChk>();
        Host.Step();
        // Touching a Wire through WireChk makes the later air knock-back lower her by 0.01 instead
        // of pushing her back along z.
        insWire.SendMessage("OnTriggerStay", Touch("Wire"));
        insPlayer.transform.position = new Vector3(0, 5, 0);
        Host.Step();
        Hit(10);
        insAnim.Play("Front_Fukitobi");
        Host.Step(6);
        Assert.Equal(new Vector3(0, 5 - 0.01f, 0), insPlayer.transform.position);

        // Recovery refills HP and SP to 30 and 10.
        insPlayer.SendMessage("PlayerRecovery");
        Host.Step();
        Assert.Equal(new[] { 30, 10 }, new[] { Game.gSemeraInfo.intHp, Game.gSemeraInfo.intSp });
    }
}
