/*
 * Awake puts the component in the static instance field so other code can reach the current state.
 * The static fields below keep their values across Application.LoadLevel because they belong to
 * the class, not the object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイシーンの進行状態と、シーンをまたぐゲーム情報
/// </summary>
public class Game : MonoBehaviour {

    public static Game instance;

    //ゲームの進行状態
    public enum STATE {
        GAMESTART = 0,
        EVENT,
        GAMEOVER,
        MENU_START,
        MENU,
        MENU_WEPON_EQUIP,
        MENU_ARMOR_EQUIP,
        MENU_END,
    }

    public STATE state;

    //ゲームスイッチの数
    private const int GAME_SWITCH_MAX = 100;

    //シーンをまたいで持つ情報
    public static bool[] gameSwitch = new bool[GAME_SWITCH_MAX];
    public static Common.typeCharacterParams gSemeraInfo;
    public static List<Common.typeItemParams> ItemList;
    public static int intPlyerEquipIconNo;
    public static Vector3 vec3EventUsePos;
    public static bool isCameraVibre;

    void Awake () {
        instance = this;
    }

    void Update () {
        //メニューキーで装備メニュー起動
        if (state == STATE.GAMESTART && Input.GetKeyDown(KeyCode.C))
        {
            // C opens the menu only from GAMESTART, so a press in EVENT, GAMEOVER or any menu
            // state changes nothing here.
            state = STATE.MENU_START;
        }
    }
}
