using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tab switch of the match box and its release. The tab names are the buttons that send them:
/// csp opens the match list, csw the board ("btn2") and the zboard ("btn0"), csu the friend
/// sections.
/// </summary>
public partial class MatchUser
{
	public const string UM_MatchBox = "latelyChrasu";
	public const string UM_MatchBlog = "btn2";
	public const string UM_MatchLog = "btn0";

	/// <summary>Owner of the board and of the zboard shown (NetworkMyroom asks their rows).</summary>
	public int m_nBoardOwner;
	public int m_nZBoardOwner;

	/// <summary>Cleared when a board request ends without the blog being shown.</summary>
	public bool isMatchBlogOpened;

	/// <summary>The rhythm room state ShortTimeTutorial tests; the room hint needs WAIT_ROOM.</summary>
	public enum MATCH_STATE { NONE, WAIT_ROOM }
	public MATCH_STATE matchState = MATCH_STATE.NONE;

	/// <summary>The room's user list panel and its users; the first user is the room owner.</summary>
	public GameObject userListPanel;
	public List<UserAccountData> userList = new List<UserAccountData>();

	/// <summary>
	/// Shows the list of a tab and asks NetworkMyroom for its rows. False, and nothing changes,
	/// while another list request is in flight or the name is no tab.
	/// </summary>
	public bool MenuTabBtnProc( string tabName )
	{
		if ( this.cpq.m_bReqRecommendedFlag )
		{
			return false;
		}
		switch( tabName )
		{
		case UM_MatchBox:
			this.csi = eSORT_TYPE.MATCH_TABLE;
			this.cps.m_bMatchLocked = true;
			this.FinishMatchUser();
			return true;
		case UM_MatchBlog:
			this.csi = eSORT_TYPE.MATCH_BOARD;
			this.isMatchBlogOpened = true;
			this.cps.m_bMatchLocked = true;
			this.cpq.MatchPlayBoarderRequest( 0 );
			return true;
		case UM_MatchLog:
			this.csi = eSORT_TYPE.PROFILE_ZB;
			this.cps.m_bMatchLocked = true;
			this.cpq.RequestZBoard();
			return true;
		}
		if ( tabName == this.csu )
		{
			this.csi = eSORT_TYPE.MATCH_LIST;
			this.cps.m_bMatchLocked = true;
			this.cpq.RequestInterestZzack( this.csv );
			return true;
		}
		return false;
	}

	/// <summary>Destroys the row objects and empties the lists; the match box is not used after this.</summary>
	public void ReleaseAsset()
	{
		List<GameObject>[] rows = { this.crq, this.crx, this.crz, this.csb };
		for( int i = 0; i < rows.Length; i++ )
		{
			for( int k = 0; k < rows[ i ].Count; k++ )
			{
				if ( rows[ i ][ k ] != null )
				{
					Destroy( rows[ i ][ k ] );
				}
			}
			rows[ i ].Clear();
		}
		List<MatchUserData>[] lists = { this.crn, this.cro, this.crp, this.crr, this.crs, this.crt, this.cru, this.crw, this.cry };
		for( int i = 0; i < lists.Length; i++ )
		{
			lists[ i ].Clear();
		}
		this.csa = null;
	}

	/// <summary>
	/// Fills the help lines shown in turn (cre) and the bottom tip lines CategoryLogic picks from
	/// (crf). Their text ids are hidden, so each list takes the line the help label has in the prefab.
	/// </summary>
	public void InitHelpBoxText()
	{
		string prefabText = GameObject.Find( "HilightHelpText" ).GetComponent<UILabel>().text;
		if ( this.cre.Count == 0 )
		{
			this.cre.Add( prefabText );
		}
		if ( this.crf.Count == 0 )
		{
			this.crf.Add( prefabText );
		}
	}
}
