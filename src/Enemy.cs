/*
 * Drives one field enemy through a small integer state machine held in intEnemyState: 0 moves
 * under EnemyAI control and can be hit, 1 flashes after a hit, 5 fades out after death, and 6
 * waits to revive at its spawn point. Update runs movement, hit flash, fade, revival wait and
 * search-eye placement in that order each frame, so a state change made by one step is seen by the
 * later steps of the same frame. FixedUpdate refreshes the shared Character's ground flag with a
 * sphere check against the Ground layer. Retreat and search-eye flags switch which AI pattern
 * EnemyAI is asked for.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Starting facing, matched against Common.DIRECTION values in InitMukiSet; a value matching no
    /// case plays no idle clip but is still stored as the Character's direction.
    /// </summary>
    public short InitiraizeMuki;
    /// <summary>
    /// Loaded from intRivaivalTime when the fade ends and counted down only while in state 6.
    /// </summary>
    private int intRevivalCnt;   //再生までのカウント
    public string strEnemyName;   //敵の名前
    public int intEnemyMaxHp;
    public int intEnemyMaxSp;
    public int intEnemyAtt;   //モンスターの攻撃力
    public int intEnemyDef;   //モンスターの防御力
    public int intEnemyLv;    //敵のレベル
    public int intEnemyExp;  //倒したときに得られる経験値
    /// <summary>
    /// Counted in Update frames, not seconds, so the real delay depends on the frame rate.
    /// </summary>
    public int intRivaivalTime;   //倒されてから出現までのWait
    /// <summary>
    /// Size of the impulse applied along one axis when a hit lands; see EnemyDameji.
    /// </summary>
    public float KnockBackPower;
    /// <summary>
    /// Y offset from the enemy's position to the center of the ground-check sphere.
    /// </summary>
    public float fGroundChkCenterPos;
    /// <summary>
    /// Radius of the ground-check sphere.
    /// </summary>
    public float fGroundChkSizePos;
    private Animator m_Animator = new Animator();
    /// <summary>
    /// 0 active, 1 hit flash, 5 death fade, 6 waiting to revive; any other value leaves every
    /// Update step idle.
    /// </summary>
    private int intEnemyState;
    /// <summary>
    /// Shared frame counter: counts the flash in state 1, then the fade in state 5, and is reset to
    /// 0 between them and on revival.
    /// </summary>
    private int intDamejiAnimeCnt = 0;    //点滅数を決めるやつ
    private LayerMask whatIsGround;    //地面判定に使うlayerを保持する
    private Rigidbody m_RigitBody = new Rigidbody();
    public float moveSpead = 2.0f;
    /// <summary>
    /// When true the enemy follows intChangedSerchEyeAIPatern instead of intAIMovePatern; set by
    /// SetChangeAI or SerchPlayerChangeAI, cleared on death and when a retreat ends.
    /// </summary>
    private bool isAIChange = false;
    public bool isFallEncount = false;
    /// <summary>
    /// Position the AI chases or flees from, and the object the search-eye raycast has to hit.
    /// </summary>
    public GameObject insTarget;
    PlayerControl insPlayerControl;
    BoxCollider insColAttackPoint;
    Character insEnemyChar;
    Vector3 vec3PrevPosInfo;
    /// <summary>
    /// Each enemy owns its own EnemyAI, so the AI's counters and toggles are per enemy but shared
    /// by every pattern that enemy switches between.
    /// </summary>
    EnemyAI insAi = new EnemyAI();
    /// <summary>
    /// Indexes into SeDatas, so that list must hold the hit, defeat and no-damage clips in this
    /// order, at least three entries.
    /// </summary>
    enum SE_ATORI { KURAI_SE, DANMATUMA_SE, NO_DAMEGE_SE, MAX_SE }
    public List<AudioClip> SeDatas = new List<AudioClip>();
    AudioSource insDanmatuSe;
    SpriteRenderer insEnemySpriteRender;
    BoxCollider insBoxCollider;
    CapsuleCollider insCapsuleCollider;
    public int intAIMovePatern;
    /// <summary>
    /// Spawn position captured at start; the retreat target and the place the enemy reappears on
    /// revival.
    /// </summary>
    Vector3 vec3BackInitPos;
    int intStraitCnt;
    /// <summary>
    /// The falling-homing height correction runs when intStraitCnt exceeds this, which works out to
    /// once every five moving frames.
    /// </summary>
    const int STRAIGHT_CNT = 3;
    public bool isSerchEye;
    public int intChangedSerchEyeAIPatern;
    /// <summary>
    /// Set from outside, by EnemyAttackPoint after touching the player, to send the enemy back
    /// toward vec3BackInitPos for at most REV_TIME frames.
    /// </summary>
    public bool isAiReverceChange = false;
    private int intRevCnt;
    /// <summary>
    /// Upper bound, in frames, on one retreat.
    /// </summary>
    const int REV_TIME = 100;
    public GameObject HitEffectSmall;

    void Start()
    {
        InitDatas();
    }

    protected void Update()
    {
        EnemyMoveAnime();
        EnemyDamejiAnime();
        EnemyDeadAnime();
        EnemyRivivalWait();
        EnemySerchEYESet();
    }

    void FixedUpdate()
    {
        // Only the y offset is configurable, so the sphere always sits directly above or below the
        // enemy's pivot.
        Vector3 vec3GroundCheckArea = new Vector3(0.0f, fGroundChkCenterPos, 0.0f);
        insEnemyChar.GroundFlg = GroundChk(transform.position, vec3GroundCheckArea, fGroundChkSizePos);
    }

    /// <summary>
    /// 変数の初期化系
    /// </summary>
    void InitDatas()
    {
        // SetInitInfo must run before InitMukiSet, which writes the facing into insEnemyChar, and
        // the Animator must be fetched before InitMukiSet plays an idle clip.
        SetInitInfo();
        m_Animator = GetComponent<Animator>();
        insEnemySpriteRender = transform.GetComponent<SpriteRenderer>();
        m_RigitBody = GetComponent<Rigidbody>();
        insBoxCollider = GetComponent<BoxCollider>();
        insCapsuleCollider = GetComponent<CapsuleCollider>();
        InitMukiSet(InitiraizeMuki);
        // Sounds play through a shared AudioSource on the scene object named "SeAudio", so that
        // object must exist when this enemy starts.
        insDanmatuSe = GameObject.Find("SeAudio").GetComponent<AudioSource>();
        // Layerを取得
        whatIsGround = 1 << LayerMask.NameToLayer("Ground");
        intEnemyState = 0;
        // The hitbox lives on a child named "EnemyAttackPoint"; it is switched off while flashing
        // or dead.
        insColAttackPoint = transform.FindChild("EnemyAttackPoint").GetComponent<BoxCollider>();

        vec3BackInitPos = transform.position;
        vec3PrevPosInfo = vec3BackInitPos;
    }

    
    /// <summary>
    /// 自身の情報作るよーん
    /// </summary>
    void SetInitInfo()
    {
        Common.typeCharacterParams typeEnemyChar;
        typeEnemyChar = new Common.typeCharacterParams();
        // Current HP and SP start equal to their maximums; revival later restores them from MHp
        // and MSp.
        typeEnemyChar.intHp = typeEnemyChar.intMHp = intEnemyMaxHp;
        typeEnemyChar.intSp = typeEnemyChar.intMSp = intEnemyMaxSp;
        typeEnemyChar.intAtt = intEnemyAtt;
        typeEnemyChar.intDef = intEnemyDef;
        typeEnemyChar.intLv = intEnemyLv;
        typeEnemyChar.intExp = intEnemyExp;

        //防御力減少の人用に防御力2段階にしているよ
        typeEnemyChar.ArmorState = (int)Common.ARMOR_STATE.BREAK;
        insEnemyChar = new Character(typeEnemyChar);
    }

    /// <summary>
    /// Plays the idle clip for a Common.DIRECTION value and records it as the Character's facing,
    /// which SerchPlayerChangeAI and EnemySerchEYESet read.
    /// </summary>
    void InitMukiSet(short intKey)
    {
        switch (intKey)
        {
            case (short)Common.DIRECTION.FRONT:
                m_Animator.Play("Idle_Front");
                break;
            case (short)Common.DIRECTION.BACK:
                m_Animator.Play("Idle_Back");
                break;
            case (short)Common.DIRECTION.LEFT:
                m_Animator.Play("Idle_Left");
                break;
            case (short)Common.DIRECTION.RIGHT:
                m_Animator.Play("Idle_Right");
                break;
            default:

                break;
        }
        insEnemyChar.Direction = intKey;
    }
    
     /// <summary>
     /// Runs only in state 1: the counter rises by one each frame, and counts 1 to 30 alternate red
     /// on odd and white on even counts, so the flash ends on white.
     /// </summary>
     void EnemyDamejiAnime()//ダメージを受けた時の処理
    {
        if(intEnemyState == 1)
        {
            //当たった時の処理(一回ダメージ受けたら動けないようにする)
            insColAttackPoint.enabled = false;   //せっかちさんはdamageAnimeでやったほうがいいよ


            intDamejiAnimeCnt++;

            if (intDamejiAnimeCnt <= 30 && intDamejiAnimeCnt >= 0)
            {
                if (intDamejiAnimeCnt % 2 == 0)//15Fの点滅にしてあるよ。２Fかけているから偶数になったら白で表示
                {
                    insEnemySpriteRender.color = Color.white;
                }
                else//２Fかけた奇数のフレーム数の時は赤で表示する
                {
                    insEnemySpriteRender.color = Color.red;
                }

            }

            else
            {
                // On count 31 the flash ends: a dead Character moves to the fade state, plays the
                // defeat sound and grants experience once; a living one becomes active again with
                // its hitbox restored.
                if (insEnemyChar.DethFlg)
                {
                    intEnemyState = 5;
                    insDanmatuSe.PlayOneShot(SeDatas[(int)SE_ATORI.DANMATUMA_SE]);
                    m_Animator.SetTrigger("Stop");

                    Common.GetExp(insEnemyChar.Exp, insEnemyChar.Lv);

                }
                else//ダメージから戻ったらこっち
                {
                    insColAttackPoint.enabled = true;
                    intEnemyState = 0;
                }
                // Reset here so EnemyDeadAnime, which runs later in this same frame, starts its
                // fade from 0.
                intDamejiAnimeCnt = 0;
            }
        }
    }

    /// <summary>
    /// In state 5 the alpha follows the counter: 0 to 6 gives about 0.75, 7 to 12 about 0.5, 13 to
    /// 18 about 0.25, 19 to 24 zero, and later counts keep the last value.
    /// </summary>
    void EnemyDeadAnime()
    {
        if (intEnemyState == 5)
        {
            // The hitbox and both body colliders are switched off so the dead enemy neither hurts
            // the player nor takes hits.
            insColAttackPoint.enabled = false;    //戦闘判定を消すーーー

            insBoxCollider.enabled = false;//記号フィールドからの戦闘判定を消すよ
            insCapsuleCollider.enabled = false;   //軌道タックルの戦闘判定を消すよ

            Color insColor = insEnemySpriteRender.color;

            //冷静になって考えてみると重力切ったらそら浮きますわな。

            m_RigitBody.isKinematic = true;    //グーたらしてみるーーー
            if (intDamejiAnimeCnt <= 6)
            {
                insColor.a = 0.7529412f;
            }
            else if (intDamejiAnimeCnt <= 12)
            {
                insColor.a = 0.5019608f;
            }
            else if (intDamejiAnimeCnt <= 18)
            {
                insColor.a = 0.2509804f;
            }
            else if (intDamejiAnimeCnt <= 24)
            {
                insColor.a = 0.0f;
            }

            // At count 32 the enemy moves to the revival wait, drops any switched AI pattern and
            // loads the countdown.
            if (intDamejiAnimeCnt == 32)
            {
                intEnemyState = 6;
                isAIChange = false;
                intRevivalCnt = intRivaivalTime;
            }

            insEnemySpriteRender.color = insColor;
            intDamejiAnimeCnt++;
        }
    }
    /// <summary>
    /// 死亡してから復活するまでの待ち時間
    /// </summary>
    void EnemyRivivalWait()
    {
        // Because the countdown is loaded earlier in the same frame, this step runs at once, so
        // intRivaivalTime N revives the enemy N frames after the fade ends, and 0 revives it in
        // that same frame.
        if (intEnemyState == 6)
        {
            Color insColor = insEnemySpriteRender.color;

            if(intRevivalCnt != 0)
            {
                intRevivalCnt--;
            }
            else
            {
                // Revival undoes everything the fade switched off, refills HP and SP, clears the
                // death flag, turns gravity back on so falling patterns drop again, and returns
                // the enemy to its spawn point at full opacity.
                insColAttackPoint.enabled = true;

                insBoxCollider.enabled = true;//記号フィールドからの戦闘判定を戻すよ
                insCapsuleCollider.enabled = true;   //軌道タックルの戦闘判定を戻すよ

                m_RigitBody.isKinematic = false;

                insEnemySpriteRender.enabled = true;
                intEnemyState = 0;
                intDamejiAnimeCnt = 0;

                insEnemyChar.Hp = insEnemyChar.MHp;
                insEnemyChar.Sp = insEnemyChar.MSp;
                insEnemyChar.DethFlg = false;

                m_RigitBody.useGravity = true;
                transform.position = vec3BackInitPos;
                insColor.a = 1.0f;
                insEnemySpriteRender.color = insColor;

                Debug.Log("再生！");
            }
        }

    }
    /// <summary>
    /// プレイヤーが当たったときの反応
    /// </summary>
    /// <param name="PlayerAttPoint"></param>
    void EnemyDameji(int PlayerAttPoint)
    {
        // Hits are ignored unless the enemy is active, so a flashing, dying or reviving enemy
        // takes no further damage.
        if (intEnemyState != 0) return;
        // A defense at least equal to the attack blocks the hit entirely and leaves the state at
        // 0; e.g. Def 5 blocks an attack of 5, while an attack of 6 lands.
        if (insEnemyChar.Def >= PlayerAttPoint)
        {
            insDanmatuSe.PlayOneShot(SeDatas[(int)SE_ATORI.NO_DAMEGE_SE]);
            return;
        }

        Debug.Log("HIT");
        GameObject instHitEffect=Instantiate(HitEffectSmall);
        // Parenting the effect to the enemy makes it follow the knockback.
        instHitEffect.transform.SetParent(transform);
        instHitEffect.transform.position = transform.position;

        Vector3 vec3knockbackpower = new Vector3();
        // How much HP is removed is decided inside Character.DamejiPoint; whether that killed the
        // enemy is only checked when the flash ends in EnemyDamejiAnime.
        insEnemyChar.DamejiPoint(PlayerAttPoint, insEnemyChar.Def);

        intEnemyState = 1;
        insDanmatuSe.PlayOneShot(SeDatas[(int)SE_ATORI.KURAI_SE]);


        // Knockback is along one axis picked from Game.gSemeraInfo.srtCharcterDirection: FRONT
        // pushes toward -z, BACK +z, LEFT -x, RIGHT +x; e.g. KnockBackPower 3 with RIGHT gives an
        // impulse of (3, 0, 0), and any other value leaves the vector zero.
        switch (Game.gSemeraInfo.srtCharcterDirection)
        {
            case (int)Common.DIRECTION.FRONT://DOWN
                vec3knockbackpower.z = -KnockBackPower;
                break;

            case (int)Common.DIRECTION.BACK:
                vec3knockbackpower.z = KnockBackPower;
                break;
            case (int)Common.DIRECTION.LEFT:
                vec3knockbackpower.x = -KnockBackPower;
                break;

            case (int)Common.DIRECTION.RIGHT:
                vec3knockbackpower.x = KnockBackPower;
                break;

            default:
                break;
        }
        intEnemyState = 1;
        m_RigitBody.AddForce(vec3knockbackpower, ForceMode.Impulse);
    }

    void EnemyMoveAnime()
    {
        int intAIPattern = 0;
        // Movement happens only while the game is in GAMESTART and the enemy is active.
        if (Game.instance.state == Game.STATE.GAMESTART && intEnemyState ==0)
        {
            int myAIPaternInfo = intAIMovePatern;
            // The switched pattern is used once the player has been spotted or SetChangeAI was
            // called.
            if (!isAIChange)
            {
               myAIPaternInfo = intAIMovePatern;
            }
            else
            {
               myAIPaternInfo = intChangedSerchEyeAIPatern;
            }

            if (!isAiReverceChange)
            {
                intAIPattern = insAi.AISelect(myAIPaternInfo, transform.position, insTarget.transform.position, m_RigitBody);
            }
            else
            {
                // A retreat steers toward the spawn point for up to REV_TIME frames; getting
                // within 0.1 of it on both x and z jumps the counter to the limit, so the next
                // frame ends the retreat.
                if (REV_TIME > intRevCnt)
                {
                    intAIPattern = insAi.AISelect(myAIPaternInfo, transform.position, vec3BackInitPos, m_RigitBody);
                    intRevCnt++;
                    if (vec3BackInitPos.x - 0.1f <= transform.position.x && vec3BackInitPos.x + 0.1f >= transform.position.x)
                    {
                        if (vec3BackInitPos.z - 0.1f <= transform.position.z && vec3BackInitPos.z + 0.1f >= transform.position.z)
                        {
                            intRevCnt = REV_TIME;
                        }
                    }
                }
                else
                {
                    // Ending a retreat also drops any switched pattern, returning to
                    // intAIMovePatern; on this frame intAIPattern stays 0.
                    intRevCnt = 0;
                    isAiReverceChange = false;
                    
                    isAIChange = false;
                }
            }

            // The AI result is applied by writing the transform directly, not through the
            // Rigidbody; each axis moves moveSpead * deltaTime, so diagonals move on both axes,
            // e.g. speed 2 at 0.02 s moves 0.04 on x and 0.04 on z, about 1.41 times the straight
            // distance.
            Vector3 vec3TransInfo = transform.position;



            /*--------各ＡＩの動きを関数にしたものを受け取って行動させるところ-----------*/
            switch (intAIPattern)
            {
                /*------移動系の制御-------*/
                case (int)Common.AI_SIJI_MUKI.LEFT_DOWN:
                    vec3TransInfo.x -= moveSpead * Time.deltaTime;
                    vec3TransInfo.z -= moveSpead * Time.deltaTime;
                    m_Animator.Play("Move_Front");
                    insEnemyChar.Direction = (int)Common.DIRECTION.FRONT;
                    break;

                case (int)Common.AI_SIJI_MUKI.DOWN:
                    vec3TransInfo.z -= moveSpead * Time.deltaTime;
                    m_Animator.Play("Move_Front");
                    insEnemyChar.Direction = (int)Common.DIRECTION.FRONT;
                    break;

                case (int)Common.AI_SIJI_MUKI.RIGHT_DOWN:
                    vec3TransInfo.x += moveSpead * Time.deltaTime;
                    vec3TransInfo.z -= moveSpead * Time.deltaTime;
                    m_Animator.Play("Move_Front");
                    insEnemyChar.Direction = (int)Common.DIRECTION.FRONT;
                    break;

                case (int)Common.AI_SIJI_MUKI.LEFT:
                    vec3TransInfo.x -= moveSpead * Time.deltaTime;
                    m_Animator.Play("Move_Left");
                    insEnemyChar.Direction = (int)Common.DIRECTION.LEFT;
                    break;

                case (int)Common.AI_SIJI_MUKI.NUTORAL:
                    // The float from 0 to 4 is truncated to a facing index; this idle turn happens
                    // only when the AI returns NUTORAL.
                    InitMukiSet((short)Random.Range(0.0f, 4.0f));
                    break;

                case (int)Common.AI_SIJI_MUKI.RIGHT:
                    vec3TransInfo.x += moveSpead * Time.deltaTime;
                    m_Animator.Play("Move_Right");
                    insEnemyChar.Direction = (int)Common.DIRECTION.RIGHT;
                    break;

                case (int)Common.AI_SIJI_MUKI.LEFT_UP:
                    vec3TransInfo.x -= moveSpead * Time.deltaTime;
                    vec3TransInfo.z += moveSpead * Time.deltaTime;
                    m_Animator.Play("Move_Back");
                    insEnemyChar.Direction = (int)Common.DIRECTION.BACK;
                    break;

                case (int)Common.AI_SIJI_MUKI.UP:
                    vec3TransInfo.z += moveSpead * Time.deltaTime;
                    m_Animator.Play("Move_Back");
                    insEnemyChar.Direction = (int)Common.DIRECTION.BACK;
                    break;

                case (int)Common.AI_SIJI_MUKI.RIGHT_UP:
                    vec3TransInfo.x += moveSpead * Time.deltaTime;
                    vec3TransInfo.z += moveSpead * Time.deltaTime;
                    m_Animator.Play("Move_Back");
                    insEnemyChar.Direction = (int)Common.DIRECTION.BACK;
                    break;

                default:
                    // Any result matching no case stops the move animation and leaves x and z
                    // unchanged.
                    m_Animator.SetTrigger("Stop");
                    break;


            }

            /*---------落ちて現れる敵の特正システム？（プレイヤーに向かって落ちてくる敵）---------*/
            if (intAIMovePatern == (int)Common.AI_PATERN.FALL_HOMING_MOVE && !m_RigitBody.useGravity)
            {
                // Only after the fall has ended, with gravity off, is y nudged toward the target's
                // height: counts 0 to 3 just increment and count 4 adjusts and resets, so one step
                // every five frames; the target must be more than 0.05 higher to move up, while
                // any lower target moves it down. The check uses intAIMovePatern, not the switched
                // pattern.
                if (intStraitCnt > STRAIGHT_CNT)
                {
                    if (insTarget.transform.position.y < vec3TransInfo.y)
                    {
                        vec3TransInfo.y -= moveSpead * Time.deltaTime;
                        Debug.Log("下");
                    }
                    else if (insTarget.transform.position.y - 0.05f > vec3TransInfo.y)
                    {
                        vec3TransInfo.y += moveSpead * Time.deltaTime;
                        Debug.Log("上");
                    }
                    intStraitCnt = 0;
                }
                else
                {
                    intStraitCnt++;
                }
            }

            // Every other pattern writes back the y it read, so only x and z change.
            transform.position = vec3TransInfo;
        }
    }
    /// <summary>
    /// 地面と判定を取っているよーん
    /// </summary>
    /// <param name="vec3CharacterPot"></param>
    /// <param name="vec3GroundChkAreaSize"></param>
    /// <param name="fRadius"></param>
    /// <returns></returns>
    bool GroundChk(Vector3 vec3CharacterPot, Vector3 vec3GroundChkAreaSize, float fRadius)
    {
        // Returns whether a sphere of radius fRadius, centered at the position plus the offset,
        // overlaps any collider on the Ground layer; e.g. position (0, 1, 0), offset y -0.5 and
        // radius 0.2 test a 0.2 sphere at (0, 0.5, 0).
        bool isGroundFlg = true;

        //Layerが設定されているオブジェクトと判定。
        //vec3CharacterPotを変数化しないとinspector上で設定したvec3GroundCkeckAreaの位置に判定が生まれない
        Vector3 vec3check = new Vector3(vec3CharacterPot.x, vec3CharacterPot.y, vec3CharacterPot.z);
        //判定を取って地面に着いているか確認する（Layerに設定しているものは無視してくれるよ。この場合はGroundだよ）
        isGroundFlg = Physics.CheckSphere(vec3check + vec3GroundChkAreaSize, fRadius, whatIsGround);     //第２和の半径のやつ
        if (!isGroundFlg)
        {
            isGroundFlg = false;
        }
          

        return isGroundFlg;
    }

    /// <summary>
    /// Switches to intChangedSerchEyeAIPatern from the next movement frame until death or the end
    /// of a retreat.
    /// </summary>
    public void SetChangeAI()
    {
        isAIChange = true;
    }

    /// <summary>
    /// Detects the target only when facing BACK or FRONT: the direction to it must be within 30
    /// degrees of transform.forward for BACK or of its reverse for FRONT, and an unbounded ray
    /// toward it must hit the target's own transform first; LEFT and RIGHT facings never detect.
    /// </summary>
    public bool SerchPlayerChangeAI()
    {
        if (isSerchEye)
        {
            Vector3 vec3PlayerNearInfo = insTarget.transform.position - transform.position;
            switch (insEnemyChar.Direction)
            {
                //Front
                case (int)Common.DIRECTION.BACK:
                    RaycastHit hit;
                    if ((Vector3.Angle(transform.forward, vec3PlayerNearInfo) < 30) && (Physics.Raycast(transform.position, vec3PlayerNearInfo, out hit) && hit.transform == insTarget.transform))
                    {
                        // Success latches the switched pattern and reports true to the caller.
                        isAIChange = true;
                        return true;
                    }
                    break;

                case (int)Common.DIRECTION.FRONT:
                    if ((Vector3.Angle(-transform.forward, vec3PlayerNearInfo) < 30) && (Physics.Raycast(transform.position, vec3PlayerNearInfo, out hit) && hit.transform == insTarget.transform))
                    {
                        isAIChange = true;
                        return true;
                    }
                    break;

                default:
                    break;
            }
        }
        return false;
    }
    

    /// <summary>
    /// Each frame moves the child "SerchEye" on x and z to match the current facing, keeping its y;
    /// a facing outside the four cases leaves it where it was.
    /// </summary>
    void EnemySerchEYESet()
    {
        if (isSerchEye)
        {
            GameObject serchEye = transform.FindChild("SerchEye").gameObject;
            Vector3 vec3SerchSet = serchEye.transform.localPosition;
            switch (insEnemyChar.Direction)
            {
                case (int)Common.DIRECTION.FRONT://Front
                    vec3SerchSet.x = 0.0f;
                    vec3SerchSet.z = 0.0f;
                    break;

                case (int)Common.DIRECTION.LEFT:
                    vec3SerchSet.x = -1.0f;
                    vec3SerchSet.z = 1.0f;
                    break;

                case (int)Common.DIRECTION.RIGHT:
                    vec3SerchSet.x = 1.0f;
                    vec3SerchSet.z = 1.0f;
                    break;

                case (int)Common.DIRECTION.BACK:
                    vec3SerchSet.x = 0.0f;
                    vec3SerchSet.z = 2.0f;
                    break;
            }
            serchEye.transform.localPosition = vec3SerchSet;
        }
    }
}
