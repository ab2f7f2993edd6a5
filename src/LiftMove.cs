/*
 * Moves a platform back and forth along one axis, between the start position plus vec3MinPos and
 * the start position plus vec3MaxPos. intLiftAttri picks the axis. Start sets the first direction,
 * and Update calls MoveLift, which dispatches to the per-axis method. Each call moves the platform
 * by fLiftSpeed and moves the player standing on it by the same amount. The trigger callbacks set
 * and clear that rider.
 */
using UnityEngine;

public class LiftMove : MonoBehaviour 
{

    //上下左右前奥にゆっくり移動するための大量コード
    //移動距離を指定可能
    //移動手段を指定可能です

    //手段
    private enum LIFT_ATTRI
    {
        /// <summary>
        /// Only values 0 to 2 cause motion. MoveLift and Start ignore values 3 to 6, so such a lift
        /// never moves.
        /// </summary>
        NORMAL_HORIZON    = 0,
        NORMAL_VERTICAL   = 1,
        NORMAL_FRONTBACK  = 2,
        PLAYER_ON_MOVE_NORMAL = 3,
        PLAYER_ON_FALL    = 4,
        PLAYER_ON_UP      = 5,

        AGENT_MOVE = 6,
    }

    private enum MOVE_PTN
    {
        /// <summary>
        /// The direction stays MOVE_NONE when intLiftAttri is not 0 to 2, because Start assigns no
        /// direction in that case.
        /// </summary>
        MOVE_NONE = 0,
        LEFT_MOVE,    //左右
        RIGHT_MOVE,
        TOP_MOVE,     //上下
        DOWN_MOVE,
        FRONT_MOVE,   //前後
        BACK_MOVE,
    }

    /// <summary>
    /// This is the distance added per Update call. It is not multiplied by Time.deltaTime.
    /// </summary>
    public float fLiftSpeed;
    /// <summary>
    /// Both vectors are offsets from the start position, not world positions. Only the component on
    /// the lift's own axis is read.
    /// </summary>
    public Vector3 vec3MinPos;
    public Vector3 vec3MaxPos;
    public int intLiftAttri;

    private Vector3 vec3InitPos;     //オブジェクト初期座標
    /// <summary>
    /// Holds a MOVE_PTN value, stored as an int.
    /// </summary>
    private int    intNowMovePatern; //動く方向
    /// <summary>
    /// The rider to carry, or null when nobody is on the lift.
    /// </summary>
    private GameObject insTarget;


	// Use this for initialization
	void Start () 
    {

        // The bounds are measured from this captured position, so the range moves with wherever
        // the lift is placed at Start.
        vec3InitPos = this.transform.position;

        switch (intLiftAttri)
        {
            // A horizontal lift starts decreasing x. Vertical and front-back lifts start
            // increasing y and z.
            case (int)LIFT_ATTRI.NORMAL_HORIZON: intNowMovePatern = (int)MOVE_PTN.LEFT_MOVE;
                break;
            case (int)LIFT_ATTRI.NORMAL_VERTICAL: intNowMovePatern = (int)MOVE_PTN.TOP_MOVE;
                break;
            case (int)LIFT_ATTRI.NORMAL_FRONTBACK: intNowMovePatern = (int)MOVE_PTN.FRONT_MOVE;
                break;
        }
       
	
	}
	
	// Update is called once per frame
	void Update () 
    {

        MoveLift();
	}

    void MoveLift()
    {
        switch (intLiftAttri)
        {
            case (int)LIFT_ATTRI.NORMAL_HORIZON:
                LiftHorizonMove();
                break;
            case (int)LIFT_ATTRI.NORMAL_VERTICAL:
                LiftVerticalMove();
                break;
            case (int)LIFT_ATTRI.NORMAL_FRONTBACK:
                LiftFrontBackMove();
                break;
            default:
                break;
        }
    }

