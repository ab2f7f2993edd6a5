/*
 * Builds floor 1 and runs its event script. Start reads the event, map chip and enemy position
 * CSVs and places walls and enemies. If the first normal event switch is already set, Start also
 * moves PlayerChar to Game.vec3EventUsePos, removes the event objects, clears the fade sprite and
 * starts the second BGM clip. While the Oz event switch is unset, Update holds the state at EVENT
 * and calls the executor every frame. When the script ends, Update sets that switch, returns to
 * GAMESTART, disables this component and lets physics move OzSdChar again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Floor1Event : MonoBehaviour {




    /*フィールド変数宣言*/

    //スクリプトCSVファイル用
    #region-------TestScriptCsv用データ-------

    //musicTextスクリプトのCSVファイル

    public string EventScriptCsvName;
    public string MapChipCsvName;
    public string EnemyPosCsvName;

    //BGMデータ格納リスト
    public List<AudioClip> BgmDatas = new List<AudioClip>();
    public List<AudioClip> SeDatas = new List<AudioClip>();


    //壁ブロック
    public List<GameObject> insWallPrepabs = new List<GameObject>();

    //敵プレハブ
    public List<GameObject> insEnemyPrepabs = new List<GameObject>();
    #endregion---------------------------------

    //オブジェクト
    private GameObject insMoveObject;  //パニプーラ移動

    //挙動
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
    private MapChipReder insMapchipReder;
    //敵
    private EnemyPosReder insEnemyPosReader;

    //イベント終了時に待機状態になるためのフラグ
    private bool Waitflg;
    //フィールド変数宣言ここまで


    /*------------------------------------------------------
     * Staticがついていないが、はじめに一度だけ実行する。
     * インスペクタからセットした値を読み込んだり
     * Behabiourコンポーネントのあるオブジェクトをシーンから取得したり
     * staticメソッドを実行したりするのに利用する。
     * ----------------------------------------------------*/
    void Start()
    {
        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter =
            new EventExcuter(insEventReader.GetTypeCsvData,
                                        BgmDatas,
                                        SeDatas);

        // The map CSV is read first, and the wall prefab list is then passed to MapChipSetExec.
        insMapchipReder = new MapChipReder(MapChipCsvName);
        insMapchipReder.MapChipSetExec(insWallPrepabs);

        insEnemyPosReader = new EnemyPosReder(EnemyPosCsvName, insEnemyPrepabs);
        insEnemyPosReader.EnemySetExec();

        // This branch puts the scene into its state after the first normal event: objects are
        // removed, the player is moved and normal play music starts.
        if (Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_1])
        {
            //モーラの座標を設定
            GameObject.Find("PlayerChar").transform.position = Game.vec3EventUsePos;

            // Each named object must exist in the scene. Find returns null otherwise, and reading
            // .gameObject on it throws before the BGM is set.
            Destroy(GameObject.Find("OzSdChar").gameObject);
            Destroy(GameObject.Find("OzState").gameObject);
            Destroy(GameObject.Find("OzCutIn").gameObject);
            Destroy(GameObject.Find("Shatter2").gameObject);
            Destroy(GameObject.Find("EventTriger1").gameObject);

            Game.instance.state = Game.STATE.GAMESTART;
            AudioSource insBgm = GameObject.Find("BgmAudio").GetComponent<AudioSource>();
            // BgmDatas needs at least two clips, because index 1 is used here.
            insBgm.clip = BgmDatas[1];
            
            // Color.clear has alpha 0, so the fade sprite becomes fully transparent.
            GameObject.Find("FeadeSprite").GetComponent<SpriteRenderer>().color = Color.clear;
            insBgm.Play();


        }
    }

    void Update()
    {
        //イベントが終了したらステータスをゲーム中に

        if (Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_1])
        {
            // Waitflg lets this block write GAMESTART only on the first frame, not on every frame.
            if (!Waitflg)
            {
                Game.instance.state = Game.STATE.GAMESTART;
                Waitflg = true;
            }
        }

        //スイッチが入ってなければイベントを実行
        if (!Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_OZ_EVENT])
        {
            // This runs after the block above, so in any frame where both apply, EVENT is the
            // state left at the end of the frame.
            Game.instance.state = Game.STATE.EVENT;

            if (insEventExcuter.EventExecute(true) == false)
            {
                Game.instance.state = Game.STATE.GAMESTART;

                // The switch stops this branch in later frames, and disabling the component stops
                // Update calls altogether.
                Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_OZ_EVENT] = true;

                this.enabled = false;

                //オーズの重力を戻す
                GameObject.Find("OzSdChar").GetComponent<Rigidbody>().isKinematic = false;
            }
        }
    }
}
