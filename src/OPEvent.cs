/*
 * Plays the opening event script with a sound clip on this object's AudioSource, and loads the
 * Floor1 scene once the script ends. Start sets up audio, reader and executor, and Update calls
 * the executor every frame.
 */
using UnityEngine;

public class OPEvent : MonoBehaviour {

    /*フィールド変数宣言*/
    //各コントロールスクリプト系
    AudioSource audioSource;
    public AudioClip sound;

    //スクリプトCSVファイル用
    #region-------TestScriptCsv用データ-------

    //musicTextスクリプトのCSVファイル

    public string EventScriptCsvName;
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
        // An AudioSource must be on the same object, or the next line throws.
        audioSource = this.gameObject.GetComponent<AudioSource>();
        //クリップ再生はループ可能な設定にしておく
        audioSource.loop = true;

        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData);



        audioSource.PlayOneShot(sound);

    }



    void Update()
    {
        if (insEventExcuter.EventExecute(true) == false)
        {
            // Floor1 loads in the first frame the executor returns false.
            Application.LoadLevel("Floor1");
        }
    }

}
