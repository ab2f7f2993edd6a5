/*
 * Plays an event script read from a CSV, with its BGM and SE clip lists, and loads the Title scene
 * when the script ends. Start builds the reader and then the executor once, and Update calls the
 * executor every frame until it returns false.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fin : MonoBehaviour 
{

    /*フィールド変数宣言*/

    //スクリプトCSVファイル用
    #region-------TestScriptCsv用データ-------

    //musicTextスクリプトのCSVファイル

    public string EventScriptCsvName;

    //BGMデータ格納リスト
    public List<AudioClip> BgmDatas = new List<AudioClip>();
    public List<AudioClip> SeDatas = new List<AudioClip>();
    #endregion---------------------------------

    //挙動
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
    AudioSource audioSource;
    //フィールド変数宣言ここまで


    /*------------------------------------------------------
     * Staticがついていないが、はじめに一度だけ実行する。
     * インスペクタからセットした値を読み込んだり
     * Behabiourコンポーネントのあるオブジェクトをシーンから取得したり
     * staticメソッドを実行したりするのに利用する。
     * ----------------------------------------------------*/
    void Start()
    {
        // The executor takes the reader's parsed data, so the reader has to exist first.
        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter =
            new EventExcuter(insEventReader.GetTypeCsvData,
                                        BgmDatas,
                                        SeDatas);
    }



    void Update()
    {
        // A false return is taken as the end of the script. Each earlier frame just calls the
        // executor again.
        if (insEventExcuter.EventExecute(true) == false)
        {
            Application.LoadLevel("Title");
        }
    }
}
