/*
 * Runs the couple-time and fever phases of play, the heart gauge shown during couple time, the
 * background each phase uses, and the server calls tied to them. StartCoupleTime returns early
 * while the fever end time lastVariable is nonzero, and FeverStart returns early while the couple
 * end time eyp is nonzero, so neither can start over the other; EndCoupleTime and FeverEnd reset
 * those fields. SetCoupleTime_Heart changes the heart count eyu and redraws the gauge, and a full
 * gauge raises eze. Star, heart and level-info requests share the retry counter fgd, capped by
 * fge; the fever coin request uses fgu, fgv and fgw instead.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;
using LitJson;

public partial class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Closes one of two result popups, chosen by the clicked button's name; any other name does
    /// nothing. Each case moves its panel to the position stored in evz and resets the button's
    /// BoxCollider to a unit cube.
    /// </summary>
    private void ResultPopup(GameObject gameObject)
    {
        switch (gameObject.name)
        {
            // 선물 아이템 획득 팝업
            case "BtnBoxConfirm":
                // GameObject.Find returns null for a missing or inactive object, so each of these
                // four lookups throws if its object is not active in the scene.
                GameObject.Find("BG_Black").GetComponent<Animation>().Stop();
                GameObject.Find("Box_Pan_Lid02").GetComponent<Animation>().Stop();
                GameObject.Find("Box_Pan_Lid01").GetComponent<Animation>().Stop();
                GameObject.Find("Pan_Box").GetComponent<Animation>().Stop();

                ewf.localPosition = evz;

                GameObject.Find("BtnBoxConfirm").GetComponent<BoxCollider>().size = Vector3.one;

                logCollection.SetActiveRecursively(false);
                break;
            // 선물 보내기 결과 팝업
            case "BtnSendGiftConfirm":
                ewe.localPosition = evz;
                GameObject.Find("BtnSendGiftConfirm").GetComponent<BoxCollider>().size = Vector3.one;
                break;
        }
    }

    /// <summary>
    /// Sends a heart gift only once at least one full gauge is counted in eze; Error_sendHeart
    /// checks the same condition again before it resends.
    /// </summary>
    void SendGiftHeart()
    {
        if (eze > 0)
        {
            GlobalData.dataProtocol.SaveAction( GlobalData.myAccountInfo.userChannelKey, Recv_sendHeart, Error_sendHeart );
        }
    }
    
	public void Recv_sendStar(string xmlData) 
    {
        // The retry counter is reset before the null check, so any reply, even an empty one,
        // restores the full fge retries.
        fgd = 0;
		if (xmlData==null) return;

		XmlDocument m_XmlDoc = new XmlDocument();
		try
		{
			m_XmlDoc.LoadXml(xmlData);
		}
		catch(XmlException)
		{
			return;
		}
	
		// Takes the reply's first child as the result element. A missing RECV001 or RECV002 node
		// throws a NullReferenceException, and text that is not a number makes int.Parse throw.
		XmlNode m_resultNode = m_XmlDoc.FirstChild;
		XmlNode paramNode1 = m_resultNode.SelectSingleNode( "RECV001");
		string str_RESULT = paramNode1.InnerText;
		XmlNode paramNode2 = m_resultNode.SelectSingleNode( "RECV002");
		string str_reason = paramNode2.InnerText;
		
		int result = int.Parse(str_RESULT);
		int reason = int.Parse(str_reason);

		// Only result CALL_BACK_ERR_NONE together with reason 0 starts the star effect. eyj holds
		// the start time, eyk and eyl the two fade-in times, and activeAddress the fade-out time,
		// all as offsets from the same Time.time.
		if (result == (int)NetCommander.RESULT.CALL_BACK_ERR_NONE && reason == 0)
		{
			eyj = Time.time;
            eyk = Time.time + GameBalanceInfomation.TIMER_STAR_EFFECT_FADE_IN;
            eyl = Time.time + GameBalanceInfomation.TIMER_STAR_EFFECT_FADE_IN_MAX;
            activeAddress = Time.time + GameBalanceInfomation.TIMER_STAR_EFFECT_FADE_OUT;
			
			// The three star objects are flattened to 0.01 on y and spread to widths of 4, 6 and
			// 9.
			GameObject.Find("STAR_B").transform.localScale		= new Vector3( 4.0f, 0.01f, 4.0f );
            GameObject.Find("STAR_C").transform.localScale		= new Vector3( 6.0f, 0.01f, 6.0f );
            GameObject.Find("STAR_D").transform.localScale		= new Vector3( 9.0f, 0.01f, 9.0f );
		}
	}
	
	/// <summary>
	/// Each failure uses up one of the fge retries shared through fgd. It resends only while ezf is
	/// above COUNT.SIX and no more than COUNT.SEVEN; otherwise the retry is counted and nothing is
	/// sent.
	/// </summary>
	public void Error_sendStar()
    {
        if (fgd < fge)
        {
            fgd += 1;

            if (ezf > COUNT.SIX && ezf <= COUNT.SEVEN)
            {
                GlobalData.dataProtocol.JoinDomain( GlobalData.myAccountInfo.userChannelKey, ezf, Recv_sendStar, Error_sendStar );
            }
        }
    }
	
	//============================================================================================================
	// 하트 선물 API Function
	//============================================================================================================
	public void Recv_sendHeart(string xmlData) 
    {
        // Like Recv_sendStar, this resets fgd on entry and parses the same two fields, but no game
        // state depends on the result.
        fgd = 0;
		if (xmlData==null) return;

		XmlDocument m_XmlDoc = new XmlDocument();
		try
		{
			m_XmlDoc.LoadXml(xmlData);
		}
		catch(XmlException)
		{
			return;
		}
	
		XmlNode m_resultNode = m_XmlDoc.FirstChild;
		XmlNode paramNode1 = m_resultNode.SelectSingleNode( "RECV001");
		string str_RESULT = paramNode1.InnerText;
		XmlNode paramNode2 = m_resultNode.SelectSingleNode( "RECV002");
		string str_reason = paramNode2.InnerText;
		
		int.Parse(str_RESULT);
		int.Parse(str_reason);
	}

    public void Error_sendHeart()
    {
        // The same capped retry as Error_sendStar, gated on eze so it never sends when
        // SendGiftHeart would not.
        if (fgd < fge)
        {
            fgd += 1;

            if (eze > 0)
            {
                GlobalData.dataProtocol.SaveAction( GlobalData.myAccountInfo.userChannelKey, Recv_sendHeart, Error_sendHeart );
            }
        }
    }

    public static GameObject GetDanceAnimationList()
    {
        return eyn;
    }

    //============================================================================================================
    // LEVEL_INFO_CHK API Function
    //============================================================================================================
    public void Error_sendLevelInfo(string uid)
    {
        // The uid argument is not used; the retry calls ConfirmLevelInfo again while fgd is below
        // fge.
        if (fgd < fge)
        {
            fgd += 1;

            ConfirmLevelInfo();
        }
    }
	
    /// <summary>
    /// Turns the button on or off. ezg mirrors the state, and disabling UIButtonScale stops the
    /// press-scale effect. The obj lookup throws if the resource name finds no active object.
    /// </summary>
    private void Enable_BtnZzak(bool active)
    {
        GameObject obj		= GameObject.Find(ResourceData.GetResourceData(RESOURCE_DATA.BTN_ZZAK));
		UISprite spr_zzak			= GameObject.Find("spr_zzak").GetComponent<UISprite>();
		UILabel lbl_zzakNumber		= GameObject.Find("lbl_zzakNumber").GetComponent<UILabel>();
		UIButtonScale uibs	= obj.GetComponent<UIButtonScale>();

		if(active)
		{
			ezg = true;

			// Enabled tint: the sprite gets (1, 0.918, 0.957) and the label a light green (0.651,
			// 1, 0.651); the disabled state greys both to 110/255 ≈ 0.431 on every channel.
			spr_zzak.color = new Color(255f/255f, 234f/255f, 244f/255f);
			lbl_zzakNumber.color = new Color(166f/255f, 1f, 166f/255f);

			uibs.enabled = true;
		}
		else
		{
			ezg = false;

			spr_zzak.color = new Color(110f/255f, 110f/255f, 110f/255f);
			lbl_zzakNumber.color = new Color(110f/255f, 110f/255f, 110f/255f);

			uibs.enabled = false;
		}
    }
	
	private void StartCoupleTime(int heartCount)
	{
        // A nonzero lastVariable means fever is running, so couple time cannot start until
        // FeverEnd clears it.
        if (lastVariable != 0.0f)
        {
            return;
        }
		if (epf != null)
		{
			if (ezi)
			{
				epf.GetComponent<CharacterData>().SetAnimationState(EAniState.AniDance_F_Appeal);
			}
			else
			{
				epf.GetComponent<CharacterData>().SetAnimationState(EAniState.AniDance_F_3);
			}
		}
		
		if (epg != null)
		{
			if (ezj)
			{
				epg.GetComponent<CharacterData>().SetAnimationState(EAniState.AniDance_M_Appeal);
			}
			else
			{
				epg.GetComponent<CharacterData>().SetAnimationState(EAniState.AniDance_M_1);
			}
		}
			
		// eyp holds the couple-time end time; a nonzero value makes FeverStart return early until
		// EndCoupleTime sets it back to 0.
		eyp = Time.time + GameBalanceInfomation.TIMER_STAR_EFFECT_STAR_LEFT;
		
		eta.Play();
        
        if (epa)
        {
            epa.SetActiveRecursively(false);
        }
		
        // Both characters are repositioned only when both exist; the female one goes to x = 500.
        if (epf)
        {
            if (epg)
            {
                epf.transform.localPosition = new Vector3( 500f, 0f, 0f );
                epg.transform.localPosition = new Vector3( 40.0f, -22.0f, 0.0f );
            }
        }

		etb.Play();

		SetCoupleBG(0);

        // eyt counts couple times started, and eyu starts from the caller's heartCount.
        eyt += 1;
		eyu = heartCount;

        lockLength.SetActiveRecursively(true);

        // An addCount of COUNT.ZERO redraws the gauge from the heartCount just stored without
        // changing it, subject to the eyv delay check at the top of SetCoupleTime_Heart.
        SetCoupleTime_Heart(COUNT.ZERO);

        // When ezs is 1, ffb is forced to the LEVEL_INIT_HEART_1 / LEVEL_INIT_HEART_3 pair unless
        // ffb[1] already holds HEART_3; EndCoupleTime and FeverEnd later replace the pair with
        // idInstance and LEVEL_INIT_HEART_0.
        if (ezs == 1)
        {
            // 커플 게이지 최저 하트 수 강제 조정
            if (ffb[1] != GameBalanceInfomation.LEVEL_INIT_HEART_3)
            {
                ffb[0] = GameBalanceInfomation.LEVEL_INIT_HEART_1;
                ffb[1] = GameBalanceInfomation.LEVEL_INIT_HEART_3;
            }
        }

        esn.cmrParty.camera.clearFlags = CameraClearFlags.Skybox;

        ewh.localPosition = new Vector3(8f, 0f, 0f);
		lockLength.transform.localPosition = new Vector3(35.0f, 132.0f, 0.0f);

		GlobalMusicManager.Instance.OpenVoice(eVOICE.JOKE3, 1.0f);
            
		// 파파라치 캐릭터 등장			
		if (GlobalData.myAccountInfo.isLoveLove)
		{
			if (eqq)
			{
				eqq.SetActiveRecursively(true);
			}
		}
	}
	
	/// <summary>
	/// Reverses StartCoupleTime's layout and settles the heart result. Only a gauge that is exactly
	/// at MAX_HEART_COUNT adds a completed gauge here; any other positive count plays etg, and zero
	/// plays etf.
	/// </summary>
	private void EndCoupleTime()
	{
        ewh.localPosition = new Vector3(0f, 0f, 0f);
		lockLength.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        SetCharacters_AnimationContinueDance();

		// Clearing eyp allows FeverStart to run again.
		eyp = 0.0f;

		if (epa)
		{
			epa.SetActiveRecursively(false);
		}
        
        lockLength.SetActiveRecursively(false);
		
        childUserData.SetActiveRecursively(false);
		
        if (epf != null)
        {
            if (epg != null)
            {
                epg.transform.localPosition = new Vector3( 40.0f, 0.0f, 0.0f );
                epf.transform.localPosition = new Vector3( 40.0f, 0.0f, 0.0f );
            }
        }
		
		if (eyu > COUNT.ZERO)
		{
			if (eyu == GameBalanceInfomation.MAX_HEART_COUNT)
			{
				// The bounds check only guards the eyx icon; eze still rises past eyx.Length, and
				// SendGiftHeart depends on that count.
				if (eze < eyx.Length)
				{
					eyx[eze].enabled = true;

                    // When ezc is 0, the newly lit icon is also enlarged to 1.5 times.
                    if (ezc == 0)
                    {
                        eyx[eze].transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                    }
				}
				
				eze += 1;

				GlobalMusicManager.Instance.OpenVoice(eVOICE.JOKE1, 1.0f);
			}

            etg.Play();
		}
		else
		{
            etf.Play();
		}
		if (ezs == 1 && ffb[1] != idInstance)
		{
			ffb[0] = idInstance;
			ffb[1] = GameBalanceInfomation.LEVEL_INIT_HEART_0;
		}

        Finished_HeartNoteMesh();

		esn.cmrParty.camera.clearFlags = CameraClearFlags.Skybox;
		
		if (GlobalData.myAccountInfo.isLoveLove)
		{
			if (eqq)
			{
				eqq.SetActiveRecursively(false);
			}			
		}
	}
	
	/// <summary>
	/// Adds addCount hearts, handles wrapping or clamping at a full gauge, redraws all
	/// MAX_HEART_COUNT sprites and returns the new eyu.
	/// </summary>
	int SetCoupleTime_Heart(int addCount)
	{
        // Throttle: a change below COUNT.SIX made before eyv passes is ignored and the current
        // count is returned. Each accepted call pushes eyv forward by TIMER_D4_DELAYTIME.
        if (addCount < COUNT.SIX)
        {
            if (eyv > Time.time)
            {
                return eyu;
            }
        }

		eyu += addCount;

        // 하트 게이지 증가일 때, 4개 또는 5개가 되었다면 처리
		if (addCount > COUNT.ZERO)
		{
			// Example: eyu is MAX-1 and addCount is 2, giving MAX+1. If eze < ezc-1 (more gauges
			// left), eyu wraps to 1, eyx[eze] lights up and eze rises. Otherwise eyu is clamped to
			// MAX and the heart notes are finished.
			if (eyu >= GameBalanceInfomation.MAX_HEART_COUNT)
			{
				if (eze >= ezc - 1)
				{
					eyu = GameBalanceInfomation.MAX_HEART_COUNT;

					Finished_HeartNoteMesh();
				}
				else
				{
					eyu -= GameBalanceInfomation.MAX_HEART_COUNT;
					
					if (eze < eyx.Length)
					{
						eyx[eze].enabled = true;
					}
					
					eze += 1;	
				}

				eti.Play();
			}
			else
			{
				ete.Play();
			}
		}
		// 하트 게이지 감소일 대
		else if (addCount < COUNT.ZERO)
		{
			// Falling below the threshold ezd drops the count straight to zero, with no sound; a
			// decrease that stays at or above ezd plays eth.
			if (eyu < ezd)
			{
				eyu = COUNT.ZERO;
			}
			else
			{
				eth.Play();
			}
		}

		string board, dummy;

		// The sprite pair depends on how many gauges are done. Empty slots show the previous
		// stage's filled sprite: at eze 1 the empty slots use "My_Number_", which eze 0 used for
		// filled slots.
		switch(eze)
		{
		case COUNT.ZERO:
			board	= "My_Number_";
			dummy	= "My_Number_On";
			break;
		case COUNT.ONE:
			board	= "Mans_Number_";
			dummy	= "My_Number_";
			break;
		default:
			board	= "Mans_Number_On";
			dummy	= "Mans_Number_";
			break;
		}

		// eyw must hold at least MAX_HEART_COUNT entries, and also indices COUNT.FOUR and
		// COUNT.FIVE.
		for (int n = 0; n < GameBalanceInfomation.MAX_HEART_COUNT; n += COUNT.ONE)
		{
			UISprite sprite = eyw[n].GetComponent<UISprite>();

			if (n < eyu)
			{
				sprite.spriteName = board;
			}
			else
			{
				sprite.spriteName = dummy;
			}

			sprite.color = Color.white;
		}

        // Exactly one of these two objects is switched on, by whether the count is zero; neither
        // is switched off here.
        if (eyu == COUNT.ZERO)
		{
			eyw[COUNT.FIVE].active = true;
		}
		else
		{
			eyw[COUNT.FOUR].active = true;
		}

		eyv = Time.time + GameBalanceInfomation.TIMER_D4_DELAYTIME;
		
		return eyu;
	}
	
	/// <summary>
	/// Shows the text via SetCenterMessage, then shrinks fam to 75% and lifts it to y = 100 only
	/// while the game state is PLAY.
	/// </summary>
	void SetBonusMessage(string text)
	{
		SetCenterMessage(text, Color.white, 5f);

		fam.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
		
		if (evn == GAMESTATE.PLAY)
		{
			fam.transform.localPosition = new Vector3(0f, 100f, 0f);
		}
	}

	/// <summary>
	/// The message is skipped when isActiveEnermy is set. nextUserData gets the same activeLine
	/// duration that FeverStart uses for lastVariable.
	/// </summary>
	void FeverStartEnermy()
	{
		if (GlobalData.isActiveEnermy == false)
		{
			SetBonusMessage( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.VERY_CLOSE_TO_ME ) );
		}

		nextUserData = Time.time + activeLine;

        fgn.SetActiveRecursively(true);
	}

	void FevertEndEnemy()
	{
		esf.color = Color.white;

        fgn.SetActiveRecursively(false);

		nextUserData = 0f;
	}

	/// <summary>
	/// ewi's x scale is 730 divided by ewh's x scale; for example, an ewh scale of 2 gives 365. fgt
	/// counts every call, whatever the value of eww.
	/// </summary>
	void FeverReady()
	{
		if (eww == false)
		{
            managerInstance.SetActiveRecursively(true);

            ewi.localScale = new Vector3( 730.0f / ewh.localScale.x, 8.0f, 8.0f );
		}
		
		fgt += 1;
	}

	void FeverStart()
	{
        // A nonzero eyp means couple time is running, so fever waits until EndCoupleTime clears
        // it.
        if (eyp != 0.0f)
        {
            return;
        }

		lastVariable = Time.time + activeLine;
		
		eta.Play();
        
        if (epa)
        {
            epa.SetActiveRecursively(false);
        }
        
        managerInstance.SetActiveRecursively(true);
        
        // Same sizing as FeverReady, but with a target of 204 and a depth of 15.
        ewi.localScale = new Vector3( 204.0f / ewh.localScale.x, 15.0f, 15.0f );

		etd.Play();

		SetCoupleBG(1);

        if (ezs == 1)
        {
            // 커플 게이지 최저 하트 수 강제 조정
            if (ffb[1] != GameBalanceInfomation.LEVEL_INIT_HEART_3)
            {
                ffb[0] = GameBalanceInfomation.LEVEL_INIT_HEART_1;
                ffb[1] = GameBalanceInfomation.LEVEL_INIT_HEART_3;
            }
        }

		esn.cmrParty.camera.clearFlags = CameraClearFlags.Skybox;
			
        lastFont.SetActiveRecursively(true);
		
        ewh.localPosition = new Vector3(8f, 0f, 0f);
		lastFont.transform.localPosition = new Vector3(35.0f, 172.0f, 0.0f);

		fgp.GetComponent<Animation>().Play();

		// fgu is set to COUNT.TWO before the coin request. Error_sendUseInventoryFever therefore
		// sees fgu not below COUNT.TWO and marks failure instead of resending, unless fgu changes
		// before the reply arrives.
		fgu = COUNT.TWO;
		
		InsertFeverCoin();
       
        // mainTextureScale x = generatorCount repeats the texture that many times across the
        // material.
        fgq = fgr.material;
        fgq.mainTextureScale = new Vector2(generatorCount, 1);
            

		Finished_HeartNoteMesh();
			
		GlobalMusicManager.Instance.OpenVoice(eVOICE.JOKE2, 1.0f);
		
		// 파파라치 캐릭터 등장			
		if (GlobalData.myAccountInfo.isLoveLove)
		{
			if (eqq)
			{
				eqq.SetActiveRecursively(true);
			}
		}
	}

	void FeverEnd()
	{
		// Clearing lastVariable lets StartCoupleTime run again.
		lastVariable = 0.0f;
		
		if (epa)
		{
			epa.SetActiveRecursively(false);
		}

        childUserData.SetActiveRecursively(false);

        if (ezs == 1 && ffb[1] != idInstance)
        {
            ffb[0] = idInstance;
            ffb[1] = GameBalanceInfomation.LEVEL_INIT_HEART_0;
        }
        
		esn.cmrParty.camera.clearFlags = CameraClearFlags.Skybox;
		
        ewh.localPosition = new Vector3(0f, 0f, 0f);
		lastFont.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        lastFont.SetActiveRecursively(false);
		
		etg.Play();

        if (!GlobalData.isActiveEnermy)
        {
            // The bonus text is built from fgg and is skipped when isActiveEnermy is set.
            SetBonusMessage( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.BONUS, fgg ) );
        }
		
		if (GlobalData.myAccountInfo.isLoveLove)
		{
			if (eqq)
			{
				eqq.SetActiveRecursively(false);
			}			
		}
	}
	
	/// <summary>
	/// Mode 0 uses the normal black background "black_90" with a green overlay tint; mode 1 uses
	/// fever with the special_effect enabled and a pink tint. Any other mode leaves backBlackEnable
	/// false and spriteName null, so it behaves like fever except that special_effect is not
	/// enabled.
	/// </summary>
	void SetCoupleBG(int mode)
	{
		UISlicedSprite spr_cb_width_back = colorLength.GetComponent<UISlicedSprite>();
		UITexture spr_cb_width_front_black = addressDisposed.GetComponent<UITexture>();
		
		childUserData.SetActiveRecursively(false);

		bool backBlackEnable = false;
		string spriteName = null;

		switch(mode)
		{
		// 일반
		case 0:
			backBlackEnable = true;
			spriteName = "black_90";
			break;
		// 피버
		case 1:
			backBlackEnable = false;

			UISlicedSprite cbEffect = fgp.transform.FindChild("special_effect").GetComponent<UISlicedSprite>();
			cbEffect.enabled = true;

			spriteName = "Fvever_BG";
			break;
		}
		
		// Without the front texture, only the back sprite name changes; fever then uses "bg_light"
		// instead of hiding anything. timerMap is switched on in every branch.
		if (spr_cb_width_front_black != null)
		{
			if (backBlackEnable)
			{
				spr_cb_width_front_black.enabled = true;
				spr_cb_width_back.enabled = true;
				spr_cb_width_back.spriteName = spriteName;

                timerMap.active = true;
			}
			else
			{
				spr_cb_width_front_black.enabled = false;
				spr_cb_width_back.enabled = false;

                timerMap.active = true;
			}
		}
		else
		{
			if (backBlackEnable)
			{
				spr_cb_width_back.spriteName = spriteName;

                timerMap.active = true;
			}
			else
			{
				spr_cb_width_back.spriteName = "bg_light";

                timerMap.active = true;
			}
		}

        if( backBlackEnable == false )
        {
            fgp.SetActiveRecursively(true);

            addressID.GetComponent<UISlicedSprite>().color = new Color32(255, 0, 67, 173);
        }
		else
		{
			addressID.GetComponent<UISlicedSprite>().color = new Color32(0, 255, 68, 135);
		}
	}
	
	/// <summary>
	/// fgv marks the request as pending; the reply or a final failure clears it. It asks to use one
	/// item and passes GlobalData.captionPosition.
	/// </summary>
	void InsertFeverCoin()
	{
		fgv = true;
		
		GlobalData.dataProtocol.AttachSolution(
			1, 
			GlobalData.captionPosition, 
			ResourceData.GetResourceData(RESOURCE_DATA.URL_SOLUTION_USE), 
			// 코인 매니저 검출
			GlobalData.dataProtocol.InitProductName(), 
			Recv_sendUseInventoryFever, 
			Error_sendUseInventoryFever
			);
	}
	
	void Recv_sendUseInventoryFever(string xmlData)
	{
		fgv = false;
		
		// fgw records a failed coin use; a null reply, bad XML and a non-success result all set
		// it.
		if (xmlData == null) 
		{
			fgw = true;
			return;
		}
		
		XmlDocument m_XmlDoc = new XmlDocument();
		try
		{
			m_XmlDoc.LoadXml(xmlData);
		}
		catch(XmlException)
		{
			fgw = true;
			return;
		}
		
		XmlNode m_resultNode = m_XmlDoc.FirstChild;
		XmlNode paramNode1 = m_resultNode.SelectSingleNode( "RECV001");
		XmlNode paramNode2 = m_resultNode.SelectSingleNode( "RECV002");
		
		int result = int.Parse(paramNode1.InnerText);
		int.Parse(paramNode2.InnerText);

		if (result != (int)NetCommander.RESULT.CALL_BACK_ERR_NONE)
		{
			fgw = true;		// 무슨 이유 일까..;;;
		}
		else
		{
            // On success, the local GlobalData.PHM.lastWindow is lowered by the same
            // captionPosition sent with the request.
            GlobalData.PHM.lastWindow -= GlobalData.captionPosition;
		}
		
		// 액션 스트링 보고 메세지 출력
		XmlNode m_actionStrNode = m_resultNode.SelectSingleNode("RECV007");
		
		if (m_actionStrNode != null)
		{
			SetCenterMessage( m_actionStrNode.InnerText, Color.white, 1.0f );
		}
	}
	
	void Error_sendUseInventoryFever()
	{
		if (fgu < COUNT.TWO)
		{
			InsertFeverCoin();
		}
		else
		{
			fgw = true;
			fgv = false;
		}
	}	
	
	/// <summary>
	/// Returns true only if every applicable check passes. If queryCache equals
	/// DEF_ITEMS.pathInstance, the three part fields are checked; otherwise only queryCache is
	/// checked. Male needs each count to be at least its episode-3 minimum, and female needs none
	/// above EPISODE_0_COUNT.
	/// </summary>
	bool CheckModelInfo(bool isMale, UserAccountData g_AccountData)
	{
		if (isMale == true)
		{
            if (g_AccountData.queryCache == DEF_ITEMS.pathInstance)
            {
                if (GlobalData.GetEpisodeCount(g_AccountData.nextOutput) < GameBalanceInfomation.MAN_BG_EPISODE_3_COUNT)
                {
                    return false;
                }
                if (GlobalData.GetEpisodeCount(g_AccountData.nameCount) < GameBalanceInfomation.MAN_CLOTHE_EPISODE_3_COUNT)
                {
                    return false;
                }
                if (GlobalData.GetEpisodeCount(g_AccountData.captionCollection) < GameBalanceInfomation.MAN_HEAD_EPISODE_3_COUNT)
                {
                    return false;
                }
            }
            else
            {
                if (GlobalData.GetEpisodeCount(g_AccountData.queryCache) < GameBalanceInfomation.MAN_CHARACTER_EPISODE_3_COUNT)
                {
                    return false;
                }
            }
		}
		else
		{
            if (g_AccountData.queryCache == DEF_ITEMS.pathInstance)
            {
                if (GlobalData.GetEpisodeCount(g_AccountData.nextOutput) > GameBalanceInfomation.EPISODE_0_COUNT)
                {
                    return false;
                }
                if (GlobalData.GetEpisodeCount(g_AccountData.nameCount) > GameBalanceInfomation.EPISODE_0_COUNT)
                {
                    return false;
                }
                if (GlobalData.GetEpisodeCount(g_AccountData.captionCollection) > GameBalanceInfomation.EPISODE_0_COUNT)
                {
                    return false;
                }
            }
            else
            {
                if (GlobalData.GetEpisodeCount(g_AccountData.queryCache) > GameBalanceInfomation.EPISODE_0_COUNT)
                {
                    return false;
                }
            }
		}
		
		return true;
	}

    void StartLoadCharacter()
    {
        // epe is created only here; the two animation helpers below throw if they run before this.
        epe = new List<CharacterData>();
        
        if (GlobalData.bookTeam != null)
        {
            // The loop walks backward so that RemoveAt does not skip the entry after a removed
            // one. It removes every copy of the player and of partner B, then puts them back at
            // index 0 and index 1, so each appears once, in that order.
            for (int i = GlobalData.bookTeam.Count - COUNT.ONE; i >= COUNT.ZERO; i -= COUNT.ONE)
            {
                if (GlobalData.bookTeam[i].idPosition == GlobalData.myAccountInfo.idPosition || GlobalData.bookTeam[i].idPosition == GlobalData.g_UserAccountData_B.idPosition)
                {
                    GlobalData.bookTeam.RemoveAt(i);
                }
            }
            
            GlobalData.bookTeam.Insert(COUNT.ZERO, GlobalData.myAccountInfo);
            GlobalData.bookTeam.Insert(COUNT.ONE, GlobalData.g_UserAccountData_B);
        }
        
        LoadCharacter();
    }

	/// <summary>
	/// Applies one animation state to every loaded character in epe.
	/// </summary>
	void SetCharacters_AnimationState(EAniState eas)
	{
		foreach (CharacterData obj in epe)
		{
			obj.SetAnimationState(eas);
		}
	}
	
	/// <summary>
	/// Sends ContinueDance to every character in epe; EndCoupleTime uses it to resume normal
	/// dancing.
	/// </summary>
	void SetCharacters_AnimationContinueDance()
	{
		foreach (CharacterData obj in epe)
		{
			obj.ContinueDance();
		}
	}
}
