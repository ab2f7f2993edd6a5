/*
 * When the player enters this trigger and the root Enemy's isSerchEye is set, sends SetChangeAI to
 * that Enemy.
 */
using UnityEngine;

public class SerchEye : MonoBehaviour {
    private Enemy insEnemyInfo;
	
	// Use this for initialization
	void Start () {
        insEnemyInfo = this.transform.root.GetComponent<Enemy>();
	}
	
    void OnTriggerEnter(Collider other)
    {
        if (this.insEnemyInfo.isSerchEye && other.tag == "Player")
        {
            this.insEnemyInfo.SendMessage("SetChangeAI");
        }
    }
}
