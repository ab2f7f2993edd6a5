/*
 * Deals boss contact damage: when an object tagged Player enters this trigger, it sends
 * PlayerDameji carrying the boss's name and attack.
 */
using UnityEngine;

public class BossAttackPoint : MonoBehaviour {
	private BossEnemy cBossEnemy;

	// Use this for initialization
	void Start () {
		// BossEnemy is read from the hierarchy root, so this hitbox must sit under the boss.
		cBossEnemy = transform.root.GetComponent<BossEnemy>();
	}

	void OnTriggerEnter(Collider other)
	{
		//プレイヤー当たり判定
		if (other.tag == "Player")
		{
            //自機にダメージ
            Common.ResInfos insResInfos;
            insResInfos = new Common.ResInfos();
            // Damage is the boss's base attack plus the bonus of its equipped item.
            insResInfos.intDamejiPoint = cBossEnemy.intEnemyAtt + Game.ItemList[cBossEnemy.intEquipWeponNo].intAddAtt;
            insResInfos.strName        = cBossEnemy.strEnemyName;
            other.SendMessage("PlayerDameji", insResInfos);
		}
	}
}
