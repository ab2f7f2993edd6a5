using UnityEngine;
using UnityEngine.UI;

public class SpDisp : MonoBehaviour 
{
	private Text SpText;

	// Use this for initialization
	void Start () {
		SpText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The values are right-aligned in four characters each, such as "  25/  100".
		SpText.text = string.Format("{0,4}/ {1,4}",Game.gSemeraInfo.intSp , Game.gSemeraInfo.intMSp);;
	}
}
