/*
 * Drives one boss enemy in a Unity scene: it builds a Character from the inspector stats, lets a
 * BossAI pick attack or movement patterns, reacts to hits with armour wear, a flash animation and
 * knockback, and runs a scripted event on death. Start must finish first, because it finds the
 * shared "EnemyState" and "EnemyCutIn" renderers that InitDatas and later methods read and write.
 * Update runs a per-frame state machine on intEnemyState, and movement and new damage are accepted
 * only in NONE. FixedUpdate refreshes the character's ground flag. When the death event ends, the
 * boss sets its game switch, grants experience and disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossEnemy : MonoBehaviour
{
    /// <summary>
    /// Each value is an index into SeDatas, so the inspector list must follow this order: KURAI_SE
    /// (0) plays on a damaging hit, NODAMEJI_SE (1) on a blocked hit, and ARMOR_BREAK_SE (3) when
    /// the armour points reach zero.
    /// </summary>
    private enum SE_ATORI : int
    {
        KURAI_SE,
        NODAMEJI_SE,
        DANMATUMA_SE,
        ARMOR_BREAK_SE,

        MAX_SE,
    };

    //敵の状態情報
    protected enum ENEMY_STATE : int
    {
        /// <summary>
        /// NONE is the only state in which EnemyMoveAnime moves the boss and EnemyDameji accepts a
        /// hit.
        /// </summary>
        NONE,
        /// <summary>
        /// Set by EnemyDameji on a damaging hit, and left by EnemyDamejiAnime after 20 counted
        /// frames.
        /// </summary>
        DAMEJI,
        SHOOT,
        /// <summary>
        /// While in this state, ArmorBreakAnime counts up to BREAK_ANIME_CNT and then switches to
        /// PHASE_MOVE.
        /// </summary>
        ARMOR_BREAK,
        PHASE_MOVE,
        /// <summary>
        /// Entered from DAMEJI when the flash animation ends and the character's DethFlg is set.
        /// </summary>
        DETH,
        MAX
    };

    //プレイヤーを襲う際のためのオフセット
    private const float MOVE_PLAYER_SPACEING = 0.8f;

    //マジック関係
    private const int STRAIGHT_CNT = 3;

    //プレイヤーのカーソールの番号
    private const int        BREAK_FRY = 7;

    //敵アーマーを割る時間
    private const int BREAK_ANIME_CNT = 50;

    //カットイン時の初期位置
    private const float BREAK_CUT_IN_XPOS_INIT = 2.0f;


    /// <summary>
    /// Passed to InitMukiSet: a value matching a Common.DIRECTION plays that idle animation, and
    /// any other value plays nothing but is still stored as the facing.
    /// </summary>
    [SerializeField, Header("敵の初期方向(0~3)")]
    public short InitiraizeMuki;

    /// <summary>
    /// Units per second, scaled by Time.deltaTime. Diagonal moves apply it to both x and z, so at
    /// 2.0 and a 0.02 s frame each axis moves 0.04 and the diagonal step is about 1.41 times
    /// longer.
    /// </summary>
    [SerializeField, Header("移動速度")]
    public float moveSpead = 2.0f;

    [SerializeField, Header("敵の名前")]
    public string strEnemyName;
    [SerializeField, Header("最大HP")]
    public int intEnemyMaxHp;

    [SerializeField, Header("最大SP")]
    public int intEnemyMaxSp;

    [SerializeField, Header("物理攻撃力")]
    public int intEnemyAtt;

    [SerializeField, Header("物理防御力")]
    public int intEnemyDef;

    [SerializeField, Header("敵のレベル")]
    public int intEnemyLv;

    [SerializeField, Header("倒されたときにプレイヤーに与える経験値")]
    public int intEnemyExp;

    /// <summary>
    /// Impulse size on one axis, applied only after the armour state has reached BREAK.
    /// </summary>
    [SerializeField, Header("キャラクター情報なのでノックバックする時の吹っ飛び力を設定")]
    public float KnockBackPower;

    /// <summary>
    /// Vertical offset from the boss position to the centre of the ground-check sphere.
    /// </summary>
    [SerializeField, Header("地面チェック用のデータ")]
    public float fGroundChkCenterPos;
    /// <summary>
    /// Radius of the ground-check sphere passed to Physics.CheckSphere.
    /// </summary>
    [SerializeField, Header("地面チェック用のデータ")]
    public float fGroundChkSizePos;

    /// <summary>
    /// Index into Game.ItemList, read once in SetInitInfo and again in LaserColiderHit for the
    /// weapon's attack bonus.
    /// </summary>
    [SerializeField, Header("武器番号")]
    public int intEquipWeponNo;
    [SerializeField, Header("防具番号")]
    public int intEquipArmorNo;

    //インスペクタ用でAI用の動く対象をいれる
    [SerializeField, Header("敵が董甲野するためのプレイヤーを入れる")]
    public GameObject insTarget;

    /// <summary>
    /// Shown once DethFlg is set; Update disables the animator on that same frame so the animator
    /// does not overwrite it.
    /// </summary>
    [SerializeField, Header("倒れた時のスプライトを入れる")]
    public Sprite sprDown;
    [SerializeField, Header("アマーなしの時のスプライトを入れる")]
    public Sprite sprArmorNoneBreak;
    [SerializeField, Header("アーマー半壊時のスプライトを入れる")]
    public Sprite sprArmorHalfBreak;
    [SerializeField, Header("アーマーブレイク時のスプライトを入れる")]
    public Sprite sprArmorBreak;

    /// <summary>
    /// The four prefabs are handed to the BossAI in InitDatas, before its first AISelect call.
    /// </summary>
    [SerializeField, Header("レーザー射撃用のプレハブ")]
    public GameObject insLaserPrepab;
    [SerializeField, Header("玉射撃用のプレハブ")]
    public GameObject insTamaPrepab;
    [SerializeField, Header("魔法陣の物用のプレハブ")]
    public GameObject insMagicSquerePrepab;
    [SerializeField, Header("爆風用のプレハブ")]
    public GameObject insBurstPrepab;
    //イベントスクリプトの名前の設定
    [SerializeField, Header("イベントスクリプトの名前の設定")]
    public string EventScriptCsvName;
    //敵に対して終了時にスイッチのいれるのを入れる
    [SerializeField, Header("敵の終了時のに入れるスイッチの設定")]
    public int intUseGameSwichNo;

    //移動時にプレイヤーを見つけるスイッチ
    [SerializeField, Header("敵の移動可能フォルのスイッチの設定")]
    public int intMoveStartSwichNo;

    //被ダメージ時のエフェクトのプレハブを設定
    [SerializeField, Header("被ダメージ時に出る小さいエフェクト設定")]
    public GameObject insHitEffectSmall;

    /// <summary>
    /// Spawned once, on the first frame of the damage animation, and parented to the state sprite;
    /// the small effect is spawned by EnemyDameji instead.
    /// </summary>
    [SerializeField, Header("被ダメージ時に出る大きいエフェクト設定")]
    public GameObject insHitEffectRarge;

    //再生するBGMのデータ
    [SerializeField]
    public List<AudioClip> BgmDatas = new List<AudioClip>();
    //再生するSEのデータ
    [SerializeField]
    public List<AudioClip> SeDatas = new List<AudioClip>();

    /// <summary>
    /// Replaced in Start by the renderer on the "EnemyState" object; it shakes during damage and
    /// shows the armour sprites.
    /// </summary>
    [SerializeField]
    private SpriteRenderer wrkSpr2 = new SpriteRenderer();
    /// <summary>
    /// Replaced in Start by the renderer on the "EnemyCutIn" object; only its sprite changes with
    /// the armour state.
    /// </summary>
    [SerializeField]
    private SpriteRenderer wrkSpr1 = new SpriteRenderer();

    //更新用データ==============================================
    //動きの速度設定

    //アニメーターを入れる(動きのベースはローカルVer
    private Animator m_Animator = new Animator();
    //物理挙動を入れる
    private Rigidbody m_RigitBody = new Rigidbody();

    //状態時のスプライトの位置
    private Vector3 insDefaultStatePos = new Vector3();

    //実行中の移動先
    private Vector3 Vec3ExcuteMoveSaki = new Vector3();
    //------------------------------------------------------

    //プレイヤーがフェーズ上昇用のイベントクラスを作成しとく

    private EventReder insEventReader;
    /// <summary>
    /// Built from the reader's CSV data and the BGM and SE lists, and stepped every frame of the
    /// death event until EventExecute returns false.
    /// </summary>
    private EventExcuter insEventExcuter;

    //技ダメージ時のSEをいれる
    private AudioSource DamejiSe;
    //敵キャラクターの状態を格納する
    private Character insEnemyChar;
    //敵のスプライトの情報を入れる
    private SpriteRenderer insEnemySpriteRender;
    //敵のboxColliderを入れる
    private BoxCollider insBoxCollider;

    //敵のcapsuleColliderを入れる
    private CapsuleCollider insCapsuleCollider;
    //敵のAI情報を入れる
    private BossAI insAi;

    //敵の現在の状態を入れる
    private int intEnemyState;

    //敵の被ダメジアニメーションカウント用
    private int intDamejiAnimeCnt;

    //床の判定を見つけるために使う
    private LayerMask whatIsGround;

    //プレイヤーの条約状態を取得する用に使用するだけ
    private PlayerControl insPlayerControl;

    //攻撃点
    private BoxCollider insColAttackPoint;

    //次の移動先を入れておく
    private Vector3 Vec3NextMoveSaki;
    //壁にあたったかのフラグ
    private bool isWall;

    //敵が行動する為の選択用ランダムなデータ
    private int intRandomActionInfo;

    //敵を探すための用の当たり判定球
    private SphereCollider insSerchSphere;

    //敵のアーマーを破壊アニメーションするタイム
    private int intBreakAnimeCnt;

    //-------------------------------------------------
    private void Start()
    {
        
        // These lookups must come before InitDatas, which saves wrkSpr2's local position as the
        // rest position for the shake.
        wrkSpr2 = GameObject.Find("EnemyState").GetComponent<SpriteRenderer>();
        wrkSpr1 = GameObject.Find("EnemyCutIn").GetComponent<SpriteRenderer>();

        // The reader loads the script named in the inspector, and the executer takes the reader's
        // parsed data.
        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData,BgmDatas,SeDatas);

        // Runs after the event objects exist; it fills the character, components, AI and the
        // initial destination.
        InitDatas();
    }

    // Update is called once per frame
    void Update()
    {
        //敵を倒した時のフラグを持たせておく
        if (Game.gameSwitch[intUseGameSwichNo] == false)
        {
            //enemyが倒されたら
            if (insEnemyChar.DethFlg == true)
            {
                // A kinematic body stops physics from moving the downed boss any further.
                m_RigitBody.isKinematic = true;
                this.m_Animator.enabled = false;
                insEnemySpriteRender.sprite = sprDown;

                //ゲームの状態がゲームスタートの時EVENTに移行！
                if (Game.instance.state == Game.STATE.GAMESTART)
                {
                    // On the first dead frame the game goes to EVENT, so the next block starts the
                    // event in the same frame.
                    Game.instance.state = Game.STATE.EVENT;
                }

                //状態がイベントの時イベントを発行し
                if (Game.instance.state == Game.STATE.EVENT)
                {
                    //当たり判定をなくす
                    insBoxCollider.enabled = false;

                    // While EventExecute returns true the event keeps running on later frames.
                    // Once it returns false, play resumes, the switch is set so this Update does
                    // nothing from now on, experience is granted, both cut-ins are reset and the
                    // component turns itself off.
                    if (insEventExcuter.EventExecute(true) == false)
                    {
                        Game.instance.state = Game.STATE.GAMESTART;
                        Game.gameSwitch[intUseGameSwichNo] = true;
                        Common.GetExp(insEnemyChar.Exp, insEnemyChar.Lv);
                        Common.InitEnemyCutInPos(GameObject.Find("EnemyCutIn").gameObject);
                        Common.InitPlayerCutInPos(GameObject.Find("SemeraCutIn").gameObject);

                        //ここでアクティブを切る
                        this.enabled = false;
                    }

                }
            }
            else
            {
                //敵の移動アニメーション
                //GameのStartUpdateの完了以外に行われないようにする
                if (Game.gameSwitch[intMoveStartSwichNo] == true)
                {
                    // Only movement waits for the move-start switch; the damage, armour and
                    // destination steps below run every frame while the boss is alive.
                    EnemyMoveAnime();
                }
                //被ダメージアニメーション
                EnemyDamejiAnime();

                //死んだ時のアニメーションを入れる
                EnemyDeadAnime();

                //壁判定点のPos設定
                WallColliderPosSet();

                //目的地の設定
                MokutekiSet();

                //防具破壊時の処理を行う
                ArmorBreakAnime();
            }
        }
    }

    /// <summary>
    /// Every physics step sets GroundFlg. For example, with the boss at y = 1 and a centre offset
    /// of -0.5, the sphere is centred at y = 0.5.
    /// </summary>
    private void FixedUpdate()
    {
        Vector3 vec3GroundPos = new Vector3(0.0f, this.fGroundChkCenterPos, 0.0f);
        //当たり判定チェック
        this.insEnemyChar.GroundFlg = GroundChk(transform.position, vec3GroundPos, fGroundChkSizePos);
    }

    //更新用の初期化データ
    void InitDatas()
    {
        //------------------------------------------------
        //初期化情報を入れる
        SetInitInfo();
       
        //アニメ情報を取得しとく
        m_Animator = GetComponent<Animator>();
        //スプライト情報を取得しておく
        insEnemySpriteRender = GetComponent<Transform>().GetComponent<SpriteRenderer>();
        //rigiidbodyを入れておく
        m_RigitBody = GetComponent<Rigidbody>();

        //当たり判定系を入れておく
        insBoxCollider = GetComponent<BoxCollider>();

        //当たり判定情報を取得しておく
        insCapsuleCollider = GetComponent<CapsuleCollider>();

        //Enemyの初期向きをセットする
        InitMukiSet(this.InitiraizeMuki);

        //床の判定を見つけるために使う
        whatIsGround = 1 << LayerMask.NameToLayer("Ground");

        //敵の状態を初期化
        intEnemyState = (int)ENEMY_STATE.NONE;

        //攻撃点の初期化
        insColAttackPoint = this.transform.FindChild("EnemyAttackPoint").GetComponent<BoxCollider>();


        //敵を見つけている識別用の構造体を取る用
        insSerchSphere = transform.FindChild("MoveSerch").gameObject.GetComponent<SphereCollider>();

        //初期値をArand判定でfalseがかえされるようにしておく
        intRandomActionInfo = (int)Common.BOSS_AI_PATERN.MOVE;



        //---------------------------------------------
        //AIの初期化処理

        insAi = new BossAI(this.transform.name);
        // The AI receives its prefabs after construction and before EnemyMoveAnime first calls
        // AISelect.
        insAi.Laser_PrePab = insLaserPrepab;
        insAi.Tama_PrePab = insTamaPrepab;
        insAi.MagicSquere_PrePab = insMagicSquerePrepab;
        insAi.Burst_PrePab = insBurstPrepab;

        // Called once here so that Vec3NextMoveSaki holds the search point before the first AI
        // pattern completes and copies it.
        WallColliderPosSet();
        MokutekiSet();

        //スプライトの位置情報を入れておく
        insDefaultStatePos = wrkSpr2.transform.localPosition;

        // One AudioSource found by name is shared by every SE here; PlayOneShot lets the sounds
        // overlap instead of cutting each other off.
        DamejiSe = GameObject.Find("SeAudio").GetComponent<AudioSource>();
    }

    //----------------------------------
    // ステータス情報を設定
    //----------------------------------

    void SetInitInfo()
    {
        //キャラクタ情報を初期化していく
        Common.typeCharacterParams insTypeData = new Common.typeCharacterParams();
        // HP and SP start full, with the current value equal to the maximum.
        insTypeData.intHp = insTypeData.intMHp = this.intEnemyMaxHp;
        insTypeData.intSp = insTypeData.intMSp = this.intEnemyMaxSp;
        insTypeData.intAtt = this.intEnemyAtt;
        insTypeData.intDef = this.intEnemyDef;
        insTypeData.intLv = this.intEnemyLv;
        insTypeData.intExp = this.intEnemyExp;
        // Both equipment numbers index Game.ItemList directly, so an index outside the list throws
        // here.
        insTypeData.insEquipWepon = Game.ItemList[this.intEquipWeponNo];
        insTypeData.insEquipArmor = Game.ItemList[this.intEquipArmorNo];
        // The armour starts unbroken, and ArmorBreak moves it on to HARF_BREAK and then BREAK.
        insTypeData.ArmorState = (int)Common.ARMOR_STATE.NONE_BREAK;

        insEnemyChar = new Character(insTypeData);
    }

    //-------------------------------------
    // キャラクターの向き
    //-------------------------------------
    /// <summary>
    /// 
    /// </summary>
    /// <param name="intKey"></param>
    protected void InitMukiSet(short intKey)
    {
        // An unmatched key falls to default and plays no animation, but the key is still written
        // to Direction below.
        switch (intKey)
        {
            case (short)Common.DIRECTION.FRONT:
                this.m_Animator.Play("Idle_Front");
                break;
            case (short)Common.DIRECTION.BACK:
                this.m_Animator.Play("Idle_Back");
                break;
            case (short)Common.DIRECTION.LEFT:
                this.m_Animator.Play("Idle_Left");
                break;
            case (short)Common.DIRECTION.RIGHT:
                this.m_Animator.Play("Idle_Right");


                break;
            default:
                break;
        }

        //エネミーの向き用を更新
        insEnemyChar.Direction = intKey;
    }

    //-------------------------------------
    // 被ダメージアニメーション
    //-------------------------------------
    void EnemyDamejiAnime()
    {
        //敵がダメージ状態なら
        //一瞬白くする
        if (this.intEnemyState == (int)ENEMY_STATE.DAMEJI)
        {
            // A count of 0 marks the first damage frame, so the large effect spawns once per hit.
            if (this.intDamejiAnimeCnt == 0)
            {
                //ヒットしたときのエフェクトを出す
                var insEffect = Instantiate(insHitEffectRarge);
                insEffect.transform.SetParent(this.wrkSpr2.transform);
                insEffect.transform.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
            }

            // Shakes the state sprite on every damage frame, always offset from the saved rest
            // position.
            VibretionExc(wrkSpr2);
            //攻撃無効
            //当たり判定的をなくす
            insColAttackPoint.enabled = false;

            // The count is raised before the test, so frames 1 to 20 flash: even counts show white
            // and odd counts red. Count 21 ends the animation.
            this.intDamejiAnimeCnt++;

            if (this.intDamejiAnimeCnt <= 20 && this.intDamejiAnimeCnt >= 0)
            {
                if (this.intDamejiAnimeCnt % 2 == 0)
                {
                    this.insEnemySpriteRender.color = Color.white;
                }
                else
                {
                    this.insEnemySpriteRender.color = Color.red;
                }
            }
            else
            {
                // A dead boss goes to DETH with the Stop trigger and keeps its attack point off. A
                // living boss turns its attack point back on and returns to NONE.
                if (this.insEnemyChar.DethFlg == true)
                {
                    this.intEnemyState = (int)ENEMY_STATE.DETH;
                    this.m_Animator.SetTrigger("Stop");
                }
                else
                {
                    //攻撃判定を戻す
                    insColAttackPoint.enabled = true;
                    this.intEnemyState = (int)ENEMY_STATE.NONE;
                }

                // Puts the shaken sprite back at its rest position.
                wrkSpr2.transform.localPosition = this.insDefaultStatePos;

                // Resetting to 0 lets the next hit spawn its large effect again.
                this.intDamejiAnimeCnt = 0;
            }
        }
    }


    void VibretionExc(SpriteRenderer insStateGameObject)
    {
        // Each axis gets an offset in the range -0.01 to 0.04, so the shake leans positive.
        // Because it is added to insDefaultStatePos rather than to the current position, it never
        // drifts.
        var vec3VibOffset = new Vector3();
        vec3VibOffset.x = Random.Range(-0.01f, 0.04f);
        vec3VibOffset.y = Random.Range(-0.01f, 0.04f);
        vec3VibOffset.z = Random.Range(-0.01f, 0.04f);
        insStateGameObject.transform.localPosition = this.insDefaultStatePos + vec3VibOffset;
        return;
    }

    /// <summary>
    /// 敵アニメーション
    /// </summary>
    void EnemyDeadAnime()
    {
        if (this.intEnemyState == (int)ENEMY_STATE.DETH)
        {
        }
    }

    /// <summary>
    /// 敵がダメージを喰らった時の処理を入れておく
    /// </summary>
    /// <param name="PlayerAttPoint"></param>
    void EnemyDameji(int PlayerAttPoint)
    {
        //死亡状態、ダメージ状態ならキャンセル
        if (this.intEnemyState != (int)ENEMY_STATE.NONE)
        {
            //何もせず戻る
            return;
        }

        // Reached only in NONE, so hits during a flash, an armour break or death are ignored.
        Debug.Log("HIT");
        //ノックバック処理に入る
        var Vec3Power = new Vector3();

        // Effective defence is base Def plus the worn armour's bonus, read before ArmorBreak can
        // swap the armour for the no-armour item.
        int ArmorDef = insEnemyChar.Def + insEnemyChar.ArmorEquip.intAddDef;

        // Every accepted hit costs one armour point, blocked hits included, until the state is
        // BREAK.
        ArmorBreak();

        // An attack at or below the defence is blocked and does no damage.
        if (ArmorDef >= PlayerAttPoint)
        {
            // A blocked hit leaves the state at NONE, so no flash or knockback follows. With Def 5
            // and an armour bonus of 3, an attack of 8 is blocked and 9 deals damage.
            DamejiSe.PlayOneShot(SeDatas[(int)SE_ATORI.NODAMEJI_SE]);

            return;
        }

        // The Character receives both the attack and the defence and works out the damage from
        // them.
        insEnemyChar.DamejiPoint(PlayerAttPoint, ArmorDef);

        DamejiSe.PlayOneShot(SeDatas[(int)SE_ATORI.KURAI_SE]);

        // The small effect is parented to the boss and starts at its position.
        var insEffect = Instantiate(insHitEffectSmall);
        insEffect.transform.SetParent(this.transform);
        insEffect.transform.position = this.transform.position;

        // DAMEJI blocks further hits and movement until EnemyDamejiAnime returns the boss to NONE
        // or DETH.
        this.intEnemyState = (int)ENEMY_STATE.DAMEJI;


        {
            //ノックバック処理
            //プレイヤーの向きの取得

            //プレイヤーの向きを見て吹っ飛ばす方向を決める

            if (insEnemyChar.ArmorState == (int)Common.ARMOR_STATE.BREAK)
            {
                // The knockback direction follows the player's facing, with 2 and 3 pushing on x
                // and 0 and 1 pushing on z, and it applies only once the armour state is BREAK.
                switch (Game.gSemeraInfo.srtCharcterDirection)
                {
                    // The push follows the player's facing: LEFT and RIGHT push on x, FRONT and
                    // BACK push on z. Any other value leaves a zero vector.
                    case (short)Common.DIRECTION.LEFT:
                        //左
                        Vec3Power.x = -this.KnockBackPower;
                        break;
                    case (short)Common.DIRECTION.RIGHT:
                        //右
                        Vec3Power.x = this.KnockBackPower;
                        break;
                    case (short)Common.DIRECTION.FRONT:
                        //前
                        Vec3Power.z = -this.KnockBackPower;
                        break;
                    case (short)Common.DIRECTION.BACK:
                        //後ろ
                        Vec3Power.z = this.KnockBackPower;
                        break;
                    default:
                        break;
                }
                this.intEnemyState = (int)ENEMY_STATE.DAMEJI;
                // An Impulse force changes the velocity at once, in proportion to the body's mass.
                m_RigitBody.AddForce(Vec3Power, ForceMode.Impulse);
            }
        }
    }

    //=========================
    // 敵の移動と攻撃アニメーション
    //=================================
    protected void EnemyMoveAnime()
    {
        //ランダム時の移動先を入れておく用
        //----------------------------------------------
        var intMoveDirection = 0;
        //-------------------------------------------------


        //スタートアップと死亡してない時継続
        if (Game.instance.state == Game.STATE.GAMESTART)
        {
            //敵がダメージ状態以外で動くように判定する
            if (intEnemyState == (int)ENEMY_STATE.NONE)
            {

                // When the AI reports its pattern finished, a new pattern is rolled.
                if (insAi.CompleteFlg == true)
                {
                    
                    //1つのパターン終えるとランダムを途中に入れて攻撃しやすい方向を見るように
                    intRandomActionInfo = (int)Random.Range(0f, 9f);
                    // The roll casts a float from Random.Range(0, 9) to int, so it yields 0
                    // through 8, and 9 only when the float lands exactly on the maximum. The three
                    // attack patterns turn the boss toward the target before they start.
                    if (intRandomActionInfo == (int)Common.BOSS_AI_PATERN.ATTACK_LAESER || intRandomActionInfo == (int)Common.BOSS_AI_PATERN.ATTACK_3WAY || intRandomActionInfo == (int)Common.BOSS_AI_PATERN.ATTACK_HOMING)
                    {
                        EnemyPlayerDirection();
                        
                    }

                    //移動先設定変数に前の処理の目的地を入れておく
                    Vec3ExcuteMoveSaki = Vec3NextMoveSaki;
                }

                // A move pattern heads for the destination saved when the pattern was rolled, not
                // for the target's live position.
                if (intRandomActionInfo == (int)Common.BOSS_AI_PATERN.MOVE)
                {
                    //1つパターンが終わったらランダム移動はFalseにしたいため
                    if (insAi.CompleteFlg == false)
                    {
                        // The call is made only while the pattern is unfinished, so a finished
                        // move does not restart before the next roll.
                        intMoveDirection = insAi.AISelect(intRandomActionInfo, this.transform.position, Vec3ExcuteMoveSaki, m_RigitBody
                       , insEnemyChar.Att, (int)Common.DIRECTION.FRONT);

                    }
                }
                else
                {
                    // The boss whose name matches this string exactly swaps the OZ_WARP pattern
                    // for MOR_ARIALE_REID.
                    if (strEnemyName == "モア" && intRandomActionInfo == (int)Common.BOSS_AI_PATERN.OZ_WARP)
                    {
                        intRandomActionInfo = (int)Common.BOSS_AI_PATERN.MOR_ARIALE_REID; 
                    }
                    // Every other pattern aims at the target's current position and passes the
                    // boss's stored facing.
                    intMoveDirection = insAi.AISelect(intRandomActionInfo, this.transform.position,
                        insTarget.transform.position, m_RigitBody
                      , insEnemyChar.Att, insEnemyChar.Direction);
                }

                // The AI's return value chooses one of eight step directions. Diagonal steps play
                // the front or back animation, not the left or right one.
                Vector3 vec3ChangePos = this.transform.position;
                //***************************************************************
                //方向にしたがって敵を移動させる
                switch (intMoveDirection)
                {
                    case (int)Common.AI_SIJI_MUKI.LEFT_DOWN:
                        vec3ChangePos.x -= moveSpead * Time.deltaTime;
                        vec3ChangePos.z -= moveSpead * Time.deltaTime;
                        m_Animator.Play("Move_Front");
                        insEnemyChar.Direction = ((short)Common.DIRECTION.FRONT);
                        break;
                    case (int)Common.AI_SIJI_MUKI.DOWN:
                        vec3ChangePos.z -= moveSpead * Time.deltaTime;
                        m_Animator.Play("Move_Front");
                        insEnemyChar.Direction = ((short)Common.DIRECTION.FRONT);
                        break;
                    case (int)Common.AI_SIJI_MUKI.RIGHT_DOWN:
                        vec3ChangePos.x += moveSpead * Time.deltaTime;
                        vec3ChangePos.z -= moveSpead * Time.deltaTime;
                        m_Animator.Play("Move_Front");
                        insEnemyChar.Direction = ((short)Common.DIRECTION.FRONT);
                        break;
                    case (int)Common.AI_SIJI_MUKI.LEFT:
                        vec3ChangePos.x -= moveSpead * Time.deltaTime;
                        m_Animator.Play("Move_Left");
                        insEnemyChar.Direction = ((short)Common.DIRECTION.LEFT);
                        break;
                    case (int)Common.AI_SIJI_MUKI.RIGHT:
                        vec3ChangePos.x += moveSpead * Time.deltaTime;
                        m_Animator.Play("Move_Right");
                        insEnemyChar.Direction = ((short)Common.DIRECTION.RIGHT);
                        break;
                    case (int)Common.AI_SIJI_MUKI.LEFT_UP:
                        vec3ChangePos.x -= moveSpead * Time.deltaTime;
                        vec3ChangePos.z += moveSpead * Time.deltaTime;
                        m_Animator.Play("Move_Back");
                        insEnemyChar.Direction = ((short)Common.DIRECTION.BACK);
                        break;
                    case (int)Common.AI_SIJI_MUKI.UP:
                        vec3ChangePos.z += moveSpead * Time.deltaTime;
                        m_Animator.Play("Move_Back");
                        insEnemyChar.Direction = ((short)Common.DIRECTION.BACK);
                        break;
                    case (int)Common.AI_SIJI_MUKI.RIGHT_UP:
                        vec3ChangePos.x += moveSpead * Time.deltaTime;
                        vec3ChangePos.z += moveSpead * Time.deltaTime;
                        m_Animator.Play("Move_Back");
                        insEnemyChar.Direction = ((short)Common.DIRECTION.BACK);
                        break;
                    // Any other value stops the animation and leaves the position unchanged.
                    default:
                        m_Animator.SetTrigger("Stop");
                        break;
                }

                // Moves the transform directly, without going through the rigidbody.
                this.transform.position = vec3ChangePos;
            }
        }
    }



    //========================================================================
    // 地面の判定チェックのプライベートメソッド
    //===============================================
    /// <summary>
    /// 地面判定チェックのプライベートメソッド
    /// </summary>
    /// <param name="vec3CharacterPot">キャラクターの乳根座標</param>
    /// <param name="vec3GroundChkOffset">キャラクター座標から地面判定の中心までのずれ</param>
    /// <returns></returns>
    private bool GroundChk(Vector3 vec3CharacterPot, Vector3 vec3GroundChkOffset, float fRadius)
    {
        bool blnReturn = true;

        Vector3 vec3RayCenter = new Vector3(vec3CharacterPot.x, vec3CharacterPot.y, vec3CharacterPot.z);

        // Only colliders on the "Ground" layer count, through the mask built in InitDatas.
        blnReturn = Physics.CheckSphere(vec3RayCenter + vec3GroundChkOffset,fRadius,whatIsGround);

        if (!blnReturn)
        {
            blnReturn = false; ;
        }

        return blnReturn;
    }

    //--------------------------------
    // アーマー破壊時の処理
    //--------------------------------

    //----------------------------------------------
    // アーマー破壊
    //----------------------------------------------
    /// <summary>
    /// ボスのアーマーが半分になり最後は見えなくなるように
    /// </summary>
    private bool ArmorBreak()
    {
        // Returns true only on the hit that takes the armour points to zero, and false once the
        // armour is already in BREAK.
        bool isArmorBreak = false;
        //アーマー破壊中じゃないなら
        if (insEnemyChar.ArmorState != (int)Common.ARMOR_STATE.BREAK)
        {
            // The armour value is read, lowered by one and written back through the ArmorEquip
            // member.
            var typeData = insEnemyChar.ArmorEquip;

            typeData.intNowAp = typeData.intNowAp - 1;

            insEnemyChar.ArmorEquip = typeData;

            // Half is compared as a float. With a maximum of 5 the limit is 2.5, so AP 2 starts
            // the half-broken sprite; with a maximum of 10, AP 5 does.
            if (insEnemyChar.ArmorEquip.intNowAp <= insEnemyChar.ArmorEquip.intMaxAp / 2.0f)
            {
                // Requiring at least 1 keeps the half-broken state from being set on the same hit
                // that reaches zero.
                if (insEnemyChar.ArmorEquip.intNowAp >= 1)
                {
                    insEnemyChar.ArmorState = (int)Common.ARMOR_STATE.HARF_BREAK;
                    wrkSpr1.sprite = sprArmorHalfBreak;
                    wrkSpr2.sprite = sprArmorHalfBreak;
                }
            }
            // Only an exact zero breaks the armour; after that, the BREAK check above skips every
            // later hit.
            if (insEnemyChar.ArmorEquip.intNowAp == 0)
            {
                insEnemyChar.ArmorState = (int)Common.ARMOR_STATE.BREAK;
                DamejiSe.PlayOneShot(SeDatas[(int)SE_ATORI.ARMOR_BREAK_SE]);
                wrkSpr1.sprite = sprArmorBreak;
                wrkSpr2.sprite = sprArmorBreak;
                isArmorBreak = true;
            }

            //持っているアイテムを参照して次が無いならなすものと取り替える
            ItemDitected(insEnemyChar.ArmorEquip);
        }
        else
        {
            return isArmorBreak;
        }

        return isArmorBreak;
    }

    /// <summary>
    /// アーマー破壊時のアニメーション
    /// </summary>
    void ArmorBreakAnime()
    {
        //アーマー破壊状態なら
        if (this.intEnemyState == (int)ENEMY_STATE.ARMOR_BREAK)
        {
            // Starting from 0, the count takes 50 frames to reach BREAK_ANIME_CNT and switches on
            // the next frame, resetting for any later break.
            if (this.intBreakAnimeCnt == BREAK_ANIME_CNT)
            {
                this.intBreakAnimeCnt = 0;

                //強制フェーズ移行

                this.intEnemyState = (int)ENEMY_STATE.PHASE_MOVE;
                return;
            }

            this.intBreakAnimeCnt++;
        }
    }

    void ItemDitected(Common.typeItemParams insItem)
    {
        // Only fully spent armour is swapped; partly worn armour stays equipped.
        if (insItem.intNowAp == 0)
        {
            insEnemyChar.ArmorEquip = Game.ItemList[Common.ARMOR_NONE_ID];
        }
    }

    //---------------------------------
    //壁当たりの処理
    //---------------------------------
    public void WallColiderIn()
    {
        // While set, MokutekiSet keeps the last destination instead of following the search
        // sphere.
        isWall = true;
    }

    public void WallColiderExit()
    {
        isWall = false;
    }

    //AIから目標地点までの目的地の設定
    void MokutekiSet()
    {
        // The destination follows the "MoveSerch" child only while no wall is touched, which holds
        // the boss off walls.
        if (this.isWall == false)
        {
            Vec3NextMoveSaki = transform.FindChild("MoveSerch").gameObject.transform.position;
        }
    }

    /// <summary>
    /// 壁判定用のPOSを入れておく
    /// </summary>
    void WallColliderPosSet()
    {
        // Places the search sphere 0.8 units from the target, on the side given by the player's
        // facing, and keeps the sphere's own height. With the target at (3, y, 5) and FRONT, it
        // lands at (3, y, 4.2).
        Vector3 vec3SerchPos = insSerchSphere.transform.position;

        switch (Game.gSemeraInfo.srtCharcterDirection)
        {
            case ((short)Common.DIRECTION.FRONT):
                vec3SerchPos.x = insTarget.transform.position.x;
                vec3SerchPos.z = insTarget.transform.position.z - MOVE_PLAYER_SPACEING;
                break;
            case ((short)Common.DIRECTION.BACK):
                vec3SerchPos.x = insTarget.transform.position.x;
                vec3SerchPos.z = insTarget.transform.position.z + MOVE_PLAYER_SPACEING;
                break;
            case ((short)Common.DIRECTION.LEFT):
                vec3SerchPos.x = insTarget.transform.position.x - MOVE_PLAYER_SPACEING;
                vec3SerchPos.z = insTarget.transform.position.z;
                break;
            case ((short)Common.DIRECTION.RIGHT):
                vec3SerchPos.x = insTarget.transform.position.x + MOVE_PLAYER_SPACEING;
                vec3SerchPos.z = insTarget.transform.position.z;
                break;
            default:
                // An unknown facing leaves the sphere where it already is.
                break;
        }

        insSerchSphere.transform.position = vec3SerchPos;
    }

    //レーザーが当たったかの判定
    public void LaserColiderHit(Collider other)
    {
        // Shot damage is the boss's attack plus the equipped weapon's bonus: an Att of 10 and a
        // bonus of 4 send 14.
        var TypeData = new Common.ResInfos();

        TypeData.intDamejiPoint = insEnemyChar.Att + Game.ItemList[intEquipWeponNo].intAddAtt;
        // A fixed name string sent along with the damage.
        TypeData.strName = "レーザーか球か爆発";

        // SendMessage calls PlayerDameji on the hit object's scripts; by default it logs an error
        // if no script receives it.
        other.SendMessage("PlayerDameji", TypeData);
    }

    void EnemyPlayerDirection()
    {
        // A horizontal gap larger than 0.1 turns the boss left or right toward the target.
        // Otherwise it faces front or back by z, and an equal z leaves the facing unchanged.
        if (transform.position.x - insTarget.transform.position.x > 0.1f || transform.position.x
            - insTarget.transform.position.x < -0.1f)
        {
            
            if (insTarget.transform.position.x > transform.position.x)
            {
                //右！
                InitMukiSet(((short)Common.DIRECTION.RIGHT));
            }
            else if (insTarget.transform.position.x < transform.position.x)
            {
                //左！
                InitMukiSet(((short)Common.DIRECTION.LEFT));
            }

        }
        else if (transform.position.x - insTarget.transform.position.x < 0.1f || transform.position.x
            - insTarget.transform.position.x > -0.1f)
        {
            
            if (insTarget.transform.position.z < transform.position.z)
            {
                //下!
                InitMukiSet(((short)Common.DIRECTION.FRONT));
            }
            else if (insTarget.transform.position.z > transform.position.z)
            {
                //上!
                InitMukiSet(((short)Common.DIRECTION.BACK));
            }
        }
    }
}
