/*
 * Builds the floor's walls at scene start from the map chip CSV named in the inspector, using the
 * wall prefab list. It runs no event script and places no enemies.
 */
using UnityEngine;
using System.Collections.Generic;

public class Floor1EventMorInit : MonoBehaviour 
{
    /*フィールド変数宣言*/

    //スクリプトCSVファイル用
    #region-------TestScriptCsv用データ-------

    public string MapChipCsvName;

    //壁ブロック
    public List<GameObject> insWallPrepabs = new List<GameObject>();

    #endregion---------------------------------

    //オブジェクト
    private GameObject insMoveObject;  //パニプーラ移動

    //挙動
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
        // The reader is stored in a field but is used only here, once.
        insMapchipReder = new MapChipReder(MapChipCsvName);
        insMapchipReder.MapChipSetExec(insWallPrepabs);
    }
}
