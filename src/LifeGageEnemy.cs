/*
 * Spawns a slider under the scene's Canvas and, each frame, moves it to this object's screen
 * position plus offSet, so the gauge follows the object on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeGageEnemy : MonoBehaviour
{
    public Slider meterPrepab;
    public Vector2 offSet;

    private GameObject player;
        private Slider meter;
    
    #region メンバーメソッド

    // Use this for initialization
    void Start()
    {
        this.meter = Instantiate(this.meterPrepab);
        this.meter.transform.SetParent(GameObject.Find("Canvas").transform);

        this.player = GameObject.Find("PlayerChar");


    }

    // Update is called once per frame
    void Update()
    {
        // WorldToScreenPoint gives pixel coordinates, so offSet is measured in screen pixels.
        this.meter.transform.position = Camera.main.WorldToScreenPoint(this.transform.position) + new Vector3(this.offSet.x, this.offSet.y);
        this.meter.value = 0.5f;
    }
    #endregion
}
