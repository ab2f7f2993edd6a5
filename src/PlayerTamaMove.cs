/*
 * Moves the bullet at a fixed X/Z speed while the game state is GAMESTART. On trigger contact it
 * reacts according to the other object's tag and then destroys itself.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの弾動作
/// </summary>
public class PlayerTamaMove : MonoBehaviour {

    public GameObject insDestoroyEffect; //消滅エフェクトプレハブ
    public float fMoveSpeedX; // 移動速度(X軸)
    public float fMoveSpeedZ; // 移動速度(Z軸)

    public int intEnemyDamejipoint; //敵に与えるダメージ

    //オブジェクトパーツ
    private AudioSource insAudio = new AudioSource();

    // Use this for initialization
    void Start () {

        //オーディオ登録
        insAudio = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update () {

        //------------------------------
        //ゲーム遷移チェック
        //------------------------------
        if (Game.instance.state != Game.STATE.GAMESTART)
        {
            // Outside GAMESTART the bullet freezes in place.
            return;
        }

        //弾の位置書き換え
        Vector3 pos = this.transform.position;
        // Scaled by frame time; for example, an fMoveSpeedX of 10 at 0.02 s per frame moves the
        // bullet 0.2 units that frame.
        pos.x += fMoveSpeedX * Time.deltaTime;
        pos.z += fMoveSpeedZ * Time.deltaTime;
        this.transform.position = pos;

    }

    /// <summary>
    ///ゲームオブジェクト検知後、ダメージを与えて自信を消滅する
    /// </summary>
    void OnTriggerStay(Collider other) {


        //当たった物で動作変わる：複数物求めの為にif文
        Debug.Log("当たったタグ" + other.tag);

        //地面
        if ((other.tag == "Grounds") || (other.tag == "Wall"))
        {
            Instantiate(insDestoroyEffect, transform.position, transform.rotation);
            Debug.Log("消滅！");
        }
        //敵弾同士
        else if (other.tag == "EnemyTama")
        {
            Instantiate(insDestoroyEffect, transform.position, transform.rotation);
            Debug.Log("消滅！");

        }
        //敵本体
        else if (other.tag == "Enemy")
        {
            // Calls EnemyDameji with the damage on the hit object's scripts; no effect is spawned
            // here.
            other.SendMessage("EnemyDameji",intEnemyDamejipoint);

        }

        // Runs for every tag, including unlisted ones, so any trigger contact removes the bullet.
        Destroy(gameObject); //自信消滅
    }
}
