/*
 * Plays the game-over sound and event script, then loads the Title scene when the script ends.
 * Start sets up the AudioSource, reader and executor, and Update calls the executor every frame.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
    //挙動
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;

    private AudioSource audioSource;

    public AudioClip sound;

    public string EventScriptCsvName;
    /*------------------------------------------------------
     * Staticがついていないが、はじめに一度だけ実行する。
     * インスペクタからセットした値を読み込んだり
     * Behabiourコンポーネントのあるオブジェクトをシーンから取得したり
     * staticメソッドを実行したりするのに利用する。
     * ----------------------------------------------------*/
    void Start ()
    {

        // An AudioSource on the same object is required. Otherwise GetComponent gives null and the
        // next line throws.
        audioSource = this.gameObject.GetComponent<AudioSource>();
        //クリップ再生はループ可能な設定にしておく
        audioSource.loop = true;



        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData);



        // The clip is played on this object's source, so it keeps playing while the script runs.
        audioSource.PlayOneShot(sound);
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Title loads in the first frame the executor returns false.
        if (insEventExcuter.EventExecute(true) == false)
        {
            Application.LoadLevel("Title");
        }
	}
}
