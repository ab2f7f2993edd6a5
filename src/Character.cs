using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤー用キャラクター.
/// </summary>
public class Character : Attacker {

	// MP
	private int intMSp;
	// SP
	private int intSp;
	// 攻撃力
	private int intAtt;
	// 防御力
	private int intDef;
	// 現在の経験値
	private int intExp;
	// キャラクターレベル
	private int intLv;
	// 地上にいるフラグ
	private bool isGround = true;
	// アーマー状態
	private int intArmorStatus = 0;
	// 向きの値(-1=左,1=右)
	private int intDirection;
	// 装備中の武器
	private Common.typeItemParams insWeponItem;
	// 装備中のアーマー
	private Common.typeItemParams insArmorItem;
	// 取得したアイテムのリスト
	private List<Common.typeItemParams> lstGetItem = new List<Common.typeItemParams>();

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="typeChar">Type char.</param>
	public Character(Common.typeCharacterParams typeChar)
	{
		MHp = typeChar.intMHp;
		Hp = typeChar.intHp;
		// MSp must be set before Sp, because the Sp setter caps against the current maximum, which
		// would still be zero.
		MSp = typeChar.intMSp;
		Sp = typeChar.intSp;
		Att = typeChar.intAtt;
		Def = typeChar.intDef;
		Exp = typeChar.intExp;
		Lv = typeChar.intLv;
		ArmorState = typeChar.ArmorState;
		WeponEquip = typeChar.insEquipWepon;
		ArmorEquip = typeChar.insEquipArmor;
		// The list itself is kept, not copied, so later changes also show in typeChar.insGetItems.
		GetItems = typeChar.insGetItems;
	}

	/// <summary>
	/// MP
	/// </summary>
	public int MSp {
		get {
			return intMSp;
		}
		set {
			intMSp = value;
		}
	}

	/// <summary>
	/// SPプロパティ
	/// </summary>
	public int Sp {
		get {
			return intSp;
		}
		set {
			// Values at or above MSp store MSp, e.g. with MSp 50, 60 stores 50 and 30 stores 30;
			// values below zero are kept.
			if (value < intMSp) {
				intSp = value;
			} else {
				intSp = intMSp;
			}
		}
	}

	/// <summary>
	/// アタックプロパティ
	/// </summary>
	public int Att {
		get {
			return intAtt;
		}
		set {
			intAtt = value;
		}
	}

	/// <summary>
	/// ディフェンスプロパティ
	/// </summary>
	public int Def {
		get {
			return intDef;
		}
		set {
			intDef = value;
		}
	}

	/// <summary>
	/// 経験値プロパティ
	/// </summary>
	public int Exp {
		get {
			return intExp;
		}
		set {
			intExp = value;
		}
	}

	/// <summary>
	/// レベルプロパティ
	/// </summary>
	public int Lv {
		get {
			return intLv;
		}
		set {
			intLv = value;
		}
	}

	/// <summary>
	/// 地上フラグプロパティ
	/// </summary>
	public bool GroundFlg {
		get {
			return isGround;
		}
		set {
			isGround = value;
		}
	}

	/// <summary>
	/// アーマー状態プロパティ
	/// </summary>
	public int ArmorState {
		get {
			return intArmorStatus;
		}
		set {
			intArmorStatus = value;
		}
	}

	/// <summary>
	/// 武器装備プロパティ
	/// </summary>
	public Common.typeItemParams WeponEquip {
		get {
			return insWeponItem;
		}
		set {
			insWeponItem = value;
		}
	}

	/// <summary>
	///　アーマー装備プロパティ
	/// </summary>
	public Common.typeItemParams ArmorEquip {
		get {
			return insArmorItem;
		}
		set {
			insArmorItem = value;
		}
	}

	/// <summary>
	/// 取得アイテムプロパティ
	/// </summary>
	public List<Common.typeItemParams> GetItems {
		get {
			return lstGetItem;
		}
		set {
			// This replaces the list reference, so items gathered in the old list are not carried
			// over.
			lstGetItem = value;
		}
	}

	/// <summary>
	/// 向きの値プロパティ
	/// </summary>
	public int Direction {
		get {
			return intDirection;
		}
		set {
			intDirection = value;
		}
	}
}
