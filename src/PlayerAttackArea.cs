/*
 * Damages whatever enters the attack trigger. The amount is the player's base attack plus the
 * equipped weapon's bonus, sent as the EnemyDameji message.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerAttackArea : MonoBehaviour {

    public AudioSource insSeAudio;

    //SEデータ格納リスト
    public List<AudioClip> SeDatas = new List<AudioClip>();


    void OnTriggerEnter(Collider other)
    {
        Debug.Log("攻撃！");
        // SendMessage uses RequireReceiver by default, so a target without EnemyDameji logs an
        // error.
        other.SendMessage("EnemyDameji", Game.gSemeraInfo.intAtt + Game.gSemeraInfo.insEquipWepon.intAddAtt);


    }
}
