/*
 * Runs an Oz event script that a trigger starts. Entering the trigger sets the state to EVENT and
 * the Oz start switch, then shows the enemy cut-in and status sprites with the Oz portrait. Update
 * calls the executor every frame only while the state is EVENT, the start switch is set and the
 * complete switch is not. When the script ends, Update sets the complete switch, returns to
 * GAMESTART and disables the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class Floor3VsOz : MonoBehaviour {

    /*フィールド変数宣言*/

    //スクリプトCSVファイル用
    #region-------TestScriptCsv用データ-------

    //musicTextスクリプトのCSVファイル

    public string EventScriptCsvName;
    public Sprite sprStandPicOz;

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
        if (!Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_OZ_EVENT_2])
        {
            // Update does nothing until OnTriggerEnter has set the start switch. Update also skips
            // frames in which the state is not EVENT.
            if ((Game.instance.state == Game.STATE.EVENT) && Game.gameSwitch[(int)Common.GAME_SWITCH.SW_START_OZ_EVENT_2])
            {
                if (insEventExcuter.EventExecute(true) == false)
                {
                    Game.instance.state = Game.STATE.GAMESTART;

                    // Unity still sends trigger messages to a disabled component, so this switch,
                    // checked in OnTriggerEnter, keeps a finished event from starting again.
                    Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_OZ_EVENT_2] = true;

                    this.enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Any collider entering triggers this, since no tag or layer is checked.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_OZ_EVENT_2])
        {
            Game.instance.state = Game.STATE.EVENT;
            Game.gameSwitch[(int)Common.GAME_SWITCH.SW_START_OZ_EVENT_2] = true;
            GameObject insCutIn = GameObject.Find("EnemyCutIn").GetComponent<SpriteRenderer>().gameObject;
            GameObject insStatePanel = GameObject.Find("EnemyState").GetComponent<SpriteRenderer>().gameObject;

            SpriteRenderer insCutInSpr = insCutIn.GetComponent<SpriteRenderer>();
            SpriteRenderer insStatePanelSpr = insStatePanel.GetComponent<SpriteRenderer>();
            // The renderers are switched on before the sprite is set, so the panels show even if
            // they were hidden.
            insStatePanelSpr.enabled = insCutInSpr.enabled = true;
            insStatePanelSpr.sprite = insCutInSpr.sprite = sprStandPicOz;
        }
    }
}
