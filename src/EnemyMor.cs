/*
 * Runs a single fixed enemy named "モア" whose defeat plays a scripted event. Start loads the event
 * script by CSV name and builds the Character; Update waits for the death flag, then steps the
 * event each frame until it finishes, after which it grants experience, returns the game to
 * GAMESTART, sets game switch 6 so the sequence never repeats, and disables itself. Damage arrives
 * through EnemyDameji, and entering colliders are sent PlayerDameji.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnemyMor : MonoBehaviour {
    private SpriteRenderer sprMySprite = new SpriteRenderer();
    public int intMHp;
    public int intMSp;
    public int intAtt;
    public int intDef;
    public int intLv;
    public int intExp;
    private Character insCharMor;
    Common.typeCharacterParams typeEnemyChar = new Common.typeCharacterParams();
    public string EventScriptCsvName;
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
    public AudioSource insSeAudio;
    public List<AudioClip> BgmDatas = new List<AudioClip>();
    public List<AudioClip> SeDatas = new List<AudioClip>();
    public Sprite sprMoreDown;
    CapsuleCollider insCapsuleCollider;

	// Use this for initialization
	void Start () {
        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData,BgmDatas,SeDatas);
        // InitMorInfo must fill typeEnemyChar before the Character is built from it.
        InitMorInfo();
        insCharMor = new Character(typeEnemyChar);
        sprMySprite = GetComponent<SpriteRenderer>();
        insCapsuleCollider = GetComponent<CapsuleCollider>();
    }


    /// <summary>
    /// モアの情報を初期化するよ
    /// </summary>
    void InitMorInfo()
    {
        typeEnemyChar.strName = "モア";
        typeEnemyChar.intHp = typeEnemyChar.intMHp = intMHp;
        typeEnemyChar.intSp = typeEnemyChar.intMSp = intMSp;
        typeEnemyChar.intAtt = intAtt;
        typeEnemyChar.intDef = intDef;
        typeEnemyChar.intExp = intExp;
        typeEnemyChar.intLv = intLv;
        
    }

    // Update is called once per frame
    void Update () {

        // Game.gameSwitch[6] marks this defeat as already handled.
        if (insCharMor.DethFlg && !Game.gameSwitch[6])
        {
            sprMySprite.sprite = sprMoreDown;
            Game.instance.state = Game.STATE.EVENT;
            //立ち絵消しーのー（顔のほうが鬱陶しい）
            SpriteRenderer sprCutIn = GameObject.Find("EnemyCutIn").GetComponent<SpriteRenderer>();
            //メッセージを消しーのー
            SpriteRenderer sprMsg = GameObject.Find("EnemyState").GetComponent<SpriteRenderer>();

            insCapsuleCollider.enabled = false;
            sprMsg.sprite = sprCutIn.sprite = null;

            // The cleanup below runs on the frame EventExecute returns false.
            if (!insEventExcuter.EventExecute(true))
            {
                Common.GetExp(insCharMor.Exp, insCharMor.Lv);
                Game.instance.state = Game.STATE.GAMESTART;
                Game.gameSwitch[6] = true;
                enabled = false;
                Common.InitEnemyCutInPos(GameObject.Find("EnemyCutIn").gameObject);
                Common.InitPlayerCutInPos(GameObject.Find("SemeraCutIn").gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Sent to every collider that enters the trigger, with no tag check.
        Common.ResInfos insResInfos = new Common.ResInfos();
        insResInfos.intDamejiPoint = intAtt;
        insResInfos.strName = typeEnemyChar.strName;
        other.SendMessage("PlayerDameji", insResInfos);
    }

    void EnemyDameji(int PlayerAttPoint)
    {
        // Plays SeDatas[0] on every hit; the HP change itself is decided by Character.DamejiPoint.
        insSeAudio.PlayOneShot(SeDatas[0]);
        insCharMor.DamejiPoint(PlayerAttPoint, insCharMor.Def);
    }
}
