/*
 * Runs a boss event script that a trigger starts. OnTriggerEnter sets the state to EVENT, sets the
 * boss start switch and puts the boss portrait on the enemy cut-in and status sprites. Update then
 * calls the executor every frame, but only while the state is EVENT, the start switch is set and
 * the complete switch is not. When the script ends, Update sets the complete switch, returns to
 * GAMESTART and disables the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class Floor3VsMore : MonoBehaviour {

    /*フィールド変数宣言*/

    //スクリプトCSVファイル用
    #region-------TestScriptCsv用データ-------

    //musicTextスクリプトのCSVファイル

    public string EventScriptCsvName;
    public Sprite sprStandPicMor;

    //BGMデータ格納リスト
    public List<AudioClip> BgmDatas = new List<AudioClip>();
    public List<AudioClip> SeDatas = new List<AudioClip>();

    #endregion---------------------------------

    //オブジェクト
    private GameObject insMoveObject;  //パニプーラ移動

    //挙動
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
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
    }

    void Update()
    {
        //スイッチが入ってなければイベントを実行
        if (!Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_BOSS_EVENT_1])
        {
            // Both conditions must hold. The start switch is set only by OnTriggerEnter, and if
            // the state leaves EVENT the script pauses until the state returns to EVENT.
            if ((Game.instance.state == Game.STATE.EVENT) && Game.gameSwitch[(int)Common.GAME_SWITCH.SW_START_BOSS_EVENT_1])
            {
                if (insEventExcuter.EventExecute(true) == false)
                {
                    Game.instance.state = Game.STATE.GAMESTART;

                    // This switch is what blocks a rerun. Unity still sends trigger messages to a
                    // disabled component, so OnTriggerEnter checks it too.
                    Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_BOSS_EVENT_1] = true;

                    this.enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// There is no tag or layer check, so any collider entering starts the event. Entering again
    /// before completion repeats the same assignments.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_BOSS_EVENT_1])
        {
            Game.instance.state = Game.STATE.EVENT;
            Game.gameSwitch[(int)Common.GAME_SWITCH.SW_START_BOSS_EVENT_1] = true;
            GameObject insCutIn = GameObject.Find("EnemyCutIn").GetComponent<SpriteRenderer>().gameObject;
            GameObject insStatePanel = GameObject.Find("EnemyState").GetComponent<SpriteRenderer>().gameObject;

            SpriteRenderer insCutInSpr = insCutIn.GetComponent<SpriteRenderer>();
            SpriteRenderer insStatePanelSpr = insStatePanel.GetComponent<SpriteRenderer>();
            // The chained assignment gives the cut-in and the status panel the same sprite.
            insStatePanelSpr.sprite = insCutInSpr.sprite = sprStandPicMor;
        }
    }
}
