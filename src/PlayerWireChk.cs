using UnityEngine;

/// <summary>
/// プレイヤー用のワイヤー発射エリアの当たり判定チェック
/// </summary>
public class PlayerWireChk : MonoBehaviour {

    /// <summary>
    /// This is the direct parent, which receives the notifications. The object must have a parent,
    /// or Start fails.
    /// </summary>
    GameObject Parent;

    void Start ()
    {
        //親オブジェクトを取得する
        Parent = gameObject.transform.parent.gameObject;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    ///衝突中チェック
    /// </summary>
    void OnTriggerStay(Collider other) {

        //通知のみ送信
        Parent.SendMessage("WireAreaIn");
    }

    /// <summary>
    ///範囲外判定チェック
    /// </summary>
    void OnTriggerExit(Collider other) {

        //通知のみ送信
        Parent.SendMessage("WireAreaOut");
    }
}
