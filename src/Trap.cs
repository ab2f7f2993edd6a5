using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Armour-stripping trap. It is visible and armed only while armour is in the NONE_BREAK state. Once
/// triggered it plays its script, then removes the armour and marks its switch.
/// </summary>
public class Trap : MonoBehaviour {

    //基本的な情報
    private Animator m_Animetor = null;
    public string strEventScriptName;
    /// <summary>
    /// Index into Game.gameSwitch, which also serves as the trap's used flag.
    /// </summary>
    public int intSwitchNo;
    private bool isExcuteOk;
    private bool isEventStart;

    //挙動
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;

    //BGMデータ格納リスト
    public List<AudioClip> CharBgmDatas = new List<AudioClip>();
    public List<AudioClip> CharSeDatas = new List<AudioClip>();
    public List<GameObject> lstEffPrepab = new List<GameObject>();
    public List<Sprite> insSprites = new List<Sprite>();

    //レンダラー最初は隠しておく
    private SpriteRenderer sprRend = new SpriteRenderer();

    // Use this for initialization
    void Start () 
    {
        // Replaces the placeholder instance made in the field initialiser.
        sprRend = this.GetComponent<SpriteRenderer>();

        insEventReader = new EventReder(strEventScriptName);
        insEventExcuter =
            new EventExcuter(insEventReader.GetTypeCsvData,
                                        CharBgmDatas,
                                        CharSeDatas,
                                        insSprites,
                                        lstEffPrepab);

        sprRend.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!Game.gameSwitch[intSwitchNo])
        {

            // Visibility and arming follow armour state every frame until the trap has been used.
            if (Game.gSemeraInfo.ArmorState == (int)Common.ARMOR_STATE.NONE_BREAK)
            {
                isExcuteOk = true;
                sprRend.enabled = true;
            }
            else
            {
                isExcuteOk = false;
                sprRend.enabled = false;
            }

            if (isEventStart)
            {
                if (insEventExcuter.EventExecute(true) == false)
                {
                    GameObject insPlayer = GameObject.Find("PlayerChar").gameObject;
                    Vector3 vec3TmpPlayer = insPlayer.transform.position;
                    // Resets the player to a fixed height after the event.
                    vec3TmpPlayer.y = 0.25f;

                    insPlayer.transform.position = vec3TmpPlayer;

                    //消し去る
                    Game.gameSwitch[intSwitchNo] = true;

                    //アーマーを削除
                    Game.gSemeraInfo.insEquipArmor.intNowAp = 0;
                    // Armour AP is zeroed before ItemDitected, so that call always takes its
                    // removal branch.
                    Game.gSemeraInfo.ArmorState = (int)Common.ARMOR_STATE.BREAK;

                    ItemDitected(Game.gSemeraInfo.insEquipArmor);
                    //防具が無くなったので全裸鎧を着る(1=>裸鎧)
                    Game.gSemeraInfo.insEquipArmor = Game.gSemeraInfo.insGetItems[1];

                    //HPを満タンに（SPは触れた時の0のまま）
                    insPlayer.SendMessage("PlayerRecovery");
                    Game.gSemeraInfo.intSp = 0;
                    // The HP refill and return to play happen only after the script finishes.
                    Game.instance.state = Game.STATE.GAMESTART;

                    sprRend.enabled = false;
                }

            }
        }
	}

    /// <summary>
    /// プレイヤにObjectが接触したさいの処理
    /// </summary>

    /// <param name="other">接触した際の情報</param>
    void OnTriggerEnter(Collider other)
    {
        //Playerタグ以外の場合は処理を抜けます
        if ((isExcuteOk) && (!Game.gameSwitch[intSwitchNo]) && (other.tag == "Player"))
        {
            // Arming requires NONE_BREAK armour, an unused switch, and the Player tag.
            Game.instance.state = Game.STATE.EVENT;

            //アニメーションを開始
            isEventStart = true;
            // SP is zeroed when the trap fires.
            Game.gSemeraInfo.intSp = 0;
        }
    }

    //アイテムを配置します
    void ItemDitected(Common.typeItemParams insItem)
    {
        // The item is written back to its save slot first, then removed if its AP is 0. Removal
        // shifts later entries down, so they and the equipped weapon are renumbered.
        Game.gSemeraInfo.insEquipArmor.intNowAp = insItem.intNowAp;

        //アイテムをセーブデータに格納
        Game.gSemeraInfo.insGetItems[insItem.intGetIndex] = insItem;

        //もしアプリックが0の場合は
        if (insItem.intNowAp == 0)
        {
            Game.gSemeraInfo.insGetItems.RemoveAt(insItem.intGetIndex);
            //道具の立ち位置の先詰
            for (int cnt = insItem.intGetIndex; cnt < Game.gSemeraInfo.insGetItems.Count; cnt++)
            {
                Common.typeItemParams TmpItem = Game.gSemeraInfo.insGetItems[cnt];
                TmpItem.intGetIndex = cnt;
                Game.gSemeraInfo.insGetItems[cnt] = TmpItem;
            }
            if (Game.gSemeraInfo.insEquipWepon.intGetIndex > insItem.intGetIndex)
            {
                Game.gSemeraInfo.insEquipWepon.intGetIndex--;
            }
        }


    }
}
