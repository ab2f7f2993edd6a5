/*
 * Drives the event system through a frame-stepping host. Each test builds the named objects an
 * event script works on, attaches a scene component or an EventExcuter with a CSV script name,
 * then advances frames with Host.Step and checks text, colours, positions, switches and
 * Host.loadedLevel. The constructor and Window share the three fields below, so every test has a
 * message text, a skip hint and a transparent cover to inspect. Tests that call Host.Clear partway
 * through call Window again to rebuild them. RunToEnd drives an executer directly, one row per
 * frame, and counts the frames it takes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// イベントの仕事：イベント命令、別の場面で終わる場面、イベント場面
/// </summary>
public class EventTests {

    /// <summary>
    /// These are rebuilt by Window after each Clear, and the tests read them to see what the
    /// running script shows.
    /// </summary>
    private Text insMessage;
    private Text insNavi;
    private SpriteRenderer insCover;

    public EventTests()
    {
        // Clearing first keeps objects, keys and the loaded level from the previous test out of
        // this one, and Window then recreates the window objects.
        Host.Clear();
        Window();
    }

    // メッセージ窓、スキップのヒント、白い覆い（消えた状態）
    private void Window()
    {
        insCover = new GameObject("FeadeSprite").AddComponent<SpriteRenderer>();
        // Color.clear has alpha 0, so a fade to white later shows up as a change of colour the
        // test can assert.
        insCover.color = Color.clear;
        insNavi = new GameObject("SkipNaviText").AddComponent<Text>();
        insMessage = new GameObject("MessageText").AddComponent<Text>();
    }

    [Fact]
    public void ATextRowWaitsLengthQuartersOfASecondAndZGoesOnAtOnce()
    {
        // Fin runs the EvText script; the first Step shows the first row and turns the skip hint
        // on.
        new GameObject("Fin").AddComponent<Fin>().EventScriptCsvName = "EvText";
        string strFirst = "あいうえおかきく";

        Host.Step();
        Assert.Equal(strFirst, insMessage.text);
        Assert.Equal("　Xでスキップ　", insNavi.text);
        Assert.True(insNavi.enabled);
        // strFirst has 8 characters, so 8 / 4 * 60 = 120 frames, a quarter second per character at
        // 60 frames a second. After exactly that wait the row is still shown, and one more Step
        // moves to the next row.
        Host.Step(strFirst.Length / 4 * 60);
        Assert.Equal(strFirst, insMessage.text);
        Host.Step();
        Assert.Equal("セメラ：\nはい", insMessage.text);

        // Z ends the script: the next Step empties the message and hides the hint, but Title is
        // only requested one Step later.
        Host.Press(KeyCode.Z);
        Host.Step();
        Assert.Equal("", insMessage.text);
        Assert.False(insNavi.enabled);
        Assert.Null(Host.loadedLevel);
        Host.Step();
        Assert.Equal("Title", Host.loadedLevel);
    }

    /// <summary>
    /// Places the hero at (1, 2, 3) and starts Ending on EvMove. It returns the renderer so tests
    /// can read flipX and enabled; the Animator exposes the Walk state.
    /// </summary>
    private static SpriteRenderer Hero()
    {
        GameObject insHero = new GameObject("Hero");
        insHero.transform.position = new Vector3(1, 2, 3);
        insHero.AddComponent<Animator>();
        new GameObject("Ending").AddComponent<Ending>().EventScriptCsvName = "EvMove";
        return insHero.AddComponent<SpriteRenderer>();
    }

    [Fact]
    public void AMoveRowEndsAtTheSameSpotPlayedOrSkipped()
    {
        // 向き 3 で 41 フレーム、速さ 0.1、ズーム 0.05
        Vector3 vec3End = new Vector3(1, 2, 3) + new Vector3(0.1f, -0.1f, 0.05f) * 41;
        SpriteRenderer insHero = Hero();
        // With 41 move frames, vec3End is (1 + 4.1, 2 - 4.1, 3 + 2.05) = (5.1, -2.1, 5.05). After
        // 44 Steps the played move has finished, the hero is hidden and the next scene has been
        // requested.
        Host.Step(44);
        Assert.Equal("Walk", insHero.GetComponent<Animator>().currentState);
        Assert.True(insHero.flipX);
        Assert.Equal(vec3End, insHero.transform.position);
        Assert.False(insHero.enabled);
        Assert.Equal("Ending_StaffRoll", Host.loadedLevel);

        Host.Clear();
        Window();
        insHero = Hero();
        Host.Step(5);
        // After 5 frames a single X press starts a skip, and the Step after it hides the hint.
        Host.Press(KeyCode.X);
        Host.Step();
        Assert.False(insNavi.enabled);
        // The cover fades to white over these 32 frames while the hero is still short of the end
        // spot.
        Host.Step(32);
        Assert.Equal(Color.white, insCover.color);
        Assert.NotEqual(vec3End, insHero.transform.position);
        // Two more frames jump the hero straight to vec3End and hide it, the same end state as the
        // played run.
        Host.Step(2);
        Assert.Equal(vec3End, insHero.transform.position);
        Assert.False(insHero.enabled);
        // The cover then fades back out over 32 frames, and the next scene is requested 2 frames
        // after that.
        Host.Step(32);
        Assert.Equal(0f, insCover.color.a);
        Assert.Null(Host.loadedLevel);
        Host.Step(2);
        Assert.Equal("Ending_StaffRoll", Host.loadedLevel);
    }

    // 同じ実行者で一行ずつ進める（スキップなら最初のフレームで X）。終わるまでのフレーム数
    private static int RunToEnd(EventExcuter insEx, bool isSkip)
    {
        // The loop runs while EventExecute(true) reports that the script is still going. The 500
        // cap ends a script that never finishes, which then returns 500 and fails the range check.
        int intFrame = 0;
        if (isSkip)
        {
            Host.Press(KeyCode.X);
        }
        while (insEx.EventExecute(true) && intFrame < 500)
        {
            Host.Step();
            // Releasing after every Step means X is down for the first frame only.
            Host.Release(KeyCode.X);
            intFrame++;
        }
        return intFrame;
    }

    [Fact]
    public void EachMoveRowStartsItsOwnStepAndARerunCanBeSkippedAgain()
    {
        GameObject insHero = new GameObject("Hero");
        insHero.AddComponent<Animator>();
        insHero.AddComponent<SpriteRenderer>();
        GameObject insBird = new GameObject("Bird");
        insBird.AddComponent<SpriteRenderer>();
        // The executer reads the EvWalk CSV directly, so no scene component drives it and it can
        // be reset and rerun.
        EventExcuter insEx = new EventExcuter(new EventReder("EvWalk").GetTypeCsvData);

        // 25 フレームで止まった歩きの後も、次の 20 フレームは一歩目から（沈まず浮かず）
        RunToEnd(insEx, false);
        // The precision of 4 digits allows for float drift from adding per-frame moves.
        Assert.Equal(2f, insBird.transform.position.x, 4);
        Assert.Equal(0f, insBird.transform.position.y);

        // 戻して二度スキップしても、そのたびに終わる
        for (int i = 0; i < 2; i++)
        {
            // EventProgressReset rewinds the same executer. Each skipped rerun must finish within
            // 1 to 100 frames and moves the bird 2 further along x, so it goes from 2 to 4 to 6.
            insEx.EventProgressReset();
            Assert.InRange(RunToEnd(insEx, true), 1, 100);
        }
        Assert.Equal(6f, insBird.transform.position.x, 4);
    }

    [Fact]
    public void FeadAndTheObjectCommandsActOnTheObjectsTheyName()
    {
        // Cover, Box, Face and Gone are the objects the EvObj rows act on. The player's sprite,
        // BGM, SE and effect lists supply what those rows pick by index.
        SpriteRenderer insFade = new GameObject("Cover").AddComponent<SpriteRenderer>();
        GameObject insBox = new GameObject("Box");
        SpriteRenderer insBoxSpr = insBox.AddComponent<SpriteRenderer>();
        CapsuleCollider insCol = insBox.AddComponent<CapsuleCollider>();
        AudioSource insBgm = insBox.AddComponent<AudioSource>();
        GameObject insFace = new GameObject("Face");
        insFace.transform.position = new Vector3(2, 3, 4);
        SpriteRenderer insFaceSpr = insFace.AddComponent<SpriteRenderer>();
        AudioSource insMusic = insFace.AddComponent<AudioSource>();
        insMusic.Play();
        new GameObject("Gone");
        GameObject insEv = new GameObject("Ev");
        insEv.AddComponent<SpriteRenderer>();
        EventScenePlayer insPlayer = insEv.AddComponent<EventScenePlayer>();
        insPlayer.EventScriptCsvName = "EvObj";
        insPlayer.strNextSceneName = "Floor2";
        insPlayer.insSprites.AddRange(new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() });
        insPlayer.insMukiSprites.AddRange(insPlayer.insSprites);
        insPlayer.CharBgmDatas.AddRange(new[] { new AudioClip(), new AudioClip() });
        insPlayer.CharSeDatas.Add(new AudioClip());
        insPlayer.lstEffPrepab.Add(Host.MakePrefab(new GameObject("Spark")));

        // FF8000 で 32 フレームかけて覆う、次の行で黒く一度に消す
        Host.Step();
        // FF8000 is (1, 128/255, 0); one frame into the 32-frame fade the alpha is 8/255.
        Assert.Equal(new Color(1, 128 / 255f, 0, 8 / 255f), insFade.color);
        // The remaining 31 frames bring alpha to 1. Two frames later the next row sets black with
        // alpha 0, which equals Color.clear.
        Host.Step(31);
        Assert.Equal(1f, insFade.color.a);
        Host.Step(2);
        Assert.Equal(Color.clear, insFade.color);

        // In 17 more frames the object rows have scaled Box, destroyed Gone, swapped Box's
        // renderer and collider states, played looping BGM 1 and the SE on Box, hidden Face with
        // sprite 1, spawned Spark at Face, and loaded Floor2.
        Host.Step(17);
        Assert.Equal(new Vector3(2, 2, 2), insBox.transform.localScale);
        Assert.Null(GameObject.Find("Gone"));
        Assert.True(insBoxSpr.enabled);
        Assert.False(insCol.enabled);
        Assert.Same(insPlayer.CharBgmDatas[1], insBgm.clip);
        Assert.True(insBgm.isPlaying && insBgm.loop);
        // insMusic was playing before the script ran, so it reports stopped only if a row stopped
        // it.
        Assert.False(insMusic.isPlaying);
        Assert.Equal(insPlayer.CharSeDatas, insBgm.playedOneShots);
        Assert.False(insFaceSpr.enabled);
        Assert.Same(insPlayer.insSprites[1], insFaceSpr.sprite);
        Assert.Equal(insFace.transform.position, GameObject.Find("Spark(Clone)").transform.position);
        Assert.Equal("Floor2", Host.loadedLevel);
    }

    [Fact]
    public void EndingScenesPlayTheirScriptThenAskForTheNextScene()
    {
        AudioClip insSound = new AudioClip();
        AudioSource insAudio = null;
        // Each entry pairs a setup that attaches one ending-type scene running EvEnd with the
        // scene name it must request. Only the GameOver setup adds an AudioSource and a sound.
        var scenes = new (System.Action<GameObject>, string)[] {
            (go => { insAudio = go.AddComponent<AudioSource>(); GameOver g = go.AddComponent<GameOver>(); g.EventScriptCsvName = "EvEnd"; g.sound = insSound; }, "Title"),
            (go => go.AddComponent<Fin>().EventScriptCsvName = "EvEnd", "Title"),
            (go => go.AddComponent<Ending>().EventScriptCsvName = "EvEnd", "Ending_StaffRoll"),
            (go => go.AddComponent<EndingScene2>().EventScriptCsvName = "EvEnd", "StaffRoll"),
        };
        // 「おしまい」は 1 フレームで出て 60 フレーム待つ
        foreach ((System.Action<GameObject> addScene, string strNext) in scenes)
        {
            Host.Clear();
            Window();
            addScene(new GameObject("Scene"));
            // 1 + 60 = 61 frames pass with nothing loaded, and the request arrives on the next
            // Step.
            Host.Step(61);
            Assert.Null(Host.loadedLevel);
            Host.Step();
            Assert.Equal(strNext, Host.loadedLevel);
        }
        // insAudio is only assigned by the GameOver setup, so this checks that its sound was
        // played once.
        Assert.Equal(new[] { insSound }, insAudio.playedOneShots);

        Host.Clear();
        Window();
        // TrialEnd waits for a trigger: 100 idle frames load nothing.
        Game insGame = new GameObject("Game").AddComponent<Game>();
        GameObject insGoal = new GameObject("Goal");
        insGoal.AddComponent<TrialEnd>().strEventScript = "EvEnd";
        GameObject insLamp = new GameObject("Point light");
        insLamp.transform.SetParent(insGoal.transform);
        Light insLight = insLamp.AddComponent<Light>();
        Host.Step(100);
        Assert.Null(Host.loadedLevel);
        // A collider entering the goal turns off the child light and switches Game to EVENT. The
        // same 61 + 1 frame timing then leads to Title.
        insGoal.SendMessage("OnTriggerEnter", new GameObject("Hero").AddComponent<BoxCollider>());
        Assert.False(insLight.enabled);
        Assert.Equal(Game.STATE.EVENT, insGame.state);
        Host.Step(61);
        Assert.Null(Host.loadedLevel);
        Host.Step();
        Assert.Equal("Title", Host.loadedLevel);
    }

    [Fact]
    public void EndingChangeWaitsForItsSwitchAndTheRollForItsLines()
    {
        // The change watches game switch 8: 3 frames with it off load nothing, and one Step with
        // it on requests ENDING.
        new GameObject("Change").AddComponent<EndingChange>().intEndingChangeGameSwitch = 8;
        Host.Step(3);
        Assert.Null(Host.loadedLevel);
        Game.gameSwitch[8] = true;
        Host.Step();
        // Game.gameSwitch is static, so the switch is cleared at once to keep it out of later
        // tests.
        Game.gameSwitch[8] = false;
        Assert.Equal("ENDING", Host.loadedLevel);

        Host.Clear();
        GameObject insRoll = new GameObject("Roll");
        Text insText = insRoll.AddComponent<Text>();
        EndingTeropGeneretor insTerop = insRoll.AddComponent<EndingTeropGeneretor>();
        insTerop.lstTelopString.AddRange(new[] { "監督", "セメラ" });
        insTerop.strNextScene = "Title";
        // On the first Step every line is followed by a newline, giving "監督\nセメラ\n".
        Host.Step();
        Assert.Equal("監督\nセメラ\n", insText.text);
        float fY = insRoll.transform.position.y;
        // 1500 + 2 * 25 - 1 = 1549 frames: the roll has risen but has not yet asked for the next
        // scene. The 1550th Step requests it, which is 25 frames for each of the two lines on top
        // of 1500.
        Host.Step(1500 + 2 * 25 - 1);
        Assert.True(insRoll.transform.position.y > fY);
        Assert.Null(Host.loadedLevel);
        Host.Step();
        Assert.Equal("Title", Host.loadedLevel);
    }

    [Fact]
    public void AnEventTriggerLeadsToItsSceneWhichPlaysOnceAtThatSpot()
    {
        GameObject insDoor = new GameObject("Door");
        EventSceneChanger insChanger = insDoor.AddComponent<EventSceneChanger>();
        insChanger.intEventOffGameSwitch = 7;
        insChanger.strNextSceneName = "EvRoom";
        GameObject insHero = new GameObject("Hero");
        insHero.transform.position = new Vector3(3, 1, 4);
        Host.Step();
        // Touching the door stores the hero's position (3, 1, 4) in Game.vec3EventUsePos and loads
        // EvRoom.
        insDoor.SendMessage("OnTriggerEnter", insHero.AddComponent<BoxCollider>());
        Assert.Equal(insHero.transform.position, Game.vec3EventUsePos);
        Assert.Equal("EvRoom", Host.loadedLevel);

        // 左向き（2）は 前・左・右・後 の 2 枚目
        Host.Clear();
        Window();
        Game.gSemeraInfo.srtCharcterDirection = (int)Common.DIRECTION.LEFT;
        GameObject insEv = new GameObject("Ev");
        SpriteRenderer insSpr = insEv.AddComponent<SpriteRenderer>();
        EventScenePlayer insPlayer = insEv.AddComponent<EventScenePlayer>();
        insPlayer.EventScriptCsvName = "EvScene";
        insPlayer.intGameSwituchNo = 7;
        insPlayer.strNextSceneName = "Floor2";
        insPlayer.insMukiSprites.AddRange(new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() });
        EventEtcObj insBird = new GameObject("Bird").AddComponent<EventEtcObj>();
        EventEtcObj insStone = new GameObject("Stone").AddComponent<EventEtcObj>();
        insStone.isFry = false;
        // One Step sets up the scene at the stored spot: the player goes to y 0.25 with the
        // left-facing sprite, and the flying Bird goes 5 above the spot. Stone, with isFry off,
        // stays at (3, 1, 4), and the single row is shown.
        Host.Step();
        Assert.Equal(new Vector3(3, 0.25f, 4), insEv.transform.position);
        Assert.Same(insPlayer.insMukiSprites[1], insSpr.sprite);
        Assert.Equal(new Vector3(3, 6, 4), insBird.transform.position);
        Assert.Equal(new Vector3(3, 1, 4), insStone.transform.position);
        Assert.Equal("着", insMessage.text);
        // Switch 7 is set only on the Step that leaves for Floor2.
        Assert.False(Game.gameSwitch[7]);
        Host.Step();
        Assert.True(Game.gameSwitch[7]);
        Assert.Equal("Floor2", Host.loadedLevel);

        Host.Clear();
        // Switch 7 is still set from the scene above, so a fresh door removes itself on its first
        // Step. The switch is then cleared so it does not carry into other tests.
        new GameObject("Door").AddComponent<EventSceneChanger>().intEventOffGameSwitch = 7;
        Host.Step();
        Game.gameSwitch[7] = false;
        Assert.Null(GameObject.Find("Door"));
    }
}
