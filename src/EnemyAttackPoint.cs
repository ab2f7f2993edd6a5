/*
 * Damages the player from a child hitbox of an Enemy and sends chasing enemies back toward their
 * spawn point afterwards.
 */
using UnityEngine;

public class EnemyAttackPoint : MonoBehaviour {
    Enemy insEnemyInfo;
	// Use this for initialization
	void Start () {
        // Looks up Enemy on the hierarchy root, so that component must sit on the topmost object.
        insEnemyInfo = transform.root.GetComponent<Enemy>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Common.ResInfos insResInfos;
            insResInfos = new Common.ResInfos();
            insResInfos.intDamejiPoint = insEnemyInfo.intEnemyAtt;
            insResInfos.strName = insEnemyInfo.strEnemyName;
            // Delivered by SendMessage, so the player object needs a PlayerDameji method taking
            // Common.ResInfos.
            other.SendMessage("PlayerDameji",insResInfos);
            // Either the base or the switched pattern being a chasing one starts the retreat
            // handled in Enemy.
            if (insEnemyInfo.intAIMovePatern == (int)Common.AI_PATERN.AGENCY || insEnemyInfo.intAIMovePatern == (int)Common.AI_PATERN.FALL_HOMING_MOVE || insEnemyInfo.intChangedSerchEyeAIPatern == (int)Common.AI_PATERN.AGENCY || insEnemyInfo.intChangedSerchEyeAIPatern == (int)Common.AI_PATERN.FALL_HOMING_MOVE)
            {
                insEnemyInfo.isAiReverceChange = true;
            }
        }
    }
}
