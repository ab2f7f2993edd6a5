/*
 * Builds the starting character from Inspector values and stores it in Game.gSemeraInfo with an
 * empty held-item list. It then clears every game switch, adds five starting items from
 * Game.ItemList and equips two of them. Game.ItemList must already be filled before this Start
 * runs.
 */
using UnityEngine;

/// <summary>
/// Player1の初期装備・初期アイテムのセットなど
/// </summary>
public class PlayerInitInfoSet : MonoBehaviour {

    //キャラクター情報
    public string strCharMame;
    public int intDefaultHp;
    public int intDefaultSp;
    public int intDefaultAttack;
    public int intDefaultDeffence;
    public int intDefaultLv;
    public int intDefaultExp;

    // Use this for initialization
    void Start () {

        Common.typeCharacterParams insInitChar = new Common.typeCharacterParams();
        insInitChar.strName = strCharMame;
        // Current HP and SP start equal to their maximums.
        insInitChar.intMHp = insInitChar.intHp = intDefaultHp;
        insInitChar.intMSp = insInitChar.intSp = intDefaultSp;
        insInitChar.intAtt = intDefaultAttack;
        insInitChar.intDef = intDefaultDeffence;
        insInitChar.intLv = intDefaultLv;
        insInitChar.intExp = intDefaultExp;
        insInitChar.insEquipWepon = new Common.typeItemParams();
        insInitChar.insEquipArmor = new Common.typeItemParams();

        //シベラの設定値をセットさせる
        Game.gSemeraInfo = new Common.typeCharacterParams();
        Game.gSemeraInfo = insInitChar;

        Game.gSemeraInfo.insGetItems = new System.Collections.Generic.List<Common.typeItemParams>();

        Game.intPlyerEquipIconNo = (int)Common.WEPON_ICON.WEPON_NORMAL;

        //ゲームスタートのイベントフラグを遡りし
        for (int i = 0; i < Game.gameSwitch.Length; i++)
        {
            // A new game begins with every event switch off.
            Game.gameSwitch[i] = false;
        }

        //初期取得アイテムセット
        Common.AddGetItem(Game.ItemList[Common.WEPON_NONE_ID]);//初期装備：鉄の剣
        Common.AddGetItem(Game.ItemList[Common.ARMOR_NONE_ID]);//初期装備：鉄の鎧
        Common.AddGetItem(Game.ItemList[3]);//アイテム：薬草
        Common.AddGetItem(Game.ItemList[9]);//アイテム：お守り
        Common.AddGetItem(Game.ItemList[4]);//アイテム：メッセージビン

        //初期装備の取得したアイテムウィンドウ番号で判定して設定
        Game.gSemeraInfo.insEquipWepon = Game.gSemeraInfo.insGetItems[3];
        Game.gSemeraInfo.insEquipWepon.intGetIndex = Game.gSemeraInfo.insGetItems[3].intGetIndex;
        Game.gSemeraInfo.insEquipArmor = Game.gSemeraInfo.insGetItems[2];
        Game.gSemeraInfo.insEquipArmor.intGetIndex = Game.gSemeraInfo.insGetItems[2].intGetIndex;

        Debug.Log("初期装備&初期アイテム取得");

        //初期ステータス画面のプレイヤー表示装備切り替え
        Game.intPlyerEquipIconNo = (int)Common.WEPON_ICON.WEPON_AIRWAY;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
