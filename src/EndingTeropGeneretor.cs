/*
 * Shows the ending credits. On start, the configured lines are joined into one Text, one line
 * each, and placed below the view. Each frame the text rises at a fixed speed while a frame
 * counter runs. When the counter reaches a limit based on the line count, the next scene is
 * loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndingTeropGeneretor : MonoBehaviour {

	/* ---------- Enum    ---------- */
	/* ---------- Const   ---------- */
	private const float TEROP_SPED = 20.0f;			//テロップ移動速度

	/* ---------- Public  ---------- */
	//もどき	のーまる
	public int intGeneretTime;						//死ぬまでの生成時間
	public string strNextScene;						//次シーン
	//もどき	雑用


	/* ---------- Private ---------- */
	//もどき	のーまる
	private Text txtEndingTerop;					//テロップテキスト
	/// <summary>
	/// Frames to wait before the scene change: 1500 plus 25 per line, so 10 lines give 1750 frames.
	/// </summary>
	private int TeropWaitMax;						//事前ウェイト数
	private int TeropWaitCnt;						//ウェイトカウント
	//もどき	雑用
	public List<string> lstTelopString = new List<string>();//テロップテキストリスト



	/* -------------------------------------------------- */
	/*                   Method
	/* -------------------------------------------------- */

	void Start () {
        txtEndingTerop  = this.transform.GetComponent<Text>();

        //テロップを画面中央の外から
        Vector3 vec3TeropStartPos = new Vector3(5.0f, -255.0f, 0.0f);
        this.txtEndingTerop.transform.position = vec3TeropStartPos;

        //表示文字列の結合し　見やすくする為に改行追加
        string strBuf = string.Empty;
        for(int i = 0; i < lstTelopString.Count; i++)
        {
            strBuf += lstTelopString[i];
            strBuf += "\n";
        }
        this.txtEndingTerop.text = strBuf;

        //文字数、行数により発生回数を変える　調整済み
        TeropWaitMax = 1500 + (lstTelopString.Count * 25);
    }


	void Update () {
		//テロップ移動
		Vector3 vec3TeropPos = this.txtEndingTerop.transform.position;
		// Scrolling is scaled by time (20 units per second), but the wait counts frames. The
		// distance scrolled at the switch therefore depends on the frame rate.
		vec3TeropPos.y += TEROP_SPED * Time.deltaTime;
		this.txtEndingTerop.transform.position = vec3TeropPos;

        //待つが、待ちすぎ
        if(TeropWaitMax != TeropWaitCnt)
        {
            TeropWaitCnt++;
        }
        else
        {
            //次へ、次へ
            Application.LoadLevel(strNextScene);
        }
    }
}
