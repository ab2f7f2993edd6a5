/*
 * Turns a movement pattern number into one Common.AI_SIJI_MUKI direction per call, which Enemy
 * applies as that frame's movement. AISelect dispatches on the pattern: the roaming, random and
 * searching patterns are timers driven by call counts, chasing and fleeing compare enemy and
 * target positions, and the falling patterns first drive the Rigidbody down before swaying or
 * chasing. All patterns share the same counter, toggle and last-position fields, so a pattern
 * switch mid-cycle carries their values over. Expected to be called once per frame.
 */
using UnityEngine;
/// <summary>
/// 敵の行動パターンの情報だよ
/// </summary>
public class EnemyAI
{
    const int HAIKAI_TIME = 200;   //部屋を上下左右に動く時の動く動作
    const int SERCH_BLANK = 60;    //停止状態を設けているよ
    const int RANDOM_CHANGE_TIME = 100;   //ランダム移動の動きの変化時間
    bool isStartHaikai = false;    //往復のどちら向きに動いているかの判定
    int intTimeCnt = 0;   //時間を数える君
    /// <summary>
    /// Direction repeated by RandomMove; it starts at 100, so the first 100 calls return 100 until
    /// a random pick replaces it.
    /// </summary>
    int intRandomMoveNowInfo = 100;
    /// <summary>
    /// Sway direction for the falling patterns, flipped whenever the enemy has not moved since the
    /// previous call.
    /// </summary>
    bool isOrikaesi = false;
    /// <summary>
    /// Enemy position from the previous falling-pattern call, compared to detect a stall.
    /// </summary>
    Vector3 insOldBackEnemyPos = new Vector3();

    /// <summary>
    /// Returns 0 for a pattern number with no case; insRigitBody is only read or changed by the
    /// falling patterns.
    /// </summary>
    public int AISelect(int intAISelectPatern,Vector3 vec3EnemyPos,Vector3 vec3TargetPos,Rigidbody insRigitBody)
    {
        int intAIPattern = 0;

        /*--------パターンナンバーに合わせて呼ぶ関数を決めるよ-------*/
        switch (intAISelectPatern)
        {
            /*-左右に部屋を揺れ動くよ-*/
            case (int)Common.AI_PATERN.HAIKAI_SAYU:
                intAIPattern = HaikaiLeftRight();
                break;
            /*-上下に部屋を揺れ動くよ-*/
            case (int)Common.AI_PATERN.HAIKAI_JYOUGE:
                intAIPattern = HaikaiDownTop();
                break;
            /*-左下と右上に部屋を揺れ動くよ-*/
            case (int)Common.AI_PATERN.HAIKAI_LEFT_DOWN_RIGHT_UP:
                intAIPattern = HaikaiLeftFront_RightBack();
                break;
            /*-右下と左上に部屋を揺れ動くよ-*/
            case (int)Common.AI_PATERN.HAIKAI_RIGHT_DOWN_LEFT_UP:
                intAIPattern = HaikaiRightFront_LeftBack();
                break;
            /*-ランダムムーブだよ-*/
            case (int)Common.AI_PATERN.RANDOM:
                intAIPattern = RandomMove();
                break;
            /*-プレイヤーと反対側に逃げるよ-*/
            case (int)Common.AI_PATERN.ESCAPE:
                intAIPattern = EscapeEnemy(vec3EnemyPos, vec3TargetPos);
                break;
            /*-プレイヤー追っかけるよ-*/
            case (int)Common.AI_PATERN.AGENCY:
                intAIPattern = AgentEnemy(vec3EnemyPos, vec3TargetPos);
                break;
            /*-落ちながら現れる敵　false有りき揺れるよ-*/
            case (int)Common.AI_PATERN.FALL_DOWN_MOVE:
                intAIPattern = FallFrontMove(vec3EnemyPos,vec3TargetPos,insRigitBody);
                break;
            /*-落ちながら現れる敵　false有りき揺れるよ-*/
            case (int)Common.AI_PATERN.FALL_UP_MOVE:
                intAIPattern = FallBackMove(vec3EnemyPos, vec3TargetPos, insRigitBody);
                break;
            /*-落ちながら現れる敵　false有りき揺れるよ-*/
            case (int)Common.AI_PATERN.FALL_LEFT_MOVE:
                intAIPattern = FallLeftMove(vec3EnemyPos, vec3TargetPos, insRigitBody);
                break;
            /*-落ちながら現れる敵　false有りき揺れるよ-*/
            case (int)Common.AI_PATERN.FALL_RIGHT_MOVE:
                intAIPattern = FallRightMove(vec3EnemyPos, vec3TargetPos, insRigitBody);
                break;
            /*-落ちながら現れる敵　falseなりき振れずに直進するよ-*/
            case (int)Common.AI_PATERN.FALL_HOMING_MOVE:
                intAIPattern = FallHomingMove(vec3EnemyPos, vec3TargetPos, insRigitBody);
                break;
            //追っかけてこないやつ
            case (int)Common.AI_PATERN.SERCH:
                intAIPattern = Serching();
                break;

            default:
                break;
        }
        return intAIPattern;
    }
    

