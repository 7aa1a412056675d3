using System.Collections;
using System.Xml;
using UnityEngine;

// The ProfileBox members that the other pieces call and none of them holds: the partner check, the
// portrait list reply, the room background and the start-up hand-off.
public partial class ProfileBox : MonoBehaviour
{
	// A member in the player's friend list is a partner (짝): nameEnabled; anyone else idPosition.
	ZZAK_STATUS isZzakUser(string uid)
	{
		for (int i = 0; i < GlobalData.friendList.Count; i++)
		{
			if (GlobalData.friendList[i].idPosition == uid)
			{
				return ZZAK_STATUS.nameEnabled;
			}
		}
		return ZZAK_STATUS.idPosition;
	}

	// After a heart goes to a partner, the partner's heart time (att) starts again from now.
	// False when uid is not in the partner data.
	bool Reset_ZzakHeartTime(string uid)
	{
		for (int i = 0; i < GlobalData.worldList.size; i++)
		{
			UserAccountData friend = GlobalData.worldList[i];
			if (friend != null && friend.idPosition == uid)
			{
				friend.att = GlobalData.GetServerTime();
				return true;
			}
		}
		return false;
	}

	// Start opens the profile the opener left in atl (CategoryLogic, SurfingBox), or the own one,
	// one frame later so that every piece has run its Start.
	IEnumerator WaitOpenSetProfile()
	{
		yield return null;

		string uid = GlobalData.myAccountInfo.atl;
		if (uid == null || uid.Length == 0)
		{
			uid = GlobalData.myAccountInfo.idPosition;
		}
		SetProfile(uid);
	}

	// Shows the member's room background (variableDisposed) behind the profile, from the room
	// stage backgrounds, named as CategoryLogic names them; none found hides the texture.
	void SetTextureBackground()
	{
		if (GlobalData.instance == null || variableDisposed == null || variableDisposed.Length == 0)
		{
			return;
		}
		Texture texture = GlobalData.instance.GetMyRoomStageBgTexture("UI_background" + variableDisposed);
		dvz.mainTexture = texture;
		dvz.enabled = texture != null;
	}

	// Reply to the portrait list of drs (SetAlbumMode): the file names go to dtr, their count to
	// dts, and the portrait slots show the first ones.
	void Recv_sendReqPortrait(string xmlData)
	{
		if (xmlData == null)
		{
			Error_sendReqPortrait();
			return;
		}

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		try
		{
			xmlDoc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)40), xmlData);
			return;
		}

		XmlNode Body = xmlDoc.FirstChild;
		XmlNodeList portraits = (Body != null) ? Body.SelectNodes("Portrait") : null;
		dts = 0;
		if (portraits != null)
		{
			foreach (XmlNode portrait in portraits)
			{
				if (dts >= dtr.Length)
				{
					break;
				}
				dtr[dts] = portrait.InnerText;
				dts++;
			}
		}

		for (int i = 0; i < dvb.Length; i++)
		{
			bool filled = i < dts;
			dvb[i].enabled = filled;
			dvc[i].enabled = filled;
			if (filled)
			{
				dug.SetFilePortrait(dvb[i].gameObject, GlobalData.dataProtocol.ToggleDialog(drs, dtr[i]));
			}
		}
	}

	// After the additive Surfing load: 1 keeps the profile camera on (no SurfingBox came up);
	// 0 hands the screen to the SurfingBox, linked back to this box.
	int LoadLevelInputProfile_U00()
	{
		GameObject surfingObj = GameObject.Find("Surfing");
		SurfingBox surfing = (surfingObj != null) ? surfingObj.GetComponent<SurfingBox>() : null;
		if (surfing == null)
		{
			return 1;
		}
		dwe = surfing;
		if (dwe.profilebox == null)
		{
			dwe.profilebox = this;
		}
		return 0;
	}

	// The state that SetProfile, SetProfileMode, SetAlbumMode and the popups (ProfileBox.4) keep
	// and that no other piece declares.
	bool albumLoaded, avatarLoaded, captionShown, closeRequested, hideTitle, isAlbumView, isBusy, isSurfing;
	bool portraitRequested, profileLoaded, showNewBadge, showWishItems, useProfileName, userDataLoaded, wishLoaded;
	GameObject albumFrame, albumFrameParent, avatarRoot, presentBox, profilePanel, wallpaperObject, wishItemPanel, zzakTipButton, selectedItem;
	GameObject popupAddZzak, popupConfirm, popupGiftStar, popupInfo, popupMessage, popupNotice;
	UILabel titleLabel, giftStarLabel, popupMessageLabel;
	UISprite homeButton, ownerButton, heartButton, levelSexIcon, newBadge, surfingIcon, surfingButton;
	string surfingButtonSprite;
	UITexture portraitRenderer, themeInfo;
	Animation closeAnimation;
	Vector3 boardSpringTarget;
	float fadeValue;
	// While set, tapping a board photo shows it even with a draft open (ProfileBoard.6).
	public bool dsBlockWatch;
	int pendingCommunityId;
	// Three layout slots written by SetProfile (indices from the constant table).
	int[] layoutValues = new int[3];
	// The shown member's account record; SetProfile starts it afresh for each member.
	UserAccountData profileInfo = new UserAccountData();
}
