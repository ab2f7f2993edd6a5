/*
 * Forwards a hit on the player from this trigger, sending PlayerDameji with the attack value and
 * name read from the OzEnemyEx on the root object.
 */
using UnityEngine;

public class OzAttackPoint : MonoBehaviour {
    private OzEnemyEx insEnemy;  

	// Use this for initialization
	void Start () {
        insEnemy = this.transform.root.GetComponent<OzEnemyEx>();
	}

    /// <summary>
    /// オズ、プレイヤーとHITしたとき
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Common.ResInfos typeMesageParam = new Common.ResInfos();
            typeMesageParam.intDamejiPoint = insEnemy.intEnemyAtt;
            typeMesageParam.strName = insEnemy.strEnemyName;
            other.SendMessage("PlayerDameji", typeMesageParam);
        }
    }
}
