/*
 * Shared game definitions and helpers: item, character and AI enums and structs, tuning constants,
 * and static routines that change the player's parameters stored in Game.gSemeraInfo. AddGetItem
 * appends an item and stamps it with its list index. GetExp scales incoming experience by level
 * difference and calls LvUp once the total reaches the threshold. LvUp raises stats and then
 * passes them to the PlayerControl on the object named PlayerChar, so that object must exist
 * whenever a level is gained.
 */
using UnityEngine;
using System.Collections.Generic;

public class Common : MonoBehaviour {

   /// <summary>
   /// Entries follow the order of the first fields of typeItemParams, from strName to the
   /// current-AP field; intId and intGetIndex have no entry.
   /// </summary>
   public enum ITEM_DATA{
      numStrName = 0,
      numStrItemInfo,
      numIntAddMaxHp,
      numIntAddMaxSp,
      numIntMaxAp,
      numIntAddAtt,
      numIntAddDef,
      numIntEtcAdd,
      numStrAttri,
      numIntMoney,
      numIntSPUse,
      numIntAirWay,
      mumIntNowAp,
   }

   public struct typeItemParams{
      public string strName;
      public string strItemInfo;
      public int intAddMaxHp;
      public int intAddMaxSp;
      public int intMaxAp;
      public int intAddAtt;
      public int intAddDef;
      public int intEtcAdd;
      public string strAttri;
      public int intMoney;
      public int intSpUsePoint;
      public int intAirWay;
      public int intNowAp;
      public int intId;
      /// <summary>
      /// Set by AddGetItem to the item's position in insGetItems at the moment it was added.
      /// </summary>
      public int intGetIndex;
   }

   //キャラクター
   public struct typeCharacterParams{
      /// <summary>
      /// Copies of this struct are independent except insGetItems, a list reference that every copy
      /// shares.
      /// </summary>
      public string strName;
      //HP：MaxHP
      public int intMHp;
      public int intHp;
      //スペシャル：MaxSP
      public int intMSp;
      public int intSp;
      //攻撃値
      public int intAtt;
      //防御値
      public int intDef;
      //レベル
      public int intExp;
      public int intLv;
      //アーマー破壊状況
      public int ArmorState;

      //主人公用
      //装備品
      public typeItemParams insEquipWepon;
      public typeItemParams insEquipArmor;
      public int srtCharcterDirection;
      //所持品
      public List<typeItemParams> insGetItems;
   }

   //切り株タイプ
   public struct ResInfos{
      public int intDamejiPoint;
      public string strName;
   }

   public const int MOJI_LENGTH_WAIT = 4;
   public const int ANIME_BASE_LAYER = 0;
   public const float JYURYOKU_ADD_FORCE = -10.0f;
   public const float JUMP_POWER = 0.31f;
   public const float KNOCK_BACK_POWER = 7000.0f;
   public const int KNOCK_BACK_TIME = 10;
   public const int BREAK_KNOCK_BACK_TIME = 101;
   public const float AIR_KNOCK_BACK_POWER = 500.0f;
   /// <summary>
   /// The direction values are distinct bits (1, 2, 4, 8), so several can be combined in one byte
   /// with OR and tested with AND.
   /// </summary>
   public const byte BYTE_LEFT_DIRECTION = 1;
   public const byte BYTE_RIGHT_DIRECTION = 2;
   public const byte BYTE_FRONT_DIRECTION = 4;
   public const byte BYTE_BACK_DIRECTION = 8;
   public const float ENEMY_CUTIN_INIT_XPOS = 1.6f;
   public const float ENEMY_CUTIN_INIT_YPOS = 0.1f;
   public const float ENEMY_CUTIN_INIT_ZPOS = -2.5f;
   public const float ENEMY_CUTIN_INIT_SCALE = 0.25f;
   public const float PLAYER_CUTIN_INIT_XPOS = -1.41f;
   public const float PLAYER_CUTIN_INIT_YPOS = 0.1f;
   public const float PLAYER_CUTIN_INIT_ZPOS = -2.5f;
   public const float PLAYER_CUTIN_INIT_SCALE = 0.22f;
   public const int WEPON_NONE_ID = 0;
   public const int ARMOR_NONE_ID = 1;
   public const int LASER_WAIT_MAX = 700;

