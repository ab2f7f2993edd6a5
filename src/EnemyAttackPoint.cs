using UnityEngine;

public class EnemyAttackPoint : MonoBehaviour {
    Enemy insEnemyInfo;
	// Use this for initialization
	void Start () {
        // The Enemy is taken from the root of the hierarchy, so this box must sit under the
        // enemy's top object.
        insEnemyInfo = transform.root.GetComponent<Enemy>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Common.ResInfos test;
            test = new Common.ResInfos();
            test.intDamejiPoint = insEnemyInfo.intEnemyAtt;
            test.strName = insEnemyInfo.strEnemyName;
            other.SendMessage("PlayerDameji",test);
            // The chasing patterns (7 and homing 12) back off to their start after touching the
            // hero.
            if (insEnemyInfo.intAIMovePatern == 7 || insEnemyInfo.intAIMovePatern == 12 || insEnemyInfo.intChangedSerchEyeAIPatern == 7 || insEnemyInfo.intChangedSerchEyeAIPatern == 12)
            {
                insEnemyInfo.isAiReverceChange = true;
            }
        }
    }
}
