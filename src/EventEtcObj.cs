using UnityEngine;

public class EventEtcObj : MonoBehaviour {

    public bool isFry = true;

	// Use this for initialization
	void Start () {
        // Places this object at the spot stored when the event scene was entered.
        Vector3 ObjPos = transform.position;
        ObjPos.x = Game.vec3EventUsePos.x;
        if(isFry){
            // Flying objects use a fixed height of 6 instead of the stored height.
            ObjPos.y = 6.0f;
        }else{
            ObjPos.y = Game.vec3EventUsePos.y;
        }
        ObjPos.z = Game.vec3EventUsePos.z;
        transform.position = ObjPos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
