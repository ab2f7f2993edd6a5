/*
 * Runs the event script named in the Inspector, using the given BGM and SE clips, then moves on to
 * the StaffRoll scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndingScene2 : MonoBehaviour
{
    public string EventScriptCsvName;
    public List<AudioClip> BgmDatas = new List<AudioClip>();
    public List<AudioClip> SeDatas = new List<AudioClip>();
    private GameObject insMoveObject;
    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
	// Use this for initialization

	void Start () {
        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData, BgmDatas, SeDatas);
	}

	// Update is called once per frame
	void Update () {
        // EventExecute is called once per frame, and a false result is taken as the end of the
        // script, which triggers the scene load.
        if (!insEventExcuter.EventExecute())
        {
	   	    Application.LoadLevel("StaffRoll");
	    }
	}
}
