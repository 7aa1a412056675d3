/*
 * Runs a rotating news panel and an event ticket panel over the main menu. Awake looks up the
 * panel's labels and sprites by name and hides the panel, and Start asks the server for a page of
 * news. Each frame Update works through three timers in a fixed order (show, close, hide): it
 * shows the item at newsIndex, closes it six seconds later, and deactivates the panel once the
 * portrait frame's animation has stopped. Clicks arrive in BtnProcess keyed by the clicked
 * object's name. They open a profile, follow a link, or drive the ticket panel built from EVENT
 * entries, whose purchase reply comes back as XML in Recv_sendUpdateEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;

public partial class ShowNEWS : MonoBehaviour {
	/// <summary>
	/// Counts how many times Error_sendReqRecommended has resent the news request, capped by
	/// maxRetryCount.
	/// </summary>
	private int retryCount;
	/// <summary>
	/// Chooses the display branch in Update: AD items use the thumbnail and the delayed rate box.
	/// EVENT items are gathered into eventList for the ticket panel. The integer values are also
	/// passed to GlobalData.SetNewsIcon.
	/// </summary>
	public enum eNEWSTYPE {
		NORMAL = 0,
		MUSIC = 1,
		USER = 2,
		EVENT = 3,
		AD = 4
	}
	/// <summary>
	/// One news entry. Update reads message and subMessage for the "new" shape, and a non-null
	/// noticeContents marks a notice item. It uses contents and writerName for user text, comp
	/// above zero for music-completion text, and rate for the rate sprite. The ticket panel reads
	/// cost as the event's price.
	/// </summary>
	public class NEWS_INFO {
		public string	id;
		public string	name;
		public string 	imageCode;
		public string	subMessage;
		public string	message;
		public string	soundNum;
		public int		comp;
		public string 	contents;
		public string	writerName;
		public int		rate;
		public string 	noticeContents;
		public string	portraitUrl;
		public string	linkUrl;
		public int 		cost;
		public string	reserved1;
		public string	reserved2;
		public eNEWSTYPE type;
	}
	
	/// <summary>
	/// An id and name pair held in gpopupList.
	/// </summary>
	public class NEWS_GPOPUP {
		public string id;
		public string name;
	}
	
	/// <summary>
	/// Items shown in order by newsIndex. It is null after ReleaseAsset, and the show stage in
	/// Update checks for that.
	/// </summary>
	List<NEWS_INFO> newsList;
	private int maxRetryCount = 3;
	
	/// <summary>
	/// Scanned by SetOtherEventButton for EVENT items, and its order fixes the row numbers on the
	/// ticket panel.
	/// </summary>
	List<NEWS_INFO>		allNewsList = new List<NEWS_INFO>();
	public List<NEWS_INFO>	newsInfoList = new List<NEWS_INFO>();
	public List<NEWS_GPOPUP> gpopupList = new List<NEWS_GPOPUP>();

	/// <summary>
	/// Index of the next item to show. shownIndex keeps the item on screen, so button clicks still
	/// refer to it after newsIndex has moved on.
	/// </summary>
	int 			newsIndex;
	int	shownIndex;
	
	GameObject	newsObject;
	GameObject	portraitFrame;
	
	/// <summary>
	/// Absolute Time.time values in seconds. Zero means the timer is off, and each stage in Update
	/// only runs while its timer is non-zero.
	/// </summary>
	private float nextNewsTime;
	private float closeTime;
	private float hideTime;
	
	public GameObject	portraitFace;
	private UILabel newsMessageLabel;
	private UILabel childBeltLabel;
	private UILabel contentsLabel;
	private UILabel copywriterNameLabel;
	private UILabel copywriterDecLabel;
	public  PortraitMgr   portraitMgr;
	
	private string newsUserNo;

	public bool newsActive;
	
	private CategoryLogic categoryLogic;
	private MusicLoadManager musicLoadManager;
	
	private UISprite newShape;
	private UILabel musicCategoryLabel;
	private UISlicedSprite categoryIcon;
	private UILabel eventHeaderLabel;
	private UILabel eventContentsLabel;
	private UILabel eventCopywriterLabel;
	
	private GameObject eventPortrait;
	public GameObject windowBlock;
	private GameObject eventHolder;
	private GameObject ticketHolder;
	/// <summary>
	/// While true, Update leaves windowBlock up even when no other scene is loading. Clicking
	/// EPD_Holder sets it, and opening a ticket or a successful purchase clears it.
	/// </summary>
	private bool keepWindowBlock;
	
	private UILabel ticketContentsLabel;
	private GameObject ticketButtonHolder;
	private UISprite rateSprite;
	private Camera subCamera;
	private GameObject rateBox;
	private GameObject thumbnailFace;
	private ShortTimeMessage shortTimeMessage;
	
	/// <summary>
	/// Update only calls NewsRequest again while this is below 3.
	/// </summary>
	public int newsRequestCount;

	private float screenRate;
	/// <summary>
	/// Static, so every instance shares it and it survives this component being recreated.
	/// </summary>
	private static int newsPage;
	private string noticeMessage;
	private int noticePopupIndex;
	private string receivedUrl;

	/// <summary>
	/// Position in eventList of the ticket on screen. SetOtherEventButton sets it to the row of the
	/// shown event, and the "待" button advances it with wraparound.
	/// </summary>
	private int eventIndex;
	public List<NEWS_INFO> eventList = new List<NEWS_INFO>();
	
	/// <summary>
	/// All lookups are by name. GameObject.Find returns only active objects, so any lookup followed
	/// by GetComponent throws here if that object is missing or inactive.
	/// </summary>
	void Awake() {
		newsObject = GameObject.Find("NEWS");
		portraitFrame = GameObject.Find("_Protraitframe");
		rateBox = GameObject.Find("_RateBox");
		portraitFace = GameObject.Find("_Portraitface");
		newsMessageLabel = GameObject.Find("_NewsMessage").GetComponent<UILabel>();
		childBeltLabel = GameObject.Find("chilldBelt").GetComponent<UILabel>();
		contentsLabel = GameObject.Find("LPD_Contents").GetComponent<UILabel>();
		copywriterNameLabel = GameObject.Find("LPD_CopywriterName").GetComponent<UILabel>();
		copywriterDecLabel = GameObject.Find ("LPD_CopywiterDec").GetComponent<UILabel>();
		newShape = GameObject.Find ("shape_New").GetComponent<UISprite>();
		musicCategoryLabel = GameObject.Find("musicCatetory").GetComponent<UILabel>();
		categoryIcon = GameObject.Find("Icon_Category").GetComponent<UISlicedSprite>();
		thumbnailFace = GameObject.Find("_thumbnailface");
		rateSprite = GameObject.Find("_Rate").GetComponent<UISprite>();
		
		// Parks the panel and hides it until Update shows an item.
		newsObject.transform.localPosition = new Vector3(114.0f, 255.0f, 0.0f);
		newsObject.SetActiveRecursively(false);
		
		GameObject pm = GameObject.Find("PortraitMgr");
		// The bool cast uses UnityEngine.Object's conversion, which is false for a null or
		// destroyed object.
		if ((bool)pm) {
			portraitMgr = pm.GetComponent<PortraitMgr>();
		}
		
		GameObject cl = GameObject.Find ("ContainerBase");
		if ((bool)cl) {
			categoryLogic = cl.GetComponent<CategoryLogic>();
		} else {
			categoryLogic = null;
		}
		
		windowBlock = GameObject.Find("WindowBlock");
		eventHolder = GameObject.Find("EPD_Holder");
		eventHeaderLabel = GameObject.Find("EPD_Header").GetComponent<UILabel>();
		eventContentsLabel = GameObject.Find("EPD_Contents").GetComponent<UILabel>();
		eventCopywriterLabel = GameObject.Find("EPD_CopywriterName").GetComponent<UILabel>();
		eventPortrait = GameObject.Find("EPD_Portrait");
		ticketHolder = GameObject.Find("ETD_Holder");
		ticketContentsLabel = GameObject.Find("ETD_Contents").GetComponent<UILabel>();
		ticketButtonHolder = GameObject.Find("ETD_ButtonHolder");
		
		//서브카메라와 비율을 맞춰준다.

		subCamera = GameObject.Find ("SubCamera").camera;
		// A depth of 2 draws the sub camera over cameras with lower depth.
		subCamera.depth = 2;
		
		// Example: on a 480x800 screen wRate is 0.6, so w2 is about 0.517. On 800x480 wRate is
		// about 1.667 and w2 about 1.436, so the block's width follows the aspect ratio.
		float w = Screen.width;
		float h = Screen.height;
		float wRate = w / h;	//화면의 비율
		
		screenRate = wRate;
		float w2 = wRate * 0.861596f;	//예상되는 화면의 비율에 따라 기존상태에서의 줄어든 x축을 계산한다.

		//체크박스의 x축을 1.0f, y축을 0.5f, z축을1.0f 하여 가로로 맞도록 비율값에 의해 계산한다.

		GameObject blockBox = GameObject.Find("BlockSprite");
		blockBox.transform.localScale = new Vector3(w2, 0.5f, 1.0f);
		
		// Parked far below the view and hidden. SetEventTicket moves it to y 120 when a ticket
		// opens.
		windowBlock.transform.localPosition = new Vector3(0.0f, -900.0f, 0.0f);
		windowBlock.SetActiveRecursively(false);
	}

	/// <summary>
	/// Builds the contents line from a quote, the shortened music name and a localized suffix, and
	/// picks one of three writer lines at random. The integer Random.Range(0, 3) returns 0 to 2, so
	/// every case is covered. The name is looked up through newsList[newsIndex], so this must run
	/// before Update advances newsIndex.
	/// </summary>
	void SetMessage_MusicComp(string soundNum, int comp) {
		string musicName = GetMusicName(newsList[newsIndex].soundNum);
		int wordSeed = UnityEngine.Random.Range(0, 3);
		contentsLabel.text = "'" + musicName + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_6);
		switch (wordSeed) {
		case 0:
			copywriterNameLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_3);
			break;
		case 1:
			copywriterNameLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_4);
			break;
		case 2:
			copywriterNameLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_5);
			break;
		}
		copywriterNameLabel.enabled = true;
	}

	/// <summary>
	/// Same random writer line as SetMessage_MusicComp, with a fixed localized contents text.
	/// </summary>
	void SetMessage_NewUser() {
		int wordSeed = UnityEngine.Random.Range(0, 3);
		contentsLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_7);
		switch (wordSeed) {
		case 0:
			copywriterNameLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_3);
			break;
		case 1:
			copywriterNameLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_4);
			break;
		case 2:
			copywriterNameLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_5);
			break;
		}
		copywriterNameLabel.enabled = true;
	}

    /// <summary>
    /// Sends the first request at once, but no item can appear before Time.time reaches 10.
    /// </summary>
    void Start()
    {
        newsList = new List<NEWS_INFO>();
        NewsRequest();
        newsActive = false;
        nextNewsTime = 10.0f;
        closeTime = 0.0f;
        hideTime = 0.0f;

        GameObject obj = GameObject.Find("ShortTimeMessage");
        if ((bool)obj)
        {
            shortTimeMessage = obj.GetComponent<ShortTimeMessage>();
        }
        else
        {
            // Stays null when the scene has no ShortTimeMessage object.
            shortTimeMessage = null;
        }
    }

	/// <summary>
	/// Fits the panel to screenRate, which is width divided by height. Wide screens (screenRate at
	/// least about 0.966) keep scale 1 and push x right. Example: screenRate 1.0 gives wRate
	/// 0.142605, and x becomes 373 + 373 * 1.0038, about 747.4. Narrower screens scale x by
	/// screenRate / 0.857395 and shift x by that difference. At 0.6 the scale is about 0.70 and x
	/// about 314.2. At 0.9 the scale is about 1.05 and x about 444.6. y stays at 264.
	/// </summary>
	void SetNewsPosition(Transform trans) {
		// 이게 0.85에 가까울수록 원래 폭이고 이보다 작으면 줄어드는 폭이다.
		float bgOriginRate = 0.857395f;
		float newRate = screenRate;	//현재 화면의 비율
		
		float wRate = newRate - bgOriginRate;	//NEWS의 비율
		
		Vector3 pos = new Vector3(373.0f, 264.0f, 0.0f);
		
		if (wRate >= 0.108605f) {
			//원래 크기보다 넓어지면?
			
			//화면이 넓어진만큼을 먼저 계산하고 그만큼 축소시킨다.
			pos.x = pos.x + pos.x * (wRate/0.142063f);
			
			trans.localScale = Vector3.one;
		} else {
			//원래 크기보다 좁혀졌으면?
			float newScale = newRate/bgOriginRate;
			float newCroll = 0.857395f - newScale;
			
			Vector3 scale = new Vector3(newScale, 1.0f, 1.0f);
			trans.localScale = scale;

			pos.x = pos.x - pos.x*newCroll;
		}
		
		trans.localPosition = pos;
	}


	/// <summary>
	/// Polls every 0.1 s, for at most 101 checks (about 10 s), for the thumbnail material that
	/// Update cleared before loading a new one. It then opens the rate box whether or not the
	/// texture arrived. It is started by name, so ReleaseAsset's StopCoroutine by name can stop it.
	/// </summary>
	IEnumerator Coproc_WaitADAnimation() {
		UITexture utex = thumbnailFace.GetComponent<UITexture>();	
		
		int cntLmt = 100;
		for (int cnt = 0; cnt <= cntLmt; cnt += 1) {
			if (utex.material == null) {
				yield return new UnityEngine.WaitForSeconds(0.1f);
			} else {
				break;
			}
		}
		
		rateBox.GetComponent<Animation>().Play("BoxOpen");
	}

	/// <summary>
	/// After 0.52 s it checks every 0.1 s until the notice board is inactive. At that point it
	/// opens the stored notice, but only if there is one and categoryLogic has no m_async pending.
	/// It then exits whether or not anything was shown. After 0.6 s it records noticePopupIndex
	/// only if both the board and the popup camera are up.
	/// </summary>
	IEnumerator Coproc_WaitShowNotice() {
		yield return new UnityEngine.WaitForSeconds(0.52f);
		
		while(true) {
			if (!shortTimeMessage.noticeBoard.active) {
				if (noticeMessage != null && categoryLogic.m_async == null) {
					shortTimeMessage.OpenShortTimeNotice(noticeMessage);
					yield return new UnityEngine.WaitForSeconds(0.6f);

					if (shortTimeMessage.noticeBoard.active && shortTimeMessage.popupCamera.active) {
						GlobalData.popUpUrl = noticePopupIndex;
					}
				}
				break;
			}
			yield return new UnityEngine.WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// While the sub camera is inactive, the panel is hidden and no timer is checked. Timers hold
	/// absolute times, so an overdue one fires on the first frame after the camera returns.
	/// </summary>
	void Update() {
		if (!subCamera.gameObject.active) {
			if (newsObject.active) {
				newsObject.SetActiveRecursively(false);
			}
			return;
		}
		
		// newsActive is recomputed here. Items show only while Check_OtherScene returns non-zero
		// or keepWindowBlock is set; otherwise the window block is hidden.
		if (nextNewsTime != 0) {
			if (nextNewsTime < Time.time && newsList != null) {
				int loadingNum = categoryLogic.Check_OtherScene();
				if (loadingNum == 0 && !keepWindowBlock) {
					if (windowBlock.active) {
						windowBlock.SetActiveRecursively(false);
					}
					newsActive = false;
				} else {
					newsActive = true;
				}
				
				// The show is skipped when news is inactive, the list is empty or every item has
				// been shown. In those cases the next check is 20 s later.
				bool newsShown = false;
				if (newsActive) {
					if (newsList.Count > 0) {
						if (newsIndex < newsList.Count) {
							newsObject.SetActiveRecursively(true);
							SetNewsPosition (newsObject.transform);

							newsUserNo = newsList[newsIndex].id;

							// Clearing the material lets Coproc_WaitADAnimation tell when the new
							// texture has loaded. The rate box stays at zero scale until that
							// coroutine plays BoxOpen.
							if(newsList[newsIndex].type == eNEWSTYPE.AD){
								thumbnailFace.GetComponent<UITexture>().material = null;
								portraitMgr.SetFilePortrait(thumbnailFace, newsList[newsIndex].portraitUrl);
								portraitFrame.SetActiveRecursively(true);
								rateBox.transform.localScale = Vector3.zero;
								StartCoroutine("Coproc_WaitADAnimation");
							} else {
								// The "new" shape shows when message or subMessage differs from
								// the empty string. A null value counts as non-empty here.
								if (newsList[newsIndex].message == string.Empty) {
									if (newsList[newsIndex].subMessage == string.Empty) {
										newShape.enabled = false;
									} else {
										newShape.enabled = true;
									}
								}
								else {
									newShape.enabled = true;
								}
								
								newsMessageLabel.text = newsList[newsIndex].message;
								childBeltLabel.text = newsList[newsIndex].subMessage;

								// Notice items show noticeContents as-is, with the EVENT icon at
								// 0.9 scale. Other items use contents with an optional writer
								// name. When contents is null or empty, they use generated text:
								// music completion when comp is above zero, otherwise the new-user
								// line.
								if (newsList[newsIndex].noticeContents != null) {
									contentsLabel.text = newsList[newsIndex].noticeContents;
									copywriterNameLabel.enabled = true;
									copywriterDecLabel.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
									GlobalData.SetNewsIcon((int)eNEWSTYPE.EVENT, newsList[newsIndex].name, copywriterDecLabel);
									musicCategoryLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_2);
									categoryIcon.spriteName = "NEWS_Copywiter01";
								}
								else {
									if (newsList[newsIndex].contents != null) {
										if (newsList[newsIndex].contents != string.Empty) {
											contentsLabel.text = newsList[newsIndex].contents;
											if (newsList[newsIndex].writerName != null) {
												if (newsList[newsIndex].writerName != string.Empty) {
													copywriterNameLabel.text = newsList[newsIndex].writerName;
													copywriterNameLabel.enabled = true;
												} else {
													copywriterNameLabel.enabled = false;
												}
											} else {
												copywriterNameLabel.enabled = false;
											}
										} else {
											if (newsList[newsIndex].comp > 0) {
												SetMessage_MusicComp(newsList[newsIndex].soundNum, newsList[newsIndex].comp);
											} else {
												SetMessage_NewUser();
											}
										}
									} else {
										if (newsList[newsIndex].comp > 0) {
											SetMessage_MusicComp(newsList[newsIndex].soundNum, newsList[newsIndex].comp);
										} else {
											SetMessage_NewUser();
										}
									}
									copywriterDecLabel.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
									GlobalData.SetNewsIcon((int)eNEWSTYPE.AD, newsList[newsIndex].name, copywriterDecLabel);
									musicCategoryLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_1);
									categoryIcon.spriteName = "Icon_New";
								}

								// For non-notice items with an id, the portrait comes from the
								// local texture Texture/Notice/News_ plus imageCode, keyed by the
								// id. Notice items and items without an id use portraitUrl when it
								// is non-empty. Otherwise the previous portrait is left as it was.
								if (newsList[newsIndex].id != string.Empty) {
									if (newsList[newsIndex].noticeContents == null) {
										UnityEngine.Material pm = portraitMgr.SetPortrait(newsList[newsIndex].id, portraitFace, "Texture/Notice/News_" + newsList[newsIndex].imageCode);
									} else {
										if (newsList[newsIndex].portraitUrl != null) {
											if (newsList[newsIndex].portraitUrl != string.Empty) {
												portraitMgr.SetFilePortrait(portraitFace, newsList[newsIndex].portraitUrl);
											}
										}
									}
								} else {
									if (newsList[newsIndex].portraitUrl != null) {
										if (newsList[newsIndex].portraitUrl != string.Empty) {
											portraitMgr.SetFilePortrait(portraitFace, newsList[newsIndex].portraitUrl);
										}
									}
								}

								// Rates 1 to 5 map to three sprites: 1 uses 01, 2 and 3 use 02,
								// and 4 and 5 use 03. Even rates also play the parent's animation,
								// so 4 animates and 5 does not. Rates above 5 keep the previous
								// sprite. A rate of zero or below hides the parent.
								if (newsList[newsIndex].rate > 0) {
									switch (newsList[newsIndex].rate) {
									case 0:
									case 1:
										rateSprite.spriteName = "Notice_CopywriterRate01";
										rateSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
										break;
									case 2:
									case 3:
										rateSprite.spriteName = "Notice_CopywriterRate02";
										rateSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
										break;
									case 4:
									case 5:
										rateSprite.spriteName = "Notice_CopywriterRate03";
										rateSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
										break;
									}

									if ((newsList[newsIndex].rate & 1) == 0) {
										rateSprite.transform.parent.GetComponent<Animation>().Play();
									}
								} else {
									rateSprite.transform.parent.gameObject.SetActiveRecursively(false);
								}
								
								portraitFrame.transform.localScale = Vector3.one;
								portraitFrame.GetComponent<Animation>().Play("BoxOpen");
								rateBox.SetActiveRecursively(true);
							}

							categoryLogic.characterAnimation.Play("Col25_Move02");
							// The small non-zero hideTime is already in the past, so the hide
							// stage below checks the portrait frame animation on this same frame.
							// Example: an item shown at t = 30 closes at 36 and the next one is
							// due at 38.
							hideTime = 0.05f;
							closeTime = Time.time + 6.0f;
							// The integer overload of Random.Range excludes its maximum, so the next
							// item comes 2 seconds after the panel closes at 6.
							nextNewsTime = closeTime + UnityEngine.Random.Range(2, 3);
							
							// Kept before the increment, so BtnProcess acts on the item on screen.
							shownIndex = newsIndex;
							newsIndex += 1;
							
							newsShown = true;
						}
					}
				}
				
				if (!newsShown) {
					nextNewsTime = Time.time + 20.0f;
				}
			}
		}
		
		// Plays "Up" on whichever boxes are visible and schedules the hide one second later. It
		// fetches more news only once every item in the list has been shown.
		if (closeTime != 0) {
			if (closeTime < Time.time) {
				closeTime = 0;
				
				if (newsObject.active) {
					if (portraitFrame.active) {
						portraitFrame.GetComponent<Animation>().Play("Up");
					}
					if (rateBox.active) {
						rateBox.GetComponent<Animation>().Play("Up");
					}
				}
				
				hideTime = Time.time + 1.0f;

				if(newsRequestCount < 3) {
					if(newsList == null || newsList.Count <= newsIndex) {
						NewsRequest();
					}
				}
			}
		}

		// Waits until the portrait frame's animation has stopped, checking again every second
		// before it deactivates the panel.
		if (hideTime != 0) {
			if (hideTime < Time.time) {
				if (!portraitFrame.GetComponent<Animation>().isPlaying) {
					newsObject.SetActiveRecursively(false);
					hideTime = 0;
				}
				else {
					hideTime = Time.time + 1.0f;
				}
			}
		}
	}

	/// <summary>
	/// Only changes timers that are running. The open panel closes on the next frame and the next
	/// item is pushed 7 s away before the call is forwarded.
	/// </summary>
	void MatchFriendProc(GameObject obj) {
		if (closeTime != 0) {
			closeTime = Time.time;
		}
		
		if (nextNewsTime != 0) {
			nextNewsTime = Time.time + 7.0f;
		}
		
		categoryLogic.MatchFriendProc(obj);
	}

	/// <summary>
	/// Keeps the current item up for 10 more seconds and pauses the rotation for 120 s while the
	/// popup result is forwarded.
	/// </summary>
	public void RecvFreeBlogPopup(int result) {
		if (closeTime != 0) {
			closeTime = Time.time + 10.0f;
		}
		
		if (nextNewsTime != 0) {
			nextNewsTime = Time.time + 120.0f;
		}
		
		categoryLogic.RecvFreeBlogPopup(result);
	}
	
	/// <summary>
	/// Dispatches on the clicked object's name. News buttons use shownIndex and ticket buttons use
	/// eventIndex. Any name, matched or not, ends with the character's pop animation, because the
	/// break inside a case only leaves the switch.
	/// </summary>
	private void BtnProcess(GameObject obj) {
		ZZAK_STATUS state;

		switch (obj.name) {
        case GlobalData.ITEM_IMAGE_NAME:
            // For a user item, the profile box opens unless ToggleDialog returns false and
            // CheckFreeBlogPopup returns true. In that case the user is stored for the popup and
            // the timers are held instead. A notice item opens the ticket panel.
            if(newsList[shownIndex].noticeContents == null) {		//유저정보
            	if (categoryLogic != null) {
	                state = isZzakUser(newsUserNo);
                	if (!GlobalData.ToggleDialog(newsUserNo, newsList[shownIndex].name)) {
						if(shortTimeMessage.CheckFreeBlogPopup(RecvFreeBlogPopup)) {
							GlobalData.popUpInfo.popUpUserNo = newsUserNo;
							GlobalData.popUpInfo.rootHandler = newsList[shownIndex].name;
							
							if (closeTime != 0) {
								closeTime = Time.time + 10.0f;
							}
							
							if (nextNewsTime != 0) {
								nextNewsTime = Time.time + 120.0f;
							}
							break;
						}
                	}

                    categoryLogic.OpenProfileBox(newsUserNo);
					NEWS_Actived(true);
                }
            }
            else {	//업무공지
				SetEventTicket(newsList[shownIndex], true);
            }
            break;
        // Picks the target from substrings of linkUrl, and the first match wins: an internal
        // empty-view address enters the messenger after the panel is hidden and category assets
        // are released. A store details link opens the market, and a receiver package name goes to
        // the Android plugin. Anything else opens in the web view.
        case "Btn_DownImage1_Discord":		//업무 공지
            if (newsList[shownIndex].linkUrl.IndexOf("http://mq.galrarex.com/Notice/EmptyView.asp") >= 0)
            {
                newsObject.SetActiveRecursively(false);
                NetworkMyroom myroom = categoryLogic.m_Myroom;
                GlobalData.messengerEnterType = 1;
                categoryLogic.ReleaseAsset();
                myroom.GoToMessenger();
            }
            else if (newsList[shownIndex].linkUrl.IndexOf("market://details?id=") >= 0)
            {
                ShowMarket();

            }
			else if (newsList[shownIndex].linkUrl.IndexOf("com.galrarex.mq.popupreceiver") >= 0) 
			{
				SOLMEVIAAndroidPluginManager.Instance().ShowNotifyCation(newsList[shownIndex].linkUrl);
			}
            else
            {
                bool b1 = categoryLogic.ShowWebViewReciver(newsList[shownIndex].linkUrl);
            }
            break;

		// Example: with compassBar 40 and cost 50, only a 3-second message naming the cost
		// appears. Otherwise a confirmation popup is styled here, and its confirm reply is sent to
		// Recv_sendUpdateEvent on this object.
		case "Btn_DownImage2_Discord":	//이벤트 알림
			if (GlobalData.myAccountInfo.compassBar < eventList[eventIndex].cost) {
				shortTimeMessage.SetMessage(
					GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_12, eventList[eventIndex].cost),
					3.0f);
			} else {
				shortTimeMessage.OpenShortTimePopup(
					GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_8, eventList[eventIndex].cost),
					GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_9),
					GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_10),
					gameObject,
					"Recv_sendUpdateEvent");
				shortTimeMessage.popup.iconSprite.transform.localPosition = new Vector3(-190.0f, -50.0f, 0);
				shortTimeMessage.popup.root.transform.localScale = new Vector3(0.8f,0.8f,0.8f); 
				shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.eMSGBACK_YELLOW);
				shortTimeMessage.popup.iconSprite.spriteName = "Part_Cookie";
				shortTimeMessage.popup.iconSprite.transform.localPosition = new Vector3(-180.0f, -29.0f, 0);
				shortTimeMessage.popup.infoLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.EXTRA_STAIR_UP_COUNT);
				shortTimeMessage.popup.infoLabel.transform.localPosition = new Vector3(-118.0f, -50.0f, 0);
				shortTimeMessage.popup.infoLabel.enabled = true;
			}
			break;
		case "EPD_Holder":
			// Pins the window block so Update does not hide it.
			keepWindowBlock = true;
			windowBlock.SetActiveRecursively(true);
			break;
		case "EventButton":
			// Sends the current event's id and cost through dataProtocol, with the reply handled
			// by Recv_sendUpdateEvent and failures by Error_sendUpdateEvent.
			GlobalData.dataProtocol.FormatResource(eventList[eventIndex].id, 1, eventList[eventIndex].cost, Recv_sendUpdateEvent, Error_sendUpdateEvent);
			break;
		case "PopUpButton":
			shortTimeMessage.Close_Popup();
			break;
		case "TitleButton":
			GlobalData.ShowWebView(eventList[eventIndex].linkUrl);
			break;
		// Example: with three events at index 2, it wraps to 0. SetEventTicket then rebuilds
		// eventList and sets eventIndex to that same row.
		case "待":
			eventIndex += 1;
			if (eventIndex >= eventList.Count) {
				eventIndex = 0;
			}
			
			SetEventTicket(eventList[eventIndex], true);
			break;
		}

		categoryLogic.characterAnimation.Play("col25_OtherPop");
	}

	/// <summary>
	/// Chooses the store link by the name of iapMarket, and any unrecognized market falls back to
	/// the Google link.
	/// </summary>
	void ShowMarket() {
		switch (IapItemDb.Instance().iapMarket.ToString())
		{

            case "GOOGLE":
                SOLMEVIAAndroidPluginManager.Instance().GoogleMaketLink();
				break;
			case "TSTORE":
                SOLMEVIAAndroidPluginManager.Instance().TStoreMaketLink();
				break;
	
			default:
                SOLMEVIAAndroidPluginManager.Instance().GoogleMaketLink();
                break;
		}
	}

	/// <summary>
	/// A null reply is logged and ignored. A reply that is not valid XML is dropped without a
	/// message. Setting XmlResolver to null stops external resources from being fetched while
	/// parsing.
	/// </summary>
	void Recv_sendUpdateEvent(string xmlData) {
		if(xmlData == null) {
			GlobalData.Log ("sendUpdateEvent is null");
			return;
		}
		
		XmlDocument xDoc = new XmlDocument();
		xDoc.XmlResolver = null;
		try {
			xDoc.LoadXml(xmlData);	
		}
		catch (XmlException) {
			//통신 품질이 극히 낮은 상황 오류
			return;
		}

		// ErrorNo and RemainPoints are read under RscData of the first node. A missing node or a
		// non-numeric value throws here.
		XmlNode rNode = xDoc.FirstChild;
		
		XmlNode sCode = rNode.SelectSingleNode("RscData/ErrorNo");
		string sCodeText = sCode.InnerText;
		GlobalData.Log ("rResult : " + sCode.InnerText);
		
		XmlNode rCode = rNode.SelectSingleNode("RscData/RemainPoints");
		string rCodeText = rCode.InnerText;
		GlobalData.Log ("sResult : " + rCodeText);
		
		int sResult = int.Parse(sCodeText);
		int.Parse(rCodeText);

		// An ErrorNo of 1 means success. The cost is deducted from compassBar and floored at zero:
		// 30 minus 50 becomes 0.
		if (sResult == 1) {
			GlobalData.myAccountInfo.compassBar -= eventList[eventIndex].cost;	//시많시 포인트 차감
			if (GlobalData.myAccountInfo.compassBar < 0) {
				GlobalData.myAccountInfo.compassBar = 0;
			}
			
			// These nodes are direct children of the first node, not of RscData.
			XmlNode rsltMsg     = rNode.SelectSingleNode("ResMsgUTF8");
			XmlNode urlPathNode = rNode.SelectSingleNode("PopupURL");
			XmlNode conc        = rNode.SelectSingleNode("ProdCode");		//제조코드 CAM일경우 해당코드 존제
			XmlNode teskNameNode = rNode.SelectSingleNode("ProdNameUTF8");	//제조상품 이름


			if (rsltMsg != null) {
				string confileInstance = null;
				if(teskNameNode != null){
					confileInstance = teskNameNode.InnerText;
				}else{
					confileInstance = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_15);
				}
				

				// With a PopupURL, the popup's button calls OpenRecivedUrl on this object, which
				// reads the URL stored here.
				if (urlPathNode != null) {
					receivedUrl = urlPathNode.InnerText;
					
					shortTimeMessage.OpenShortTimePopup(
						rsltMsg.InnerText,
						null,
						confileInstance,
						gameObject,
						"OpenRecivedUrl");
				} else {
					shortTimeMessage.OpenShortTimePopup(
						rsltMsg.InnerText,
						null,
						confileInstance,
						null,
						null);
				}
			} else {
				shortTimeMessage.OpenShortTimePopup(
					GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_13),
					null,
					GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_14),
					null,
					null);
			}
			
			// Shows the block unpinned, so Update may hide it again on its next show check.
			keepWindowBlock = false;
			windowBlock.SetActiveRecursively(true);

			// When a ProdCode node is present, game money and stars are requested again from the
			// server.
			if (conc != null)
			{
				GlobalData.PHM.RequestGameMoney();
				categoryLogic.m_Myroom.RequestStar();
			}
		} else {
			// On failure, the server's message is shown on a red popup. Without one, a generic
			// retry message appears for 2.5 s.
			XmlNode rsltMsg = rNode.SelectSingleNode("ResMsgUTF8");
			
			if(rsltMsg != null) {
				shortTimeMessage.OpenShortTimePopup(
					rsltMsg.InnerText,
					null,
					GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_11),
					null,
					null);
				shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.eMSGBACK_RED);
			} else {
				shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_NETWORK_ERROR_RETRY), 2.5f);
			}
		}
	}

	/// <summary>
	/// Opens the most recently stored URL, and receivedUrl stays set afterwards.
	/// </summary>
	void OpenRecivedUrl(GameObject obj) {
		if (receivedUrl != null) {
			GlobalData.ShowWebView(receivedUrl);
		}
    }

	/// <summary>
	/// Only shows a retry message for 3 s; the points and panels are left unchanged.
	/// </summary>
	void Error_sendUpdateEvent() {
		shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_NETWORK_ERROR_RETRY), 3.0f);
	}
	
	/// <summary>
	/// Fills the ticket with name, contents, the cost after a localized prefix, and the portrait.
	/// With renew it raises the window block to y 120, plays the holder animation, shows the panel
	/// and unpins the block. It always rebuilds the event list afterwards.
	/// </summary>
	void SetEventTicket(NEWS_INFO eventInfo, bool renew) {
		eventHeaderLabel.text = eventInfo.name;
		eventContentsLabel.text = eventInfo.noticeContents;
		eventCopywriterLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_NEWS_16) + eventInfo.cost;
		
		portraitMgr.SetFilePortrait(eventPortrait, eventInfo.portraitUrl);
		
		if (renew) {
			windowBlock.transform.localPosition = new Vector3(0.0f, 120.0f, 0.0f);
			
			windowBlock.SetActiveRecursively(true);
			eventHolder.GetComponent<Animation>().Play();
			
			newsObject.SetActiveRecursively(true);
			keepWindowBlock = false;
			
			categoryLogic.characterAnimation.Play("poring_Wakeup");
		}
		
		SetOtherEventButton(eventInfo.id);
	}
	
	/// <summary>
	/// Rebuilds eventList from the EVENT items of allNewsList, in order, with 1-based row numbers.
	/// The row whose id equals idx is wrapped in CONFIRM_6 and CONFIRM_7 and becomes eventIndex;
	/// other rows are followed by CONFIRM_5. Example: with three events and the second matching,
	/// the text is the prefix, 1+C5, C6+2+C7, then 3+C5. If no id matches, eventIndex is left
	/// unchanged.
	/// </summary>
	void SetOtherEventButton(string idx) {
		eventList.Clear();
		string popList = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_CONFIRM_8);

		int row = 0;
		int refresh = 0;
		
		while (refresh < allNewsList.Count) {
			if (allNewsList[refresh].type == eNEWSTYPE.EVENT) {
				eventList.Add(allNewsList[refresh]);

				if (allNewsList[refresh].id == idx) {
					popList = popList + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_CONFIRM_6) + (row+1) + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_CONFIRM_7);
					eventIndex = row;
				} else {
					popList = popList + (row+1) + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MAIN_MENU_CONFIRM_5);
				}
				
				row += 1;
			}

			refresh += 1;
		}

		ticketContentsLabel.text = popList;

		// The buttons for switching tickets appear only when there is more than one event.
		if (row > 1) {
			ticketButtonHolder.SetActiveRecursively(true);
		} else {
			ticketButtonHolder.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Acts only on a real change. Disabling moves the panel to x 154 and hides it. Update
	/// recomputes newsActive on its next show check.
	/// </summary>
	public void NEWS_Actived(bool enabled) {
		if (newsActive != enabled) {
			newsActive = enabled;
			
			if (!enabled) {
				newsObject.transform.localPosition = new Vector3(154.0f, 255.0f, 0.0f);
				newsObject.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Loads the music list on first use, shared with GetMusicName2, then finds the first entry
	/// whose displayOrder equals code. Names of 6 or more characters become their first 5 plus
	/// "..": "Sunrise" becomes "Sunri..", while a 5-letter name stays whole. If nothing matches, it
	/// returns an empty string.
	/// </summary>
	string GetMusicName(string code) {
		if (musicLoadManager == null) {
			musicLoadManager = new MusicLoadManager();
			musicLoadManager.LoadSoundXML();
		}
		
		for (int i = 0; i < musicLoadManager.mMusics.Count; ++i) {
			MusicLoadManager.MusicInfo info = musicLoadManager.mMusics[i];
			if (info.displayOrder == code) {
				string cm = musicLoadManager.mMusics[i].themeName;
				if (cm.Length >= 6) {
					return cm.Remove(5) + "..";
				} else {
					return cm;
				}
			}
		}

		return string.Empty;
	}
	
	/// <summary>
	/// Same lookup as GetMusicName, but it returns the full name and sets artist from
	/// compositerName. Both are empty when nothing matches.
	/// </summary>
	public string GetMusicName2(string code, out string artist) {
		if (musicLoadManager == null) {
			musicLoadManager = new MusicLoadManager();
			musicLoadManager.LoadSoundXML();
		}
		
		for (int i = 0; i < musicLoadManager.mMusics.Count; ++i) {
			MusicLoadManager.MusicInfo info = musicLoadManager.mMusics[i];
			if (info.displayOrder == code) {
				MusicLoadManager.MusicInfo mi = musicLoadManager.mMusics[i];
				string cm = mi.themeName;

				artist = musicLoadManager.mMusics[i].compositerName;
				return cm;
			}
		}
		artist = string.Empty;
		return string.Empty;
	}

	/// <summary>
	/// Stops both coroutines by name and drops every list. Update's show stage then does nothing
	/// while newsList is null, and GetMusicName would load a new music manager.
	/// </summary>
	public void ReleaseAsset() {
		StopCoroutine ("Coproc_WaitADAnimation");
		StopCoroutine ("Coproc_WaitShowNotice");
		
		if (newsList != null) {
			newsList.Clear();
			newsList = null;
		}
		
		if (allNewsList != null) {
			allNewsList.Clear();
			allNewsList = null;
		}
		
		if (newsInfoList != null) {
			newsInfoList.Clear();
			newsInfoList = null;
		}

		if (eventList != null) {
			eventList.Clear();
			eventList = null;
		}
		
		if(musicLoadManager != null) {
			musicLoadManager.Release();
			musicLoadManager = null;
		}
		
		if(gpopupList != null) {
			gpopupList.Clear();
			gpopupList = null;
		}
	}

	/// <summary>
	/// Prefers the active portrait face and falls back to the thumbnail used by AD items; returns
	/// null when neither is active.
	/// </summary>
	public UnityEngine.Material GetPortraitMaterial() {
		if (portraitFace.active) {
			return portraitFace.GetComponent<UITexture>().material;
		} else if (thumbnailFace.active) {
			return thumbnailFace.GetComponent<UITexture>().material;
		}
		return null;
	}

	/// <summary>
	/// Requests the news page given by newsPage, with the reply going to Recv_sendReqRecommended
	/// and failures to Error_sendReqRecommended.
	/// </summary>
	void NewsRequest() {
		GlobalData.dataProtocol.FormatResource(0, 0, 1, newsPage, Recv_sendReqRecommended, Error_sendReqRecommended);
	}

	/// <summary>
	/// Resends the same request at once, up to three times. After that, errors are dropped and the
	/// next attempt comes from Update's close stage.
	/// </summary>
	void Error_sendReqRecommended() {
		if (retryCount < maxRetryCount) {
			retryCount += 1;
			
			GlobalData.dataProtocol
				.FormatResource(0, 0, 1, newsPage, Recv_sendReqRecommended, Error_sendReqRecommended);
		}
	}
}