    /// <summary>
    /// 左右に規定の移動量を行き来するよ
    /// </summary>
    /// <returns></returns>
    int HaikaiLeftRight()
    {
        // Calls with the counter at 0 to 199 return the current leg's direction, and the call at
        // 200 returns 0, flips the leg and restarts, so each leg is 200 moving frames plus one
        // pause frame.
        int intAIPattern = 0;

        if (HAIKAI_TIME > intTimeCnt)
        {
            if (!isStartHaikai)    //行き
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT;
            }

            if (isStartHaikai)//帰り
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT;
            }

            intTimeCnt++;
        }
        else
        {
            isStartHaikai = !isStartHaikai;
            intAIPattern = 0;
            intTimeCnt = 0;
        }

        return intAIPattern;
    }
    
    /// <summary>
    /// 上下に規定の移動量を行き来するよ
    /// </summary>
    /// <returns></returns>
    int HaikaiDownTop()
    {
        // Same 200-plus-one rhythm as HaikaiLeftRight, DOWN first and then UP.
        int intAIPattern = 0;

        if (HAIKAI_TIME > intTimeCnt)
        {
            if (!isStartHaikai)    //行き
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.DOWN;//下
            }

            if (isStartHaikai)//帰り
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.UP;//上
            }

            intTimeCnt++;
        }
        else
        {
            isStartHaikai = !isStartHaikai;
            intAIPattern = 0;
            intTimeCnt = 0;
        }
        return intAIPattern;
    }

    /// <summary>
    /// 左下と右上に揺れ動くよ
    /// </summary>
    /// <returns></returns>
    int HaikaiLeftFront_RightBack()
    {
        // Same 200-plus-one rhythm, LEFT_DOWN first and then RIGHT_UP.
        int intAIPattern = 0;

        if (HAIKAI_TIME > intTimeCnt)
        {
            if (!isStartHaikai)    //行き
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT_DOWN;//左下
            }

            if (isStartHaikai)//帰り
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT_UP;//右上
            }

            intTimeCnt++;
        }
        else
        {
            isStartHaikai = !isStartHaikai;
            intAIPattern = 0;
            intTimeCnt = 0;
        }

        return intAIPattern;
    }

    /// <summary>
    /// 右下　左上に揺れ動くよ
    /// </summary>
    /// <returns></returns>
    int HaikaiRightFront_LeftBack()
    {
        // Same 200-plus-one rhythm, RIGHT_DOWN first and then LEFT_UP.
        int intAIPattern = 0;

        if (HAIKAI_TIME > intTimeCnt)
        {
            if (!isStartHaikai)    //行き
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT_DOWN; //右下
            }

            if (isStartHaikai)//帰り
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT_UP; //左上
            }

            intTimeCnt++;
        }
        else
        {
            isStartHaikai = !isStartHaikai;
            intAIPattern = 0;
            intTimeCnt = 0;
        }
        return intAIPattern;
    }

    /// <summary>
    /// ランダムに動くよ
    /// </summary>
    /// <returns></returns>
    int RandomMove()
    {
        // Holds one direction for 100 calls, then on the 101st picks a new one and returns it
        // immediately.
        int intAIPattern = 0;

        if (RANDOM_CHANGE_TIME > intTimeCnt)
        {
            intAIPattern = intRandomMoveNowInfo;

            intTimeCnt++;
        }
        else
        {
            // The float from 0 to 9 is truncated, giving 0 through 8, and 9 only when the float is
            // exactly 9; the number is used directly as a direction value.
            intAIPattern = intRandomMoveNowInfo = (int)Random.Range(0.0f, 9);
            intTimeCnt = 0;
        }
        return intAIPattern;
    }

    /// <summary>
    /// Example: enemy at x 0, z 0 and target at x 2, z -1: the z gap of 1 exceeds 0.1 and the
    /// target has higher x and lower z, so RIGHT_DOWN; with the target at x 2, z 0.05 the z gap is
    /// inside the dead zone and the x gap gives RIGHT. Inside both dead zones the last branch still
    /// returns DOWN or UP from the exact z comparison, and 0 comes only when the z values are
    /// equal.
    /// </summary>
    int AgentEnemy(Vector3 EnemyPos,Vector3 TargetPos)
    {
        int intAIPattern = 0;
        // A 0.1 dead zone: z is chased first by a diagonal (straight along z when x is exactly
        // level), then x, then straight z; when both are within 0.1 the result is 0.
        if (EnemyPos.z - TargetPos.z > 0.1f || EnemyPos.z - TargetPos.z < -0.1f)
        {
            /*----デットゾーンで押し出すのは０-------*/
            if (TargetPos.x < EnemyPos.x && TargetPos.z < EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT_DOWN;
            }
            else if (TargetPos.x < EnemyPos.x && TargetPos.z > EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT_UP;
            }
            else if (TargetPos.x > EnemyPos.x && TargetPos.z < EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT_DOWN;
            }
            else if (TargetPos.x > EnemyPos.x && TargetPos.z > EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT_UP;
            }
            else if (TargetPos.z < EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.DOWN;
            }
            else if (TargetPos.z > EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.UP;
            }

        } else if (EnemyPos.x - TargetPos.x > 0.1f || EnemyPos.x - TargetPos.x < -0.1f)
        {
            if (TargetPos.x > EnemyPos.x)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT;
            }
            else if (TargetPos.x < EnemyPos.x)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT;
            }
        }else if (EnemyPos.x - TargetPos.x < 0.1f || EnemyPos.x - TargetPos.x > -0.1f)
        {
            if (TargetPos.z < EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.DOWN;
            }
            else if (TargetPos.z > EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.UP;
            }

        }
            return intAIPattern;
    }
    
    /// <summary>
    /// Mirrors AgentEnemy with the same 0.1 dead zones but returns the opposite direction; e.g. a
    /// target with lower x and lower z gives RIGHT_UP, and a target only straight to the right
    /// gives LEFT.
    /// </summary>
    int EscapeEnemy(Vector3 EnemyPos, Vector3 TargetPos)
    {
        int intAIPattern = 0;

        if (EnemyPos.z - TargetPos.z > 0.1f || EnemyPos.z - TargetPos.z < -0.1f)
        {
            /*----デットゾーンで押し出すのは０-------*/
            if (TargetPos.x < EnemyPos.x && TargetPos.z < EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT_UP;
            }
            else if (TargetPos.x < EnemyPos.x && TargetPos.z > EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT_DOWN;
            }
            else if (TargetPos.x > EnemyPos.x && TargetPos.z < EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT_UP;
            }
            else if (TargetPos.x > EnemyPos.x && TargetPos.z > EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT_DOWN;
            }
            else if (TargetPos.z < EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.UP;
            }
            else if (TargetPos.z > EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.DOWN;
            }

        }
        else if (EnemyPos.x - TargetPos.x > 0.1f || EnemyPos.x - TargetPos.x < -0.1f)
        {
            if (TargetPos.x > EnemyPos.x)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT;
            }
            else if (TargetPos.x < EnemyPos.x)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT;
            }
        }
        else if (EnemyPos.x - TargetPos.x < 0.1f || EnemyPos.x - TargetPos.x > -0.1f)
        {
            if (TargetPos.z < EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.UP;
            }
            else if (TargetPos.z > EnemyPos.z)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.DOWN;
            }

        }
        return intAIPattern;
    }

    /// <summary>
    /// 落ちながら現れて落ちながら揺れ動くよー
    /// </summary>
    /// <param name="vec3EnemyPos"></param>
    /// <param name="vec3TargetPos"></param>
    /// <param name="insRigitBody"></param>
    /// <returns></returns>
    int FallFrontMove(Vector3 vec3EnemyPos,Vector3 vec3TargetPos,Rigidbody insRigitBody)
    {
        // Returns 0 while FallNowAirEnemy reports the fall in progress; after landing it sways
        // DOWN first, flipping between DOWN and UP each time the position equals the previous
        // call's, meaning the enemy made no progress.
        int intAIPattern = 0;
        if (!FallNowAirEnemy(vec3EnemyPos, vec3TargetPos, insRigitBody))
        {
            if (insOldBackEnemyPos == vec3EnemyPos)
            {
                isOrikaesi = !isOrikaesi;
            }
            if (!isOrikaesi)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.DOWN;
            }else
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.UP;
            }
        }
        else if (!insRigitBody.useGravity && insOldBackEnemyPos.y == vec3EnemyPos.y)
        {
            insRigitBody.useGravity = false;
        }
        // Stored on every call, falling or not, so the stall check always compares consecutive
        // frames.
        insOldBackEnemyPos = vec3EnemyPos;
        return intAIPattern;
    }
   
    /// <summary>
    /// Same as FallFrontMove, but the sway starts UP.
    /// </summary>
    int FallBackMove(Vector3 vec3EnemyPos, Vector3 vec3TargetPos, Rigidbody insRigitBody)
    {
        int intAIPattern = 0;
        if (!FallNowAirEnemy(vec3EnemyPos, vec3TargetPos, insRigitBody))
        {
            if (insOldBackEnemyPos == vec3EnemyPos)
            {
                isOrikaesi = !isOrikaesi;
            }
            if (!isOrikaesi)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.UP;
            }
            else
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.DOWN;
            }
        }
        else if (!insRigitBody.useGravity && insOldBackEnemyPos.y == vec3EnemyPos.y)
        {
            insRigitBody.useGravity = false;
        }
        insOldBackEnemyPos = vec3EnemyPos;
        return intAIPattern;
    }
 
    /// <summary>
    /// Same as FallFrontMove, but the sway runs LEFT first and then RIGHT.
    /// </summary>
    int FallLeftMove(Vector3 vec3EnemyPos, Vector3 vec3TargetPos, Rigidbody insRigitBody)
    {
        int intAIPattern = 0;
        if (!FallNowAirEnemy(vec3EnemyPos, vec3TargetPos, insRigitBody))
        {
            if (insOldBackEnemyPos == vec3EnemyPos)
            {
                isOrikaesi = !isOrikaesi;
            }
            if (!isOrikaesi)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT;
            }
            else
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT;
            }
        }
        else if (!insRigitBody.useGravity && insOldBackEnemyPos.y == vec3EnemyPos.y)
        {
            insRigitBody.useGravity = false;
        }
        insOldBackEnemyPos = vec3EnemyPos;
        return intAIPattern;
    }
  
    /// <summary>
    /// Same as FallFrontMove, but the sway runs RIGHT first and then LEFT.
    /// </summary>
    int FallRightMove(Vector3 vec3EnemyPos, Vector3 vec3TargetPos, Rigidbody insRigitBody)
    {
        int intAIPattern = 0;
        if (!FallNowAirEnemy(vec3EnemyPos, vec3TargetPos, insRigitBody))
        {
            if (insOldBackEnemyPos == vec3EnemyPos)
            {
                isOrikaesi = !isOrikaesi;
            }
            if (!isOrikaesi)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.RIGHT;
            }
            else
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.LEFT;
            }
        }
        else if (!insRigitBody.useGravity && insOldBackEnemyPos.y == vec3EnemyPos.y)
        {
            insRigitBody.useGravity = false;
        }
        insOldBackEnemyPos = vec3EnemyPos;
        return intAIPattern;
    }
  
    /// <summary>
    /// Chases with AgentEnemy once the fall is over; Enemy also steers its height toward the target
    /// while gravity stays off.
    /// </summary>
    int FallHomingMove(Vector3 vec3EnemyPos, Vector3 vec3TargetPos, Rigidbody insRigitBody)
    {
        int intAIPattern = 0;
        if (!FallNowAirEnemy(vec3EnemyPos, vec3TargetPos, insRigitBody))
        {
            intAIPattern = AgentEnemy(vec3EnemyPos, vec3TargetPos);
        }
        insOldBackEnemyPos = vec3EnemyPos;
        return intAIPattern;
    }

    /// <summary>
    /// While gravity is on, either pushes the body down with a -90 y impulse and returns true, or,
    /// once the target is higher than the enemy, turns gravity off and returns false; with gravity
    /// off it always returns false, so the fall ends on the first call where the enemy is below the
    /// target.
    /// </summary>
    bool FallNowAirEnemy(Vector3 vec3EnemyPos, Vector3 vec3TargetPos, Rigidbody insRigitBody)
    {
        bool result = false;
        if (insRigitBody.useGravity)
        {
            if (vec3TargetPos.y > vec3EnemyPos.y)
            {
                insRigitBody.useGravity = false;
            }
            else
            {
                insRigitBody.AddForce(0, -90, 0, ForceMode.Impulse);
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns NUTORAL on the call where the counter is 0 and 0 otherwise; counts 1 to 59 wait and
    /// the call at 60 resets, so Enemy turns to a new random facing every 61 calls.
    /// </summary>
    int Serching()
    {
       int intAIPattern = 0;
        if (SERCH_BLANK > intTimeCnt)
        {
            if (intTimeCnt == 0)
            {
                intAIPattern = (int)Common.AI_SIJI_MUKI.NUTORAL;
            }
            intTimeCnt++;
        }
        else
        {
            intTimeCnt = 0;
        }

        return intAIPattern;
    }

}
