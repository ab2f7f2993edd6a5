/*
 * Loads item data from the CSV file named in the Inspector when the scene starts, and stores the
 * parsed list in Game.ItemList for other scripts to read.
 */
using UnityEngine;
using System.Collections.Generic; //ジェネリシックコレクションの読み込み

/// <summary>
/// ゲームに使用する情報設定
/// 
/// ＊サウンドは別途 SoundManagerで設定。
/// 
/// </summary>
public class InitGames : MonoBehaviour {

    //各CSVファイル名パス
    public string ItemScriptCsvName; //アイテム情報

    ItemReader insItemReader;

    void Start()
    {
        //アイテム情報読込登録
        Debug.Log("アイテムデータ取得");
        insItemReader =  new ItemReader(ItemScriptCsvName);

        //リストの初期化
        Game.ItemList = new List<Common.typeItemParams>();

        //アイテム情報
        Game.ItemList = insItemReader.GetTypeCsvData;
    }


    void Update () {
	
	}
}
