using UnityEngine;

/// <summary>
/// 攻撃可能なキャラクタークラス.
/// </summary>
public class Attacker : Creture {

	// 死亡判定フラグ
	private bool isDethFlg = false;

	/// <summary>
	/// ダメージ計算処理
	/// </summary>
	/// <param name="EnemyAttackPoint">Enemy attack point.</param>
	/// <param name="MyDefPoint">My def point.</param>
	public void DamejiPoint(int EnemyAttackPoint, int MyDefPoint)
	{
		// Damage never goes below zero, e.g. attack 10, defence 4 gives 6; attack 3, defence 5
		// gives 0.
		int intDmej = EnemyAttackPoint - MyDefPoint;
		if (intDmej < 0) {
			intDmej = 0;
		}
		Debug.Log("Dameji:" + intDmej);
		Hp -= intDmej;
		// Hp stops at zero when the death flag is set.
		if (Hp <= 0) {
			Hp = 0;
			isDethFlg = true;
		}
	}

	/// <summary>
	/// 死亡判定フラグプロパティ
	/// </summary>
	public bool DethFlg {
		get {
			return isDethFlg;
		}
		set {
			isDethFlg = value;
		}
	}

}
