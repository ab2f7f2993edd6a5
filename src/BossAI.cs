/*
 * Drives a boss one frame at a time. The owner calls AISelect each frame with a pattern number,
 * and the chosen routine advances the shared WaitTime counter, acting on specific counts. Once the
 * count passes the routine's limit, the routine resets WaitTime to 0 and sets CompleteFlg true.
 * Move patterns return a direction code, either worked out here or by EnemyAI. Attacks, warp and
 * slam spawn prefabs or move the owner object named in the constructor, and return INIT_ACTION.
 * Every routine shares WaitTime, so a pattern should run until CompleteFlg turns true before
 * another is chosen; otherwise the next one starts mid-count and skips its WaitTime 0 setup.
 */
using UnityEngine;

public class BossAI : MonoBehaviour {
	/* ---------- Enum    ---------- */
	/* ---------- Const   ---------- */
	private const int INIT_ACTION		= 0;							//動作初期値
	/// <summary>
	/// Frame limit for AgentEnemy, which keeps steering while WaitTime &lt;= 120 (121 frames).
	/// AgentMove uses &lt; with the same value, which gives 120 frames.
	/// </summary>
	private const int MOVE_TIME			= 120;							//止まる時間
	/// <summary>
	/// The laser keeps counting while WaitTime &lt;= 730, so one laser cycle takes 732 calls: 731
	/// counting calls, then one call that completes it.
	/// </summary>
	private const int LASER_WAIT		= 730;							//ラサーの時間
	private const int TAMA_3WAY_WAIT	= 50;							//3wayの時間
	/// <summary>
	/// Added to or subtracted from each bullet's speed per axis. The two side bullets get half of
	/// it (2.5) on the spreading axis.
	/// </summary>
	private const float TAMA_3WAY_SPED	= 5;							//3way弾速
	private const int TAMA_HOMING_WAIT	= 20;							//ホーミング弾の時間
	/// <summary>
	/// Absolute X and Z speed given to a homing bullet. TamaMove turns it into a per-frame step by
	/// multiplying it by deltaTime.
	/// </summary>
	private const float TAMA_HOMING_SPED= 1.5f;							//ホーミング弾速
	
	/// <summary>
	/// Warp timeline in WaitTime counts: collider off at 100, teleport to the target with the
	/// collider back on at 200, frozen at height 2.0 at 360, then pushed down every frame until
	/// 380.
	/// </summary>
	private const int WARP_START		= 100;							//原点移動開始
	private const int WARP_NOW			= 200;							//目標地点移動開始
	private const int WARP_END			= 360;							//無音終わり、ここから高速移動解除
	private const int WARP_TARGET		= 360;							//地面移動
	private const int WARP_BLANK		= 380;							//非表示終わり				

	/// <summary>
	/// The slam runs while WaitTime &lt; 130 (counts 0 to 129). Rising happens from 20 to 40, and
	/// falling starts at counts above 90.
	/// </summary>
	private const int		AREAL_REID_TIME_MAX	= 130;					//上下スラムの時間
	private const int		AREAL_START_ACTON	= 20;					//上下スラム：初期
	private const int		AREAL_JUMP_ACTION	= 40;					//上下スラム：上昇
	private const int		AREAL_RAXTUKA_START	= 90;					//上下スラム：落下


	/* ---------- Public  ---------- */
	/* ---------- Private ---------- */
	//もどき	のーまる
		//雑用
	private bool		isSextutiEnd;
		//重要
	private int			WaitTime;
	/// <summary>
	/// Transform of the owner object. Bullets spawn at its position, and the laser, slam hitbox and
	/// burst are parented to it.
	/// </summary>
	private Transform	AiNushi;
	/// <summary>
	/// The owner's CapsuleCollider, switched off while the warp moves the boss between the two
	/// magic squares.
	/// </summary>
	private CapsuleCollider	insAIGroundCol;	//消す為のあれ	

	/// <summary>
	/// Helper that chooses the direction codes for AgentMove, EscapeMove and RandomMove.
	/// </summary>
	private EnemyAI insEnemyAI = new EnemyAI();

