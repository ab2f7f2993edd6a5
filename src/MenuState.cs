/*
 * Runs the in-game status and equipment menu. It slides its own object down into view, shows the
 * player's stats, lets the player choose a weapon list or an armour list, and equips the chosen
 * entry onto Game.gSemeraInfo. Update runs three steps every frame, and Game.instance.state
 * decides which one acts: MENU_START animates in and fills the lists, the MENU and equip states
 * handle keys, and MENU_END animates out, clears the lists and returns to GAMESTART. Both lists
 * are rebuilt from insGetItems on each opening and shown through six reusable text rows, with a
 * Slider value as the scroll offset. Start must run first, since it caches the UI components and
 * builds the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuState : MonoBehaviour
{
    /// <summary>
    /// Values double as positions of the left/right cursor: 0 is the weapon side, 1 the armour
    /// side, and MAX is the wrap bound used in EquipAttriSelect.
    /// </summary>
    private enum MENU_SELECT
    {
        WEPON_ITEM_SELECT,
        ARMOR_SELECT,
        MAX
    }

    // 武器は左により、防具は右により始めにプレイヤーが所有していない可能性があるため
    // 定数では位置情報を持たない
    private const string ARMOR_ATTLI = "armor";
    /// <summary>
    /// ItemSliderSet compares strAttri only against ARMOR_ATTLI, so any item with another
    /// attribute, HP and SP items included, lands in the weapon list. WEPOM_ATTLI, HP_ITEM and
    /// SP_ITEM then pick the equipped icon in WeponEquipSelect.
    /// </summary>
    private const string WEPOM_ATTLI = "wepon";
    private const string HP_ITEM = "hpitem";
    private const string SP_ITEM = "spitem";
    /// <summary>
    /// These start positions are applied before the rows get a parent, so they act as world
    /// coordinates rather than offsets inside the scroll content; see MakeItemSpace.
    /// </summary>
    private const float WEPON_ITEM_AREA_INIT_XPOS = 4.3f;       //武器アイテムの座標
    private const float ARMOR_ITEM_AREA_INIT_XPOS = 10f;        //防具アイテムの座標
    private const float WEPON_ITEM_AREA_INIT_YPOS = 138.1f;      //武器アイテムの座標
    private const float ARMOR_ITEM_AREA_INIT_YPOS = 138.1f;     //防具アイテムの座標
    /// <summary>
    /// One row's height. The same step moves the cursor sprites in world space, so cursor and rows
    /// stay aligned only while both use this value.
    /// </summary>
    private const float AREA_NEXT_STEP = 0.0498f;               //次のアイテム枠までの間隔
    /// <summary>
    /// Rows built per list and also the visible window size. A longer list scrolls by Slider value,
    /// e.g. 9 items give a Slider maximum of 3.
    /// </summary>
    private const int ITEM_DISP_AREA = 6;                       //一度に表示できるアイテム枠数
    /// <summary>
    /// The left/right cursor sits at -CURSOL1_XPOS on the weapon side and +CURSOL1_XPOS on the
    /// armour side.
    /// </summary>
    private const float CURSOL1_XPOS = 2.707f;         //武器・防具の選択カーソルの位置
    private const float INIT_EQUIP_CURSOL_YPOS = -0.28f;        //アイテム装備確定時のカーソル初期位置
    private const float CANVAS_WIDTH = 1024;
    private const float CANVAS_HEIGHT = 768;
    private const float TEXT_SIZE = 40;

    public float fMenuMoveSpeed;                // メニュー表示時のメニューのスピード
    public float fStopPosY;                     // メニュー表示時のメニュー停止位置
    public float finitPosY;                     // メニュー終了時のメニュー再初期化位置
    /// <summary>
    /// Indexed by Game.intPlyerEquipIconNo, whose values come from Common.WEPON_ICON, so the sprite
    /// order must match that enum.
    /// </summary>
    public List<Sprite> lstWeponIconSpr = new List<Sprite>();
    public Text TextPrepab;                                            // 武器テキストプレハブ
    /// <summary>
    /// Indexed by Common.CURSOL values, so the clip order must match that enum.
    /// </summary>
    public List<AudioClip> insCursolSe = new List<AudioClip>();        //　MenuCursol効果音

    /// <summary>
    /// Filled from Game.gSemeraInfo.insGetItems each time the menu opens and cleared when it
    /// closes. Entries carry intGetIndex, their position in insGetItems, which the equip handlers
    /// use to find them again.
    /// </summary>
    private List<Common.typeItemParams> WeponItems = new List<Common.typeItemParams>();
    private List<Common.typeItemParams> ArmorItems = new List<Common.typeItemParams>();

    private Canvas insMenuCanvas;                           // メニューキャンバスのコンポーネント格納用
    private Canvas insNormalCanvas;                         // ノーマルキャンバス代入用
    private Text instxtPlayerName;                          // プレイヤー名前テキストのコンポーネント用　
    private Text insTxtLv;                                  // プレイヤーレベルテキストのコンポーネント用
    private Text insTxtExp;                                 // プレイヤー経験値テキストのコンポーネント用
    private Text insTxtNext;                                // プレイヤー次のレベルまで必要な残経験値の値テキストのコンポーネント用
    private Text insTxtHp;                                  // プレイヤーHPテキストのコンポーネント用
    private Text insTxtSp;                                  // プレイヤーフォース技使用回数テキストのコンポーネント
    private Text insTxtAtt;                                 // プレイヤー攻撃力テキストのコンポーネント用
    private Text insTxtDef;                                 // プレイヤー防御力テキストのコンポーネント用
    private Text insTxtTotalAtt;                            // プレイヤー現在のトータル攻撃力テキストのコンポーネント用
    private Text insTxtTotalDef;                            // プレイヤー現在のトータル防御力テキストのコンポーネント用
    private Text insAttAddPoint;                            // プレイヤー' 武器' ' アイテム' '攻撃力UPアイテム' ' 戦技' で
                                                            // 装備したのとトータル攻撃力の差分テキストのコンポーネント用
    private Text insDefAddPoint;                            // プレイヤー' 防具' ' アイテム' で装備したのとトータル防御力テキストの差分のコンポーネント用
    private Text insItemInfo;                               // 武器選択・防具選択時のアイテム説明テキストのコンポーネント用
    private ScrollRect WeponView;                           // 武器スクロール枠のコンポーネント取得用
    private Slider WeponSlider;                             // 武器スライダーのコンポーネント取得用
    private RectTransform WeponContentView;                 // 武器アイテム入れ替わり枠
    private ScrollRect ArmorView;                           // 防具スクロール枠のコンポーネント取得用
    private Slider ArmorSlider;                             // 防具スライダーのコンポーネント取得用
    private RectTransform ArmorContentView;                 // 防具アイテム入れ替わり枠
    private SpriteRenderer sprRendNowWepon;                 // 今装備している武器の画像格納用
    /// <summary>
    /// Holds 0 or 1, matching MENU_SELECT. Nothing resets it between openings, so the menu reopens
    /// on the side chosen last.
    /// </summary>
    private int intCoursolRightLeft;                        // 武器・防具選択モードの時のカーソル情報
    /// <summary>
    /// An index into WeponItems, not a screen row; the highlighted row is intCoursolWepon minus
    /// WeponSlider.value.
    /// </summary>
    private int intCoursolWepon;                            // 武器選択モードにおけるカーソル情報
    private int intCoursolArmor;                            // 防具選択モードにおけるカーソル情報
    private GameObject insLeftRightSpr;                     // 武器・防具選択モード時のカーソルスプライト
    private GameObject insWeponCurSpr;                      // 武器選択モード時のカーソルスプライト使用
    private GameObject insArmorCurSpr;                      // 防具選択モード時のカーソルスプライト使用
    private AudioSource insAudio;                           // 効果音格納用
    private RectTransform insMenuCanvasRecTrans;

    /// <summary>
    /// Screen size over design size, taken when the component is created, e.g. a 1280x720 screen
    /// gives 1.25 and 0.9375.
    /// </summary>
    private float factorSizeX = Screen.width / CANVAS_WIDTH;        //キャンバスの画面に対する比率、X方向
    private float factorSizeY = Screen.height / CANVAS_HEIGHT;       //キャンバスのY方向の比率

    private bool isInitKidouFlg = false;         // メニュー起動時に一度だけSEを鳴らすためのフラグ

    /// <summary>
    /// Every lookup goes by object name or child path. If one is missing, GameObject.Find or
    /// FindChild returns null and the GetComponent call after it throws, so scene names must match
    /// these strings.
    /// </summary>
    private void Start ()
    {
        insMenuCanvas = GameObject.Find( "MenuCanvas" ).GetComponent<Canvas>();
        insMenuCanvasRecTrans = insMenuCanvas.GetComponent<RectTransform>();
        insNormalCanvas = GameObject.Find( "Canvas" ).GetComponent<Canvas>();
        // Stays hidden until MenuStartMove finishes the slide-in.
        insMenuCanvas.enabled = false;             // メニューキャンバスの無効化

        // 主人公ステータス表示に必要なオブジェクトコンポーネントの取得
        instxtPlayerName = insMenuCanvas.transform.FindChild("PanelStateLeft/PlayerName").GetComponent<Text>();
        insTxtLv = insMenuCanvas.transform.FindChild("PanelStateLeft/txtLV").GetComponent<Text>();
        insTxtExp = insMenuCanvas.transform.FindChild("PanelStateRight/txtExp").GetComponent<Text>();
        insTxtNext = insMenuCanvas.transform.FindChild("PanelStateRight/txtNext").GetComponent<Text>();
        insTxtHp = insMenuCanvas.transform.FindChild("PanelStateLeft/txtHP").GetComponent<Text>();
        insTxtSp = insMenuCanvas.transform.FindChild("PanelStateLeft/txtSP").GetComponent<Text>();
        insTxtAtt = insMenuCanvas.transform.FindChild("PanelStateLeft/txtAtt").GetComponent<Text>();
        insTxtDef = insMenuCanvas.transform.FindChild("PanelStateRight/txtDef").GetComponent<Text>();
        insTxtTotalAtt = insMenuCanvas.transform.FindChild("PanelStateLeft/txtTotalAtt").GetComponent<Text>();
        insTxtTotalDef = insMenuCanvas.transform.FindChild("PanelStateRight/txtTotalDef").GetComponent<Text>();
        insAttAddPoint = insMenuCanvas.transform.FindChild("PanelStateLeft/txtAttAddPoint").GetComponent<Text>();
        insDefAddPoint = insMenuCanvas.transform.FindChild("PanelStateRight/txtDefAddPoint").GetComponent<Text>();
        insItemInfo = insMenuCanvas.transform.FindChild("txtItemInfo").GetComponent<Text>();
        WeponView = insMenuCanvas.transform.FindChild("WeponItemView").GetComponent<ScrollRect>();
        WeponContentView = WeponView.transform.FindChild("Viewport/Content").GetComponent<RectTransform>();
        WeponSlider = WeponView.transform.FindChild("WeponSlider").GetComponent<Slider>();
        ArmorView = insMenuCanvas.transform.FindChild( "ArmorView" ).GetComponent<ScrollRect>();
        ArmorContentView = ArmorView.transform.FindChild("Viewport/Content").GetComponent<RectTransform>();
        ArmorSlider = ArmorView.transform.FindChild("ArmorSlider").GetComponent<Slider>();
        // The three cursor sprites are children of this object, so they slide in and out with the
        // menu.
        insLeftRightSpr = this.transform.FindChild( "Cursol1" ).gameObject;
        insWeponCurSpr = this.transform.FindChild( "Cursol2Wepon" ).gameObject;
        insArmorCurSpr = this.transform.FindChild( "Cursol2Armor" ).gameObject;
        // The difference texts stay hidden until a list is entered from EquipAttriSelect.
        insAttAddPoint.enabled = false;                         // 攻撃力+ポイント非表示
        insDefAddPoint.enabled = false;                         // 防御力+ポイント非表示

        sprRendNowWepon = GameObject.Find( "NowWepon" ).GetComponent<SpriteRenderer>();

        // Builds the six rows per list once. ItemSet and ItemReset find them later by the names
        // given there.
        MakeItemSpace();

        // 武器装備Iconの及び矢Summonの表示
        sprRendNowWepon.sprite = lstWeponIconSpr[Game.intPlyerEquipIconNo];         // 装備していた武器を表示

        // キャンバスサイズ再設定
        Rect canvasRect = insMenuCanvasRecTrans.rect;
        // The factors are screen size over 1024x768, so the result is the screen size itself, e.g.
        // 1280x720 on a 1280x720 screen.
        canvasRect.width = CANVAS_WIDTH * factorSizeX;
        canvasRect.height = CANVAS_HEIGHT * factorSizeY;
        insMenuCanvasRecTrans.sizeDelta = new Vector2( canvasRect.width, canvasRect.height );

        insAudio = this.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Order matters within one frame. MenuStartMove can switch to MENU, after which MenuInput
    /// already takes keys and fills the rows. A MENU_END set by MenuInput starts the slide-out in
    /// the same frame.
    /// </summary>
    private void Update()
    {
        MenuStartMove();
        MenuInput();
        MenuEndMove();
    }

    /// <summary>
    /// メニュー起動時の移動処理とSE再生処理
    /// </summary>
    private void MenuStartMove()
    {
        // メニュー起動時
        if( Game.instance.state == Game.STATE.MENU_START )
        {
            // The object moves down fMenuMoveSpeed units per second while its y is at or above
            // fStopPosY. The first frame below that snaps it to fStopPosY and opens the menu, so
            // the status and lists are filled once per opening.
            Vector3 tempPos = this.transform.localPosition;
            if( fStopPosY <= tempPos.y )
            {
                // メニュー起動時でフラグがfalseの場合SEを鳴らす
                if( !isInitKidouFlg )
                {
                    // isInitKidouFlg limits this sound to the first moving frame of each opening.
                    insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_KIDOU] );      //起動時の効果音再生
                    isInitKidouFlg = true;      //一度コールされたらフラグを立て再度SEがならないようにする
                }
                tempPos.y -= fMenuMoveSpeed * Time.deltaTime;
                insNormalCanvas.enabled = false;                    // 通常キャンバス画面無効化
            }
            else
            {
                tempPos.y = fStopPosY;
                // Enabled only after the slide-in, in the same frame that its texts are filled.
                insMenuCanvas.enabled = true;                           // メニューキャンバス画面起動
                StatusInfoSet();                                        // メニュー画面システム表示
                // Fills WeponItems and ArmorItems, which ItemSet and the equip handlers index from
                // then on.
                ItemSliderSet();                                        // アイテムSLider登録
                Game.instance.state = Game.STATE.MENU;
            }
            this.transform.localPosition = tempPos;
        }
    }

    /// <summary>
    /// メニュー画面でのキー入力制御
    /// </summary>
    private void MenuInput()
    {
        // Each equip state runs its key handler before ItemSet, so a scroll step made this frame
        // is drawn in the same frame. MENU_START, MENU_END and all other states take no input
        // here.
        switch( Game.instance.state )
        {
            case Game.STATE.MENU:
                EquipAttriSelect();
                ItemSet();
                // The hint is set again every frame with the text for the current mode.
                DispMsg.SkipNaviVisible("Xでゲームに戻る\n↔で選択　Zで決定");
                break;
            case Game.STATE.MENU_WEPON_EQUIP:
                WeponEquipSelect();
                ItemSet();
                DispMsg.SkipNaviVisible("Xで装備選択に戻る\n↕で選択　Zで装備");
                break;
            case Game.STATE.MENU_ARMOR_EQUIP:
                ArmorEquipSelect();
                ItemSet();
                DispMsg.SkipNaviVisible("Xで装備選択に戻る\n↕で選択　Zで装備");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// メニュー画面終了時の移動処理
    /// </summary>
    private void MenuEndMove()
    {
        // メニュー終了時
        if( Game.instance.state == Game.STATE.MENU_END )
        {
            // Mirrors MenuStartMove. The object moves up while y is at or below finitPosY, with
            // the menu canvas hidden from the first frame. Once y passes finitPosY it snaps back,
            // restores the normal canvas and returns control to the game.
            Vector3 tempPos = this.transform.localPosition;
            if( finitPosY >= tempPos.y )
            {
                insMenuCanvas.enabled = false;
                tempPos.y += fMenuMoveSpeed * Time.deltaTime;
            }
            else
            {
                insNormalCanvas.enabled = true;
                tempPos.y = finitPosY;
                // Clearing is needed because ItemSliderSet appends to WeponItems and ArmorItems;
                // without it the next opening would list every item twice.
                ItemReset();
                Game.instance.state = Game.STATE.GAMESTART;
                // Removes the navigation hint that MenuInput set each frame.
                DispMsg.SkipNaviDiseabled();
                isInitKidouFlg = false;         // メニュー起動時起動SEを鳴らすか判定するためのフラグを元に戻す
            }
            this.transform.localPosition = tempPos;
        }
    }

    /// <summary>
    /// ステータス表示枠のステータス表示処理
    /// </summary>
    private void StatusInfoSet()
    {
        instxtPlayerName.text = Game.gSemeraInfo.strName;                                   // 主人公名前Text
        insTxtLv.text = "" + Game.gSemeraInfo.intLv;                                        // 主人公Lv情報のText
        insTxtExp.text = "" + Game.gSemeraInfo.intExp;                                      // 主人公経験値Text
        // Remaining experience is intLv*100 minus intExp, e.g. level 3 with 250 experience shows
        // 50.
        insTxtNext.text = "" + ((Game.gSemeraInfo.intLv * 100) - Game.gSemeraInfo.intExp);  // あと何で次のレベルに上がれるかText
        // {0,4} right-aligns each number in four characters, e.g. 35 of 120 shows as "  35/  120".
        insTxtHp.text = string.Format( "{0,4}/ {1,4}", Game.gSemeraInfo.intHp, Game.gSemeraInfo.intMHp );      // 主人公体力Text
        insTxtSp.text = string.Format( "{0,4}/ {1,4}", Game.gSemeraInfo.intSp, Game.gSemeraInfo.intMSp );    // 主人公フォース技使用回数Text
        insTxtAtt.text = "" + Game.gSemeraInfo.intAtt;                                      // 主人公素の攻撃力Text
        insTxtDef.text = "" + Game.gSemeraInfo.intDef;                                      // 主人公素の防御力Text
        // Totals add the bonus of the equipped weapon and armour. AddPointSum later reads these
        // texts back with int.Parse, so they must hold plain integers.
        insTxtTotalAtt.text = "" + (Game.gSemeraInfo.intAtt + Game.gSemeraInfo.insEquipWepon.intAddAtt);
        insTxtTotalDef.text = "" + (Game.gSemeraInfo.intDef + Game.gSemeraInfo.insEquipArmor.intAddDef);
        // Cleared here; EquipAttriSelect writes its text on the next MenuInput call.
        insItemInfo.text = "";                                                              // アイテム説明情報Text
    }

    /// <summary>
    /// メニュー開始時のメニュー画面Slider登録処理
    /// </summary>
    private void ItemSliderSet()
    {
        // 一覧は開くたびに作り直すので、カーソルとスライダーも先頭に戻す（前回の位置は一覧が減ると外を指す）
        insWeponCurSpr.transform.position += new Vector3( 0, ( intCoursolWepon - WeponSlider.value ) * AREA_NEXT_STEP, 0 );
        // Both lines move each cursor sprite up by the row it was on, cursor minus Slider value.
        // For example, cursor 7 with Slider 2 sat on row 5, so the sprite moves up 5 steps to row
        // 0.
        insArmorCurSpr.transform.position += new Vector3( 0, ( intCoursolArmor - ArmorSlider.value ) * AREA_NEXT_STEP, 0 );
        intCoursolWepon = intCoursolArmor = 0;
        WeponSlider.value = ArmorSlider.value = 0;

        // Items keep their insGetItems order within each list.
        for( int i = 0; i < Game.gSemeraInfo.insGetItems.Count; i++ )
        {
            if( Game.gSemeraInfo.insGetItems[i].strAttri != ARMOR_ATTLI )
            {
                WeponItems.Add( Game.gSemeraInfo.insGetItems[i] );
            }
            else
            {
                ArmorItems.Add( Game.gSemeraInfo.insGetItems[i] );
            }
        }

        Debug.Log("現在のItemCount>" + Game.gSemeraInfo.insGetItems.Count);

        // スライダー登録 最小値
        WeponSlider.minValue = 0;
        // With more than six entries, the maximum is the last valid window start, e.g. 9 items
        // give 3, so the bottom-most window shows entries 3 to 8.
        if( WeponItems.Count > ITEM_DISP_AREA )         //所持アイテムが６個より多い場合、スクロールする
        {
            WeponSlider.maxValue = WeponItems.Count - ITEM_DISP_AREA;
        }
        else                                            //６個以下の場合はスクロールしない
        {
            // With six or fewer entries, maxValue holds the item count instead. ItemSet uses it as
            // its loop end.
            WeponSlider.maxValue = WeponItems.Count;
        }

        ArmorSlider.minValue = 0;
        if( ArmorItems.Count > ITEM_DISP_AREA )
        {
            // Same rule as the weapon Slider. For example, 4 armour items give a maximum of 4, and
            // the list never scrolls because the cursor index stays below six.
            ArmorSlider.maxValue = ArmorItems.Count - ITEM_DISP_AREA;
        }
        else
        {
            ArmorSlider.maxValue = ArmorItems.Count;
        }
        
    }

    /// <summary>
    /// ステータス表示もどりッ具
    /// </summary>
    private void ItemReset()
    {
        // Empties the lists and blanks all six rows per list, including durability text and the
        // equipped mark. This keeps names from a longer list from staying on rows a shorter list
        // leaves unused.
        WeponItems.Clear();
        ArmorItems.Clear();

        // ゲーム再スタート時のテキスト内情報をリセット
        Text tempWeponText, tempArmorText;
        for( int i = 0; i < ITEM_DISP_AREA; i++ )
        {
            tempWeponText = WeponContentView.transform.FindChild("WeponTextArea(" + i + ")").GetComponent<Text>();
            tempArmorText = ArmorContentView.transform.FindChild("ArmorTextArea(" + i + ")").GetComponent<Text>();

            tempWeponText.text = "";
            tempWeponText.transform.FindChild("ItemTaikyu").GetComponent<Text>().text = "";
            tempWeponText.transform.FindChild("ItemEquipMark").GetComponent<Text>().enabled = false;

            tempArmorText.text = "";
            tempArmorText.transform.FindChild("ItemTaikyu").GetComponent<Text>().text = "";
            tempArmorText.transform.FindChild("ItemEquipMark").GetComponent<Text>().enabled = false;
        }
    }

    /// <summary>
    /// アイテム枠生成関数
    /// </summary>
    private void MakeItemSpace()
    {
        // Each pass makes one weapon row and one armour row from TextPrepab, each new pair
        // AREA_NEXT_STEP lower than the one before.
        Vector3 tempWeponAreaPos = new Vector3( WEPON_ITEM_AREA_INIT_XPOS, WEPON_ITEM_AREA_INIT_YPOS, 0 );
        Vector3 tempArmorAreaPos = new Vector3( ARMOR_ITEM_AREA_INIT_XPOS, ARMOR_ITEM_AREA_INIT_YPOS, 0 );
        Vector3 tempTextSize = new Vector3( 1f, 1f, 1f );
        for( int i = 0; i < ITEM_DISP_AREA; i++ )
        {
            // 武器スクロール表示枠生成
            Text tempWeponText = Instantiate( TextPrepab );
            tempWeponText.transform.localScale = tempTextSize;
            // localPosition is set while the copy has no parent, so it is a world position.
            // SetParent then keeps that world position by default.
            tempWeponText.transform.localPosition = tempWeponAreaPos;
            tempWeponText.transform.SetParent( WeponContentView.transform );
            // ItemSet and ItemReset look rows up by this exact name, with i from 0 to 5.
            tempWeponText.name = "WeponTextArea(" + i + ")";
            tempWeponText.text = "";
            // The prefab must have ItemEquipMark, ItemTaikyu and ItemID children, since ItemSet
            // writes to all three.
            tempWeponText.transform.FindChild("ItemEquipMark").GetComponent<Text>().enabled = false;

            // 防具スクロール表示枠生成
            Text tempArmorText = Instantiate( TextPrepab );
            tempArmorText.transform.localScale = tempTextSize;
            tempArmorText.transform.localPosition = tempArmorAreaPos;
            tempArmorText.transform.SetParent( ArmorContentView.transform );
            tempArmorText.name = "ArmorTextArea(" + i + ")";
            tempArmorText.text = "";
            tempArmorText.transform.FindChild("ItemEquipMark").GetComponent<Text>().enabled = false;

            tempWeponAreaPos.y -= AREA_NEXT_STEP;
            tempArmorAreaPos.y -= AREA_NEXT_STEP;
        }
    }

    /// <summary>
    /// アイテム枠内にアイテムの情報を入れる
    /// </summary>
    private void ItemSet()
    {
        // Runs every frame of the three menu states and rewrites the visible rows. Row r shows
        // list entry Slider value plus r.
        Text tempItemAreaText;
        int intObjectNo = 0;
        int intLoopEnd = 0;

        // この範囲外だと武器・防具が６つに満たない時にエラーが出る
        if( ITEM_DISP_AREA > WeponItems.Count )
        {
            // Below six entries the Slider maximum equals the count, so the loop covers the whole
            // list. For example, 4 weapons fill rows 0 to 3 and rows 4 and 5 stay blank.
            intLoopEnd = (int)WeponSlider.maxValue;
        }
        else
        {
            // At six or more entries, the loop covers a six-entry window from the Slider value,
            // e.g. value 2 shows entries 2 to 7.
            intLoopEnd = ITEM_DISP_AREA + (int)WeponSlider.value;
        }
        for( int i = (int)WeponSlider.value; i < intLoopEnd; i++ )
        {
            tempItemAreaText = WeponContentView.transform.FindChild("WeponTextArea(" + intObjectNo + ")").GetComponent<Text>();

            tempItemAreaText.text = WeponItems[i].strName;
            // 耐久度を持たないアイテムは耐久度を表示しない
            if( WeponItems[i].intMaxAp == 0 || WeponItems[i].intMaxAp == -1 )
            {
                tempItemAreaText.transform.FindChild("ItemTaikyu").GetComponent<Text>().text = "-/ -";
            }
            else
            {
                tempItemAreaText.transform.FindChild("ItemTaikyu").GetComponent<Text>().text = string.Format( "{0,2}/ {1,2}", WeponItems[i].intNowAp, WeponItems[i].intMaxAp );     // 耐久度
            }
            // ItemID shows intGetIndex, the entry's position in insGetItems.
            tempItemAreaText.transform.FindChild("ItemID").GetComponent<Text>().text = string.Format( "{0}", WeponItems[i].intGetIndex );      // 配列番号
            // 装備に使用していない武器はアイテム枠内非表示
            if( Game.gSemeraInfo.insEquipWepon.intId != WeponItems[i].intId )
            {
                // The mark is shown on each entry whose intId equals the equipped weapon's, so
                // entries sharing an id are all marked.
                tempItemAreaText.transform.FindChild("ItemEquipMark").GetComponent<Text>().enabled = false;
            }
            else
            {
                tempItemAreaText.transform.FindChild("ItemEquipMark").GetComponent<Text>().enabled = true;
            }
            intObjectNo++;
        }
        // The armour pass uses its own row counter, because intObjectNo has already advanced past
        // the weapon rows.
        int intObjectNo2 = 0;
        // この範囲外だと武器・防具が６つに満たない時にエラーが出る
        if( ITEM_DISP_AREA > ArmorItems.Count )
        {
            intLoopEnd = (int)ArmorSlider.maxValue;
        }
        else
        {
            intLoopEnd = ITEM_DISP_AREA + (int)ArmorSlider.value;
        }
        for( int i = (int)ArmorSlider.value; i < intLoopEnd; i++ )
        {
            tempItemAreaText = ArmorContentView.transform.FindChild("ArmorTextArea(" + intObjectNo2 + ")").GetComponent<Text>();

            tempItemAreaText.text = ArmorItems[i].strName;
            if( ArmorItems[i].intMaxAp == 0 || ArmorItems[i].intMaxAp == -1 )
            {
                tempItemAreaText.transform.FindChild("ItemTaikyu").GetComponent<Text>().text = "-/ -";
            }
            else
            {
                tempItemAreaText.transform.FindChild("ItemTaikyu").GetComponent<Text>().text = string.Format( "{0,2}/ {1,2}", ArmorItems[i].intNowAp, ArmorItems[i].intMaxAp );
            }
            tempItemAreaText.transform.FindChild("ItemID").GetComponent<Text>().text = string.Format( "{0}", ArmorItems[i].intGetIndex );
            // 装備に使用していない防具はアイテム枠内非表示
            if( Game.gSemeraInfo.insEquipArmor.intId != ArmorItems[i].intId )
            {
                tempItemAreaText.transform.FindChild("ItemEquipMark").GetComponent<Text>().enabled = false;
            }
            else
            {
                tempItemAreaText.transform.FindChild("ItemEquipMark").GetComponent<Text>().enabled = true;
            }
            intObjectNo2++;
        }
    }

    /// <summary>
    /// 武器装備か防具装備か選択する処理
    /// </summary>
    private void EquipAttriSelect()
    {
        // Runs every frame in the MENU state; the cursor position is read, changed and written
        // back at the end.
        Vector3 tempAttriPos = insLeftRightSpr.transform.localPosition;

        // 装備を変更しないのでゲーム画面に戻る
        if( Input.GetKeyDown( KeyCode.X ) )
        {
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_QUIT] );        // 終了効果音再生
            // The rest of the method still runs this frame, and MenuEndMove starts the slide-out
            // later in the same Update.
            Game.instance.state = Game.STATE.MENU_END;
        }
        // カーソル← or →
        if( Input.GetKeyDown( KeyCode.LeftArrow ) )
        {
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_SELECT] );        // メニュー画面コマンド選択効果音再生
            intCoursolRightLeft--;
        }
        else if( Input.GetKeyDown( KeyCode.RightArrow ) )
        {
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_SELECT] );        // メニュー画面コマンド選択効果音再生
            intCoursolRightLeft++;
        }

        #region カーソル移動範囲の設定
        // Wraps around: right from armour gives 2, which becomes weapons (0); left from weapons
        // gives -1, which becomes armour (1).
        if( intCoursolRightLeft >= (int)MENU_SELECT.MAX )
        {
            intCoursolRightLeft = (int)MENU_SELECT.WEPON_ITEM_SELECT;
        }
        else if( intCoursolRightLeft < (int)MENU_SELECT.WEPON_ITEM_SELECT )
        {
            intCoursolRightLeft = (int)MENU_SELECT.ARMOR_SELECT;
        }
        #endregion

        // カーソルの移動と画面表示変化
        switch( intCoursolRightLeft )
        {
            case (int)MENU_SELECT.WEPON_ITEM_SELECT:
                insItemInfo.text = "武器・アイテムの装備変更を行います。";
                tempAttriPos.x = -CURSOL1_XPOS;
                break;
            case (int)MENU_SELECT.ARMOR_SELECT:
                insItemInfo.text = "防具の装備変更を行います。";
                tempAttriPos.x = CURSOL1_XPOS;
                break;
            default:
                break;
        }

        // メニューキャンバスで選択した属性の色づけ情報を入れていく
        if( Input.GetKeyDown( KeyCode.Z ) )
        {
            // Z only switches state; the weapon or armour handler takes over through MenuInput
            // from the next frame.
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_KIDOU] );        // 決定効果音再生

            // 武器を選択した場合
            if( intCoursolRightLeft == (int)MENU_SELECT.WEPON_ITEM_SELECT )
            {
                // 武器選択モードへ移行
                Game.instance.state = Game.STATE.MENU_WEPON_EQUIP;
                // The difference text shows only while a list is browsed; the X branch of each
                // list handler hides it again.
                insAttAddPoint.enabled = true;      //攻撃力アップポイント表示
            }
            else if( intCoursolRightLeft == (int)MENU_SELECT.ARMOR_SELECT )
            {
                // 防具選択モードへ移行
                Game.instance.state = Game.STATE.MENU_ARMOR_EQUIP;
                insDefAddPoint.enabled = true;      //防御力アップポイント表示
            }
        }
        insLeftRightSpr.transform.localPosition = tempAttriPos;
    }

    /// <summary>
    /// 武器装備時の所持アイテム選択処理
    /// </summary>
    private void WeponEquipSelect()
    {
        // Cursor movement works in world space, the same space the rows were placed in.
        Vector3 tempPos = insWeponCurSpr.transform.position;

        // 装備を変更しないのでメニューキャンバスに戻る
        if( Input.GetKeyDown( KeyCode.X ) )
        {
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_QUIT] );        // メニュー画面終了効果音再生
            // Going back keeps intCoursolWepon and the Slider value, so re-entering resumes on the
            // same entry until the next opening resets them.
            Game.instance.state = Game.STATE.MENU;
            insAttAddPoint.enabled = false;                         // 攻撃力+ポイント非表示
        }
        else if( Input.GetKeyDown( KeyCode.Z ) )
        {
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_ITEM_EQUIP] );        // メニュー画面装備効果音再生
            Game.gSemeraInfo.insEquipWepon = WeponItems[intCoursolWepon];                   // アイテム配列をキャラクタークラスを代入　現在装備している武器を変更
            int intGetIndex = WeponItems[intCoursolWepon].intGetIndex;
            // The equipped weapon ends up as the insGetItems entry at the selected item's
            // intGetIndex.
            Game.gSemeraInfo.insEquipWepon = Game.gSemeraInfo.insGetItems[intGetIndex];
            // Total attack becomes intAtt plus the chosen weapon's intAddAtt, e.g. 10 plus 6 shows
            // 16. AddPointSum parses this text later in the same call.
            insTxtTotalAtt.text = string.Format( "{0}", (Game.gSemeraInfo.intAtt + WeponItems[intCoursolWepon].intAddAtt));            //　トータル攻撃力を武器装備に沿って変える

            // 装備する武器の属性ごとの差分
            if (Game.gSemeraInfo.insEquipWepon.strAttri == WEPOM_ATTLI)
            {
                // 『矢』カテゴリの物の場合、Iconが別物になるため
                if (Game.gSemeraInfo.insEquipWepon.intAirWay == 1)
                {
                    Game.intPlyerEquipIconNo = (int)Common.WEPON_ICON.WEPON_AIRWAY;
                }
                else
                {
                    Game.intPlyerEquipIconNo = (int)Common.WEPON_ICON.WEPON_NORMAL;
                }
            }
            else if (Game.gSemeraInfo.insEquipWepon.strAttri == HP_ITEM)
            {
                Game.intPlyerEquipIconNo = (int)Common.WEPON_ICON.WEPON_HPITEM;
                Debug.Log("HPITEM_EQUIP");      //疲労回復アイテムの時のIcon番号
            }
            else if (Game.gSemeraInfo.insEquipWepon.strAttri == SP_ITEM)
            {
                // If strAttri matches none of WEPOM_ATTLI, HP_ITEM and SP_ITEM, no branch runs and
                // the icon keeps its previous number.
                Game.intPlyerEquipIconNo = (int)Common.WEPON_ICON.WEPON_SPITEM;
                Debug.Log("SPITEM_EQUIP");          //風の巻物の時のIcon番号
            }

            // 武器IconをアイテムIconに揃える
            sprRendNowWepon.sprite = lstWeponIconSpr[Game.intPlyerEquipIconNo];
        }

        // 下を押された場合
        if( Input.GetKeyDown( KeyCode.DownArrow ) )
        {
            // 最大アイテムが一個以上所持していて　一番下にカーソルがいない状態の時
            if( intCoursolWepon != WeponItems.Count - 1 )
            {
                // This only logs; cursor motion is decided by the checks that follow.
                if( WeponSlider.maxValue == 1 )
                {
                    Debug.Log("WeponSlider.maxValueが１！");
                }
                // 所持個数から自分のいるカーソル位置を引いて0でないといけない
                if( WeponItems.Count - 1 > intCoursolWepon )
                {
                    insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_SELECT] );        // メニュー画面コマンド選択効果音再生
                    intCoursolWepon++;                                                          //　カーソルを移動させたので
                    // 表示中の6こめが来るまで
                    if( ITEM_DISP_AREA + WeponSlider.value > intCoursolWepon )
                    {
                        // While the new index stays inside the six-row window, the sprite moves
                        // down a row. Otherwise the window scrolls and the sprite stays on the
                        // last row. For example, with 9 items, Slider 0 and cursor 5 to 6, 6 is
                        // not below 6, so the Slider becomes 1 and the rows show entries 1 to 6.
                        tempPos.y -= AREA_NEXT_STEP;
                    }
                    else
                    {
                        // With six or fewer items this branch is never reached, since the cursor
                        // index stays below six.
                        WeponSlider.value++;                                              //　所持アイテムが６以上ある場合、ずらす
                    }

                }
            }
        }
        // カーソルが最初の位置でない時に上を押された時
        else if( Input.GetKeyDown( KeyCode.UpArrow ) && intCoursolWepon != 0 )
        {
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_SELECT] );        // メニュー画面コマンド選択効果音再生
            intCoursolWepon--;                                                             //　カーソルを移動させたので
            // ６こ以下の時はカーソルだけ動かす　Slicderの値 <= 添え字　の時　
            if( WeponSlider.value <= intCoursolWepon )
            {
                // Up moves the sprite while the new index is still at or after the window's first
                // entry. Otherwise the window scrolls up one, e.g. Slider 1 with cursor 1 to 0
                // sets the Slider to 0.
                tempPos.y += AREA_NEXT_STEP;
            }
            else
            {
                Debug.Log("WeponSliderずれる");
                WeponSlider.value--;                                          //　所持アイテムが６以上ある場合、ずらす
            }
        }

        // 武器装備時の攻撃力ポイント差分適用の計算を求める　intCoursol...武器配列ごとに計算し直し
        AddPointSum(Game.gSemeraInfo.intAtt , WeponItems[intCoursolWepon].intAddAtt, int.Parse(insTxtTotalAtt.text), insAttAddPoint );
        // アイテム表示情報にテキスト挿入
        insItemInfo.text = WeponItems[intCoursolWepon].strItemInfo;
        // Written back every frame; unchanged unless an arrow key moved it.
        insWeponCurSpr.transform.position = tempPos;
    }

    /// <summary>
    /// 防具装着時の防具カーソル選択処理
    /// </summary>
    private void ArmorEquipSelect()
    {
        // Mirrors WeponEquipSelect, using ArmorItems, ArmorSlider and the defence values.
        Vector3 tempPos = insArmorCurSpr.transform.position;

        // 防具装備時Xでメニューキャンバス戻し
        if( Input.GetKeyDown( KeyCode.X ) )
        {
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_QUIT] );        // メニュー画面終了効果音再生
            Game.instance.state = Game.STATE.MENU;
            insDefAddPoint.enabled = false;                     // 防御力+ポイント非表示
        }
        // 防具装備のし直し
        else if( Input.GetKeyDown( KeyCode.Z ) )
        {
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_ITEM_EQUIP] );        // メニュー画面装備効果音再生
            // アイテム配列をキャラクタークラスを代入
            int intGetIndex = ArmorItems[ intCoursolArmor ].intGetIndex;                                                          
            // The armour equipped is the insGetItems entry at the selected item's intGetIndex.
            // There is no icon change here, only ArmorState below.
            Game.gSemeraInfo.insEquipArmor = Game.gSemeraInfo.insGetItems[ intGetIndex ];
            // Total defence becomes intDef plus the chosen armour's intAddDef, e.g. 8 plus 4 shows
            // 12.
            insTxtTotalDef.text = string.Format( "{0}", (Game.gSemeraInfo.intDef + ArmorItems[ intCoursolArmor ].intAddDef));                //　トータル防御力を防具装備に沿って変える
            // Id 1 selects the no-armour look. Otherwise the look depends on remaining durability
            // being above half: with a maximum of 5, the threshold is 2.5, so 3 gives NONE_BREAK
            // and 2 gives HARF_BREAK.
            if (Game.gSemeraInfo.insEquipArmor.intId == Common.ARMOR_NONE_ID)     //1・・・法被(最初の防具)の配列　防具（Sprite側）とIDSが合ってないとバグる
            {
                Game.gSemeraInfo.ArmorState = (int)Common.ARMOR_STATE.BREAK;
            }
            else if(ArmorItems[ intCoursolArmor ].intNowAp  > (ArmorItems[intCoursolArmor].intMaxAp / 2f))
            {
                // The comparison is strict, so exactly half, e.g. 2 of 4, falls through to
                // HARF_BREAK.
                Game.gSemeraInfo.ArmorState = (int)Common.ARMOR_STATE.NONE_BREAK;
            }
            else
            {
                Game.gSemeraInfo.ArmorState = (int)Common.ARMOR_STATE.HARF_BREAK;
            }
        }

            // 下を押された場合
        if( Input.GetKeyDown( KeyCode.DownArrow ) )
        {
            // 最大アイテムが一個以上所持していて　一番下にカーソルがいない状態の時
            if( intCoursolArmor != ArmorItems.Count - 1 )
            {
                if( ArmorSlider.maxValue == 1 )
                {
                    Debug.Log("ArmorSlider.maxValueが１！");
                }
                // 所持個数から自分のいるカーソル位置を引いて0でないといけない
                if( ArmorItems.Count - 1 > intCoursolArmor )
                {
                    insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_SELECT] );        // メニュー画面コマンド選択効果音再生
                    intCoursolArmor++;                                                         //　カーソルを移動させたので
                    // 表示中の6こめが来るまで
                    if( ITEM_DISP_AREA + ArmorSlider.value > intCoursolArmor )
                    {
                        // Same scrolling rule as the weapon list. For example, 8 armour items give
                        // a Slider maximum of 2, and moving from index 5 to 6 with Slider 0
                        // scrolls instead of moving the sprite.
                        tempPos.y -= AREA_NEXT_STEP;
                    }
                    else
                    {
                        ArmorSlider.value++;                                            //　所持アイテムが６以上ある場合、ずらす
                    }

                }
            }
        }
        // カーソルが最初の位置でない時に上を押された時
        else if( Input.GetKeyDown( KeyCode.UpArrow ) && intCoursolArmor != 0 )
        {
            insAudio.PlayOneShot( insCursolSe[(int)Common.CURSOL.MENU_SELECT] );        // メニュー画面コマンド選択効果音再生
            intCoursolArmor--;                                                          //　カーソルを移動させたので
            // ６こ以下の時はカーソルだけ動かす　Slicderの値 <= 添え字　の時　
            if( ArmorSlider.value <= intCoursolArmor )
            {
                // The sprite moves up only while the new index is not before the window's first
                // entry; otherwise the Slider drops by one.
                tempPos.y += AREA_NEXT_STEP;      
            }
            else
            {
                Debug.Log("WeponSliderずれる");
                ArmorSlider.value--;                                          //　所持アイテムが６以上ある場合、ずらす
            }
        }
        // 防具装備時の防御力ポイント差分適用の計算を求める　intCoursol...防具配列ごとに計算し直し
        AddPointSum(Game.gSemeraInfo.intDef , ArmorItems[intCoursolArmor].intAddDef, int.Parse(insTxtTotalDef.text), insDefAddPoint );
        // アイテム表示情報にテキスト挿入
        insItemInfo.text = ArmorItems[ intCoursolArmor ].strItemInfo;
        insArmorCurSpr.transform.position = tempPos;
    }

    // 随時攻撃力、防御力の値の差分計算をして表示する処理
    private void AddPointSum(int intPlayerPlamPoint, int intEquipPoint, int intPlayerTotalPoint, Text OutText)
    {
        // The difference between the candidate total (base plus the highlighted item's bonus) and
        // the total shown now. For example, base 10, bonus 8 and shown total 15 give 3, drawn as
        // "+3" in cyan.
        int intTempAddTotalPoint = intPlayerPlamPoint + intEquipPoint - intPlayerTotalPoint;
        // With two format sections, zero uses the first one and "#" drops the zero digit, giving a
        // bare "+". The zero branch below replaces it with "+0".
        OutText.text = string.Format( "{0:+#;-#}", intTempAddTotalPoint );        
        // 0のときに+-どちらの処理もできなくいので作成
        if( intTempAddTotalPoint >= 0 )
        {
            if( intTempAddTotalPoint != 0 )       
            {
                OutText.color = Color.cyan;
            }
            else
            {
                OutText.color = Color.white;
                OutText.text = "+0";
            }
        }
        else
        {
            // Negative values take their minus sign from the second section, e.g. -4 shows "-4" in
            // magenta.
            OutText.color = Color.magenta;
        }
    }

    //テキストオブジェクトの座標を受け取って画面サイズに合わせて表示場所を変更する
    private void TextObjectDispSizeSet(Text txtObj)
    {
        // Scales position and font size by the screen factors. For example, factor 1.25 turns font
        // size 40 into 50, and the cast to int truncates fractions.
        Vector3 tempPos = txtObj.transform.localPosition;

        tempPos.x = tempPos.x * factorSizeX;
        tempPos.y = tempPos.y * factorSizeY;

        txtObj.transform.localPosition = tempPos;
        txtObj.fontSize = (int)(txtObj.fontSize * factorSizeX);
    }

    private void StatusDisplaySet()
    {
        // メニューの子オブジェクトのサイズをリサイズ
        foreach( GameObject statusObject in insMenuCanvas.transform )
        {
            Vector3 tempObjectSize = statusObject.transform.localScale;

            tempObjectSize.x = statusObject.transform.localScale.x * factorSizeX;
            tempObjectSize.y = statusObject.transform.localScale.y * factorSizeY;
            statusObject.transform.localScale = tempObjectSize;
        }

    }
}
