/*
 * Plays an event script in a scene reached from a trigger. Start places the object at the stored x
 * and z of Game.vec3EventUsePos at height 0.25. It then builds the executor with character audio,
 * sprites and effect prefabs, and picks a facing sprite from the player's direction. Update steps
 * the script each frame; when it ends, the chosen game switch is set and the next scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventScenePlayer : MonoBehaviour
{
    public string EventScriptCsvName;
    public int intGameSwituchNo;
    public List<Sprite> insSprites = new List<Sprite>();
    public List<Sprite> insMukiSprites = new List<Sprite>();
    public string strNextSceneName;

    public List<AudioClip> CharBgmDatas = new List<AudioClip>();
    public List<AudioClip> CharSeDatas = new List<AudioClip>();
    public List<GameObject> lstEffPrepab = new List<GameObject>();

    private EventReder insEventReader;
    private EventExcuter insEventExcuter;
    private SpriteRenderer sprRend;

    // Use this for initialization
    void Start()
    {
        sprRend = this.transform.GetComponent<SpriteRenderer>();
        this.transform.position = new Vector3(Game.vec3EventUsePos.x, 0.25f, Game.vec3EventUsePos.z);

        insEventReader = new EventReder(EventScriptCsvName);
        insEventExcuter = new EventExcuter(insEventReader.GetTypeCsvData, CharBgmDatas, CharSeDatas, insSprites, lstEffPrepab);

        this.PlayerMukiSet();
    }

    // Update is called once per frame
    void Update()
    {
        if (!insEventExcuter.EventExecute())
        {
            // Setting the switch before loading lets an EventSceneChanger with the same switch
            // number destroy itself when its scene is loaded again.
            Game.gameSwitch[intGameSwituchNo] = true;
            Application.LoadLevel(strNextSceneName);
        }
    }

    /// <summary>
    /// プレイヤーの向くムキ
    /// </summary>
    private void PlayerMukiSet()
    {

        // insMukiSprites must hold four entries ordered front, left, right, back; facing 1 uses
        // index 3.
        switch (Game.gSemeraInfo.srtCharcterDirection)
        {
            case (int)Common.DIRECTION.FRONT:
                sprRend.sprite = this.insMukiSprites[0];
                break;
            case (int)Common.DIRECTION.BACK:
                sprRend.sprite = this.insMukiSprites[3];
                break;
            case (int)Common.DIRECTION.LEFT:
                sprRend.sprite = this.insMukiSprites[1];
                break;
            case (int)Common.DIRECTION.RIGHT:
                sprRend.sprite = this.insMukiSprites[2];
                break;
            // Any other direction value leaves the renderer's existing sprite unchanged.
            default:
                break;
        }

    }
}