    void LiftHorizonMove()
    {
        Vector3 vec3Target = this.transform.position;
        float fSyncPos = 0.0f;

        if (intNowMovePatern == (int)MOVE_PTN.RIGHT_MOVE)
        {
            // Example: start x 0, max x 2, speed 0.5. At x 2.0 the check 2 >= 2 still passes, so x
            // becomes 2.5. On the next call the check fails, the direction flips, and the lift
            // does not move on that call.
            if (vec3MaxPos.x + vec3InitPos.x >= vec3Target.x)
            {
                vec3Target.x += fLiftSpeed;
                // fSyncPos carries this step to the rider. It stays 0 on a turning call.
                fSyncPos = fLiftSpeed;
            }
            else
            {
                intNowMovePatern = (int)MOVE_PTN.LEFT_MOVE;
            }
        }
        else if (intNowMovePatern == (int)MOVE_PTN.LEFT_MOVE)
        {
            if (vec3MinPos.x + vec3InitPos.x <= vec3Target.x)
            {
                vec3Target.x -= fLiftSpeed;
                fSyncPos = -fLiftSpeed;
            }
            else
            {
                intNowMovePatern = (int)MOVE_PTN.RIGHT_MOVE;
            }
        }

        // The rider moves by exactly the lift's delta, so the player's position relative to the
        // lift is kept.
        if (insTarget != null)
        {
            Vector3 vec3PlayerPos = insTarget.transform.position;
            vec3PlayerPos.x += fSyncPos;
            insTarget.transform.position = vec3PlayerPos;
        }
        
        
        this.transform.position = vec3Target;
    }
    /// <summary>
    /// Same scheme as the horizontal move, on y: up first, then down.
    /// </summary>
    void LiftVerticalMove()
    {

        Vector3 vec3Target = this.transform.position;

        float fSyncPos = 0.0f;

        if (intNowMovePatern == (int)MOVE_PTN.TOP_MOVE)
        {
            if (vec3MaxPos.y + vec3InitPos.y >= vec3Target.y)
            {
                vec3Target.y += fLiftSpeed;
                fSyncPos = fLiftSpeed;
            }
            else
            {
                intNowMovePatern = (int)MOVE_PTN.DOWN_MOVE;
            }
        }
        else if (intNowMovePatern == (int)MOVE_PTN.DOWN_MOVE)
        {
            if (vec3MinPos.y + vec3InitPos.y <= vec3Target.y)
            {
                vec3Target.y -= fLiftSpeed;
                fSyncPos = -fLiftSpeed;
            }
            else
            {
                intNowMovePatern = (int)MOVE_PTN.TOP_MOVE;
            }
        }

        if (insTarget != null)
        {
            Vector3 vec3PlayerPos = insTarget.transform.position;
            vec3PlayerPos.y += fSyncPos;
            insTarget.transform.position = vec3PlayerPos;
        }



        this.transform.position = vec3Target;
    }
    /// <summary>
    /// Same scheme on z: front, meaning increasing z, first.
    /// </summary>
    void LiftFrontBackMove()
    {
        Vector3 vec3Target = this.transform.position;

        float fSyncPos = 0.0f;

        if (intNowMovePatern == (int)MOVE_PTN.FRONT_MOVE)
        {
            if (vec3MaxPos.z + vec3InitPos.z >= vec3Target.z)
            {
                vec3Target.z += fLiftSpeed;
                fSyncPos = fLiftSpeed;
            }
            else
            {
                intNowMovePatern = (int)MOVE_PTN.BACK_MOVE;
            }
        }
        else if (intNowMovePatern == (int)MOVE_PTN.BACK_MOVE)
        {
            if (vec3MinPos.z + vec3InitPos.z <= vec3Target.z)
            {
                vec3Target.z -= fLiftSpeed;
                fSyncPos = -fLiftSpeed;
            }
            else
            {
                intNowMovePatern = (int)MOVE_PTN.FRONT_MOVE;
            }
        }

        if (insTarget != null)
        {
            Vector3 vec3PlayerPos = insTarget.transform.position;
            vec3PlayerPos.z += fSyncPos;
            insTarget.transform.position = vec3PlayerPos;
        }

        this.transform.position = vec3Target;
    }

    void OnTriggerEnter(Collider other)
    {
        // Riders are detected by the collider's layer name. The object stored, however, is always
        // the one named PlayerChar, not other itself.
        string strLayerName = LayerMask.LayerToName(other.gameObject.layer);

        if(strLayerName == "Player")
        {
            insTarget = GameObject.Find("PlayerChar").gameObject;
        }

     }
    void OnTriggerExit(Collider other)
    {
        string strLayerName = LayerMask.LayerToName(other.gameObject.layer);

        if (strLayerName == "Player")
        {
            Debug.Log("降りた！");
            // With insTarget null, the per-axis methods stop moving the player.
            insTarget = null;
        }
    }
}