   //AI運動パターン
   public enum AI_PATERN{
      NONE = 0,
      HAIKAI_SAYU,
      HAIKAI_JYOUGE,
      HAIKAI_LEFT_DOWN_RIGHT_UP,
      HAIKAI_RIGHT_DOWN_LEFT_UP,
      RANDOM,
      ESCAPE,
      AGENCY,
      FALL_DOWN_MOVE,	//下に逃げて通常の追跡
      FALL_UP_MOVE,	//上に逃げて通常の追跡
      FALL_LEFT_MOVE,	//左に逃げて通常の追跡
      FALL_RIGHT_MOVE,	//右に逃げて通常の追跡
      FALL_HOMING_MOVE,	//移動を交えた吹っ飛び攻撃
      SERCH,	//見えてる方向の左右移動
      ATTACK,	//プレイヤーの攻撃種類に合わせた攻撃
   };

   //AIの向き指示
   public enum AI_SIJI_MUKI{
      NONE = 0,
      LEFT_DOWN,
      DOWN,
      RIGHT_DOWN,
      LEFT,
      NUTORAL,
      RIGHT,
      LEFT_UP,
      UP,
      RIGHT_UP,
      MAX,
   };

   //方向一覧  
   public enum DIRECTION{
      FRONT = 0,
      BACK,
      LEFT,
      RIGHT,
      MAX,
   };

   public enum KNOCKDOWN_PTN{
      NONE = 0,
      NORMAL,
      AIR,
      BREAK,
      BREAK_END,
      DEAD,
      RIVAIVAL_WAIT,	//ライバイバル用やられ番号
   }

   public enum ARMOR_STATE{
      NONE_BREAK = 0,
      HARF_BREAK,
      BREAK,
   }

   public enum BOSS_AI_PATERN{
      NONE = 0,
      MOVE,
      MOVE_AGENT,
      MOVE_ESCAPE,
      MOVE_RANDOM,
      ATTACK_LAESER,
      ATTACK_3WAY,
      ATTACK_HOMING,
      OZ_WARP,
      MOR_ARIALE_REID,	//モアリアル落下
      MAX,
   }

   public enum WEPON_ICON{
      WEPON_NORMAL = 0,
      WEPON_HPITEM,
      WEPON_SPITEM,
      WEPON_AIRWAY,
   }

   //ゲームスイッチ番号（Game.gameSwitchの添字）
   public enum GAME_SWITCH{
      SW_COMPLETE_OZ_EVENT = 10,
      SW_COMPLETE_NOMAL_EVENT_1,
      SW_COMPLETE_NOMAL_EVENT_2,
      SW_COMPLETE_NOMAL_EVENT_3,
      SW_START_BOSS_EVENT_1,
      SW_COMPLETE_BOSS_EVENT_1,
      SW_START_OZ_EVENT_2,
      SW_COMPLETE_OZ_EVENT_2,
   }

   //メニュー効果音の番号
   public enum CURSOL{
      MENU_KIDOU = 0,
      MENU_SELECT,
      MENU_QUIT,
      MENU_ITEM_EQUIP,
   }

   private const int COM_MHP = 11;
   private const int COM_MSP = 6;
   private const int COM_ATT = 2;
   private const int COM_DEF = 2;

   private const int MHP_ADD_GROUS_PAR = 70;
   private const int MSP_ADD_GROUS_PAR = 40;
   private const int ATT_ADD_GROUS_PAR = 40;
   private const int DEF_ADD_GROUS_PAR = 50;

