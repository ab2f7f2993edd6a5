/*
 * Runs a scripted event as a list of CSV rows, one row at a time, across repeated EventExecute
 * calls that read Input and Time.deltaTime, so it is meant to be called once per frame until it
 * returns false. EventProgressCnt selects the current row and its strEventAttri picks a handler.
 * Instant rows advance in the same call, while text, move, fade and size-fade rows keep counters
 * across calls and advance only when their handler reports completion. Pressing X switches to a
 * four-step skip. Every handler first resolves its target by name into the shared m_GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventExcuter : MonoBehaviour
{
	/// <summary>
	/// The lists are stored by reference. The shorter forms leave the audio, sprite and effect
	/// lists empty, so "bgm" and "se" rows with a non-zero index only log, and "spritechang" and
	/// "effect" rows need the five-argument form.
	/// </summary>
	public EventExcuter(List<EventReder.typeCsvData> LstWrkEvent)
	{
		WrkEvent = LstWrkEvent;
	}
	
	public EventExcuter(List<EventReder.typeCsvData> LstWrkEvent, List<AudioClip> lstClipBgm, List<AudioClip> lstClipSe)
	{
		WrkEvent = LstWrkEvent;
		BgmClip = lstClipBgm;
		SeClip = lstClipSe;
	}
	
	public EventExcuter(List<EventReder.typeCsvData> LstWrkEvent, List<AudioClip> lstClipBgm, List<AudioClip> lstClipSe, List<Sprite> lstSpr, List<GameObject> lstEff)
	{
		WrkEvent = LstWrkEvent;
		BgmClip = lstClipBgm;
		SeClip = lstClipSe;
		lstChangeSprits = lstSpr;
		lstEffects = lstEff;
	}
	
	List<AudioClip> lstBgmDatas = new List<AudioClip>();
	List<AudioClip> lstSeDatas = new List<AudioClip>();
	
	AudioSource insBgmAudio = new AudioSource();
	AudioSource insSeAudio = new AudioSource();
	
	List<Sprite> lstChangeSprits = new List<Sprite>();
	
	List<GameObject> lstEffects = new List<GameObject>();
	
	/// <summary>
	/// The_m_ animator.
	/// </summary>
	Animator m_Animator;
	
	/// <summary>
	/// Overwritten by SetMoveTergetGameObject at the start of each handler, so it holds whatever
	/// object the most recent row named.
	/// </summary>
	GameObject m_GameObject;
	
	/// <summary>
	/// SetColorInfo looks this renderer up on the first call of a fade; ColorChangeExcute keeps
	/// changing it on later calls without looking it up again.
	/// </summary>
	SpriteRenderer m_feadeSprite = new SpriteRenderer();
	/// <summary>
	/// The_int fead wait cnt ncnt.
	/// </summary>
	int intFeadWaitCnt;
	/// <summary>
	/// The_v c3_size fead cnt vcnt.
	/// </summary>
	Vector3 vec3SizeFeadeCnt = new Vector3();
	
	GameObject m_WrkActiveGameObject;
	
	/// <summary>
	/// True from the X press until skip step 3; while set, EventExecute runs only the skip steps
	/// and returns before the normal row handling.
	/// </summary>
	private bool isShortCut = false;
	
	/// <summary>
	/// Skip step, 0 to 3: raise FeadeSprite's alpha, apply the remaining rows, lower the alpha,
	/// finish.
	/// </summary>
	private int intShortCutProgressCnt = 0;
	
	/// <summary>
	/// Set once the skip hint has been shown.
	/// </summary>
	bool isSkipNaviShown;
	
	/// <summary>
	/// The type color.
	/// </summary>
	typeReaderColorInfo typeColor = new typeReaderColorInfo();
	
	List<EventReder.typeCsvData> m_wrkEvent = new List<EventReder.typeCsvData>();
	
	AudioSource insAudioSourceBgm = new AudioSource();
	AudioSource insAudioSourceSe = new AudioSource();

	/// <summary>
	/// const
	/// </summary>
	private const int ONE_WALK_TIME = 40;

	/// <summary>
	/// FEADE_SPEED 8 times 32 calls changes alpha by 256/255, a full swing from one end to just
	/// past the other.
	/// </summary>
	private const int FADE_CNT = 32;

	private const float HEX_FLOAT_CHANGE = 255f;

	private const int FEADE_SPEED = 8; 

	private const int HARF_ALPHA = 0x80;

	private const int MAX_ALPHA = 0xFF;

	/// <summary>
	/// DIRECTION_NO
	/// </summary>
	enum DIRECTION_NO
	{
		/// <summary>
		/// Values match the Data3 column and lay directions out like a numeric keypad: 8 up, 2
		/// down, 4 left, 6 right, and 7, 9, 1 and 3 diagonal. 0 and 5 have no case and move only
		/// along z. Direction 9 rotates the object 180 degrees about y instead of setting flipX.
		/// </summary>
		NO_0,
		NO_1,
		NO_2,
		NO_3,
		NO_4,
		NO_5,
		NO_6,
		NO_7,
		NO_8,
		NO_9
	};
	
	/// <summary>
	/// Cast from Data5: 0 FEAD_OUT, 1 FEAD_IN, 2 CUT_OUT, 3 CUT_IN, 4 BURA_IN, 5 BURA_OUT. For a
	/// sprite, OUT raises alpha and IN lowers it; for size-fade, OUT shrinks toward zero and IN
	/// grows toward the target size.
	/// </summary>
	enum FEADE_PATTERN
	{
		FEAD_OUT,
		FEAD_IN,
		CUT_OUT,
		CUT_IN,
		BURA_IN,
		BURA_OUT,
		FEAD_MAX
	};

	struct typeReaderColorInfo
	{
		public float fRed;
		public float fGreen;
		public float fBlue;
	}

	int WaitTime
	{
		get { return StopTimeCnt; } 
		set {StopTimeCnt = value;} 
	}
	List<EventReder.typeCsvData> WrkEvent
	{
		set{m_wrkEvent = value;}
	}
	
	List<AudioClip> BgmClip
	{
		get {return lstBgmDatas;}
		set {lstBgmDatas = value;}
	}
	
	List<AudioClip> SeClip
	{
		get {return lstSeDatas;}
		set {lstSeDatas = value;}
	}

	bool isMsgWaitflg;
	
	int StopTimeCnt;
	
	/// <summary>
	/// Index of the current row; it equals m_wrkEvent.Count once the last row is done, after which
	/// EventExecute returns false.
	/// </summary>
	int EventProgressCnt;
	
	/// <summary>
	/// Calls into the current walk cycle, 0 to ONE_WALK_TIME; OneMovePOS resets it on the call
	/// after it passes 40.
	/// </summary>
	int intOneWalkCnt;

	/// <summary>
	/// One-call moves counted so far in the current move row; charMoveChk compares it with Data1,
	/// and the skip path uses it to move only the remaining distance.
	/// </summary>
	int intWalkExcutedCnt;
	
	public void EventProgressReset()
	{
		EventProgressCnt = 0;
	}

	/// <summary>
	/// Moves the cursor back intRetSu rows so they run again; the per-row counters are left
	/// unchanged.
	/// </summary>
	public void EventProgressReturn(int intRetSu)
	{
		EventProgressCnt = EventProgressCnt - intRetSu;
	}

	public int getEventProgress{get{return EventProgressCnt;} set{EventProgressCnt = value;}}
	
	/// <summary>
	/// Returns true while rows remain or a skip is running. The call that finishes the last row
	/// still returns true, and the next one returns false. With two "destroy" rows, call 1 leaves
	/// the cursor at 1, call 2 leaves it at 2 and hides the hint, and call 3 returns false. With
	/// isSkip false the hint is not shown and X is ignored.
	/// </summary>
	public bool EventExecute(bool isSkip = true)
	{
		// isSkipNaviShown is never set back to false, so the hint is shown once per instance, even
		// after EventProgressReset.
		if(isSkip == true && isSkipNaviShown == false)
		{
			DispMsg.SkipNaviVisible("　Xでスキップ　");
			isSkipNaviShown = true;
		}
		bool retBool = true;
		if(isShortCut == false)
		{
			// Requiring intFeadWaitCnt to be 0 keeps a skip from starting mid-fade or mid
			// size-fade, because the skip's own fades reuse that counter. The call that sets
			// isShortCut still falls through to the normal row handling below, and the skip steps
			// begin on the next call.
			if(isSkip == true && Input.GetKeyDown (KeyCode.X) == true && intFeadWaitCnt == 0)
			{
				isShortCut = true;
				DispMsg.dispMessageDel();
				DispMsg.SkipNaviDiseabled();
				intFeadWaitCnt = 0;
			}
		}
		else
		{
			Debug.Log("ショートカット" + intShortCutProgressCnt + "ステップ目");
			switch(intShortCutProgressCnt)
			{
			case 0:
				// Step 0: FEAD_OUT takes FeadeSprite from alpha 0 up in white over 33 calls,
				// covering the scene before the rows are applied.
				if(ColorChangeExcute("FFFFFF","FeadeSprite",(int)FEADE_PATTERN.FEAD_OUT,Time.deltaTime) == true)
				{
					intFeadWaitCnt = 0;
					intShortCutProgressCnt ++;
				}
				break;
			case 1:
				
				// Step 1 runs in a single call. It replays every row from the current one to the
				// end and applies only its end state. "text", "se" and "effect" rows have no
				// branch here and are passed over. The cursor is not advanced; step 3 resets it to
				// zero.
				for(int idx = EventProgressCnt;m_wrkEvent.Count > idx; idx++)
				{
					if(m_wrkEvent[idx].strEventAttri == "move")
					{
						SetMoveTergetGameObject(m_wrkEvent[idx].strMoveObjectName);
						// Moves by the remaining distance in one jump, on the object found on the
						// line above.
						charShortMoveChk(
							m_wrkEvent[idx].Data1
						    ,m_wrkEvent[idx].Data2
						    ,m_wrkEvent[idx].Data3
						    ,m_wrkEvent[idx].Data4
						    ,m_wrkEvent[idx].Data5
						    ,m_GameObject);
					}
					else if(m_wrkEvent[idx].strEventAttri == "sizefead")
					{
						SetMoveTergetGameObject(m_wrkEvent[idx].strMoveObjectName);
						// Sets the final scale directly: OUT patterns give zero, and IN patterns
						// give Data2 on every axis; BURA patterns leave the scale as it is.
						if(m_wrkEvent[idx].Data5 == (int)FEADE_PATTERN.FEAD_OUT||m_wrkEvent[idx].Data5 == (int)FEADE_PATTERN.CUT_OUT)
							m_GameObject.transform.localScale = Vector3.zero;
						else if(m_wrkEvent[idx].Data5 == (int)FEADE_PATTERN.FEAD_IN||m_wrkEvent[idx].Data5 == (int)FEADE_PATTERN.CUT_IN)
							m_GameObject.transform.localScale = new Vector3(m_wrkEvent[idx].Data2,m_wrkEvent[idx].Data2,m_wrkEvent[idx].Data2);
						intFeadWaitCnt = 0;
					}
					else if(m_wrkEvent[idx].strEventAttri == "destroy")
					{
						DestoroyObject(m_wrkEvent[idx].strMoveObjectName);
					}
					else if(m_wrkEvent[idx].strEventAttri == "visible")
					{
						VisibleSetObject(m_wrkEvent[idx].strMoveObjectName,m_wrkEvent[idx].Data1);
					}
					else if(m_wrkEvent[idx].strEventAttri == "bgm")
					{
						AudioBgmSetter(m_wrkEvent[idx].Data1,m_wrkEvent[idx].strMoveObjectName);
					}
					else if(m_wrkEvent[idx].strEventAttri == "spriterendernull")
					{
						SprRenderNull(m_wrkEvent[idx].strMoveObjectName);
					}
					else if(m_wrkEvent[idx].strEventAttri == "spriterenderenabled")
					{
						SprRenderEnable(m_wrkEvent[idx].strMoveObjectName);
					}
					else if(m_wrkEvent[idx].strEventAttri == "spritechang")
					{
						SprChange(m_wrkEvent[idx].strMoveObjectName,m_wrkEvent[idx].Data1);
					}
					else if(m_wrkEvent[idx].strEventAttri == "fead")
					{
						//フェードスプライトは除外
						if(m_wrkEvent[idx].strMoveObjectName != "FeadeSprite")
						{
							// Fade targets other than the cover become fully transparent, whatever
							// their colour or pattern.
							SetMoveTergetGameObject(m_wrkEvent[idx].strMoveObjectName);
							m_GameObject.GetComponent<SpriteRenderer>().color = Color.clear;
						}
					}
				}
				intShortCutProgressCnt ++;
				break;
			case 2:
				// Step 2: FEAD_IN lowers FeadeSprite from alpha 1 back to 0, revealing the end
				// state.
				if(ColorChangeExcute("FFFFFF","FeadeSprite",(int)FEADE_PATTERN.FEAD_IN,Time.deltaTime) == true)
				{
					intFeadWaitCnt = 0;
					intShortCutProgressCnt ++;
				}
				break;
			case 3:
				// Both counters go back to zero, so a later skip starts from its first step, and
				// false is returned, the same end signal a normal run gives when no rows are left.
				intShortCutProgressCnt = 0;
				EventProgressCnt = 0;
				retBool = false;
				isShortCut = false;
				break;
			}
			
			return retBool;
		}
		
		
		
		// Normal run: at most one row is handled per call.
		if(m_wrkEvent.Count > EventProgressCnt)
		{
			if(m_wrkEvent[EventProgressCnt].strEventAttri == "text")
			{
				// WaitTime 0 here means the row's first call, so the message is shown; on later
				// calls the wait counts down by one per call.
				if(WaitTime == 0)
				{
					if(m_wrkEvent[EventProgressCnt].strTalkCharName == "-")
					{
						MsgExcute(m_wrkEvent[EventProgressCnt].strText);
					}
					else
					{
						MsgExcute(m_wrkEvent[EventProgressCnt].strTalkCharName + "：\n" +  m_wrkEvent[EventProgressCnt].strText);
					}
				}
				else
				{
					WaitTime--;
				}
				
				// Auto-advance once the countdown reaches zero. A message whose wait computes to 0
				// is shown and advanced in the same call.
				if(WaitTime == 0 && isMsgWaitflg == true)
				{
					isMsgWaitflg = false;
					EventProgressCnt++;
					WaitTime = 0;
				}
				
				// Z advances at once and clears the message, even on the call that first showed
				// it.
				if(Input.GetKeyDown(KeyCode.Z))
				{
					isMsgWaitflg = false;
					EventProgressCnt++;
					WaitTime = 0;
					DispMsg.dispMessageDel();
				}
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "move")
			{
				//今回の動作対象GameObjectを特定
				SetMoveTergetGameObject(m_wrkEvent[EventProgressCnt].strMoveObjectName);
				// The animator state named in strTalkCharName starts only on the row's first call,
				// before any move has been counted; "-" means no animation.
				if(intWalkExcutedCnt == 0)
				{
					if(m_wrkEvent[EventProgressCnt].strTalkCharName != "-")
					{
						//アニメーションの実行
						PlayAnimetion(m_wrkEvent[EventProgressCnt].strTalkCharName);
					}
				}
				bool isMoveFin = charMoveChk(
					m_wrkEvent[EventProgressCnt].Data1
					,m_wrkEvent[EventProgressCnt].Data2
					,m_wrkEvent[EventProgressCnt].Data3
					,m_wrkEvent[EventProgressCnt].Data4
					,m_wrkEvent[EventProgressCnt].Data5
					,m_GameObject
					,Time.deltaTime);
				// Both walk counters are reset so the next move row starts fresh.
				if(isMoveFin == true)
				{
					intWalkExcutedCnt = 0;
					intOneWalkCnt = 0;
					EventProgressCnt ++;	
				}
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "fead")
			{
				// For fade rows strTalkCharName carries the RRGGBB colour and strMoveObjectName
				// the sprite. Resetting intFeadWaitCnt on completion lets the next fade or
				// size-fade begin with its setup call.
				bool isMoveFin = ColorChangeExcute(m_wrkEvent[EventProgressCnt].strTalkCharName
				                                   ,m_wrkEvent[EventProgressCnt].strMoveObjectName
				                                   ,m_wrkEvent[EventProgressCnt].Data5
				                                   ,Time.deltaTime);
				if(isMoveFin == true)
				{
					intFeadWaitCnt = 0;
					EventProgressCnt ++;	
					Debug.Log(EventProgressCnt + "ステップ目");
				}
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "destroy")
			{
				DestoroyObject(m_wrkEvent[EventProgressCnt].strMoveObjectName);
				EventProgressCnt ++;	
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "visible")
			{
				VisibleSetObject(m_wrkEvent[EventProgressCnt].strMoveObjectName,m_wrkEvent[EventProgressCnt].Data1);
				EventProgressCnt ++;	
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "bgm")
			{
				AudioBgmSetter(m_wrkEvent[EventProgressCnt].Data1,m_wrkEvent[EventProgressCnt].strMoveObjectName);
				EventProgressCnt ++;	
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "se")
			{
				AudioSeSetter(m_wrkEvent[EventProgressCnt].Data1,m_wrkEvent[EventProgressCnt].strMoveObjectName);
				EventProgressCnt ++;	
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "sizefead")
			{
				// Data1 is the number of calls, Data2 the grown size and Data5 the pattern.
				bool isMoveFin = SizeFead(
					m_wrkEvent[EventProgressCnt].Data1
					,m_wrkEvent[EventProgressCnt].Data2
					,m_wrkEvent[EventProgressCnt].Data5
					,m_wrkEvent[EventProgressCnt].strMoveObjectName);
				if(isMoveFin == true)
				{
					intFeadWaitCnt = 0;
					EventProgressCnt ++;	
				}
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "spriterendernull")
			{
				SprRenderNull(m_wrkEvent[EventProgressCnt].strMoveObjectName);
				EventProgressCnt ++;	
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "spriterenderenabled")
			{
				SprRenderEnable(m_wrkEvent[EventProgressCnt].strMoveObjectName);
				EventProgressCnt ++;	
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "spritechang")
			{
				SprChange(m_wrkEvent[EventProgressCnt].strMoveObjectName,m_wrkEvent[EventProgressCnt].Data1);
				EventProgressCnt ++;	
			}
			else if(m_wrkEvent[EventProgressCnt].strEventAttri == "effect")
			{
				EffectPlay(m_wrkEvent[EventProgressCnt].strMoveObjectName,m_wrkEvent[EventProgressCnt].Data1);
				EventProgressCnt ++;	
			}

		}
		else
		{
			retBool = false;
		}

		// Hides the hint as soon as the last row completes, one call before false is returned.
		if(EventProgressCnt == m_wrkEvent.Count)
		{
			DispMsg.SkipNaviDiseabled();
		}
		return retBool;
	}
	
	void MsgExcute(string msgString)
	{
		// The division is integer and happens before the multiply, so the wait grows in steps of
		// 60 calls per Common.MOJI_LENGTH_WAIT characters, and a message shorter than that gets a
		// wait of 0.
		int intTime = msgString.Length/Common.MOJI_LENGTH_WAIT*60;
		Debug.Log(msgString);
		DispMsg.dispMessage(msgString);
		WaitTime = intTime;
		isMsgWaitflg = true;
	}
	
	void SetMoveTergetGameObject(string strObjectName)
	{
		// GameObject.Find searches active objects only; when nothing matches it returns null, and
		// reading .gameObject then throws NullReferenceException.
		m_GameObject = GameObject.Find(strObjectName).gameObject;
	}
	
	void PlayAnimetion(string strAnimetorStateName)
	{
		m_Animator = m_GameObject.GetComponent<Animator>();
		m_Animator.Play(strAnimetorStateName);
	}
	
	/// <summary>
	/// Returns true once intWalk steps have been taken (intWalk 2 gives steps 0 and 1), the same
	/// count the skip path (charShortMoveChk) applies.
	/// </summary>
	bool charMoveChk(int intWalk, float fMoveSpeed, int intDirection, float fZoomInOutSpeed, int intArWalk,GameObject objMoveObj,float fDeltaTime)
	{
		bool retBool = true;
		// Each call on which OneMovePOS moves counts once, and the cycle-reset call counts
		// nothing. With Data1 3, calls 1 to 3 move and call 4 returns true. With Data1 50, there
		// are 41 moves, one reset call, 9 more moves and then the true call, 52 calls in all.
		if(intWalk > intWalkExcutedCnt)
		{
			if(OneMovePOS(fMoveSpeed,intDirection,fZoomInOutSpeed,intArWalk,objMoveObj,fDeltaTime) == true)
			{
				intWalkExcutedCnt ++;
			}
			retBool = false;
		}
		else
		{
			retBool = true;
		}
		return retBool;
	}
	
	bool OneMovePOS(float fMoveSpeed, int intDirection,float fZoomInOutSpeed, int intArWalk,GameObject objMoveObj,float fDeltaTime)
	{
		bool retBool = false;		
		Vector3 vec3PlayerPos = objMoveObj.transform.position;
		Vector3 vec3PlayerEulerAngles = objMoveObj.transform.eulerAngles;
		SpriteRenderer compSpriteRender = objMoveObj.GetComponent<SpriteRenderer>();
		
		// Moves on calls where intOneWalkCnt is 0 to 40, which is 41 calls. It then spends one
		// call resetting the count without moving and returns false, so a long walk pauses for one
		// call in every 42.
		if(ONE_WALK_TIME >= intOneWalkCnt)
		{
			switch((DIRECTION_NO)intDirection)
			{
			case DIRECTION_NO.NO_1:
				vec3PlayerPos.x -= fMoveSpeed;
				vec3PlayerPos.y -= fMoveSpeed;
				compSpriteRender.flipX = false;
				break;
			case DIRECTION_NO.NO_2:
				vec3PlayerPos.y -= fMoveSpeed;
				break;
			case DIRECTION_NO.NO_3:
				vec3PlayerPos.x += fMoveSpeed;
				vec3PlayerPos.y -= fMoveSpeed;
				compSpriteRender.flipX = true;
				break;
			case DIRECTION_NO.NO_4:
				vec3PlayerPos.x -= fMoveSpeed;
				compSpriteRender.flipX = false;
				break;
			case DIRECTION_NO.NO_6:
				vec3PlayerPos.x += fMoveSpeed;
				compSpriteRender.flipX = true;
				break;
			case DIRECTION_NO.NO_7:
				vec3PlayerPos.x -= fMoveSpeed;
				vec3PlayerPos.y += fMoveSpeed;
				compSpriteRender.flipX = false;
				break;
			case DIRECTION_NO.NO_8:
				vec3PlayerPos.y += fMoveSpeed;
				break;
			case DIRECTION_NO.NO_9:
				vec3PlayerPos.x += fMoveSpeed;
				vec3PlayerPos.y += fMoveSpeed;
				objMoveObj.transform.rotation = Quaternion.Euler( 0,180, 0 ); 
				break;
			default:break;
			}
			
			// Data4 shifts z by the same amount on every moving call.
			vec3PlayerPos.z += fZoomInOutSpeed;
			
			// intArWalk 1 or 2 drops y by 0.02 or 0.1 at the cycle's midpoint (count 20) and
			// raises it back at count 40, a bob that nets zero over a full cycle.
			if(intArWalk == 1)
			{
				if (intOneWalkCnt == ONE_WALK_TIME / 2)
				{
					vec3PlayerPos.y -= (0.02f);
				}
				if (ONE_WALK_TIME == intOneWalkCnt)
				{
					vec3PlayerPos.y  += (0.02f);
				}
			}
			if(intArWalk == 2)
			{
				if (intOneWalkCnt == ONE_WALK_TIME / 2)
				{
					vec3PlayerPos.y -= (0.1f);
				}
				if (ONE_WALK_TIME == intOneWalkCnt)
				{
					vec3PlayerPos.y  += (0.1f);
				}			
			}

			
			intOneWalkCnt ++;
			objMoveObj.transform.position = vec3PlayerPos;
			retBool = true;
		}
		else
		{
			intOneWalkCnt = 0;
		}
		return retBool;
	}
	
	void SetColorInfo(string strRGB,string strObjectName,int feadType , int intHarfColor = 0)
	{
		// strRGB needs at least six hex digits, as in "FFFFFF"; shorter or non-hex text makes
		// Substring or int.Parse throw. Each pair becomes a value from 0 to 1 by dividing by 255,
		// so "80" gives 128/255.
		int HexRed = int.Parse(strRGB.Substring(0,2),System.Globalization.NumberStyles.HexNumber);
		int HexGreen = int.Parse(strRGB.Substring(2,2),System.Globalization.NumberStyles.HexNumber);
		int HexBlue = int.Parse(strRGB.Substring(4,2),System.Globalization.NumberStyles.HexNumber);
		
		typeColor.fRed = HexRed / HEX_FLOAT_CHANGE;
		typeColor.fGreen = HexGreen / HEX_FLOAT_CHANGE;
		typeColor.fBlue = HexBlue / HEX_FLOAT_CHANGE;
		
		m_feadeSprite = GameObject.Find(strObjectName).GetComponent<SpriteRenderer>();
		
		Color c = m_feadeSprite.color;
		c.r = typeColor.fRed;
		c.g = typeColor.fGreen;
		c.b = typeColor.fBlue;
		
		// Starting alpha is half when intHarfColor is 1, otherwise 1 for IN patterns and 0 for OUT
		// patterns, so the fade runs toward the other end. BURA patterns keep the sprite's current
		// alpha.
		if(intHarfColor == 1)
		{
			c.a = HARF_ALPHA / HEX_FLOAT_CHANGE;
		}
		else if(feadType == (int)FEADE_PATTERN.FEAD_IN || feadType == (int)FEADE_PATTERN.CUT_IN)
		{
			c.a = MAX_ALPHA / HEX_FLOAT_CHANGE;
		}
		else if(feadType == (int)FEADE_PATTERN.FEAD_OUT  || feadType == (int)FEADE_PATTERN.CUT_OUT)
		{
			c.a = 0;
		}
		
		m_feadeSprite.color = c;
	}
	
	bool ColorChangeExcute(string strRGB,string strObjectName,int feadType , float fDeltaTime , int intHarfColor = 0)
	{
		bool retBool = false;
		
		// intFeadWaitCnt counts the calls of the current fade and is shared with SizeFead and the
		// skip gate. Callers reset it to 0 after a true result; without that, the next fade would
		// return true at once, with no setup.
		if(FADE_CNT > intFeadWaitCnt)
		{
			if (intFeadWaitCnt == 0)
			{
				SetColorInfo(strRGB,strObjectName,feadType, intHarfColor);
			}

			Color col = m_feadeSprite.color;
			
			switch((FEADE_PATTERN)feadType)
			{
			case FEADE_PATTERN.FEAD_OUT:
				// At 8/255 per call, a FEAD_OUT from 0 reaches 256/255 after 32 calls, and the
				// 33rd call returns true.
				col.a += FEADE_SPEED / HEX_FLOAT_CHANGE;
				break;
			case FEADE_PATTERN.FEAD_IN:
				col.a -= FEADE_SPEED / HEX_FLOAT_CHANGE;
				break;
			// Cut patterns jump to the end alpha and set the counter to 32, which the increment
			// below makes 33, so the next call returns true.
			case FEADE_PATTERN.CUT_OUT:
				col.a = 1;
				intFeadWaitCnt = FADE_CNT;
				break;
			case FEADE_PATTERN.CUT_IN:
				col.a = 0;
				intFeadWaitCnt = FADE_CNT;
				break;
			}
			
			m_feadeSprite.color = col;
			
			intFeadWaitCnt++;
		}
		else
		{
			retBool = true;
		}
		
		return retBool;
	}
 
	void DestoroyObject(string strDelGameObjctName)
	{
		try
		{
			Destroy(GameObject.Find(strDelGameObjctName).gameObject);
		}
		catch(System.NullReferenceException e)
		{
			Debug.Log(e +"：破棄対象のgameObject" + strDelGameObjctName + "がありません！");
		}
	}
	
	void VisibleSetObject(string strTargetGameObjctName , int intVisibleFlg)
	{
		SetMoveTergetGameObject(strTargetGameObjctName);
		Renderer cRenderer = m_GameObject.GetComponent<Renderer>();
		CapsuleCollider cCpl = m_GameObject.GetComponent<CapsuleCollider>();
		try
		{
			if(intVisibleFlg == 0)
			{//表示
				cRenderer.enabled = true;
				cCpl.enabled = true;
			}
			else if (intVisibleFlg == 1)
			{//非表示
				cRenderer.enabled = false;
				cCpl.enabled = false;
			}
			
		}
		catch(System.NullReferenceException e)
		{
			Debug.Log(e +"：表示/非表示対象のgameObject" + strTargetGameObjctName + "がありません！");
		}
	}
	
	void AudioBgmSetter(int intBgmClipIndex,string strAudioName)
	{
		// The index is 1-based: 0 stops the source, and n plays BgmClip[n-1] on loop. An index
		// above Count only logs. Looping is turned on even when stopping.
		if(BgmClip.Count >= intBgmClipIndex)
		{
			SetMoveTergetGameObject(strAudioName);
			insBgmAudio = m_GameObject.GetComponent<AudioSource>();
			insBgmAudio.loop = true;
			if(intBgmClipIndex != 0)
			{
				insBgmAudio.clip = BgmClip[intBgmClipIndex-1];
				insBgmAudio.Play();
			}
			else
			{
				insBgmAudio.Stop();
			}
		}
		else
		{
			Debug.Log("Bgmクリップ番号" + intBgmClipIndex + "は存在しません！");
		}
	}
	
	void AudioSeSetter(int intSeIndex,string strAudioName)
	{
		SetMoveTergetGameObject(strAudioName);
		// Also 1-based, and 0 plays nothing. PlayOneShot lets effects overlap on the same source.
		// The target lookup here happens before the range check.
		if(SeClip.Count >= intSeIndex)
		{
			insSeAudio = m_GameObject.GetComponent<AudioSource>();
			if(intSeIndex != 0)
			{
				insSeAudio.PlayOneShot(SeClip[intSeIndex-1]);
			}
		}
		else
		{
			Debug.Log("Seクリップ番号" + intSeIndex + "は存在しません！");
			
		}
	}
	
	bool SizeFead(int intTimes,float fInMaxSize,int intFeadPtn,string strTargetName)
	{
		bool retBool = false;
		
		SetMoveTergetGameObject(strTargetName);
		// The per-call step is fixed on the first call, from the current scale. Example: scale 0
		// with Data2 2 and Data1 4 gives 0.5 per call and reaches 2 after four calls; the fifth
		// call returns true. OUT patterns shrink by scale/Data1 per call. Data1 0 returns true at
		// once with no change.
		if(intFeadWaitCnt == 0 && intTimes != 0)
		{
			//１フレームで増た減らすサイズを取得
			if(intFeadPtn == (int)FEADE_PATTERN.FEAD_IN || intFeadPtn == (int)FEADE_PATTERN.BURA_IN)
			{
				vec3SizeFeadeCnt.x = (fInMaxSize-m_GameObject.transform.localScale.x)/intTimes;
				vec3SizeFeadeCnt.y = (fInMaxSize-m_GameObject.transform.localScale.y)/intTimes;
				vec3SizeFeadeCnt.z = (fInMaxSize-m_GameObject.transform.localScale.z)/intTimes;
			}
			else if(intFeadPtn == (int)FEADE_PATTERN.FEAD_OUT || intFeadPtn == (int)FEADE_PATTERN.BURA_OUT)
			{
				vec3SizeFeadeCnt.x = m_GameObject.transform.localScale.x/intTimes;
				vec3SizeFeadeCnt.y = m_GameObject.transform.localScale.y/intTimes;
				vec3SizeFeadeCnt.z = m_GameObject.transform.localScale.z/intTimes;
			}
		}
		
		Vector3 vec3Wrk = m_GameObject.transform.localScale;
		
		if(intTimes > intFeadWaitCnt)
		{
			//設定したTimeの数だけ
			switch((FEADE_PATTERN)intFeadPtn)
			{
			case FEADE_PATTERN.FEAD_OUT:
				if(vec3Wrk.x > 0)
				{
					vec3Wrk.x -= vec3SizeFeadeCnt.x;
				}
				else
				{
					vec3Wrk.x = 0;
				}
				if(vec3Wrk.y > 0)
				{
					vec3Wrk.y -= vec3SizeFeadeCnt.y;
				}
				else
				{
					vec3Wrk.y = 0;
				}
				if(vec3Wrk.z > 0)
				{
					vec3Wrk.z -= vec3SizeFeadeCnt.z;
				}
				else
				{
					vec3Wrk.z = 0;
				}
				break;
			case FEADE_PATTERN.FEAD_IN:
				// Once an axis reaches or passes the target it is pinned to fInMaxSize.
				if(fInMaxSize > vec3Wrk.x)
				{
					vec3Wrk.x += vec3SizeFeadeCnt.x;
				}
				else
				{
					Debug.Log("終");
					vec3Wrk.x = fInMaxSize;
				}
				if(fInMaxSize > vec3Wrk.y)
				{
					vec3Wrk.y += vec3SizeFeadeCnt.y;
				}
				else
				{
					vec3Wrk.y = fInMaxSize;
				}
				if(fInMaxSize > vec3Wrk.z )
				{
					vec3Wrk.z += vec3SizeFeadeCnt.z;
				}
				else
				{
					vec3Wrk.z = fInMaxSize;
				}
				break;
			// Cut patterns set the end scale in one call and push the counter to intTimes, so the
			// next call returns true. BURA patterns have no case and leave the scale unchanged.
			case FEADE_PATTERN.CUT_OUT:
				Debug.Log("COUT " + m_GameObject.transform.name);
				vec3Wrk.x = 0;
				vec3Wrk.y = 0;
				vec3Wrk.z = 0;
				retBool = false;
				intFeadWaitCnt = intTimes;
				break;
			case FEADE_PATTERN.CUT_IN:
				Debug.Log("CIN " + m_GameObject.transform.name);
				vec3Wrk.x = fInMaxSize;
				vec3Wrk.y = fInMaxSize;
				vec3Wrk.z = fInMaxSize;
				retBool = false;
				intFeadWaitCnt = intTimes;
				break;
			default:break;
			}
			m_GameObject.transform.localScale = vec3Wrk;
			intFeadWaitCnt ++;
		}
		else
		{
			retBool = true;
		}
		return retBool;
	}
	
	void SprRenderNull(string strGameObjectName)
	{
		SetMoveTergetGameObject(strGameObjectName);
		m_GameObject.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	void SprRenderEnable(string strGameObjectName)
	{
		SetMoveTergetGameObject(strGameObjectName);
		m_GameObject.GetComponent<SpriteRenderer>().enabled = true;
	}
	
	void SprChange(string strGameObjectName , int intSprIndex)
	{
		SetMoveTergetGameObject(strGameObjectName);
		// Sprite and effect indices are 0-based into the lists from the five-argument constructor,
		// unlike the 1-based audio indices.
		m_GameObject.GetComponent<SpriteRenderer>().sprite = lstChangeSprits[intSprIndex];
	}
	
	void EffectPlay(string strGameObjectName,int intEffectIndex)
	{
		SetMoveTergetGameObject(strGameObjectName);
		// Spawns a copy of the prefab at the target's position; it is not parented or kept here.
		GameObject Effectobj = GameObject.Instantiate(lstEffects[intEffectIndex]);
		
		Effectobj.transform.position = m_GameObject.transform.position;
	}
	
	void charShortMoveChk(int intWalk, float fMoveSpeed, int intDirection, float fZoomInOutSpeed, int intArWalk,GameObject objMoveObj)
	{
		SpriteRenderer compSpriteRender = objMoveObj.GetComponent<SpriteRenderer>();
		Vector3 vec3PlayerPos = objMoveObj.transform.position;
		
		// Remaining moves: for a Data1 of 10 cut off after 4, the object jumps 6 times the speed.
		// Rows not yet started have a count of 0 and jump the full distance. The bob is not
		// applied.
		int intWrkWalk = intWalk - intWalkExcutedCnt;
		
		switch((DIRECTION_NO)intDirection)
		{
		case DIRECTION_NO.NO_1:
			vec3PlayerPos.x -= fMoveSpeed * intWrkWalk;
			vec3PlayerPos.y -= fMoveSpeed * intWrkWalk;
			compSpriteRender.flipX = false;
			break;
		case DIRECTION_NO.NO_2:
			vec3PlayerPos.y -= fMoveSpeed * intWrkWalk;
			break;
		case DIRECTION_NO.NO_3:
			vec3PlayerPos.x += fMoveSpeed * intWrkWalk;
			vec3PlayerPos.y -= fMoveSpeed * intWrkWalk;
			compSpriteRender.flipX = true;
			break;
		case DIRECTION_NO.NO_4:
			vec3PlayerPos.x -= fMoveSpeed * intWrkWalk;
			compSpriteRender.flipX = false;
			break;
		case DIRECTION_NO.NO_6:
			vec3PlayerPos.x += fMoveSpeed * intWrkWalk;
			compSpriteRender.flipX = true;
			break;
		case DIRECTION_NO.NO_7:
			vec3PlayerPos.x -= fMoveSpeed * intWrkWalk;
			vec3PlayerPos.y += fMoveSpeed * intWrkWalk;
			compSpriteRender.flipX = false;
			break;
		case DIRECTION_NO.NO_8:
			vec3PlayerPos.y += fMoveSpeed * intWrkWalk;
			break;
		case DIRECTION_NO.NO_9:
			vec3PlayerPos.x += fMoveSpeed * intWrkWalk;
			vec3PlayerPos.y += fMoveSpeed * intWrkWalk;
			objMoveObj.transform.rotation = Quaternion.Euler( 0,180, 0 ); 
			break;
		default:break;
		}
		vec3PlayerPos.z += fZoomInOutSpeed * intWrkWalk;
		objMoveObj.transform.position = vec3PlayerPos;
		// The shared step counters are cleared so the next move starts from zero.
		intWalkExcutedCnt = 0;
		intOneWalkCnt = 0;
	}
	
}
