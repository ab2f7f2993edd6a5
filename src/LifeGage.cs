using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen-space health bar that follows this object's world position.
/// </summary>
public class LifeGage : MonoBehaviour 
{
    public Slider meterPrepab;  //Slider 型のプレハブ
    public Vector2 offSet;      //ゲージの出現座標をオフセットします

    Slider meter;  //Slider の参照

    // Use this for initialization
    void Start () 
    {
        //自身を親にして配置
        this.meter = Instantiate(meterPrepab);
        // Requires a Canvas object in the scene to parent the bar to.
        this.meter.transform.SetParent(
            GameObject.Find("Canvas").transform //キャンバス（親）のTransform
        );
    }

    // Update is called once per frame
    void Update()
    {
        this.meter.transform.position = Camera.main.WorldToScreenPoint(transform.position) + new Vector3(offSet.x, offSet.y);
        // A fraction from 0 to 1. Example: 30/120 gives 0.25. If intMHp is 0 the float division
        // yields NaN or infinity.
        meter.value = (float)Game.gSemeraInfo.intHp / (float)Game.gSemeraInfo.intMHp;
    }
}
