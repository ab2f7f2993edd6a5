using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives the third floor's opening event. It builds walls, but no enemies are placed from CSV
/// here.
/// </summary>
public class Floor3Event : MonoBehaviour 
{

    /*フィールド変数宣言*/

    //スクリプトCSVファイル用
    #region-------TestScriptCsv用データ-------

    //musicTextスクリプトのCSVファイル

    public string EventScriptCsvName;
    public string MapChipCsvName;

    //壁ブロック
    public List<GameObject> insWallPrepabs = new List<GameObject>();
    #endregion---------------------------------

    //オブジェクト
    private GameObject insMoveObject;  //パニプーラ移動

    //挙動
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
    private MapChipReder insMapchipReder;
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
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData);



        insMapchipReder = new MapChipReder(MapChipCsvName);
        insMapchipReder.MapChipSetExec(insWallPrepabs);
        // State becomes EVENT at load and returns to GAMESTART when the script finishes; with the
        // switch already set the script does not run, so play starts at once.
        if (!Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_3])
        {
            Game.instance.state = Game.STATE.EVENT;
        }
    }

    void Update()
    {
        //スイッチが入ってなければイベントを実行
        if (!Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_3])
        {
            // A return of false from EventExecute ends the event.
            if (insEventExcuter.EventExecute(true) == false)
            {
                Game.instance.state = Game.STATE.GAMESTART;

                // Setting the switch records completion, so the event is skipped on a later check.
                Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_3] = true;

                this.enabled = false;
            }
        }
    }
}
