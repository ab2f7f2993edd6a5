/*
 * Drives one shock wave, counted in frames. While the state is GAMESTART the object moves by its
 * speeds each frame. At count 6 it plays its sound. At count 10 its colliders switch on. From 11
 * to 15 the colliders are off and the particle alpha fades. After 15 the object destroys itself.
 * Enemies it touches get a fixed damage message.
 */
using UnityEngine;

public class PlayerAttackShock : MonoBehaviour 
{
    //剣を触ったときの処理

    public int intDamejiPoint;
    public float fMoveSpeedX;
    public float fMoveSpeedZ;

    /// <summary>
    /// These are frame counts, not seconds. intEffectCnt rises by one for each Update that runs in
    /// GAMESTART.
    /// </summary>
    private const int EFFECT_DERAY_TIME = 6;
    private const int EFFECT_COLIDER_TIME = 10;
    private const int EFFECT_FEADE_OUT_TIME = 15;

    private ParticleSystem insParLine;
    private BoxCollider insBoxCol;
    private SphereCollider insSphCol;
    private int intEffectCnt;

    private AudioSource insAudio;

	// Use this for initialization
	void Start () 
    {
        insParLine = this.transform.FindChild("parline1_add").GetComponent<ParticleSystem>();
        Color insColor = insParLine.startColor;
        // Alpha starts at 1, so the five 0.2 steps at counts 11 to 15 bring it to about 0.
        insColor.a = 1.0f;
        insParLine.startColor = insColor;

        insAudio = this.GetComponent<AudioSource>();

        insBoxCol = this.GetComponent<BoxCollider>();
        insSphCol = this.GetComponent<SphereCollider>();

        // Nothing is hit until the count reaches EFFECT_COLIDER_TIME.
        insBoxCol.enabled = false;
        insSphCol.enabled = false;
      
            
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        //ゲームがスタートしていない場合は処理を抜ける
        if (Game.instance.state != Game.STATE.GAMESTART) { return; }

        // Movement is scaled by deltaTime, while the timeline below counts frames. Both halt while
        // the state is not GAMESTART.
        Vector3 insSetPos = this.transform.position;
        insSetPos.x += fMoveSpeedX * Time.deltaTime;
        insSetPos.z += fMoveSpeedZ * Time.deltaTime;
        this.transform.position = insSetPos;

        //エフェクト最大時間以下
        if (EFFECT_FEADE_OUT_TIME >= intEffectCnt)
        {

            Color insColor = insParLine.startColor;

            // Only one branch runs per count. The colliders are on from the Update at count 10
            // until the Update at count 11.
            if (intEffectCnt == EFFECT_DERAY_TIME) 
            { 
                insAudio.Play(); 
            }
            else if (intEffectCnt == EFFECT_COLIDER_TIME)
            {
                 insBoxCol.enabled = true;
                 insSphCol.enabled = true;
            }
            else if(EFFECT_COLIDER_TIME < intEffectCnt)
            {
                insBoxCol.enabled = false;
                insSphCol.enabled = false;

                 insColor.a -= 0.2f;
            }

            insParLine.startColor = insColor;

            intEffectCnt++;
        }
        else
        {
            // The object is destroyed on the 17th counted Update, when the count is 16.
            Destroy(this.gameObject);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Only objects tagged Enemy are damaged, by the fixed inspector value intDamejiPoint.
        if (other.tag == "Enemy")
        {
            other.SendMessage("EnemyDameji", intDamejiPoint);
        }
      

    }
}