	//もどき	プレハブ
		//エフェクト
	private GameObject		LaserPrepab		;	//同上
	private string			strAIName		;
	private GameObject		TamaPrepab		;	//同上
	private GameObject		MagicSquerePrePab;	//同上
	private GameObject		BurstPrePab		;	//同上

	/// <summary>
	/// Starts true, so the caller sees the boss as idle before the first pattern runs.
	/// </summary>
	private bool				isDousaComplete = true;		//動作完了フラグ


	
	/// <summary>
	/// Finds the owner with GameObject.Find, so an active object with exactly this name must exist
	/// in the scene. Its CapsuleCollider is cached at the same time.
	/// </summary>
	public BossAI(string strNusiObj) {
		AiNushi = GameObject.Find(strNusiObj).gameObject.transform;
		insAIGroundCol = AiNushi.GetComponent<CapsuleCollider>();
	}

	/// <summary>
	/// Runs one frame of the selected pattern. intEnemyAttPoint becomes the damage of spawned
	/// bullets, and intEnemyDirection (FRONT by default) aims the laser and the 3-way spread.
	/// </summary>
	public int AISelect(int intAISelectPatern, Vector3 vec3EnemyPos, Vector3 vec3TargetPos, Rigidbody insRigitBody, int intEnemyAttPoint, int intEnemyDirection = (int)Common.DIRECTION.FRONT)
	{

		// Only the three move patterns and the laser assign this, and the laser returns
		// INIT_ACTION. Every other pattern therefore yields INIT_ACTION.
		int intRtn = INIT_ACTION;

		switch (intAISelectPatern)
		{
			case (int)Common.BOSS_AI_PATERN.MOVE:
				intRtn = AgentEnemy(vec3EnemyPos, vec3TargetPos);
				break;
			case (int)Common.BOSS_AI_PATERN.MOVE_AGENT:
				intRtn = AgentMove(vec3EnemyPos, vec3TargetPos, insRigitBody);
				break;
			case (int)Common.BOSS_AI_PATERN.MOVE_ESCAPE:
				intRtn = EscapeMove(vec3EnemyPos, vec3TargetPos, insRigitBody);
				break;
			case (int)Common.BOSS_AI_PATERN.MOVE_RANDOM:
				intRtn = RandomMove(vec3EnemyPos, vec3TargetPos, insRigitBody);
				break;
			case (int)Common.BOSS_AI_PATERN.ATTACK_LAESER:
				intRtn = Laser(intEnemyDirection);
				break;
			case (int)Common.BOSS_AI_PATERN.ATTACK_3WAY:
				Tama3Way(intEnemyDirection, intEnemyAttPoint);
				break;
			case (int)Common.BOSS_AI_PATERN.ATTACK_HOMING:
				TamaHoming(intEnemyAttPoint);
				break;
			case (int)Common.BOSS_AI_PATERN.OZ_WARP:
				Warp(vec3TargetPos, insRigitBody);
				break;
			case (int)Common.BOSS_AI_PATERN.MOR_ARIALE_REID:
				ArealReid(vec3TargetPos, insRigitBody, intEnemyAttPoint);
				break;
			// An unknown pattern number leaves WaitTime and CompleteFlg untouched.
			default:
				Debug.Log("何もしない");
				break;
		}



		return intRtn;

	}

