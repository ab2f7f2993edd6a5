/*
 * Static helpers that look up the "MessageText" and "SkipNaviText" objects by name on every call
 * and write to their Text components, so both objects, each with a Text, must exist before any
 * helper is called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メッセージウィンドウと操作ヒントの表示
/// シーンの"MessageText"と"SkipNaviText"のTextに書く
/// </summary>
public class DispMsg : MonoBehaviour {

    //メッセージ表示
    public static void dispMessage(string strMessage)
    {
        GameObject.Find("MessageText").GetComponent<Text>().text = strMessage;
    }

    //メッセージ消去
    public static void dispMessageDel()
    {
        GameObject.Find("MessageText").GetComponent<Text>().text = "";
    }

    //ヒント表示
    public static void SkipNaviVisible(string strNavi)
    {
        Text insNavi = GameObject.Find("SkipNaviText").GetComponent<Text>();
        insNavi.text = strNavi;
        insNavi.enabled = true;
    }

    //ヒント非表示
    public static void SkipNaviDiseabled()
    {
        GameObject.Find("SkipNaviText").GetComponent<Text>().enabled = false;
    }
}
