using UnityEngine;

public class WallChkker : MonoBehaviour {
    private GameObject Parent;

	// Use this for initialization
	void Start () {
        // Wall notices go to the direct parent, which must handle WallColiderIn and
        // WallColiderExit.
        this.Parent = this.gameObject.transform.parent.gameObject;
	}
	
    /// <summary>
    /// 壁に引っかかった時
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        // Any collider counts as a wall here, including the player.
        this.Parent.SendMessage("WallColiderIn");
    }

    /// <summary>
    /// 壁を触ってない時
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerExit(Collider other)
    {
        this.Parent.SendMessage("WallColiderExit");
    }
}
