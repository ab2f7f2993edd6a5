using UnityEngine;

public class EndingChange : MonoBehaviour {

    /// <summary>
    /// Index into Game.gameSwitch; it must be in range.
    /// </summary>
    public int intEndingChangeGameSwitch;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Checked every frame, so setting the switch anywhere moves to ENDING.
        if (Game.gameSwitch[this.intEndingChangeGameSwitch])
        {
            Application.LoadLevel("ENDING");
        }
	}
}
