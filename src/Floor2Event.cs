using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives the second floor's opening event. It builds walls and enemies, then plays the script
/// until completion.
/// </summary>
public class Floor2Event : MonoBehaviour 
{
    /*フィールド変数宣言*/

    //スクリプトCSVファイル用
    #region-------TestScriptCsv用データ-------

    //musicTextスクリプトのCSVファイル

    public string EventScriptCsvName;
    public string MapChipCsvName;
    public string EnemyPosCsvName;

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
        // This executer is built without BGM or SE lists, so the script should not rely on sound
        // clips.
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData);

        insMapchipReder = new MapChipReder(MapChipCsvName);
        insMapchipReder.MapChipSetExec(insWallPrepabs);

        // State becomes EVENT at load and returns to GAMESTART when the script finishes; with the
        // switch already set the script does not run, so play starts at once.
        if (!Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_2])
        {
            Game.instance.state = Game.STATE.EVENT;
        }

        insEnemyPosReader = new EnemyPosReder(EnemyPosCsvName, insEnemyPrepabs);
        insEnemyPosReader.EnemySetExec();
    }

    void Update() 
    {
        //スイッチが入ってなければイベントを実行
        if (!Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_2])
        {
            // Runs every frame; a return of false marks the end of the script.
            if (insEventExcuter.EventExecute(true) == false)
            {
                Game.instance.state = Game.STATE.GAMESTART;

                Game.gameSwitch[(int)Common.GAME_SWITCH.SW_COMPLETE_NOMAL_EVENT_2] = true;

                // Disabling the component stops the finished event from running again.
                this.enabled = false;
            }
        }
    }
}
