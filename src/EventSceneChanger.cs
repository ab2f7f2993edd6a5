/*
 * Loads strNextSceneName when a collider enters the trigger, storing its position in
 * Game.vec3EventUsePos first; once the given game switch is on, the object destroys itself in
 * Start.
 */
using UnityEngine;

public class EventSceneChanger : MonoBehaviour
{
    public string strNextSceneName;
    public int intEventOffGameSwitch;
    // Use this for initialization
    void Start()
    {
        if (Game.gameSwitch[intEventOffGameSwitch] == true)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if(Game.gameSwitch[intEventOffGameSwitch] == false){
			Game.vec3EventUsePos = other.transform.position;
            Application.LoadLevel(strNextSceneName);
        }
    }
}
