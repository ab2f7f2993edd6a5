/*
 * Controls a floor enemy whose stats come from the Inspector and which runs a one-time event
 * partway through the fight. Start builds the event reader and executor, wraps the Inspector stats
 * in a Character, and looks up the OzState and OzCutIn sprite renderers by name. Update watches
 * the player record in Game.gSemeraInfo. While game switch 1 is off, the armour is broken and HP
 * is down to a quarter of maximum, it switches the game into EVENT state and steps the script. It
 * then restores GAMESTART and sets switch 1 so the event does not repeat.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyOz_floor1 : MonoBehaviour
{
    public int intMHp;
    public int intMSp;
    public int intAtt;
    public int intDef;
    public int intLv;
    public int intExp;
    public string EventScriptCsvName;

    public AudioSource insSeAudio;

    public List<AudioClip> BgmDatas = new List<AudioClip>();
    public List<AudioClip> SeDatas = new List<AudioClip>();
    private SpriteRenderer sprMySprite    = new SpriteRenderer();
    private SpriteRenderer wrkSpr2        = new SpriteRenderer();
    private SpriteRenderer wrkSpr1        = new SpriteRenderer();
    private Common.typeCharacterParams typeEnemyChar = new Common.typeCharacterParams();
    private Character insCharOz;
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
    private CapsuleCollider insCapsuleCollider;
    private AudioSource insDanmatuSe;

    #region メンバメソッド

    void Start()
    {
        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData, BgmDatas, SeDatas);
        this.InitOzInfo();
        insCharOz = new Character(this.typeEnemyChar);
        this.sprMySprite = this.GetComponent<SpriteRenderer>();
        this.insCapsuleCollider = this.GetComponent<CapsuleCollider>();
        // Both named objects must exist when Start runs, since Find returns null otherwise and
        // GetComponent on it would throw.
        this.wrkSpr2 = GameObject.Find("OzState").GetComponent<SpriteRenderer>();
        this.wrkSpr1 = GameObject.Find("OzCutIn").GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        // Worked example: with intMHp 100, 100 / 4 is 25 by integer division, so the event fires
        // once intHp is 25 or less.
        if (Game.gameSwitch[1] == false && Game.gSemeraInfo.ArmorState == (int)Common.ARMOR_STATE.BREAK && Game.gSemeraInfo.intMHp / 4 >= Game.gSemeraInfo.intHp)
        {
            // Only GAMESTART is promoted to EVENT; in any other state the event waits.
            if (Game.instance.state == Game.STATE.GAMESTART)
            {
                Game.instance.state = Game.STATE.EVENT;
            }
            if (Game.instance.state == Game.STATE.EVENT)
            {
                // The OzState sprite is cleared every frame while the script plays.
                this.wrkSpr2.sprite = null;
                if (!insEventExcuter.EventExecute())
                {
                    this.wrkSpr1.sprite = this.wrkSpr2.sprite = null;
                    Game.instance.state = Game.STATE.GAMESTART;
                    Game.gameSwitch[1] = true;
                }
            }
        }
    }

    /// <summary>
    /// オズの初期情報
    /// </summary>
    private void InitOzInfo()
    {
        this.typeEnemyChar.strName = "オズ";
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
        if (other.CompareTag("Player"))
        {
            Common.ResInfos insResInfos = new Common.ResInfos();
            insResInfos.intDamejiPoint = this.intAtt;
            insResInfos.strName = this.typeEnemyChar.strName;
            other.SendMessage("PlayerDameji", insResInfos);
        }
    }

    /// <summary>
    /// オズ敵、ダメージ計算
    /// </summary>
    /// <param name="PlayerAttPoint"></param>
    private void EnemyDameji(int PlayerAttPoint)
    {
        this.insSeAudio.PlayOneShot(this.SeDatas[0]);
        this.insCharOz.DamejiPoint(PlayerAttPoint, this.insCharOz.Def);
    }
    #endregion
}
