/*
 * Ends the trial. When anything enters the trigger, the script switches off its child light, sets
 * the state to EVENT and marks itself started. From then on, Update calls the ending script's
 * executor each frame while the state stays EVENT, and loads the Title scene once the executor
 * returns false.
 */
using UnityEngine;


/// <summary>
/// ゲーム終了時にタイトルに戻るための処理です
/// 当たり判定(Sphere)とライト(Optional)を追加して
/// タグをpnigaにした空のオブジェクトを配置してください
/// </summary>

public class TrialEnd : MonoBehaviour 
{

    //色々なオブジェクト系
    private SphereCollider insSprCol;
    private Light insLight;

    //イベント系
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
    public string strEventScript;
    /// <summary>
    /// Set only by OnTriggerEnter, and never cleared.
    /// </summary>
    private bool isSelfSwitch;


	// Use this for initialization
	void Start () 
    {
        insSprCol = this.GetComponent<SphereCollider>();
        insEventReader = new EventReder(strEventScript);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData);

        // A child named "Point light" with a Light component must exist, or this line throws.
        insLight = this.gameObject.transform.FindChild("Point light").GetComponent<Light>();
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (isSelfSwitch)
        {
            if (Game.instance.state == Game.STATE.EVENT)
            {
                if (isSelfSwitch)
                {
                    // Unlike the other scripts, this one passes false to EventExecute.
                    if (insEventExcuter.EventExecute(false) == false)
                    {


                        Application.LoadLevel("Title");
                    }
                }
            }
        }
	
	}
        /// <summary>
        /// There is no tag check, so any collider entering starts the ending.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            insLight.enabled = false;

            //エンカウントを禁止+エンカウントストップ
            Game.instance.state = Game.STATE.EVENT;

            isSelfSwitch = true;
        
        }
}
