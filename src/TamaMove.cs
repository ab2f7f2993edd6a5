/*
 * Moves a bullet and applies its hit. Each unpaused frame, a normal bullet advances on X and Z by
 * its speeds times deltaTime. A homing bullet re-aims every 10 frames for its first 1000 frames,
 * then keeps its last step. On touching the player it sends PlayerDameji with its damage and is
 * destroyed unless isPlayerHitDestoroy is false. Touching ground, wall or player-bullet tags
 * always destroys it. Spawners set the public speeds, damage, homing flag and target right after
 * instantiation.
 */
using UnityEngine;

public class TamaMove : MonoBehaviour {
    //    ヒント					:ターゲットに向かって一定間隔で向きを変えながら追尾し、所定のカウント後は直進する。

    //メンバー宣言
    //宣言　のーまる
    //宣言　定数
    private const int STRAIHT_CNT = 10;					//X回ごとに向き更新
    private const int HOMING_END = 1000;                //これ以上ホーミング　しないよ
	//宣言　パブリック
	//もどき　のーまる
	public bool isHomingFlg;							//追尾するよ
	/// <summary>
	/// For a normal bullet these speeds are units per second on each axis. Y is used only while
	/// homing.
	/// </summary>
	public float fMoveSpeedX;							//Xの動きスピード
	public float fMoveSpeedZ;							//Zの動きスピード
	public float fMoveSpeedY;							//Yの動きスピード
											
	public GameObject insTargetChar;					//ターゲットするよキャラ君
														//もどき　雑用
	public int intDamejiPoint;							//ダメージ

    //宣言　プライベートうぇーい
    //もどき　のーまる
    public bool isPlayerHitDestoroy = true;             //トリガーでプレイヤーにあたた時消しちゃいやん 
    /// <summary>
    /// Frames since the bullet started moving while homing. Re-aiming happens when this is a
    /// multiple of STRAIHT_CNT and below HOMING_END.
    /// </summary>
    private int intStraihtCnt;							//ストレートカウント

    /// <summary>
    /// Per-frame step chosen at the last re-aim and reused on every frame until the next one.
    /// </summary>
    private float prevSpedY;                            //追尾が切れるまで一定方向に移動しよう
    private float prevSpedX;                            //追尾が切れるまで一定方向に移動しよう
    private float prevSpedZ;                            //追尾が切れるまで一定方向に移動しよう

    private GameObject Parent;                          //親オブジェクト
	//宣言終わり

	void Start () {
        Parent = gameObject.transform.root.gameObject;
    }

	// Update is called once per frame
	void Update () {
        // Nothing moves while the game state is not GAMESTART. A paused homing bullet also keeps
        // its frame count unchanged.
        if (Game.instance.state != Game.STATE.GAMESTART)
        {//ポーズ中ですよ
            return;
        }

        //もどき　のーまる
        Vector3 vec3TamaPos = transform.position;
        //処理
        if (!isHomingFlg)
        {//通常弾
            vec3TamaPos.x += fMoveSpeedX * Time.deltaTime;
            vec3TamaPos.z += fMoveSpeedZ * Time.deltaTime;
        }
		else {
            if (HOMING_END > intStraihtCnt)
            {
                // Only the direction toward the target is used on each axis, not the distance. Y
                // has a 0.05 dead zone, while X and Z have none. Example: with fMoveSpeedX 1.5,
                // deltaTime 0.02 and the target to the left, prevSpedX becomes -0.03 for the next
                // 10 frames.
                if (intStraihtCnt % STRAIHT_CNT == 0)
                {//追尾時
                    if (insTargetChar.transform.position.x < vec3TamaPos.x)
                    {//Xが低い = ターゲットが左側にいる
                        prevSpedX = -(fMoveSpeedX * Time.deltaTime);

                    }
                    else if (insTargetChar.transform.position.x > vec3TamaPos.x)
                    {//Xが高い = ターゲットが右側にいる
                        prevSpedX = (fMoveSpeedX * Time.deltaTime);

                    }
                    else
                    {
                        prevSpedX = 0;
                    }

                    if (insTargetChar.transform.position.y < vec3TamaPos.y - 0.05f)
                    {//Yが低い = ターゲットが下にいる
                        prevSpedY = -(fMoveSpeedY * Time.deltaTime);
                        Debug.Log("下");
                    }
                    else if (insTargetChar.transform.position.y - 0.05f > vec3TamaPos.y)
                    {//Yが高い = ターゲットが上にいる
                        prevSpedY = (fMoveSpeedY * Time.deltaTime);
                        Debug.Log("上");
                    }
                    else
                    {
                        prevSpedY = 0;

                    }

                    if (insTargetChar.transform.position.z < vec3TamaPos.z)
                    {//Zが低い = ターゲットが後方にいる
                        prevSpedZ = -(fMoveSpeedZ * Time.deltaTime);

                    }
                    else if (insTargetChar.transform.position.z > vec3TamaPos.z)
                    {//Zが高い = ターゲットが前方にいる
                        prevSpedZ = (fMoveSpeedZ * Time.deltaTime);

                    }
                    else
                    {
                        prevSpedZ = 0;
                    }



                }
            }
           

            // After 1000 frames the last step keeps being applied, so the bullet flies straight.
            vec3TamaPos.x += prevSpedX;
            vec3TamaPos.y += prevSpedY;
            vec3TamaPos.z += prevSpedZ;
            intStraihtCnt++;

        }
        transform.position = vec3TamaPos;
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("球");

        //球あたった　ダメージ付与
        if (other.tag == "Player")
        {
            Common.ResInfos insResInfos;
            insResInfos = new Common.ResInfos();
            insResInfos.intDamejiPoint = intDamejiPoint;
            insResInfos.strName = "球";
            other.SendMessage("PlayerDameji", insResInfos);
            if (isPlayerHitDestoroy)
            {
                Destroy(gameObject);
            }
        }

        // These tags destroy the bullet whatever isPlayerHitDestoroy is set to.
        if (other.tag == "Grounds" || other.tag == "Wall" || other.tag == "PlayerTama")
        {//プレイヤー相手のみではない
            //見ての通り消えるだけ
            Debug.Log("球消去");
            Destroy(gameObject);
        }
    }
}
