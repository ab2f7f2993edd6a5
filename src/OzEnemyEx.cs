/*
 * Runs a boss fight. Each frame the enemy either walks toward a point beside the player or hands
 * an attack pattern to BossAI, and it flashes and is knocked back when hit. Once the player's HP
 * falls to a quarter, it plays an event script and destroys itself. Start builds the event
 * executor before InitDatas creates the Character record, caches components and configures BossAI
 * with the attack prefabs. The child MoveSerch sphere is kept beside the player and supplies the
 * next move target while no wall is touched.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// オズ最終戦
/// </summary>
public class OzEnemyEx : MonoBehaviour
{
    #region オズダメージSE
    /// <summary>
    /// SeDatas must list clips in this enum's order, since NODAMEJI_SE is cast and used as a list
    /// index.
    /// </summary>
    private enum SE_ATORI
    {
        KURAI_SE,
        NODAMEJI_SE,
        DANMATUMA_SE,
        MAX_SE,

    }
    #endregion

    /// <summary>
    /// Distance in world units between the player and the MoveSerch sphere placed beside them.
    /// </summary>
    private const float MOVE_PLAYER_SPACEING = 0.8f;
    private const int STRAIGHT_CNT = 3;             //オズが何歩敵キャラより前に出るか

    /// <summary>
    /// Compared against Common.DIRECTION values to choose the starting idle animation and the
    /// Character's direction.
    /// </summary>
    public short InitiraizeMuki;
    public string strEnemyName;
    public int intEnemyMaxHp;
    public int intEnemyMaxSp;
    public int intEnemyAtt;
    public int intEnemyDef;
    public int intEnemyLv;
    public int intEnemyExp;
    public int intRivaivalTime;
    public float KnockBackPower;        //モンスターが吹き飛ぶ強さ
    public float fGroundChkCenterPos;   //地面チェックの球の位置
    public float fGroundChkSizePos;     //地面チェックの球の大きさ
    
    /// <summary>
    /// Read every frame by WallColliderPosSet and for attacks, so it has to be assigned.
    /// </summary>
    public GameObject insTarget;        //追跡するターゲット(キャラが来るの待ってるのじゃ・・)
    public GameObject insLaserPrepab;   //オズのレーザー
    public GameObject insTamaPrepab;    //オズの玉
    public GameObject insMagicSquerePrepab;     //オズの魔法陣
    public GameObject insBurstPrepab;   //オズのバースト
    public string EventScriptCsvName;


    public float moveSpead = 2.0f;//動く量
    public List<AudioClip> BgmDatas = new List<AudioClip>();
    public List<AudioClip> SeDatas = new List<AudioClip>();
    private SpriteRenderer wrkSpr2 = new SpriteRenderer();
    private SpriteRenderer wrkSpr1 = new SpriteRenderer();
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
    private Animator m_Animator = new Animator();                   //アニメータ
    private Rigidbody m_RigitBody = new Rigidbody();                //リジットボディ
    private AudioSource DamejiSe;                   //オズダメージSE
    private Character insEnemyChar;            //キャラクター
    private SpriteRenderer insEnemySpriteRender; //エネミーのレンダラー
    private Vector3 vec3PrevPosInfo = new Vector3();                //エネミーの移動向かう先情報(途中でキャンセル用)
    private Vector3 vec3BackInitPos = new Vector3();                    //エネミーの戻り位置
    private BoxCollider insBoxCollider;           //ボックスコリジョン
    private CapsuleCollider insCapsuleCollider;   //カプセルコリジョン
    
    private BossAI insAi;        //オズのAI管理クラス;  
    private Vector3 Vec3ExcuteMoveSaki = new Vector3();             //実際の移動向かう先情報

    private int intRevivalCnt = 0;                  //戻りカウンタ(リスポーン)
    /// <summary>
    /// A value of 0 lets the enemy move and take hits, 1 runs the damage flash, and 5 is set after
    /// death, which stops both.
    /// </summary>
    private int intEnemyState = 0;                  //状態
    private int intDamejiAnimeCnt = 0;              //被ダメージアニメ実行カウンタ
    private LayerMask whatIsGround;                 //地面チェッカーのレイ
    private PlayerControl insPlayerControl;         //移動できるプレイヤーかチェックするために参照渡し
    private BoxCollider insColAttackPoint;          //オズの物理的な攻撃当たり判定

    #region オズの移動関連
    private Vector3 Vec3NextMoveSaki;            //移動方向決定先のターゲット
    private bool isWall;
    /// <summary>
    /// Holds a Common.BOSS_AI_PATERN value or a random roll from EnemyMoveAnime, and is passed to
    /// BossAI as the action to run.
    /// </summary>
    private int intRandomActionInfo;               //攻撃のランダム選別に使う
    private SphereCollider insSerchSphere;
    #endregion

    #region メンバメソッド

    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        wrkSpr2 = GameObject.Find("OzState").GetComponent<SpriteRenderer>();
        wrkSpr1 = GameObject.Find("OzCutIn").GetComponent<SpriteRenderer>();
        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData, BgmDatas, SeDatas);
        this.InitDatas();
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {

        // With intMHp 100 the event starts at intHp 25 or below; switch 1 keeps it from running
        // twice.
        if (Game.gameSwitch[1] == false  && Game.gSemeraInfo.intMHp / 4 >= Game.gSemeraInfo.intHp) 
        {
            if (Game.instance.state == Game.STATE.GAMESTART)
            {
                Game.instance.state = Game.STATE.EVENT;
            }
            if (Game.instance.state == Game.STATE.EVENT)
            {
                // Stop is triggered on every frame of the event so the boss stays idle while the
                // script plays.
                m_Animator.SetTrigger("Stop");
                this.wrkSpr2.sprite = null;
                if (!insEventExcuter.EventExecute())
                {
                    this.wrkSpr1.sprite = this.wrkSpr2.sprite = null;
                    Game.instance.state = Game.STATE.GAMESTART;
                    Game.gameSwitch[1] = true;
                    Destroy(this.gameObject);
                }
            }
        }
        // These steps run every frame, event or not; EnemyMoveAnime itself acts only in GAMESTART.
        this.EnemyMoveAnime();//エネミー移動処理
        this.EnemyDamejiAnime();//エネミー被ダメージ処理
        this.EnemyDeadAnime();//エネミー死亡処理
        // WallColliderPosSet moves the search sphere before MokutekiSet reads its position, so the
        // target comes from this frame's placement.
        this.WallColliderPosSet();//壁判定のコリジョン位置処理
        this.MokutekiSet();//壁移動判断のための目的地をセット
    }

    /// <summary>
    /// 定期更新
    /// </summary>
    void FixedUpdate()
    {
        // fGroundChkCenterPos is a y offset from the enemy's position, so a negative value puts
        // the check sphere below it.
        Vector3 GroundPos = new Vector3(0, this.fGroundChkCenterPos, 0);//地面を調べる位置(これでキャラより下30㎝の地面を調べる)
        // The result goes into the Character record's GroundFlg on each physics step.
        insEnemyChar.GroundFlg = GroundChk(this.transform.position, GroundPos , this.fGroundChkSizePos);//地面判定
    }

    /// <summary>
    /// 初期情報のセット
    /// </summary>
    private void InitDatas()
    {
        // SetInitInfo has to run first, because InitMukiSet below writes the Direction of the
        // Character it creates.
        this.SetInitInfo();

        //インスタンス
        this.m_Animator           = this.GetComponent<Animator>();
        this.insEnemySpriteRender = this.transform.GetComponent<SpriteRenderer>();
        this.m_RigitBody     = this.GetComponent<Rigidbody>();
        this.insBoxCollider = this.GetComponent<BoxCollider>();
        this.insCapsuleCollider = this.GetComponent<CapsuleCollider>();

        // InitMukiSet needs both the Animator fetched above and the Character from SetInitInfo.
        this.InitMukiSet(this.InitiraizeMuki);

        // Bit mask selecting only the Ground layer, used by GroundChk's sphere test.
        whatIsGround = 1 << LayerMask.NameToLayer("Ground");
        
        this.intEnemyState = 0;
        // The EnemyAttackPoint and MoveSerch children must exist; they hold the contact hitbox and
        // the movement search sphere.
        this.insColAttackPoint = this.transform.FindChild("EnemyAttackPoint").GetComponent<BoxCollider>();
        this.insSerchSphere = this.transform.FindChild("MoveSerch").gameObject.GetComponent<SphereCollider>();
        // The first action passed to BossAI is MOVE, unless CompleteFlg is already set and a new
        // roll replaces it.
        this.intRandomActionInfo = (int)Common.BOSS_AI_PATERN.MOVE;

        //ベクトル
        this.vec3BackInitPos = this.transform.position;
        // Both the return position and the previous target start at the spawn point.
        this.vec3PrevPosInfo = this.vec3BackInitPos;

        // BossAI is keyed by this object's name and given the four attack prefabs from the
        // Inspector.
        this.insAi = new BossAI(this.transform.name);
        this.insAi.Laser_PrePab = this.insLaserPrepab;
        this.insAi.Tama_PrePab = this.insTamaPrepab;
        this.insAi.MagicSquere_PrePab = this.insMagicSquerePrepab;
        this.insAi.Burst_PrePab = this.insBurstPrepab;

        // Called once here so Vec3NextMoveSaki holds a target before the first Update.
        this.WallColliderPosSet();//壁判定のコリジョン位置処理
        this.MokutekiSet();//壁移動判断のための目的地をセット
        // Hit and no-damage sounds play through the scene's SeAudio object, not through a source
        // on the boss.
        this.DamejiSe = GameObject.Find("SeAudio").GetComponent<AudioSource>();//オズSEセット
    }

    /// <summary>
    /// 初期化情報セット
    /// </summary>
    private void SetInitInfo()
    {
        Common.typeCharacterParams typeParam = new Common.typeCharacterParams();
        typeParam.intHp = typeParam.intMHp = this.intEnemyMaxHp;
        typeParam.intSp = typeParam.intMSp = this.intEnemyMaxSp;
        typeParam.intAtt = this.intEnemyAtt;
        typeParam.intDef = this.intEnemyDef;
        typeParam.intLv = this.intEnemyLv;
        typeParam.intExp = this.intEnemyExp;
        // The record starts with its armour already broken.
        typeParam.ArmorState = (int)Common.ARMOR_STATE.BREAK;

        this.insEnemyChar = new Character(typeParam);
    }

    /// <summary>
    /// インスペクタで指定されたのは何か
    /// </summary>
    private void InitMukiSet(short intKey)
    {
        // A key outside the four directions plays no animation but is still stored as the
        // direction.
        switch (intKey)
        {
            case (short)Common.DIRECTION.FRONT:
                //正面
                m_Animator.Play("Idle_Front");
                break;
            case (short)Common.DIRECTION.BACK:
                //背面
                m_Animator.Play("Idle_Back");
                break;
            case (short)Common.DIRECTION.LEFT:
                //左
                m_Animator.Play("Idle_Left");
                break;
            case (short)Common.DIRECTION.RIGHT:
                //右
                m_Animator.Play("Idle_Right");
                break;
        }

        this.insEnemyChar.Direction = intKey;
    }

    /// <summary>
    /// ダメージを受けた時のアニメ処理
    /// ピカピカの代わり
    /// </summary>
    private void EnemyDamejiAnime()
    {
        // Each frame in state 1 disables the contact hitbox and counts up; frames 1 to 30
        // alternate colours, with odd counts red.
        if (this.intEnemyState == 1)//ダメージなら
        {
            this.insColAttackPoint.enabled = false;
            this.intDamejiAnimeCnt++;//実行回数加算

            // Worked example: count 1 is red, 2 white, and so on to 30 white; count 31 takes the
            // else branch, which picks the next state and resets the count to 0.
            if (this.intDamejiAnimeCnt <= 30 && this.intDamejiAnimeCnt >= 0)//30回以下なら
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
                // After the flash, a dead record moves to state 5, where movement and further hits
                // are ignored; otherwise the hitbox is re-enabled and the state returns to 0.
                if (this.insEnemyChar.DethFlg)//死亡しているなら
                {
                    this.intEnemyState = 5; //死亡
                    m_Animator.SetTrigger("Stop"); 
                }
                else
                {
                    this.insColAttackPoint.enabled = true;
                    this.intEnemyState = 0;
                }

                this.intDamejiAnimeCnt = 0;
            }
        }
    }


    /// <summary>
    /// 死亡判定の処理・・・だったみたい
    /// </summary>
    private void EnemyDeadAnime()
    {
        
    }

    /// <summary>
    /// 復活処理(仮)
    /// </summary>
    private void EnemyRivivalWait()
    {
        
    }

    /// <summary>
    /// エネミーがダメージを受けた時
    /// プレイヤーのメッセージで呼び出される
    /// </summary>
    private void EnemyDameji(int PlayerAttPoint)
    {
        // Hits are ignored unless the enemy is in state 0, so no damage lands during the flash or
        // after death.
        if (this.intEnemyState != 0){ return; }//エネミーが戻り中なら
        Debug.Log("HIT");
        Vector3 KnockBackVec = new Vector3();//プレイヤーとの距離(ベクトル)
        // Damage is applied to the record before the defence check, so the record's own rule
        // decides HP even when the no-damage sound plays.
        this.insEnemyChar.DamejiPoint(PlayerAttPoint, this.insEnemyChar.Def);//ダメージの計算

        // Worked example: with Def 10, an attack of 10 plays the no-damage clip and returns
        // without flash or knockback, while 11 continues.
        if (this.insEnemyChar.Def >= PlayerAttPoint)//プレイヤーの攻撃がエネミーの防御力以下なら
        {
            //ダメージ無しSE
            this.DamejiSe.PlayOneShot(this.SeDatas[(int)SE_ATORI.NODAMEJI_SE]);
            return;
        }

        this.intEnemyState = 1; //状態をダメージに変更

        // Knockback follows the player's facing, not the relative positions: a player facing LEFT
        // pushes the boss along negative x.
        switch(Game.gSemeraInfo.srtCharcterDirection)
        {
            case (short)Common.DIRECTION.LEFT://左だったら
                KnockBackVec.x = -this.KnockBackPower;//左に少し飛ばす
                break;

            case (short)Common.DIRECTION.RIGHT://右だったら
                KnockBackVec.x = this.KnockBackPower;//右に少し飛ばす
                break;
            case (short)Common.DIRECTION.FRONT://下だったら
                KnockBackVec.z = -this.KnockBackPower;//下側に少し飛ばす
                break;
            case (short)Common.DIRECTION.BACK://上だったら
                KnockBackVec.z = this.KnockBackPower;//上側に少し飛ばす
                break;
            default:
                break;
        }

        this.intEnemyState = 1; //状態をダメージに変更
        // The impulse adds KnockBackPower directly to the Rigidbody's momentum along one axis.
        m_RigitBody.AddForce(KnockBackVec, ForceMode.Impulse);
    }

    /// <summary>
    /// エネミー移動処理
    /// </summary>
    protected void EnemyMoveAnime()
    {
        int intAiMsg = 0;
        // The boss acts only in GAMESTART and state 0; the event, the flash and death all hold it
        // still here.
        if (Game.instance.state == Game.STATE.GAMESTART && this.intEnemyState == 0)//戻り状態じゃなければ
        {
            if (this.insAi.CompleteFlg)
            {
                Debug.Log("次の動作開始！");
                // The cast truncates the float roll to a whole number, so 3.7 becomes 3, and the
                // result is compared with the BOSS_AI_PATERN values.
                this.intRandomActionInfo = (int)Random.Range(0.0f, 9.0f);//攻撃のインターバル
                // For the three aimed attacks the boss first turns toward the player.
                if (this.intRandomActionInfo == (int)Common.BOSS_AI_PATERN.ATTACK_LAESER || this.intRandomActionInfo == (int)Common.BOSS_AI_PATERN.ATTACK_3WAY || this.intRandomActionInfo == (int)Common.BOSS_AI_PATERN.ATTACK_HOMING)//レーザーか炎か魔法陣なら
                {
                    this.EnemyPlayerDirection();
                }
                // The movement target is latched only when a new action starts, so later changes
                // to Vec3NextMoveSaki do not redirect an action already under way.
                this.Vec3ExcuteMoveSaki = this.Vec3NextMoveSaki;
            }
            // MOVE heads for the latched target with a FRONT facing; every other roll aims at the
            // player's current position with the record's facing.
            if (this.intRandomActionInfo == (int)Common.BOSS_AI_PATERN.MOVE)
            {
                intAiMsg = this.insAi.AISelect(this.intRandomActionInfo, this.transform.position, this.Vec3ExcuteMoveSaki,
                    this.m_RigitBody, this.insEnemyChar.Att, (int)Common.DIRECTION.FRONT);                //継続動作
            }
            else
            {
                intAiMsg = this.insAi.AISelect(this.intRandomActionInfo, this.transform.position, this.insTarget.transform.position,
                    this.m_RigitBody, this.insEnemyChar.Att, this.insEnemyChar.Direction);//攻撃
            }
            
            //移動の向きによって移動アニメを再生
            Vector3 move = this.transform.position;

            // BossAI's return value names a direction. Each case moves the position by moveSpead
            // times the frame time on x, z or both and sets the walk animation and facing, and any
            // other value triggers Stop. At moveSpead 2 and 60 fps a step is about 0.033 units per
            // axis, so diagonals cover more ground than straight moves.
            switch (intAiMsg)
            {
                case (int)Common.AI_SIJI_MUKI.LEFT_DOWN:
                    move.x -= moveSpead * Time.deltaTime;
                    move.z -= moveSpead * Time.deltaTime;
                    m_Animator.Play("Move_Front");
                    this.insEnemyChar.Direction = (short)Common.DIRECTION.FRONT;//正面向き
                    break;
                case (int)Common.AI_SIJI_MUKI.DOWN:
                    move.z -= moveSpead * Time.deltaTime;//奥にモーション
                    m_Animator.Play("Move_Front");
                    this.insEnemyChar.Direction = (short)Common.DIRECTION.FRONT;//正面向き
                    break;
                case (int)Common.AI_SIJI_MUKI.RIGHT_DOWN:
                    move.x += moveSpead * Time.deltaTime;//右から
                    move.z -= moveSpead * Time.deltaTime;//奥にモーション
                    m_Animator.Play("Move_Front");                    
                    this.insEnemyChar.Direction = (short)Common.DIRECTION.FRONT;//正面向き
                    break;
                case (int)Common.AI_SIJI_MUKI.LEFT:
                    move.x -= moveSpead * Time.deltaTime;//左にモーション
                    m_Animator.Play("Move_Left");                    
                    this.insEnemyChar.Direction = (short)Common.DIRECTION.LEFT;//左向き
                    break;
                case (int)Common.AI_SIJI_MUKI.RIGHT:
                    move.x += moveSpead * Time.deltaTime;//画面右に動かす
                    m_Animator.Play("Move_Right");                   
                    this.insEnemyChar.Direction = (short)Common.DIRECTION.RIGHT;//右向き
                    break;
                case (int)Common.AI_SIJI_MUKI.LEFT_UP:
                    move.x -= moveSpead * Time.deltaTime;//左から
                    move.z += moveSpead * Time.deltaTime;//手前にモーション
                    m_Animator.Play("Move_Back");                    
                    this.insEnemyChar.Direction = (short)Common.DIRECTION.BACK;//背を向ける
                    break;
                case (int)Common.AI_SIJI_MUKI.UP:
                    move.z += moveSpead * Time.deltaTime;//手前にモーション
                    m_Animator.Play("Move_Back");                    
                    this.insEnemyChar.Direction = (short)Common.DIRECTION.BACK;//背を向ける
                    break;
                case (int)Common.AI_SIJI_MUKI.RIGHT_UP:
                    move.x += moveSpead * Time.deltaTime;//右から
                    move.z += moveSpead * Time.deltaTime;//手前にモーション
                    m_Animator.Play("Move_Back");                    
                    this.insEnemyChar.Direction = (short)Common.DIRECTION.BACK;//背を向ける
                    break;
                default:
                    m_Animator.SetTrigger("Stop");//止まる
                    break;
            }
            // The position is written back even on the Stop branch, where it is unchanged.
            this.transform.position = move;//更新
        }
    }

    /// <summary>
    /// エネミーの下に地面があるか調べる
    /// </summary>
    /// <returns>true:地面あり</returns>
    private bool GroundChk(Vector3 vec3CharacterPot, Vector3 vec3GroundChkOffset, float fRadius)
    {
        bool isHit = true;

        // The result is true when any Ground-layer collider overlaps a sphere of the given radius
        // at the position plus the offset.
        Vector3 vec3ChkSet = new Vector3(vec3CharacterPot.x, vec3CharacterPot.y, vec3CharacterPot.z);

        //地面判定取得
        isHit = Physics.CheckSphere(vec3ChkSet + vec3GroundChkOffset, fRadius, whatIsGround);

        //@開発用
        if (isHit == false)
        {
            isHit = false;
        }

        return isHit;
    }

    /// <summary>
    /// 壁をけつけ出す
    /// </summary>
    public void WallColiderIn()
    {
        // While this is true, MokutekiSet keeps the previous target instead of following the
        // search sphere.
        this.isWall = true;
    }

    /// <summary>
    /// 壁をもう触っていないぜ
    /// </summary>
    public void WallColiderExit()
    {
        // Clearing it lets MokutekiSet go back to taking the sphere's position.
        this.isWall = false;
    }

    /// <summary>
    /// オズの移動目標セット
    /// </summary>
    private void MokutekiSet()
    {
        if (this.isWall == false)
        {
            // Looks up the MoveSerch child by name on each call; it is the same object as
            // insSerchSphere.
            this.Vec3NextMoveSaki = this.transform.FindChild("MoveSerch").gameObject.transform.position;
        }
    }

    /// <summary>
    /// オズの移動目標位置設定
    /// </summary>
    private void WallColliderPosSet()
    {
        // Starting from the sphere's own position keeps its y, and keeps x and z unchanged for any
        // unknown direction.
        Vector3 WallColPosVec3 = this.insSerchSphere.transform.position;

        switch (Game.gSemeraInfo.srtCharcterDirection)
        {
            // The sphere sits MOVE_PLAYER_SPACEING along the player's facing: with the player at z
            // 5 facing FRONT, it goes to z 4.2.
            case (short)Common.DIRECTION.FRONT:
                WallColPosVec3.x = this.insTarget.transform.position.x;
                WallColPosVec3.z = this.insTarget.transform.position.z - MOVE_PLAYER_SPACEING;
                break;
            case (short)Common.DIRECTION.BACK:
                WallColPosVec3.x = this.insTarget.transform.position.x;
                WallColPosVec3.z = this.insTarget.transform.position.z + MOVE_PLAYER_SPACEING;
                break;
            case (short)Common.DIRECTION.LEFT:
                WallColPosVec3.x = this.insTarget.transform.position.x - MOVE_PLAYER_SPACEING;
                WallColPosVec3.z = this.insTarget.transform.position.z;
                break;
            case (short)Common.DIRECTION.RIGHT:
                WallColPosVec3.x = this.insTarget.transform.position.x + MOVE_PLAYER_SPACEING;
                WallColPosVec3.z = this.insTarget.transform.position.z;
                break;
            default:
                break;
        }

        this.insSerchSphere.transform.position = WallColPosVec3;
    }

    /// <summary>
    /// オズの魔法攻撃がプレイヤーと当たった
    /// </summary>
    /// <param name="other"></param>
    public void LaserColiderHit(Collider other)
    {
        Debug.Log("レーザーか球か爆発エフェクトがHIT!");
        // The message carries the record's attack and an empty name, unlike contact hits through
        // OzAttackPoint, which pass strEnemyName.
        Common.ResInfos typeMesageParam = new Common.ResInfos();
        typeMesageParam.intDamejiPoint = this.insEnemyChar.Att;
        typeMesageParam.strName = string.Empty;
        other.SendMessage("PlayerDameji", typeMesageParam);
    }

    /// <summary>
    /// オズの方向決定
    /// </summary>
    private void EnemyPlayerDirection()
    {
        // A horizontal offset beyond 0.1 units turns the boss left or right toward the target;
        // otherwise it turns front or back by comparing z. Example: boss at x 0 and target at x
        // 0.05, z -2 is within 0.1, so the boss faces FRONT.
        if (this.transform.position.x - this.insTarget.transform.position.x > 0.1f ||
            this.transform.position.x - this.insTarget.transform.position.x < -0.1f)
        {
            if (insTarget.transform.position.x > this.transform.position.x)
            {
                InitMukiSet((short)Common.DIRECTION.RIGHT);
            }
            else if (insTarget.transform.position.x < transform.position.x)
            {
                InitMukiSet((short)Common.DIRECTION.LEFT);
            }         
        }
        else if (this.transform.position.x - this.insTarget.transform.position.x < 0.1f ||
            this.transform.position.x - this.insTarget.transform.position.x > -0.1f)
        {

            if (this.insTarget.transform.position.z < this.transform.position.z)
            {
                this.InitMukiSet((short)Common.DIRECTION.FRONT);
            }
            else if (this.insTarget.transform.position.z > this.transform.position.z)
            {
                this.InitMukiSet((short)Common.DIRECTION.BACK);
            }
        }
    }
    #endregion
}
