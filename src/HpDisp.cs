using UnityEngine;
using UnityEngine.UI;

public class HpDisp : MonoBehaviour 
{
	private Text HpText;
	
	// Use this for initialization
	void Start () {
		HpText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The values are right-aligned in four characters each, such as "  25/  100".
		HpText.text = string.Format("{0,4}/ {1,4}",Game.gSemeraInfo.intHp , Game.gSemeraInfo.intMHp);;
	}
}