   public static void InitEnemyCutInPos(GameObject sprRend){
      // All three components are overwritten, so the starting world position has no effect; the
      // result is a fixed position relative to the parent.
      Vector3 pos = sprRend.transform.position;
      pos.x = Common.ENEMY_CUTIN_INIT_XPOS;
      pos.y = Common.ENEMY_CUTIN_INIT_YPOS;
      pos.z = Common.ENEMY_CUTIN_INIT_ZPOS;
      sprRend.transform.localPosition = pos;
   }

   public static void InitPlayerCutInPos(GameObject sprRend){
      Vector3 pos = sprRend.transform.position;
      pos.x = Common.PLAYER_CUTIN_INIT_XPOS;
      pos.y = Common.PLAYER_CUTIN_INIT_YPOS;
      pos.z = Common.PLAYER_CUTIN_INIT_ZPOS;
      sprRend.transform.localPosition = pos;
   }

   public static void AddGetItem(Common.typeItemParams GetItem){
      Game.gSemeraInfo.insGetItems.Add(GetItem);
      // typeItemParams is a struct, so the indexer returns a copy; the index is set on the copy
      // and written back, or the stored item would keep its old intGetIndex. For example, adding
      // to a list of 3 items stores it at index 3 with intGetIndex 3.
      typeItemParams getitem = Game.gSemeraInfo.insGetItems[Game.gSemeraInfo.insGetItems.Count - 1];
      getitem.intGetIndex = Game.gSemeraInfo.insGetItems.Count - 1;
      Game.gSemeraInfo.insGetItems[Game.gSemeraInfo.insGetItems.Count - 1] = getitem;
      Debug.Log("アイテム名:割りふられた番号>" + Game.gSemeraInfo.insGetItems[Game.gSemeraInfo.insGetItems.Count - 1].strName + ":" + (Game.gSemeraInfo.insGetItems.Count - 1));
   }

   public static void GetExp(int intExp, int intLv){
      int intPlayerLv = Game.gSemeraInfo.intLv;
      int exp = intExp;
      // Experience is cut only when the player outranks the source: 4 per level of difference,
      // never below 1. Example: player Lv5, source Lv2, intExp 10 gives 10 - 12 = -2, raised to 1.
      if(intPlayerLv > intLv){
         int difLv = intPlayerLv - intLv;
         exp -= difLv * 4;
         if(exp <= 0){
            exp = 1;
         }
      }
      Game.gSemeraInfo.intExp += exp;
      // The total is never reset and the threshold is 100 times the current level, so at Lv3 a
      // level comes at 300. At most one level is gained per call.
      if(Game.gSemeraInfo.intExp >= 100 * Game.gSemeraInfo.intLv){
         LvUp();
      }
   }

   private static void LvUp(){
      
      Game.gSemeraInfo.intLv++;
      Game.gSemeraInfo.intMHp += COM_MHP;
      Game.gSemeraInfo.intMSp += COM_MSP;
      Game.gSemeraInfo.intAtt += COM_ATT;
      Game.gSemeraInfo.intDef += COM_DEF;

      // Each draw truncates a float from 0 to 100 and grants +1 when it is at or above the
      // constant, so the constant is the losing share: about 30% for max HP, 60% for max SP and
      // attack, and 50% for defense.
      int rand = (int)Random.Range(0f, 100f);
      if(MHP_ADD_GROUS_PAR <= rand){
         Game.gSemeraInfo.intMHp += 1;
      }

      rand = (int)Random.Range(0f, 100f);
      if(MSP_ADD_GROUS_PAR <= rand){
         Game.gSemeraInfo.intMSp += 1;
      }

      rand = (int)Random.Range(0f, 100f);
      if(ATT_ADD_GROUS_PAR <= rand){
         Game.gSemeraInfo.intAtt += 1;
      }

      rand = (int)Random.Range(0f, 100f);
      if(DEF_ADD_GROUS_PAR <= rand){
         Game.gSemeraInfo.intDef += 1; 
      }
      // The stats are updated before this lookup, so SetLvParam receives the new values.
      PlayerControl player = GameObject.Find("PlayerChar").gameObject.GetComponent<PlayerControl>();
      player.SetLvParam(Game.gSemeraInfo);
      player.LvUpEffect();
   }
}
