/*
 * Counts intBurstColTime down once per Update and turns the Collider off when it reaches zero;
 * until then, each Player that enters the trigger is passed to LaserColiderHit on the parent.
 */
using UnityEngine;

/// <summary>
/// 着地の爆発：intBurstColTimeフレームの間だけ当たり判定があり、
/// 触れたプレイヤーは親（ボス）のLaserColiderHitへ渡す
/// </summary>
public class Burst : MonoBehaviour {

    public int intBurstColTime;     //当たり判定の残りフレーム

    void Update () {
        if (intBurstColTime > 0)
        {
            intBurstColTime--;
        }
        else
        {
            GetComponent<Collider>().enabled = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (intBurstColTime > 0 && other.tag == "Player")
        {
            transform.parent.SendMessage("LaserColiderHit", other);
        }
    }
}
