/*
 * The title and the opening run as two scenes in one process: Host.Clear between them drops every
 * title object, while the static fields on Game keep their values. The loop sees each message
 * because BuildOpening returns the Text on the "MessageText" object, which DispMsg finds by name
 * and writes into.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// エンジン側の仕事だけをする起動例：タイトル画面を組み、New Game を二度クリックし、
/// "OpEvent" を求められたらオープニングを組んで Z で文章を送り、"Floor1" を求められたら止まる。
/// </summary>
public static class Program {

    public static void Main()
    {
        BuildTitle();
        // New Game の文字の上（カメラの正面が画面の中央）
        Vector3 vec3NewGame = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        for (int i = 0; i < 60 && Host.loadedLevel != "OpEvent"; i++)
        {
            // Frame 0 has already run every Start before the first click, and Host keeps each
            // click for one Step only.
            if (i == 10 || i == 20)
            {
                Host.Click(vec3NewGame);
            }
            Host.Step();
        }
        if (Host.loadedLevel != "OpEvent")
        {
            System.Console.WriteLine("タイトルが OpEvent を求めなかった");
            return;
        }

        // Clear also resets loadedLevel to null, so the loop below does not start with the old
        // "OpEvent" value.
        Host.Clear();
        Text insMessage = BuildOpening();
        string strShown = "";
        for (int i = 0; i < 3000 && Host.loadedLevel != "Floor1"; i++)
        {
            if (insMessage.text != strShown)
            {
                strShown = insMessage.text;
                System.Console.WriteLine("[メッセージ] " + strShown.Replace("\n", " / "));
            }
            else if (strShown != "" && i % 30 == 0)
            {
                // This is reached only while a non-empty message is unchanged, and only on frames
                // divisible by 30, such as 30, 60 and 90.
                Host.Press(KeyCode.Z);
            }
            Host.Step();
            // Releasing after every Step keeps each press to a single frame of GetKey.
            Host.Release(KeyCode.Z);
        }
        System.Console.WriteLine("求められた次のシーン: " + Host.loadedLevel);
    }

    // タイトル：メインカメラ、InitGames と MenuClick の物、UI/NewGame と UI/Exit の文字
    private static void BuildTitle()
    {
        GameObject insCamera = new GameObject("Main Camera");
        insCamera.tag = "MainCamera";
        insCamera.AddComponent<Camera>();
        insCamera.transform.position = new Vector3(0, 0, -10);

        GameObject insTitle = new GameObject("Title");
        insTitle.AddComponent<InitGames>().ItemScriptCsvName = "ItemData";
        insTitle.AddComponent<AudioSource>();
        insTitle.AddComponent<MenuClick>().sound = new AudioClip();

        GameObject insUI = new GameObject("UI");
        BuildLabel(insUI, "NewGame", new Vector3(0, 0, 0));
        BuildLabel(insUI, "Exit", new Vector3(0, -2, 0));
    }

    private static void BuildLabel(GameObject insUI, string strName, Vector3 vec3Pos)
    {
        GameObject insLabel = new GameObject(strName);
        insLabel.tag = strName;
        insLabel.transform.SetParent(insUI.transform);
        insLabel.transform.position = vec3Pos;
        insLabel.transform.localScale = new Vector3(4, 1, 1);
        insLabel.AddComponent<Text>().text = strName;
        insLabel.AddComponent<BoxCollider>();
    }

    // オープニング：Game、主人公の初期値、OPEvent、フェード用スプライト、DispMsg の二つの文字
    private static Text BuildOpening()
    {
        new GameObject("Game").AddComponent<Game>();

        PlayerInitInfoSet insInit = new GameObject("PlayerInit").AddComponent<PlayerInitInfoSet>();
        insInit.strCharMame = "セメラ";
        insInit.intDefaultHp = 30;
        insInit.intDefaultSp = 10;
        insInit.intDefaultAttack = 5;
        insInit.intDefaultDeffence = 3;
        insInit.intDefaultLv = 1;
        insInit.intDefaultExp = 0;

        GameObject insOp = new GameObject("OPEvent");
        insOp.AddComponent<AudioSource>();
        OPEvent insEvent = insOp.AddComponent<OPEvent>();
        insEvent.EventScriptCsvName = "OpEvent";
        insEvent.sound = new AudioClip();

        new GameObject("FeadeSprite").AddComponent<SpriteRenderer>();
        new GameObject("SkipNaviText").AddComponent<Text>();
        return new GameObject("MessageText").AddComponent<Text>();
    }
}
