/*
 * Handles the title menu. A left click casts a ray from the main camera, and a hit collider whose
 * tag matches an option name selects that option. The first click on an option arms it and turns
 * its UI text yellow, while the other texts go back to white. A second click on the option that is
 * already armed runs it, either loading the OpEvent scene or quitting. The armed flags carry state
 * from one click to the next.
 */
using UnityEngine;


/// <summary>
/// タイトルメニューのクリック処理
/// </summary>
public class MenuClick : MonoBehaviour 
{

    //オーディオコンポーネント
    private AudioSource audioSource;
    public AudioClip sound; // サウンド挿入用

    private RaycastHit insHit; //レイキャストの情報受け取る為の変数


    /// <summary>
    /// 選択肢の定数
    /// </summary>
    private enum SELECT_GAME
    {
        /// <summary>
        /// 新しいゲーム
        /// </summary>
        NEW_GAME = 0,
        /// <summary>
        /// ゲーム終了
        /// </summary>
        EXIT,
        /// <summary>
        /// 最大値
        /// </summary>
        MAX_SELECT

    }

    /// <summary>
    /// Indexed by SELECT_GAME; each name is both the collider tag checked in Update and the child
    /// name looked up under UI for the text colour.
    /// </summary>
    private string[] strModeName = new string[(int)SELECT_GAME.MAX_SELECT] { "NewGame", "Exit" };
    /// <summary>
    /// Armed flag per option; InitSingleClickflg clears all of them before one is set, so at most
    /// one is true.
    /// </summary>
    private bool[] isSingleClickFlg = new bool[(int)SELECT_GAME.MAX_SELECT];


	// Use this for initialization
	void Start () 
    {
        //オーディオソースを読み込み
        audioSource = gameObject.GetComponent<AudioSource>();

        //ループを有効に
        audioSource.loop = true;

        // SE再生
        audioSource.PlayOneShot(sound);
	}
	
	// Update is called once per frame
	void Update () 
    {
        //左クリックを押したとき
        if (Input.GetMouseButtonDown(0))
        {
            //マウスのスクリーン座標の取得
            Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            //レイが何かに当たるか調べる
            insHit = new RaycastHit();
            // Hits beyond 100 units are ignored.
            if (Physics.Raycast(screenRay, out insHit, 100))
            {
                //レイの当たったオブジェクトのタグをチェック
                for (int i = 0; i < (int)SELECT_GAME.MAX_SELECT; i++)
                {
                    if (insHit.collider.tag == strModeName[i])
                    {
                        //ダブルクリック対応（１回ダブルクリックフラグになっていたか）
                        if (!isSingleClickFlg[i])
                        {
                            //別メニュー選択の際は初期化
                            InitSingleClickflg();

                            isSingleClickFlg[i] = true; //文字選択フラグ変更
                            TextColorAllReset(); //別メニュー選択の際は初期化
                            TextColorChange(strModeName[i]);

                        }
                        else
                        {
                            //ゲームモード操作実行
                            Debug.Log(strModeName[i] + "!");
                            // The flag stays set, so further clicks on the same option run it
                            // again.
                            GameModeExcute(i);
                        }

                        break;

                    }
                }
            }

        }

    }

    /// <summary>
    /// 選択ゲームモード実行
    /// </summary>
    /// <param name="GameMode">ゲームモード</param>
    private void GameModeExcute(int GameMode )
    {
        // Any value other than NEW_GAME or EXIT does nothing.
        switch (GameMode)
        {
            case (int)SELECT_GAME.NEW_GAME:
                //新規ゲームへ遷移

                //OP遷移（ノベル表示）
                Application.LoadLevel("OpEvent");
                break;

            case (int)SELECT_GAME.EXIT:
                //ゲーム終了
                Application.Quit();
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 各文字ダブルクリックフラグ初期化処理
    /// </summary>
    private void InitSingleClickflg()
    {
        for (int i = 0; i < (int)SELECT_GAME.MAX_SELECT; i++)
        {
            isSingleClickFlg[i] = false;
        }

    }

    /// <summary>
    /// 文字色変更
    /// </summary>
    /// <param name="strTextName">文字名</param>
    private void TextColorChange(string strTextName)
    {
        //色変更
        UnityEngine.UI.Text insModeText = null;
        // Needs an active object at UI/<name> with a Text component; otherwise the chained calls
        // throw.
        insModeText = GameObject.Find("UI/"+ strTextName).GetComponent<UnityEngine.UI.Text>();
        insModeText.color = new Color32(255, 255, 0, 255);//黄色

    }

    /// <summary>
    /// 文字色全部リセット
    /// </summary>
    private void TextColorAllReset()
    {
        //色リセット
        UnityEngine.UI.Text insModeText = null;
        for (int i = 0; i < (int)SELECT_GAME.MAX_SELECT; i++)
        {
            insModeText = GameObject.Find("UI/" + strModeName[i]).GetComponent<UnityEngine.UI.Text>();
            insModeText.color = new Color32(255, 255, 255, 255);//白
        }

    }
}