    //エージェント移動(玉狙い)
    private int AgentEnemy(Vector3 EnemyPos, Vector3 TargetPos)
    {
        int intEnemyAct = INIT_ACTION;


        //初期
        if (MOVE_TIME >= WaitTime)
        {
            if (WaitTime == 0)
            {
                CompleteFlg = false;
            }
            // Z is closed first: diagonal moves (Z alone when X is exactly level) until Z is within
            // 0.1, then X alone, then Z alone.
            if (EnemyPos.z - TargetPos.z > 0.1f || EnemyPos.z - TargetPos.z < -0.1f)
            {
                // Example: target at x 0, z 0 and enemy at x 3, z 5. The z gap is 5, and the
                // target is lower on both axes, so this returns LEFT_DOWN. Once z is within 0.1,
                // the X branch below returns LEFT.
                if (TargetPos.x < EnemyPos.x && TargetPos.z < EnemyPos.z)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.LEFT_DOWN; //左上　Ｚ軸マイナス

                }
                else if (TargetPos.x < EnemyPos.x && TargetPos.z > EnemyPos.z)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.LEFT_UP; //左下　Ｚ軸プラス
                }
                else if (TargetPos.x > EnemyPos.x && TargetPos.z < EnemyPos.z)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.RIGHT_DOWN; //右上　Z軸マイナス
                }
                else if (TargetPos.x > EnemyPos.x && TargetPos.z > EnemyPos.z)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.RIGHT_UP; //右下　Ｚ軸プラス
                }
                else if (TargetPos.z < EnemyPos.z)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.DOWN;	//　Ｚ軸マイナス
                }
                else if (TargetPos.z > EnemyPos.z)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.UP;	//　Ｚ軸プラス
                }
            }
            else if (EnemyPos.x - TargetPos.x > 0.1f || EnemyPos.x - TargetPos.x < -0.1f)
            {
                if (TargetPos.x > EnemyPos.x)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.RIGHT;//(右)　Ｘ軸プラス
                }
                else if (TargetPos.x < EnemyPos.x)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.LEFT;			//(左)　Ｘ軸マイナス
                }
            }
            else if (EnemyPos.x - TargetPos.x < 0.1f || EnemyPos.x - TargetPos.x > -0.1f)
            {
                if (TargetPos.z < EnemyPos.z)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.DOWN;	//　Ｚ軸マイナス
                }
                else if (TargetPos.z > EnemyPos.z)
                {
                    intEnemyAct = (int)Common.AI_SIJI_MUKI.UP;	//　Ｚ軸プラス
                }
            }//end of if
            // Within 0.1 on both axes counts as arrived, which ends the action early.
            if (EnemyPos.x - TargetPos.x < 0.1f && EnemyPos.x - TargetPos.x > -0.1f && EnemyPos.z - TargetPos.z < 0.1f && EnemyPos.z - TargetPos.z > -0.1f)
            {
                Debug.Log("終了");
                CompleteFlg = true;
                WaitTime = 0;
                // Arrival returns without incrementing, so the next use of the counter starts
                // again from 0.
                return intEnemyAct;
            }
            else
            {
                CompleteFlg = false;
            }
            WaitTime++;
        }
        else
        {
            // If the target is not reached within 121 frames, the move still completes, returning
            // INIT_ACTION.
            WaitTime = 0;
            CompleteFlg = true;
        }
        return intEnemyAct;
    }

    //ラサー
    private int Laser(int intEnemyDirection)
	{
		int intEnemyAct = INIT_ACTION;

		//動作（0じゃないよ）
		if (LASER_WAIT >= WaitTime)
		{
			// The laser spawns once, as a child of the owner at its origin, and is then turned to
			// face the given direction. The remaining frames only count.
			if (WaitTime == 0)
			{
				CompleteFlg = false;

				GameObject insLaser = GameObject.Instantiate(LaserPrepab); //出現
				insLaser.transform.SetParent(AiNushi);
				insLaser.transform.localPosition = Vector3.zero;
				insLaser.transform.rotation = Quaternion.Euler(0, 0, 0);
				Vector3 vec3Euler	= insLaser.transform.eulerAngles;


				// FRONT gives yaw 180, BACK 0, LEFT 270 and RIGHT 90. Any other value leaves the
				// yaw at the 0 set just above.
				switch (intEnemyDirection)
				{
					case (int)Common.DIRECTION.FRONT:
						vec3Euler.y = 180;
						break;
					case (int)Common.DIRECTION.BACK:
						vec3Euler.y = 0;
						break;
					case (int)Common.DIRECTION.LEFT:
						vec3Euler.y = 270;
						break;
					case (int)Common.DIRECTION.RIGHT:
						vec3Euler.y = 90;
						break;
					default:
						break;
				}

				Debug.Log("insQuat.y" + vec3Euler.y);
				insLaser.transform.eulerAngles = vec3Euler;
				Debug.Log("insLaser.transform.eulerAngles" + insLaser.transform.eulerAngles);
			}
			WaitTime++;
		}
		else
		{
			CompleteFlg = true;
			WaitTime = 0;
		}

		return intEnemyAct;
	}

    //3way
    private int Tama3Way(int intEnemyDirection, int intEnemyAttPoint)
	{
		int intEnemyAct = INIT_ACTION;

        //3way
        if (TAMA_3WAY_WAIT >= WaitTime)
        {
            if (WaitTime == 0)
            {
                CompleteFlg = false;

                // Three bullets spawn at the owner's position on the first frame only. The speeds
                // below use += and -=, so they add to whatever the prefab already holds, except on
                // the axis set to 0.
                GameObject insTama = GameObject.Instantiate(TamaPrepab); //出現
                GameObject insTama2 = GameObject.Instantiate(TamaPrepab); //出現
                GameObject insTama3 = GameObject.Instantiate(TamaPrepab); //出現
                insTama.transform.position = AiNushi.transform.position;
                insTama2.transform.position = insTama.transform.position;
                insTama3.transform.position = insTama2.transform.position;
                TamaMove cTamaMove	 = insTama.GetComponent<TamaMove>();
                TamaMove cTamaMove2	 = insTama2.GetComponent<TamaMove>();
                TamaMove cTamaMove3	 = insTama3.GetComponent<TamaMove>();
                cTamaMove.intDamejiPoint	= intEnemyAttPoint;		//ダメージポイント代入
                cTamaMove2.intDamejiPoint	= intEnemyAttPoint;		//ダメージポイント代入
                cTamaMove3.intDamejiPoint	= intEnemyAttPoint;		//ダメージポイント代入
                // With prefab speeds of zero, FRONT gives (X, Z) of (0, -5), (2.5, -5) and (-2.5,
                // -5), a fan toward negative Z. BACK mirrors it on Z, and LEFT and RIGHT fan the
                // same way along X.
                switch (intEnemyDirection)
                {
                    case (int)Common.DIRECTION.FRONT:
                        cTamaMove.fMoveSpeedZ -= TAMA_3WAY_SPED;
                        cTamaMove.fMoveSpeedX =  0;
                        cTamaMove2.fMoveSpeedZ -= TAMA_3WAY_SPED;
                        cTamaMove2.fMoveSpeedX += (TAMA_3WAY_SPED / 2);
                        cTamaMove3.fMoveSpeedZ -= TAMA_3WAY_SPED;
                        cTamaMove3.fMoveSpeedX -= (TAMA_3WAY_SPED / 2);
                        break;
                    case (int)Common.DIRECTION.BACK:
                        cTamaMove.fMoveSpeedZ += TAMA_3WAY_SPED;
                        cTamaMove.fMoveSpeedX =  0;
                        cTamaMove2.fMoveSpeedZ += TAMA_3WAY_SPED;
                        cTamaMove2.fMoveSpeedX += (TAMA_3WAY_SPED / 2);
                        cTamaMove3.fMoveSpeedZ += TAMA_3WAY_SPED;
                        cTamaMove3.fMoveSpeedX -= (TAMA_3WAY_SPED / 2);
                        break;
                    case (int)Common.DIRECTION.LEFT:
                        cTamaMove.fMoveSpeedZ =  0;
                        cTamaMove.fMoveSpeedX -= TAMA_3WAY_SPED;
                        cTamaMove2.fMoveSpeedZ -= (TAMA_3WAY_SPED / 2);
                        cTamaMove2.fMoveSpeedX -= TAMA_3WAY_SPED;
                        cTamaMove3.fMoveSpeedZ += (TAMA_3WAY_SPED / 2);
                        cTamaMove3.fMoveSpeedX -= TAMA_3WAY_SPED;
                        break;
                    case (int)Common.DIRECTION.RIGHT:
                        cTamaMove.fMoveSpeedZ =  0;
                        cTamaMove.fMoveSpeedX += TAMA_3WAY_SPED;
                        cTamaMove2.fMoveSpeedZ -= (TAMA_3WAY_SPED / 2);
                        cTamaMove2.fMoveSpeedX += TAMA_3WAY_SPED;
                        cTamaMove3.fMoveSpeedZ += (TAMA_3WAY_SPED / 2);
                        cTamaMove3.fMoveSpeedX += TAMA_3WAY_SPED;
                        break;
                    default:
                        break;
                }
            }
            WaitTime++;
		}
		else
		{
			CompleteFlg = true;
			WaitTime = 0;
		}
		return intEnemyAct;
    }

    //随伴型追跡弾
    private int TamaHoming(int intEnemyAttPoint)
	{
		int intEnemyAct = INIT_ACTION;

		if (TAMA_HOMING_WAIT >= WaitTime)
		{
			// Only one homing bullet is fired per cycle. The other 20 counting frames just keep
			// the boss in this pattern.
			if (WaitTime == 0)
			{
				CompleteFlg = false;

                GameObject insTama = GameObject.Instantiate(TamaPrepab);
				insTama.transform.position = AiNushi.transform.position;
				TamaMove insTamaMove = insTama.GetComponent<TamaMove>();
				insTamaMove.intDamejiPoint = intEnemyAttPoint;		//ダメージポイント代入
				insTamaMove.isHomingFlg = true;					//ホーミングの時はtrue
				insTamaMove.fMoveSpeedX = TAMA_HOMING_SPED;			//急速で連射してると玉が吹っ飛ぶのでキツフ
				insTamaMove.fMoveSpeedY = 0.75f;
				insTamaMove.fMoveSpeedZ = TAMA_HOMING_SPED;			//急速で連射してると玉が吹っ飛ぶのでキツフ
				// The target is looked up by the object name PlayerChar each time a bullet spawns.
				insTamaMove.insTargetChar = GameObject.Find("PlayerChar").gameObject;	//ターゲットの設定
			}

			WaitTime++;
		}
		else
		{
			CompleteFlg = true;
			WaitTime = 0;
		}
		return intEnemyAct;
    }

    //ワープ
    private int Warp(Vector3 vec3TargetPos, Rigidbody insRigitBody)
	{
		int intEnemyAct = INIT_ACTION;
		// The position is read here and written back at the end of every counting frame. Only the
		// x and z teleport at WARP_NOW and the height at WARP_TARGET change it; other frames write
		// back the same position.
		Vector3 vec3BossPos = AiNushi.transform.position;

		//ワープ
		if (WARP_BLANK >= WaitTime)
		{
			// CompleteFlg is forced false on every warp frame, not only on the first one.
			CompleteFlg = false;

			if (WaitTime == 0)
			{
				//posY変えて表示
				Vector3 vec3BossMroPos = new Vector3(AiNushi.transform.position.x, 0, AiNushi.transform.position.z);
				CompleteFlg = false;
				GameObject insMagicSquere = GameObject.Instantiate(MagicSquerePrePab); //出現
				insMagicSquere.transform.position = vec3BossMroPos;
			}
			else if (WaitTime == WARP_START)
			{
				//co判定消す
				insAIGroundCol.enabled = false;
			}
			else if (WaitTime == WARP_NOW)
			{
				//目標地点に移動
				vec3BossPos.x = vec3TargetPos.x;
				vec3BossPos.z = vec3TargetPos.z;

				//posY大きくして表示
				Vector3 vec3BossMroPos = new Vector3(vec3BossPos.x, 2.3f, vec3TargetPos.z);
				CompleteFlg = false;
				GameObject insMagicSquere = GameObject.Instantiate(MagicSquerePrePab); //出現
				insMagicSquere.transform.position = vec3BossMroPos;

				//co有判定
				insAIGroundCol.enabled = true;
			}
			else if (WaitTime == WARP_TARGET)
			{
				//地面高さ移動
				insRigitBody.isKinematic = true;
				// At count 360 the body is made kinematic and placed at height 2.0, so it hangs
				// there for this frame.
				vec3BossPos.y = 2.0f;
			}
			else if (WARP_TARGET < WaitTime)
			{
				//着地
				insRigitBody.isKinematic = false;
				// Counts 361 to 380 release physics and add a downward impulse of 4 on every
				// frame, 20 impulses in all.
				insRigitBody.AddForce(0, -4.0f, 0, ForceMode.Impulse); //下方向に加速
			}


            WaitTime++;
			AiNushi.transform.position = vec3BossPos;
		}
		else
		{
			// The first call past 380 completes the warp. The collider was already re-enabled at
			// 200.
			WaitTime = 0;
			CompleteFlg = true;
		}
		return intEnemyAct;
    }

    //大地移動技
    private int ArealReid(Vector3 vec3TargetPos, Rigidbody insRigitBody, int intEnemyAttPoint)
	{
		int intEnemyAct = INIT_ACTION;

		//エリアルレイド
		if (AREAL_REID_TIME_MAX > WaitTime)
		{
			if (WaitTime == 0)
			{
				CompleteFlg = false;

				//地面破壊
				GameObject insBurst = GameObject.Instantiate(TamaPrepab);
				insBurst.transform.name = "EffectBool";
				insBurst.transform.SetParent(AiNushi);
				insBurst.transform.localPosition = Vector3.zero;
				TamaMove cTamaMove = insBurst.GetComponent<TamaMove>();
				cTamaMove.intDamejiPoint = intEnemyAttPoint;
				cTamaMove.isHomingFlg = false;
                //プレイヤーにあたったけれども消えないよ
                cTamaMove.isPlayerHitDestoroy = false;
				//止まれ止まれ止まれ止まれ止まれ止まれ止まれ止まれ止まれ
				cTamaMove.fMoveSpeedX = 0;
				cTamaMove.fMoveSpeedY = 0;
				cTamaMove.fMoveSpeedZ = 0;
				// The owner's collider is off for the jump and comes back on at the moment of
				// impact.
				AiNushi.transform.GetComponent<CapsuleCollider>().enabled = false;
			}
			if ((WaitTime <= AREAL_JUMP_ACTION) && (AREAL_START_ACTON) <= WaitTime)
			{
				// Counts 20 to 40 inclusive give 21 frames of upward acceleration.
				insRigitBody.AddForce(0, 40.0f, 0, ForceMode.Acceleration);
			}
			else if (WaitTime == 41)
			{
				// At count 41 the body freezes in the air and stays frozen until 89.
				insRigitBody.isKinematic = true;
			}
			if (WaitTime == 89)
			{
				// At count 89 the boss is moved over the target's x and z, keeping its height, and
				// released to fall.
				Vector3 vec3CharPosMod = AiNushi.transform.position;
				vec3CharPosMod.x = vec3TargetPos.x;
				vec3CharPosMod.z = vec3TargetPos.z;
				AiNushi.transform.position = vec3CharPosMod;

				insRigitBody.isKinematic = false;
			}
			else if (AREAL_RAXTUKA_START < WaitTime && !(isSextutiEnd))
			{
				// From count 91 until landing, the boss is accelerated downward hard while it is
				// above -0.75. Count 90 itself does nothing.
				if (AiNushi.transform.position.y > -0.75f)
				{
					insRigitBody.isKinematic = false;
					insRigitBody.AddForce(0, -80.0f, 0, ForceMode.Acceleration);
				}
				else
				{

					//地形破壊衝撃
					AiNushi.transform.GetComponent<CapsuleCollider>().enabled = true;
					// On landing the boss is snapped to height 0.25 and frozen, the camera shake
					// flag is raised, and a burst with collision time 4 is attached. isSextutiEnd
					// stops this from repeating on later frames.
					Vector3 vec3CharPosBossFix = AiNushi.transform.position;
					vec3CharPosBossFix.y = 0.25f;
					AiNushi.transform.position = vec3CharPosBossFix;

					insRigitBody.isKinematic = true;
					Game.isCameraVibre = true;
					
					GameObject insBurst = GameObject.Instantiate(BurstPrePab); //出現
					insBurst.transform.SetParent(AiNushi);
					insBurst.transform.position = AiNushi.transform.position;
					Burst insBustBul = insBurst.GetComponent<Burst>();
					insBustBul.intBurstColTime = 4;
					isSextutiEnd = true;
				}
			}
			WaitTime++;
		}
		else
		{
			// The reset clears the landing flag and makes the body non-kinematic again, so physics
			// applies after the slam.
			isSextutiEnd = false;
			CompleteFlg = true;
			WaitTime = 0;
			insRigitBody.isKinematic = false;
		}
		return intEnemyAct;
	}

    //あるく
    private int AgentMove(Vector3 vec3EnemyPos, Vector3 vec3TargetPos, Rigidbody insRigitBody)
	{
		int intEnemyAct = INIT_ACTION;
		//初期
		if (MOVE_TIME > WaitTime)
		{
			if (WaitTime == 0)
			{
				CompleteFlg = false;
			}

			// The movement decision is delegated to EnemyAI with the chase (AGENCY) pattern, not
			// performed by this class.
			intEnemyAct = insEnemyAI.AISelect((int)Common.AI_PATERN.AGENCY, vec3EnemyPos, vec3TargetPos, insRigitBody);
			// Runs 120 frames (counts 0 to 119). Each frame asks EnemyAI for a direction.
			WaitTime++;
		}
		else
		{
			CompleteFlg = true;
			WaitTime = 0;
		}
		return intEnemyAct;
    }

    //逃げる
    private int EscapeMove(Vector3 vec3EnemyPos, Vector3 vec3TargetPos, Rigidbody insRigitBody)
	{
		int intEnemyAct = INIT_ACTION;
		//初期
		if (60 > WaitTime)
		{
			// Escape and random moves each run 60 frames (counts 0 to 59). Each frame hands the
			// choice to EnemyAI with its own pattern.
			if (WaitTime == 0)
			{
				CompleteFlg = false;
			}

			intEnemyAct = insEnemyAI.AISelect((int)Common.AI_PATERN.ESCAPE, vec3EnemyPos, vec3TargetPos, insRigitBody);
			WaitTime++;
		}
		else
		{
			CompleteFlg = true;
			WaitTime = 0;
		}
		return intEnemyAct;
    }

    //ランダム
    private int RandomMove(Vector3 vec3EnemyPos, Vector3 vec3TargetPos, Rigidbody insRigitBody)
	{
		int intEnemyAct = INIT_ACTION;
		//初期
		if (60 > WaitTime)
		{
			if (WaitTime == 0)
			{
				CompleteFlg = false;
			}

			//つり針
			intEnemyAct = insEnemyAI.AISelect((int)Common.AI_PATERN.RANDOM, vec3EnemyPos, vec3TargetPos, insRigitBody);
			WaitTime++;
		}
		else
		{
			CompleteFlg = true;
			WaitTime = 0;
		}
		return intEnemyAct;
    }

    /* -------------------------------------------------- */
    /*            Getter / Setter
    /* -------------------------------------------------- */
    /* ---------- Public  ---------- */

    public bool	CompleteFlg
	{
		// The caller reads this to know when to pick the next pattern. Every routine writes it.
		get{ return isDousaComplete; }
		set{ isDousaComplete = value; }
	}

	/// <summary>
	/// These properties are write-only and are the only way to assign the spawn prefabs.
	/// </summary>
	public GameObject Laser_PrePab
	{
		set { LaserPrepab = value; }
	}

	public GameObject Tama_PrePab
	{
		set { TamaPrepab = value; }
	}

	public GameObject MagicSquere_PrePab
	{
		set { MagicSquerePrePab = value; }
	}

	public GameObject Burst_PrePab
	{
		set { BurstPrePab = value; }
	}

}
