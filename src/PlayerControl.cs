/*
 * Drives the player character: per-frame input for jumping, attacking and walking, plus the hit,
 * knockdown, armor-break and game-over sequences that take over once damage lands. Start caches
 * scene objects and builds a Character from the global Game.gSemeraInfo. From then on both copies
 * are kept in step: SyncSetPlayerInfo pushes Character values to the global every frame, while
 * attack, item and armor code edits the global inventory directly. FixedUpdate refreshes the
 * ground flag that movement, jumping and the damage branch read. While isKurai is set, Update
 * skips player input and runs GameOverExe, KuraiPtn and ArmorBreakAnime, which share the
 * intKuraiPtn and counter fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// 公開変数
	/// </summary>
	public float moveSpead = 5f;
	public int InitiraizeMuki;

	/// <summary>
	/// Indexed by the current armor state in ChangeSprPlayerStateInfo, so it needs one sprite for
	/// every armor state value.
	/// </summary>
	public List<Sprite> StateSprits = new List<Sprite>();
	/// <summary>
	/// Sound effects by index: 0 on armor break, 1 on any accepted hit, 2 in the AnimeBound
	/// methods.
	/// </summary>
	public List<AudioClip> CharSeDatas = new List<AudioClip>();
	public SpriteRenderer insDispColorChangeSprite;
	public SpriteRenderer insBreakCutIn;
	public Canvas insCanvas;
	public AudioSource insBgmAudio;
	public AudioSource insSeAudio;
	public GameObject insLvUpEffect;
	public GameObject insHitEffectSmall;
	public GameObject insHitEffectRarge;
	public GameObject insTobidougPlepab;
	public GameObject insShockAttackPlepab;
	/// <summary>
	/// Index 0 is spawned for an HP item, index 1 for an SP item.
	/// </summary>
	public List<GameObject> lstItemUseEffect = new List<GameObject>();
	/// <summary>
	/// Put back into the equipped-weapon frame when a weapon's uses run out.
	/// </summary>
	public Sprite InitNowWeponSprite;

	/// <summary>
	/// メンバー変数
	/// </summary>
	private string LastDestoroyTarget;
	private LayerMask whatIsGround;
	private Animator m_Animator = new Animator();
	private Rigidbody m_RigitBody = new Rigidbody();
	/// <summary>
	/// True from an accepted hit until KuraiPtn ends the knockdown; while set, Update ignores
	/// player input and further PlayerDameji calls do nothing.
	/// </summary>
	private bool isKurai;
	/// <summary>
	/// Frames elapsed in the current knockdown; it also decides the first-frame effect spawn and,
	/// in the fly branch, whether the sequence has started.
	/// </summary>
	private int intkuraiAnimeCnt;
	private int intKuraiPtn;
	private bool isHitEffectRarge;	// 大きい食らいエフェクトを出したか
	/// <summary>
	/// Set by WireAreaIn and cleared by WireAreaOut or the end of a fly sequence; while set, the
	/// fly branch sinks the player instead of drifting.
	/// </summary>
	private bool isGroundHitflg;
	private GameObject insPlayerState;
	private Rigidbody insPlayerStateRigitBody;
	private SpriteRenderer insPlayerStateRender;
	private SpriteRenderer insPlayerCutInRender;
	/// <summary>
	/// Rest position of the state sprite object; VibretionExc offsets from it so shaking never
	/// drifts away.
	/// </summary>
	private Vector3 insDefaultStatePos = new Vector3();
	private List<string> lstFryAnimetorStateNames;
	/// <summary>
	/// Frames the game-over fade runs before a scene load.
	/// </summary>
	private const int GAME_OVER_WAIT = 400;
	private int GameOverEnsyutuCnt;
	private int intBreakAnimeCnt;
	/// <summary>
	/// Upward velocity change applied on armor break.
	/// </summary>
	private const int BREAK_FRY = 7;
	private const int BREAK_ANIME_CNT = 50;
	private const float BREAK_CUT_IN_XPOS_INIT = 2f;
	private const float BREAK_CUT_IN_MOVE_SPEED = 0.5f;
	private GameObject insPlayerAttackArea1;
	private Character insPlayerChar;
	private SpriteRenderer insWakuSpr;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		//変数の初期化
		lstFryAnimetorStateNames = new List<string>();
        // The field initializers' new Animator and new Rigidbody are replaced here by the attached
        // components.
        m_Animator = GetComponent<Animator>();
		m_RigitBody = GetComponent<Rigidbody>();
		// Bit mask for Physics.CheckSphere; for example, a Ground layer index of 8 gives 1 << 8 =
		// 256.
		whatIsGround = 1 << LayerMask.NameToLayer ("Ground");
        insPlayerState = GameObject.Find ("SemeraState").gameObject;
        insDefaultStatePos = insPlayerState.transform.localPosition;
        //パラメータセット
        InitParamSet();
        //蹂躙用のアニメーションリスト作成
        InitFryAnimetionStats();
        insPlayerStateRigitBody = insPlayerState.GetComponent<Rigidbody>();
		insPlayerStateRender = insPlayerState.GetComponent<SpriteRenderer>();
		insPlayerCutInRender = GameObject.Find ("SemeraCutIn").GetComponent<SpriteRenderer>();
		insPlayerAttackArea1 = transform.FindChild ("AttackPoint").gameObject;

		Common.typeCharacterParams comdata = new Common.typeCharacterParams ();

		comdata = Game.gSemeraInfo;

		// The Character must exist before InitMukiSet, which writes its Direction.
		insPlayerChar = new Character(Game.gSemeraInfo);

		InitMukiSet(InitiraizeMuki);
		insPlayerChar.ArmorState = (int)Common.ARMOR_STATE.NONE_BREAK;
		isGroundHitflg = false;
		insWakuSpr = GameObject.Find ("NowWepon").GetComponent<SpriteRenderer>();

	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
	{
		// Input runs only outside a hit and while the game is in GAMESTART; jump, attack and move
		// run in that order each frame.
		if (!isKurai) {
			if(Game.instance.state == Game.STATE.GAMESTART){
		        PlayerJump();
		        PlayerAttack();
		        PlayerMove();
			}
		} else {
			// All three run every frame during a hit; each acts only when the game state or
			// intKuraiPtn selects it.
			GameOverExe();
			KuraiPtn ();
			ArmorBreakAnime ();
		}

		// These run every frame in either branch, so the global info and state sprites reflect
		// changes made earlier in this frame.
		SyncSetPlayerInfo ();
		ChangeSprPlayerStateInfo ();
    }

	/// <summary>
	/// 蹂躙アニメーションリスト初期化
	/// </summary>
	private void InitFryAnimetionStats()
	{
        // Eight states per direction for four directions, 32 names in all; ChkFryAnime treats any
        // of them as "still flying".
        lstFryAnimetorStateNames.Add ("Left_Fukitobi");
		lstFryAnimetorStateNames.Add ("Left_Fukitobi_Air_1");
		lstFryAnimetorStateNames.Add ("Left_Bound1");
		lstFryAnimetorStateNames.Add ("Left_Fukitobi_Air_2");
		lstFryAnimetorStateNames.Add ("Left_Bound2");
		lstFryAnimetorStateNames.Add ("Left_Fukitobi_Air_3");
		lstFryAnimetorStateNames.Add ("Left_Down");
		lstFryAnimetorStateNames.Add ("Left_WakeUp");

		lstFryAnimetorStateNames.Add ("Right_Fukitobi");
		lstFryAnimetorStateNames.Add ("Right_Fukitobi_Air_1");
		lstFryAnimetorStateNames.Add ("Right_Bound1");
		lstFryAnimetorStateNames.Add ("Right_Fukitobi_Air_2");
		lstFryAnimetorStateNames.Add ("Right_Bound2");
		lstFryAnimetorStateNames.Add ("Right_Fukitobi_Air_3");
		lstFryAnimetorStateNames.Add ("Right_Down");
		lstFryAnimetorStateNames.Add ("Right_WakeUp");

		lstFryAnimetorStateNames.Add ("Front_Fukitobi");
		lstFryAnimetorStateNames.Add ("Front_Fukitobi_Air_1");
		lstFryAnimetorStateNames.Add ("Front_Bound1");
		lstFryAnimetorStateNames.Add ("Front_Fukitobi_Air_2");
		lstFryAnimetorStateNames.Add ("Front_Bound2");
		lstFryAnimetorStateNames.Add ("Front_Fukitobi_Air_3");
		lstFryAnimetorStateNames.Add ("Front_Down");
		lstFryAnimetorStateNames.Add ("Front_WakeUp");

		lstFryAnimetorStateNames.Add ("Back_Fukitobi");
		lstFryAnimetorStateNames.Add ("Back_Fukitobi_Air_1");
		lstFryAnimetorStateNames.Add ("Back_Bound1");
		lstFryAnimetorStateNames.Add ("Back_Fukitobi_Air_2");
		lstFryAnimetorStateNames.Add ("Back_Bound2");
		lstFryAnimetorStateNames.Add ("Back_Fukitobi_Air_3");
		lstFryAnimetorStateNames.Add ("Back_Down");
		lstFryAnimetorStateNames.Add ("Back_WakeUp");

	}

	private void InitParamSet()
	{
	}

	/// <summary>
	/// 物理演算前の計算
	/// </summary>
    void FixedUpdate()
    {
		//Rayの発射位置
		Vector3 posGround = new Vector3(0,-0.25f,0);
		// The check sphere sits 0.25 below the player's pivot with radius 0.05, so only
		// near-contact with the Ground layer counts.
		insPlayerChar.GroundFlg = GroundChk(transform.position ,posGround ,0.05f);

		// Ground state is refreshed at the physics rate, and Update reads the latest value.
		m_Animator.SetBool ("isGround", insPlayerChar.GroundFlg);

    }

	/// <summary>
	/// プレイヤーの初期向きを設定する
	/// </summary>
	/// <param name="srtKey">Direction.</param>
	private void InitMukiSet(int srtKey)
	{
		switch(srtKey)
		{
			case (int)Common.DIRECTION.FRONT:
				m_Animator.Play ("Idle_Front");
				break;
			case (int)Common.DIRECTION.BACK:
				m_Animator.Play ("Idle_Back");
				break;
			case (int)Common.DIRECTION.LEFT:
				m_Animator.Play ("Idle_Left");
				break;
			case (int)Common.DIRECTION.RIGHT:
				m_Animator.Play ("Idle_Right");
				break;
			// An unknown key plays no animation but is still stored as the direction below.
			default:
				break;
		}
		// Both the Character and the global direction are set, since the shot and shock code read
		// the global one.
		Game.gSemeraInfo.srtCharcterDirection = insPlayerChar.Direction = srtKey;
	}

	/// <summary>
	/// キャラ移動処理
	/// </summary>
	private void PlayerMove()
	{
		// Repeats Update's state check, so the method is harmless if called from elsewhere.
		if(Game.instance.state == Game.STATE.GAMESTART){
			
			Vector3 moveMent = new Vector3();

			//上下左右のベクトルを取得する
			Vector3 moveZixki = new Vector3 (Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical"));

			// Movement is applied to the transform directly, not through the Rigidbody; for
			// example, moveSpead 5, a full axis of 1 and deltaTime 0.02 move 0.1 units.
			moveMent = transform.position;

			//地面にいる、もしくは攻撃アニメが終わったら移動させる
			if (!ChkAttackAnime ()) {
				if (insPlayerChar.GroundFlg) {
					PlayerDirectionSet ();
					moveMent += moveZixki * moveSpead * Time.deltaTime;
					transform.position = moveMent;
				}
			}

			// In the air, movement ignores the attack check, so the player can steer mid-air even
			// while attacking.
			if (!insPlayerChar.GroundFlg) {
				moveMent += moveZixki * moveSpead * Time.deltaTime;
				transform.position = moveMent;
			}

		}
	}

	/// <summary>
	/// キャラクタの向きと方向をセットする
	/// </summary>
	private void PlayerDirectionSet()
	{
		// Keys are tested in a fixed priority, down, up, left, right; a key release only triggers
		// Stop when no key earlier in the chain is held.
		if (Input.GetKey (KeyCode.DownArrow)) {
			insPlayerChar.Direction = (int)Common.DIRECTION.FRONT;
			m_Animator.Play ("Walk_Flont");
		} else if (Input.GetKeyUp(KeyCode.DownArrow)) {
			m_Animator.SetTrigger ("Stop");
		} else if (Input.GetKey (KeyCode.UpArrow)) {
			insPlayerChar.Direction = (int)Common.DIRECTION.BACK;
			m_Animator.Play ("Walk_Back");
		} else if (Input.GetKeyUp(KeyCode.UpArrow)) {
			m_Animator.SetTrigger ("Stop");
		} else if (Input.GetKey (KeyCode.LeftArrow)) {
			insPlayerChar.Direction = (int)Common.DIRECTION.LEFT;
			m_Animator.Play ("Walk_Left");
		} else if (Input.GetKeyUp(KeyCode.LeftArrow)) {
			m_Animator.SetTrigger ("Stop");
		} else if (Input.GetKey (KeyCode.RightArrow)) {
			insPlayerChar.Direction = (int)Common.DIRECTION.RIGHT;
			m_Animator.Play ("Walk_Right");
		} else if (Input.GetKeyUp(KeyCode.RightArrow)) {
			m_Animator.SetTrigger ("Stop");
		}
	}

    /// <summary>
    /// 攻撃処理
    /// </summary>
	private void PlayerAttack()
	{
		// Z attacks, or uses the equipped item when it is an HP or SP item; UseItem returns true
		// then and the attack is skipped.
		if (Input.GetKeyDown (KeyCode.Z)) {
			if (!UseItem ()) {
				Vector3 atkPoint = insPlayerAttackArea1.transform.position;
				// The attack area is placed 0.2 units from the player in the facing direction,
				// with front meaning negative z and left meaning negative x.
				switch (insPlayerChar.Direction) {
				case (int)Common.DIRECTION.FRONT:
					atkPoint.x = this.transform.position.x;
					atkPoint.y = this.transform.position.y;
					atkPoint.z = this.transform.position.z - 0.2f;
					break;
				case (int)Common.DIRECTION.BACK:
					atkPoint.x = this.transform.position.x;
					atkPoint.y = this.transform.position.y;
					atkPoint.z = this.transform.position.z + 0.2f;
					break;
				case (int)Common.DIRECTION.LEFT:
					atkPoint.x = this.transform.position.x - 0.2f;
					atkPoint.y = this.transform.position.y;
					atkPoint.z = this.transform.position.z;
					break;
				case (int)Common.DIRECTION.RIGHT:
					atkPoint.x = this.transform.position.x + 0.2f;
					atkPoint.y = this.transform.position.y;
					atkPoint.z = this.transform.position.z;
					break;
				}
				insPlayerAttackArea1.transform.position = atkPoint;

				// The current state still reflects the last animator update, so the check below
				// tells whether an attack was already playing before this press.
				m_Animator.SetTrigger ("Attack");
				if (!ChkAttackAnime ()) {
					// Each spawner tests its own intAirWay value (1, 0, 2), so at most one kind of
					// projectile or shock is created per press.
					Tobidoug ();
					AtackEffect ();
					Tobidoug3Way ();
				} else {
					// Clearing the trigger keeps a press made mid-attack from queuing another
					// attack.
					m_Animator.ResetTrigger ("Attack");
				}
			}

			// This also runs after an item use or a blocked attack, so every Z press costs one
			// use; a negative max, such as -1, marks an item with no use limit.
			if (Game.gSemeraInfo.insEquipWepon.intMaxAp > -1) {
				Game.gSemeraInfo.insEquipWepon.intNowAp--;
				// The changed weapon is written back to its inventory slot so both copies show the
				// same remaining uses.
				Game.gSemeraInfo.insGetItems [Game.gSemeraInfo.insEquipWepon.intGetIndex] = Game.gSemeraInfo.insEquipWepon;
				if (Game.gSemeraInfo.insEquipWepon.intNowAp == 0) {
					int Delindex = Game.gSemeraInfo.insEquipWepon.intGetIndex;
					//武器が壊れたので素手のデータを載せる(0=>素手)
					Game.gSemeraInfo.insEquipWepon = Game.gSemeraInfo.insGetItems [0];
					// Called with the used-up weapon: it has 0 uses left, so ItemDitected removes
					// it and renumbers the inventory.
					ItemDitected(Game.gSemeraInfo.insGetItems[Delindex]);
					insWakuSpr.sprite = InitNowWeponSprite;
				}
			}
		}
    }

	/// <summary>
	/// 攻撃に関するアニメを行っているか
	/// </summary>
	/// <returns><c>true</c>, if attack anime was chked, <c>false</c> otherwise.</returns>
	private bool ChkAttackAnime()
	{
		// Covers the four directional attack states on the base layer; movement and the attack
		// trigger read this.
		if (m_Animator.GetCurrentAnimatorStateInfo(Common.ANIME_BASE_LAYER).IsName("Right_Attack") ||
			m_Animator.GetCurrentAnimatorStateInfo(Common.ANIME_BASE_LAYER).IsName("Left_Attack") ||
			m_Animator.GetCurrentAnimatorStateInfo(Common.ANIME_BASE_LAYER).IsName("Front_Attack") ||
			m_Animator.GetCurrentAnimatorStateInfo(Common.ANIME_BASE_LAYER).IsName("Back_Attack")) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// ジャンプ処理
	/// </summary>
	private void PlayerJump()
	{

		//キーが押された時の処理
		if (Input.GetKeyDown(KeyCode.X)) {

			//地面についているならジャンプ処理を行う
			if (insPlayerChar.GroundFlg) {
				// VelocityChange ignores mass, so each jump adds 3.5 units per second of upward
				// speed.
				m_RigitBody.AddForce (0, 3.5f, 0, ForceMode.VelocityChange);
			}

		}
	}

	/// <summary>
	/// 地面の判定を取る
	/// </summary>
	/// <param name="vec3CharacterPot">現在のキャラクタの位置.</param>
	/// <param name="vec3GroundChkOffset">判定を取る座標.</param>
	/// <param name="fRadius">判定取るときの半径.</param>
	private bool GroundChk(Vector3 vec3CharacterPot ,Vector3 vec3GroundChkOffset ,float fRadius)
	{
		bool  isGroundCntact = true;

		//乖離がないように現在位置を格納する
		Vector3 chkAreaPoint = new Vector3(vec3CharacterPot.x ,vec3CharacterPot.y,vec3CharacterPot.z);

		//地面の座標を格納する
		isGroundCntact = Physics.CheckSphere (chkAreaPoint + vec3GroundChkOffset, fRadius, whatIsGround);


		//地面から離れていたら
		if (!isGroundCntact) {
			//攻撃アニメもリセットして不整合を解消させる
			m_Animator.ResetTrigger ("Attack");
			isGroundCntact = false;
		}

		return isGroundCntact;
	}
		

	/// <summary>
	/// ダメージ対処
	/// </summary>
	/// <param name="typResInfo">Damejitype.</param>
	public void PlayerDameji(Common.ResInfos typResInfo)
	{
		// Recorded before the isKurai check, so a hit during a knockdown still replaces the name.
		LastDestoroyTarget = typResInfo.strName;
		if (!isKurai) {
			// Defense passed to the Character is the base defense plus the equipped armor's bonus.
			insPlayerChar.DamejiPoint (typResInfo.intDamejiPoint ,Game.gSemeraInfo.intDef + Game.gSemeraInfo.insEquipArmor.intAddDef);
			//hp0に応じて食らい状態に移行する
			GameObject insEffect = Instantiate (insHitEffectSmall);
			insEffect.transform.SetParent (this.transform);
			insEffect.transform.position = this.transform.position;


			//鎧が壊れるチェック
			bool blnArmorBreake = ArmorBreak();

			isKurai = true;
			insSeAudio.PlayOneShot (CharSeDatas [1]);

			// Outcomes are ranked: death first, then armor break, then a grounded hit, else an
			// airborne hit.
			if (insPlayerChar.DethFlg) {
				Game.instance.state = Game.STATE.GAMEOVER;
				m_Animator.Play ("GameOverAnime");
				// Turning off isKinematic hands the state sprite object over to physics for the
				// game-over fall.
				insPlayerStateRigitBody.isKinematic = false;
				insCanvas.enabled = false;
				insBgmAudio.Stop ();
			} else if(blnArmorBreake){
				insSeAudio.PlayOneShot (CharSeDatas [0]);
				// Velocity change of BREAK_FRY (7) launches the player upward and starts a BREAK
				// sequence, which ArmorBreakAnime later moves to BREAK_END.
				m_RigitBody.AddForce (0, BREAK_FRY, 0, ForceMode.VelocityChange);
				m_Animator.SetTrigger ("AirDameji");
				intKuraiPtn = (int)Common.KNOCKDOWN_PTN.BREAK;

			}

			else if (insPlayerChar.GroundFlg) {
				m_Animator.SetTrigger ("Dameji");
				intKuraiPtn = (int)Common.KNOCKDOWN_PTN.NORMAL;
			} else {
				m_Animator.SetTrigger ("AirDameji");
				intKuraiPtn = (int)Common.KNOCKDOWN_PTN.AIR;
			}
		}
	}

	public void PlayerRecovery()
	{
		// Both the Character and the global info get the new HP and SP.
		insPlayerChar.Hp = 9999;
		insPlayerChar.Sp = 999;
		Game.gSemeraInfo.intHp = insPlayerChar.Hp;
		Game.gSemeraInfo.intSp = insPlayerChar.Sp;
	}

	/// <summary>
	/// 食らったモーション
	/// </summary>
	private void KuraiPtn()
	{

		if (intKuraiPtn == (int)Common.KNOCKDOWN_PTN.NORMAL) {
			// Count 0 is the first frame of the hit, so the large effect spawns once, 1 unit above
			// the state sprite.
			if (intkuraiAnimeCnt == 0) {
				GameObject insEffect = Instantiate (insHitEffectRarge);
				insEffect.transform.SetParent (insPlayerState.transform);
				insEffect.transform.localPosition = new Vector3 (0, 1f, 0);
			}
			// For KNOCK_BACK_TIME frames the sprite shakes and a force pushes the player against
			// the facing direction, for example +z when facing front.
			if (Common.KNOCK_BACK_TIME > intkuraiAnimeCnt) {

				Vector3 vecDir = new Vector3 ();

				//食らったときにぶれる
				VibretionExc (insPlayerState);

				switch (insPlayerChar.Direction) {
				case (int)Common.DIRECTION.FRONT:
					vecDir.z = Common.KNOCK_BACK_POWER;
					break;
				case (int)Common.DIRECTION.BACK:
					vecDir.z = -Common.KNOCK_BACK_POWER;
					break;
				case (int)Common.DIRECTION.LEFT:
					vecDir.x = Common.KNOCK_BACK_POWER;
					break;
				case (int)Common.DIRECTION.RIGHT:
					vecDir.x = -Common.KNOCK_BACK_POWER;
					break;
				default:
					break;
				}

				m_RigitBody.AddForce (vecDir, ForceMode.Force);
				intkuraiAnimeCnt++;
			} else {
				// Ending the sequence clears isKurai, so input resumes next frame, and puts the
				// sprite back at rest.
				isKurai = false;
				intkuraiAnimeCnt = 0;
				insPlayerState.transform.localPosition = insDefaultStatePos;
				//使い終わったら0にする
				intKuraiPtn = (int)Common.KNOCKDOWN_PTN.NONE;
			}

		} else if (intKuraiPtn == (int)Common.KNOCKDOWN_PTN.AIR || intKuraiPtn == (int)Common.KNOCKDOWN_PTN.BREAK || intKuraiPtn == (int)Common.KNOCKDOWN_PTN.BREAK_END) {
			// The large hit effect spawns once, on the first frame of the sequence, even when the
			// animator takes a few frames to enter a fly state.
			if (intkuraiAnimeCnt == 0 && !isHitEffectRarge) {
				GameObject insEffect = Instantiate (insHitEffectRarge);
				insEffect.transform.SetParent (insPlayerState.transform);
				insEffect.transform.localPosition = new Vector3 (0, -0.5f, 0);
				isHitEffectRarge = true;
			}
			// The sequence lasts as long as the animator is in any fly state; the first 10 counted
			// frames shake the sprite, after which it returns to rest.
			if (ChkFryAnime ()) {
				Vector3 vecShockResult = new Vector3(0f,0f,0f);
				if (10 > intkuraiAnimeCnt) {
					//食らったときにぶれる
					VibretionExc (insPlayerState);
				} else {
					//使い終わったらinitposにする
					insPlayerState.transform.localPosition = insDefaultStatePos;	
				}

				// While off the wire area, the player drifts 0.2 units per second against the
				// facing direction; inside it, they sink 0.1 units per second.
				Vector3 vecFixedPos = this.transform.position;
				switch (insPlayerChar.Direction) {
				case (int)Common.DIRECTION.FRONT:
					if (!isGroundHitflg) {
						vecFixedPos.z += 0.2f * Time.deltaTime;
					}
					break;
				case (int)Common.DIRECTION.BACK:
					if (!isGroundHitflg) {
						vecFixedPos.z -= 0.2f * Time.deltaTime;
					}
					break;
				case (int)Common.DIRECTION.LEFT:
					if (!isGroundHitflg) {
						vecFixedPos.x += 0.2f * Time.deltaTime;
					}
					break;
				case (int)Common.DIRECTION.RIGHT:
					if (!isGroundHitflg) {
						vecFixedPos.x -= 0.2f * Time.deltaTime;
					}
					break;
				default:
					break;
				}

				if (isGroundHitflg) {
					
					vecFixedPos.y -= 0.1f * Time.deltaTime;
				}

				this.transform.position = vecFixedPos;
				intkuraiAnimeCnt++;
			} else {
				// A nonzero count means a fly state was entered and has now been left; before the
				// animator enters one, the count stays 0 and the sequence is kept waiting.
				if (intkuraiAnimeCnt != 0) {
					isHitEffectRarge = false;
					isGroundHitflg = false;
					isKurai = false;
					intkuraiAnimeCnt = 0;
					intKuraiPtn = (int)Common.KNOCKDOWN_PTN.NONE;
				}
			}
		}
	}

	private void VibretionExc(GameObject insTargetGameObject)
	{
		Vector3 vVibFixed = new Vector3 ();
		// Each axis gets a fresh random offset between -0.01 and 0.04 added to the rest position,
		// so shaking never accumulates.
		vVibFixed.x = UnityEngine.Random.Range (-0.01f, 0.04f);
		vVibFixed.y = UnityEngine.Random.Range (-0.01f, 0.04f);
		vVibFixed.z = UnityEngine.Random.Range (-0.01f, 0.04f);
		insTargetGameObject.transform.localPosition = insDefaultStatePos + vVibFixed;
	}

	/// <summary>
	/// 吹き飛び中のアニメーションを再生しているか判定する
	/// </summary>
	private bool ChkFryAnime()
	{

		bool blnChkResult = false;


		// Linear scan of the 32 names; the first match ends it.
		for (int cnt = 0; cnt < lstFryAnimetorStateNames.Count; cnt++) {

			if (m_Animator.GetCurrentAnimatorStateInfo (Common.ANIME_BASE_LAYER).IsName (lstFryAnimetorStateNames [cnt])) {
				blnChkResult = true;
				break;
			}						
		}

		return blnChkResult;
	}

	public void AnimeBound1()
	{
		// Each bound plays sound 2, sets the global camera shake flag and applies an upward
		// impulse: 60, then 30, then 10.
		insSeAudio.PlayOneShot (CharSeDatas [2]);
		Game.isCameraVibre = true;
		m_RigitBody.AddForce(0,60,0,ForceMode.Impulse);
    }

	public void AnimeBound2()
	{
		insSeAudio.PlayOneShot (CharSeDatas [2]);
		Game.isCameraVibre = true;
		m_RigitBody.AddForce(0,30,0,ForceMode.Impulse);
	}

	public void AnimeBound3()
	{
		insSeAudio.PlayOneShot (CharSeDatas [2]);
		Game.isCameraVibre = true;
		m_RigitBody.AddForce(0,10,0,ForceMode.Impulse);
	}

	private void GameOverExe()
	{

		// Update reaches this only while isKurai is set, which PlayerDameji does together with
		// GAMEOVER on death.
		if (Game.instance.state == Game.STATE.GAMEOVER) {
			Color cSrt = new Color ();
			cSrt = insDispColorChangeSprite.color;
			cSrt.r = 0;
			cSrt.g = 0;
			cSrt.b = 0;
			if (GAME_OVER_WAIT > GameOverEnsyutuCnt) {
				// Alpha rises by 4/255 each frame from count 205 to 399; if it starts at 0, it
				// reaches full opacity after 64 steps, around count 268.
				if (GameOverEnsyutuCnt < GAME_OVER_WAIT && GameOverEnsyutuCnt > 204) {
					cSrt.a += (float)4/(float)255;
				}
				insDispColorChangeSprite.color = cSrt;
				GameOverEnsyutuCnt++;
			}else{
				//大おーぐ戦の途中での死亡イベント用の特殊シーンに移行する
				if(LastDestoroyTarget == "大オーガ"){
					Game.vec3EventUsePos = transform.position;
					Application.LoadLevel ("RargeOrggLost");
				}else{
					Application.LoadLevel ("GameOver");
				}
			}
		} 

	}

	private bool ArmorBreak()
	{
		bool blnArmorBreake = false;

		// Once the armor state is BREAK, further hits leave the armor alone and never report
		// another break.
		if (Game.gSemeraInfo.ArmorState != (int)Common.ARMOR_STATE.BREAK) {
			Common.typeItemParams insArmorParam = Game.gSemeraInfo.insEquipArmor;


			// One use is removed per hit, then the armor is written back to its inventory slot,
			// the equipped copy and the Character.
			insArmorParam.intNowAp = insArmorParam.intNowAp - 1;

			//Item情報を同期する for System
			Game.gSemeraInfo.insGetItems[insArmorParam.intGetIndex] = insArmorParam;
			//Item情報を同期する for defarma Sousai
			Game.gSemeraInfo.insEquipArmor = insArmorParam;

			//Item情報を同期する for Char
			insPlayerChar.ArmorEquip = Game.gSemeraInfo.insEquipArmor;

			// Example with max 6: counts 5 and 4 change nothing, counts 3 to 1 give HARF_BREAK (3
			// <= 6/2), and 0 gives BREAK.
			if (insPlayerChar.ArmorEquip.intNowAp <= insPlayerChar.ArmorEquip.intMaxAp / 2f) {
				if (insPlayerChar.ArmorEquip.intNowAp >= 1) {


					insPlayerChar.ArmorState = (int)Common.ARMOR_STATE.HARF_BREAK;
					Game.gSemeraInfo.ArmorState = insPlayerChar.ArmorState;
				}
			}
			if (insPlayerChar.ArmorEquip.intNowAp == 0) {
				insPlayerChar.ArmorState = (int)Common.ARMOR_STATE.BREAK;
				Game.gSemeraInfo.ArmorState = insPlayerChar.ArmorState;
				blnArmorBreake = true;
				int Delindex = Game.gSemeraInfo.insEquipArmor.intGetIndex;
				//防具が壊れたので全裸鎧のデータを載せる(1=>裸鎧)
				Game.gSemeraInfo.insEquipArmor = Game.gSemeraInfo.insGetItems [1];
				ItemDitected(Game.gSemeraInfo.insGetItems[Delindex]);
			}
			// Re-read so the Character follows the replacement armor after a break.
			insPlayerChar.ArmorEquip = Game.gSemeraInfo.insEquipArmor;
		}
		return blnArmorBreake;
	}


	private void ArmorBreakAnime()
	{
		// The cut-in moves only during a BREAK pattern, and the position is written back every
		// frame either way.
		Vector3 pos = insBreakCutIn.transform.localPosition;
		if (intKuraiPtn == (int)Common.KNOCKDOWN_PTN.BREAK) {
			// Count 0 to 19 slides left 0.5 per frame while x > 0 (from 2 to 0 in 4 frames), count
			// 20 to 24 holds x at 0, and count 25 to 49 slides left 0.5 each frame, reaching
			// -12.5.
			if (intBreakAnimeCnt != BREAK_ANIME_CNT) {
				if (intBreakAnimeCnt < BREAK_ANIME_CNT && intBreakAnimeCnt >= 25) {
					if (pos.x >= -14) {
						pos.x -= BREAK_CUT_IN_MOVE_SPEED;
					}
				} else if (intBreakAnimeCnt <= 25 && intBreakAnimeCnt >= 20) {
					pos.x = 0f;
				} else if (intBreakAnimeCnt <= 20 && intBreakAnimeCnt >= 0 && pos.x > 0) {
					pos.x -= BREAK_CUT_IN_MOVE_SPEED;
				}

				intBreakAnimeCnt++;
			}else {
				// At count 50 the cut-in resets to x = 2 and the pattern becomes BREAK_END, which
				// KuraiPtn's fly branch still handles.
				intBreakAnimeCnt = 0;
				pos.x = BREAK_CUT_IN_XPOS_INIT;
				intKuraiPtn = (int)Common.KNOCKDOWN_PTN.BREAK_END;
			}
		}
		insBreakCutIn.transform.localPosition = pos;
	}

	private void ChangeSprPlayerStateInfo()
	{
		// The armor state serves as a list index, so both renderers show the sprite for the
		// current armor state.
		insPlayerStateRender.sprite = StateSprits[Game.gSemeraInfo.ArmorState];
		insPlayerCutInRender.sprite = StateSprits [Game.gSemeraInfo.ArmorState];
	}

	private void SyncSetPlayerInfo()
	{
		// Copies Character values to the global info each frame; SP and the level stats are not
		// copied here, so code that sets them writes the global or Character directly.
		Game.gSemeraInfo.intHp = insPlayerChar.Hp;
		Game.gSemeraInfo.intMHp = insPlayerChar.MHp;
		Game.gSemeraInfo.intMSp = insPlayerChar.MSp;
		Game.gSemeraInfo.insGetItems = insPlayerChar.GetItems;
		Game.gSemeraInfo.srtCharcterDirection = insPlayerChar.Direction;

	}

	/// <summary>
	/// 道具の残りを削る
	/// </summary>
	/// <param name="insItem">Ins item.</param>
	private void ItemDitected(Common.typeItemParams insItem)
	{

		//道具リストに格納する
		Game.gSemeraInfo.insGetItems [insItem.intGetIndex] = insItem;

		//道具の回数が0になったら無くす 
		if (insItem.intNowAp == 0) {
			// Removal shifts later entries down by one, so each remaining item's index is
			// renumbered to its new position.
			Game.gSemeraInfo.insGetItems.RemoveAt (insItem.intGetIndex);
			//道具の立ち位置の先詰をしなければならない
			Common.typeItemParams insRenumItem = new Common.typeItemParams ();
			for (int cnt = 0; cnt < Game.gSemeraInfo.insGetItems.Count; cnt++) {
				insRenumItem = Game.gSemeraInfo.insGetItems [cnt];
				insRenumItem.intGetIndex = cnt;
				Game.gSemeraInfo.insGetItems [cnt] = insRenumItem;
				Debug.Log ("アイテム名:再度割りふられた番号>" + insRenumItem.strName + ":" + insRenumItem.intGetIndex);
			}
			//装備中の道具の番号も先詰めする
			if (Game.gSemeraInfo.insEquipWepon.intGetIndex > insItem.intGetIndex) {
				Game.gSemeraInfo.insEquipWepon.intGetIndex--;
			}
			if (Game.gSemeraInfo.insEquipArmor.intGetIndex > insItem.intGetIndex) {
				Game.gSemeraInfo.insEquipArmor.intGetIndex--;
			}
			// The renumbered list is handed to the Character so SyncSetPlayerInfo doesn't push the
			// old list back.
			insPlayerChar.GetItems = Game.gSemeraInfo.insGetItems;
		}
	}

	public void SetLvParam(Common.typeCharacterParams comLvUpData)
	{
		// Copies the level-up values into the Character; current HP and SP are left unchanged.
		insPlayerChar.MHp = comLvUpData.intMHp;
		insPlayerChar.MSp = comLvUpData.intMSp;
		insPlayerChar.Lv = comLvUpData.intLv;
		insPlayerChar.Exp = comLvUpData.intExp;
		insPlayerChar.Att = comLvUpData.intAtt;
		insPlayerChar.Def = comLvUpData.intDef;
	}

	//キャラクターの座標にエフェクトオブジェクトを作る
	public void LvUpEffect()
	{
		// The effect is placed at the player's position but not parented, so it stays put while
		// the player moves.
		GameObject insEffect = Instantiate (insLvUpEffect);
		insEffect.transform.position = this.transform.position;
	}

	private void FrezeChk()
	{
		//落下
		m_RigitBody.AddForce(0,-5f,0,ForceMode.Impulse);
	}

	public void WireAreaIn()
	{
		isGroundHitflg = true;
	}

	public void WireAreaOut()
	{
		isGroundHitflg = false;
	}

	private void AtackEffect()
	{
		// The shock needs a weapon with intAirWay 0 that is not the empty-weapon ID, and it costs
		// no SP.
		if (Game.gSemeraInfo.insEquipWepon.intAirWay == 0 && Game.gSemeraInfo.insEquipWepon.intId != Common.WEPON_NONE_ID) {
			GameObject insAtkEffect = Instantiate (insShockAttackPlepab);
			PlayerAttackShock insShockAtk = insAtkEffect.GetComponent<PlayerAttackShock> ();
			// Damage is base attack plus the weapon's attack bonus, stored on the spawned object.
			insShockAtk.intDamejiPoint = Game.gSemeraInfo.intAtt + Game.gSemeraInfo.insEquipWepon.intAddAtt;
			insAtkEffect.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			// Parented to the player and reset to local zero, it starts at the player and moves
			// with them.
			insShockAtk.transform.SetParent (this.transform);
			insAtkEffect.transform.localPosition = Vector3.zero;
			Vector3 vDirection = insAtkEffect.transform.eulerAngles;
			Vector3 vPosition = insAtkEffect.transform.position;
			// Facing comes from the global direction, which SyncSetPlayerInfo copied from the
			// Character last frame; the shock moves at 2 units along the facing direction and
			// starts 0.5 units behind the player.
			switch (Game.gSemeraInfo.srtCharcterDirection) {
			case (int)Common.DIRECTION.FRONT:
				vDirection.y = 180f;
				insShockAtk.fMoveSpeedZ = -2f;
				insShockAtk.fMoveSpeedX = 0;
				vPosition.z += 0.5f;
				break;
			case (int)Common.DIRECTION.BACK:
				vDirection.y = 0f;
				insShockAtk.fMoveSpeedZ = 2f;
				insShockAtk.fMoveSpeedX = 0;
				vPosition.z -= 0.5f;
				break;
			case (int)Common.DIRECTION.LEFT:
				vDirection.y = 270f;
				insShockAtk.fMoveSpeedX = -2f;
				insShockAtk.fMoveSpeedZ = 0;
				vPosition.x += 0.5f;
				break;
			case (int)Common.DIRECTION.RIGHT:
				insShockAtk.fMoveSpeedX = 2f;
				insShockAtk.fMoveSpeedZ = 0;
				vPosition.x -= 0.5f;
				vDirection.y = 90f;
				break;
			default:
				break;
			}
			insAtkEffect.transform.eulerAngles = vDirection;
			insAtkEffect.transform.position = vPosition;

		}

	}

	private void Tobidoug()
	{
		// One SP-costing shot for intAirWay 1; without enough SP nothing spawns, though the attack
		// animation and use count still go ahead.
		if (Game.gSemeraInfo.insEquipWepon.intAirWay == 1 && Game.gSemeraInfo.intSp >= Game.gSemeraInfo.insEquipWepon.intSpUsePoint) {

			Game.gSemeraInfo.intSp -= Game.gSemeraInfo.insEquipWepon.intSpUsePoint;
			GameObject insTOBIDOUG = Instantiate (insTobidougPlepab);
			PlayerTamaMove tamaMove = insTOBIDOUG.GetComponent<PlayerTamaMove> ();
			tamaMove.intEnemyDamejipoint = Game.gSemeraInfo.intAtt + Game.gSemeraInfo.insEquipWepon.intAddAtt;

			insTOBIDOUG.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			// Unlike the shock, the shot is not parented, so it moves on its own once fired.
			insTOBIDOUG.transform.position = this.transform.position;

			Vector3 vDirection = insTOBIDOUG.transform.eulerAngles;
			Vector3 vPosition = insTOBIDOUG.transform.position;
			// Speed 10 along the facing axis, with a 1-unit start offset on the side opposite the
			// movement.
			switch (Game.gSemeraInfo.srtCharcterDirection) {
			case (int)Common.DIRECTION.FRONT:
				vDirection.y = 180f;
				tamaMove.fMoveSpeedZ = -10f;
				tamaMove.fMoveSpeedX = 0;
				vPosition.z += 1f;
				break;
			case (int)Common.DIRECTION.BACK:
				vDirection.y = 0f;
				tamaMove.fMoveSpeedZ = 10f;
				tamaMove.fMoveSpeedX = 0;
				vPosition.z -= 1f;
				break;
			case (int)Common.DIRECTION.LEFT:
				vDirection.y = 270f;
				tamaMove.fMoveSpeedX = -10f;
				tamaMove.fMoveSpeedZ = 0;
				vPosition.x += 1f;
				break;
			case (int)Common.DIRECTION.RIGHT:
				tamaMove.fMoveSpeedX = 10f;
				tamaMove.fMoveSpeedZ = 0;
				vPosition.x -= 1f;
				vDirection.y = 90f;
				break;
			default:
				break;
			}
			insTOBIDOUG.transform.eulerAngles = vDirection;
			insTOBIDOUG.transform.position = vPosition;
		}
	}

	private void Tobidoug3Way()
	{
		// intAirWay 2 fires three shots but charges the SP cost once.
		if (Game.gSemeraInfo.insEquipWepon.intAirWay == 2 && Game.gSemeraInfo.intSp >= Game.gSemeraInfo.insEquipWepon.intSpUsePoint) {

			Game.gSemeraInfo.intSp -=  Game.gSemeraInfo.insEquipWepon.intSpUsePoint;

			GameObject insTOBIDOUG = Instantiate (insTobidougPlepab);
			PlayerTamaMove tamaMove = insTOBIDOUG.GetComponent<PlayerTamaMove> ();
			GameObject insTOBIDOUG1 = Instantiate (insTobidougPlepab);
			PlayerTamaMove tamaMove1 = insTOBIDOUG1.GetComponent<PlayerTamaMove> ();
			GameObject insTOBIDOUG2 = Instantiate (insTobidougPlepab);
			PlayerTamaMove tamaMove2 = insTOBIDOUG2.GetComponent<PlayerTamaMove> ();

			tamaMove.intEnemyDamejipoint = Game.gSemeraInfo.intAtt + Game.gSemeraInfo.insEquipWepon.intAddAtt;
			// All three shots share the damage, rotation and start position of the first before
			// the direction switch sets each apart.
			tamaMove1.intEnemyDamejipoint = tamaMove2.intEnemyDamejipoint = tamaMove.intEnemyDamejipoint;
			insTOBIDOUG.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			insTOBIDOUG1.transform.rotation = insTOBIDOUG2.transform.rotation = insTOBIDOUG.transform.rotation;
			insTOBIDOUG.transform.position = this.transform.position;
			insTOBIDOUG1.transform.position = insTOBIDOUG2.transform.position = insTOBIDOUG.transform.position;

			Vector3 vDirection = insTOBIDOUG.transform.eulerAngles;
			Vector3 vDirection1 = insTOBIDOUG1.transform.eulerAngles;
			Vector3 vDirection2 = insTOBIDOUG2.transform.eulerAngles;

			Vector3 vPosition = insTOBIDOUG.transform.position;
			Vector3 vPosition1 = insTOBIDOUG1.transform.position;
			Vector3 vPosition2 = insTOBIDOUG2.transform.position;
			switch (Game.gSemeraInfo.srtCharcterDirection) {
			case (int)Common.DIRECTION.FRONT:
				vDirection.y = 180f;
				tamaMove.fMoveSpeedZ = -10f;
				tamaMove.fMoveSpeedX = 0;
				vPosition.z += 1f;
				// Side shots turn 30 degrees either side, with speed split 7.75 along the facing
				// axis and 2.25 across it.
				vDirection1.y = 150f;
				tamaMove1.fMoveSpeedZ = -7.75f;
				tamaMove1.fMoveSpeedX = 2.25f;
				vPosition1.z += 1f;
				vDirection2.y = 210f;
				tamaMove2.fMoveSpeedZ = -7.75f;
				tamaMove2.fMoveSpeedX = -2.25f;
				vPosition2.z += 1f;
				break;
			case (int)Common.DIRECTION.BACK:
				vDirection.y = 0f;
				tamaMove.fMoveSpeedZ = 10f;
				tamaMove.fMoveSpeedX = 0;
				vPosition.z -= 1f;
				vDirection1.y = 30f;
				tamaMove1.fMoveSpeedZ = 7.75f;
				tamaMove1.fMoveSpeedX = 2.25f;
				vPosition1.z -= 1f;
				vDirection2.y = -30f;
				tamaMove2.fMoveSpeedZ = 7.75f;
				tamaMove2.fMoveSpeedX = -2.25f;
				vPosition2.z -= 1f;
				break;
			case (int)Common.DIRECTION.LEFT:
				vDirection.y = 270f;
				tamaMove.fMoveSpeedX = -10f;
				tamaMove.fMoveSpeedZ = 0;
				vPosition.x += 1f;
				vDirection1.y = 240f;
				tamaMove1.fMoveSpeedX = -7.75f;
				tamaMove1.fMoveSpeedZ = -2.25f;
				vPosition1.x += 1f;
				vDirection2.y = 300f;
				tamaMove2.fMoveSpeedX = -7.75f;
				tamaMove2.fMoveSpeedZ = 2.25f;
				vPosition2.x += 1f;
				break;
			case (int)Common.DIRECTION.RIGHT:
				vDirection.y = 90f;
				tamaMove.fMoveSpeedX = 10f;
				tamaMove.fMoveSpeedZ = 0;
				vPosition.x -= 1f;
				vDirection1.y = 60f;
				tamaMove1.fMoveSpeedX = 7.75f;
				tamaMove1.fMoveSpeedZ = 2.25f;
				vPosition1.x -= 1f;
				vDirection2.y = 120f;
				tamaMove2.fMoveSpeedX = 7.75f;
				tamaMove2.fMoveSpeedZ = -2.25f;
				vPosition2.x -= 1f;
				break;
			default:
				break;
			}
			insTOBIDOUG.transform.eulerAngles = vDirection;
			insTOBIDOUG.transform.position = vPosition;

			insTOBIDOUG1.transform.eulerAngles = vDirection1;
			insTOBIDOUG1.transform.position = vPosition1;

			insTOBIDOUG2.transform.eulerAngles = vDirection2;
			insTOBIDOUG2.transform.position = vPosition2;

		}
	}

	private bool UseItem()
	{
		bool blnChkUseItem = false;
		// Only the equipped weapon slot is checked, so an HP or SP item must be equipped as the
		// weapon to be used.
		if (Game.gSemeraInfo.insEquipWepon.strAttri == "hpitem" || 
			Game.gSemeraInfo.insEquipWepon.strAttri == "spitem") {

			GameObject insUseitem;
			if (Game.gSemeraInfo.insEquipWepon.strAttri == "hpitem") {
				// HP is reloaded from the global value before the item's amount is added, so the
				// Character starts from the latest global HP.
				insPlayerChar.Hp = Game.gSemeraInfo.intHp;
				insPlayerChar.Hp += Game.gSemeraInfo.insEquipWepon.intEtcAdd;
				Game.gSemeraInfo.intHp = insPlayerChar.Hp;
				insUseitem = Instantiate (lstItemUseEffect [0]);
			} else {
				insPlayerChar.Sp = Game.gSemeraInfo.intSp;
				insPlayerChar.Sp += Game.gSemeraInfo.insEquipWepon.intEtcAdd;
				Game.gSemeraInfo.intSp = insPlayerChar.Sp;
				insUseitem = Instantiate (lstItemUseEffect [1]);
			}
			insUseitem.transform.SetParent (this.transform);
			insUseitem.transform.localPosition = Vector3.zero;

			// A true result skips the attack in PlayerAttack, but that method still removes one
			// use from the item afterwards.
			blnChkUseItem = true;
		}	

		return blnChkUseItem;	
	}
}
