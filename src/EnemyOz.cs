/*
 * Drives an enemy whose stats are copied from the Inspector in Start and wrapped in a Character
 * record. Contact through the trigger sends PlayerDameji to the other collider. EnemyDameji takes
 * the player's attack value, plays the first SE clip and applies damage to that record. Once the
 * record reports death, Update swaps in the down sprite, puts the game in EVENT state, disables
 * the capsule collider and steps the event script each frame, loading ENDING when it ends.
 */
using UnityEngine;


/**
 * 暫定オズ
 * */
public class EnemyOz : MonoBehaviour
{
    /// <summary>
    /// Inspector stats copied into the character record by InitOzInfo; intAtt is also sent, with
    /// Oz's name, to whatever enters the trigger.
    /// </summary>
    public int intMHp;
    public int intMSp;
    public int intAtt;
    public int intDef;
    public int intLv;
    public int intExp;
    public string EventScriptCsvName;

    public AudioSource insBgmAudio;
    public AudioSource insSeAudio;
    public Sprite sprOzDown;

    public System.Collections.Generic.List<AudioClip> BgmDatas = new System.Collections.Generic.List<AudioClip>();
    public System.Collections.Generic.List<AudioClip> SeDatas = new System.Collections.Generic.List<AudioClip>();
    private SpriteRenderer sprMySprite = new SpriteRenderer();
    private Common.typeCharacterParams typeEnemyChar = new Common.typeCharacterParams();
    private Character insCharOz;
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
    private CapsuleCollider insCapsuleCollider;

   
    #region メンバメソッド

    void Start()
    {
        // The executor is built from the reader's parsed data, so the reader has to be created
        // first.
        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData, BgmDatas, SeDatas);
        // InitOzInfo fills typeEnemyChar before the Character is built from it; in the other order
        // the Character would be built from the default record.
        this.InitOzInfo();
        insCharOz = new Character(this.typeEnemyChar);
        this.sprMySprite = this.GetComponent<SpriteRenderer>();
        this.insCapsuleCollider = this.GetComponent<CapsuleCollider>();
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        // The death branch reruns every frame, so the sprite, state and collider are set again on
        // each frame until the scene changes.
        if (this.insCharOz.DethFlg)
        {
            this.sprMySprite.sprite = this.sprOzDown;
            Game.instance.state = Game.STATE.EVENT;
            this.insCapsuleCollider.enabled = false;

            if (!this.insEventExcuter.EventExecute())
            {
                Application.LoadLevel("ENDING");
            }
        }
    }

    /// <summary>
    /// オズの初期情報
    /// </summary>
    private void InitOzInfo()
    {
        this.typeEnemyChar.strName = "オズ";
        // Current HP and SP start equal to their maxima.
        this.typeEnemyChar.intHp = this.typeEnemyChar.intMHp = this.intMHp;
        this.typeEnemyChar.intSp = this.typeEnemyChar.intMSp = this.intMSp;
        this.typeEnemyChar.intAtt = this.intAtt;
        this.typeEnemyChar.intDef = this.intDef;
        this.typeEnemyChar.intExp = this.intExp;
        this.typeEnemyChar.intLv = this.intLv;
    }

    /// <summary>
    /// オズ敵、プレイヤーの当たり判定ロジック
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        // No tag check here: any collider entering the trigger gets PlayerDameji.
        Common.ResInfos insResInfos = new Common.ResInfos();
        insResInfos.intDamejiPoint = this.intAtt;
        insResInfos.strName = this.typeEnemyChar.strName;
        other.SendMessage("PlayerDameji", insResInfos);
    }

    /// <summary>
    /// オズ敵、ダメージ計算
    /// </summary>
    /// <param name="PlayerAttPoint"></param>
    private void EnemyDameji(int PlayerAttPoint)
    {
        this.insSeAudio.PlayOneShot(this.SeDatas[0]);
        // The record's own Def is passed along with the attack value to the damage calculation.
        this.insCharOz.DamejiPoint(PlayerAttPoint, this.insCharOz.Def);
    }
    #endregion
}
