using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The reply handlers and list readers of NetworkMyroom. Every list reply holds its users as
/// "npc" rows in the form ParsingMatchUser reads (the same rows the match list cache keeps);
/// board rows add boardIndex, boardMessage and boardImage, gift rows are "item" rows.
/// </summary>
public partial class NetworkMyroom
{
    /// <summary>Cleared by the profile once a friend's result is applied at once (the read guard).</summary>
    public bool cvw;

    /// <summary>The my-room popup ShortTimeTutorial waits on before it shows a hint.</summary>
    public GameObject popupWindow;

    /// <summary>
    /// Asks for the recommended users once the my room is shown: Update sends the request when
    /// m_useSecondTouchTime passes. False while another list request is in flight.
    /// </summary>
    public bool SetReqRecommended()
    {
        if( m_bReqRecommendedFlag)
            return false;
        m_menuTab = eSORT_TYPE.MY_ROOM;
        m_bRecommendQuery = true;
        m_useSecondTouchTime = Time.time + 0.1f;
        return true;
    }

    /// <summary>Adds every user row ("npc") of the XML to listMu; rows with no name are skipped.</summary>
    public void ParsingMuList(string xml, List<MatchUserData> listMu)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        foreach( XmlNode n in doc.GetElementsByTagName("npc"))
        {
            MatchUserData mu = ParsingMatchUser(n);
            if( mu != null)
                listMu.Add(mu);
        }
    }

    /// <summary>Shows the recommended users of xml (a reply or the cache) in the match box.</summary>
    public void ReqRecommended(string xml)
    {
        List<MatchUserData> list = m_scriptMatchUser.crn;
        list.Clear();
        ParsingMuList(xml, list);
        if( list.Count == 0)
            list.Add(GetGuideNpc());
        m_bReqRecommendedFlag = false;
        g_networkScript.Net_LoadingOFF();
        m_scriptMatchUser.FinishMatchUser();
    }

    private void Recv_sendReqRecommended(string xmlData)
    {
        m_nNetCounter = 0;
        ui_TxtNetMessage.text = string.Empty;

        // New users join the cached list; the box then shows the whole cached list.
        List<MatchUserData> newUsers = new List<MatchUserData>();
        ParsingMuList(xmlData, newUsers);
        UpdateMatchUserXml(newUsers);
        if( newUsers.Count > 0)
            StartCoroutine( MessageNewMatchUser( newUsers[0].strCode, newUsers[0].name, newUsers[0].portrait, newUsers.Count));

        string cached = SvRode();
        ReqRecommended( cached != null ? cached : xmlData);
    }

    private void Recv_sendReqPack(string xmlData)
    {
        m_nNetCounter = 0;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xmlData);
        foreach( XmlNode n in doc.GetElementsByTagName("item"))
        {
            int idx = int.Parse( n.SelectSingleNode("itemIndex").InnerText);
            // A gift already in the pool keeps its slot.
            if( FindPresentIcon( idx) >= 0)
                continue;
            m_PresentIcon_Add( n.SelectSingleNode("send_d").InnerText, idx,
                int.Parse( n.SelectSingleNode("icon_no").InnerText),
                int.Parse( n.SelectSingleNode("icon_param").InnerText),
                n.SelectSingleNode("sPortrait").InnerText,
                int.Parse( n.SelectSingleNode("childLock").InnerText));
        }
        ShowStar();
    }

    private void Recv_sendReqInterestZzack(string xmlData)
    {
        m_nNetCounter = 0;
        List<MatchUserData> list = m_scriptMatchUser.crv[ m_nInterestIndex];
        list.Clear();
        ParsingMuList(xmlData, list);
        m_bReqRecommendedFlag = false;
        g_networkScript.Net_LoadingOFF();
        m_scriptMatchUser.FinishInterZzak();
    }

    private void Recv_sendReqFavoriteList(string xmlData)
    {
        List<MatchUserData> list = m_scriptMatchUser.crr;
        list.Clear();
        ParsingMuList(xmlData, list);
        m_scriptMatchUser.FinishMatchZzak();
    }

    private void Recv_sendReqMatchBj(string xmlData)
    {
        m_nNetCounter = 0;
        List<MatchUserData> list = m_scriptMatchUser.cro;
        list.Clear();
        ParsingMuList(xmlData, list);
        m_bReqRecommendedFlag = false;
        m_bMatchBjOpened = true;
        g_networkScript.Net_LoadingOFF();
        m_scriptMatchUser.FinishMatchNpc();
    }

    private void Recv_sendReqBoarder(string xmlData)
    {
        m_nNetCounter = 0;
        g_networkScript.Net_LoadingOFF();

        List<MatchUserData> listMu = new List<MatchUserData>();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xmlData);
        foreach( XmlNode n in doc.GetElementsByTagName("npc"))
        {
            MatchUserData mu = ParsingMatchUser(n);
            if( mu == null)
                continue;
            XmlNode nn;
            if( (nn = n.SelectSingleNode("boardIndex")) != null)    mu.boardIndex = nn.InnerText;
            if( (nn = n.SelectSingleNode("boardMessage")) != null)  mu.boardMessage = nn.InnerText;
            if( (nn = n.SelectSingleNode("boardImage")) != null)    mu.boardImage = nn.InnerText;
            listMu.Add(mu);
        }

        if( m_bZBoard)
        {
            // A server reply (cache time 0) is kept for RequestZBoard's 60 s reuse.
            if( m_fZBoardCacheTime == 0.0f)
            {
                m_strZBoardCache = xmlData;
                m_fZBoardCacheTime = Time.time;
            }
            m_bZBoard = false;
            m_scriptMatchUser.cry.Clear();
            m_scriptMatchUser.cry.AddRange(listMu);
            m_scriptMatchUser.FinishMatchZBoard();
            return;
        }
        SucessReqBoard(listMu, xmlData);
    }

    private void Recv_sendReqScoreTogether(string xmlData)
    {
        m_nNetCounter = 0;
        g_networkScript.Net_LoadingOFF();
        if( m_fTogetherCacheTime == 0.0f)
        {
            m_strTogetherCache = xmlData;
            m_fTogetherCacheTime = Time.time;
        }
        List<MatchUserData> list = m_scriptMatchUser.crw;
        list.Clear();
        ParsingMuList(xmlData, list);
        // The list asked for by the player is shown; the background check only looks for new users.
        if( m_bCacheTogether)
            m_scriptMatchUser.FinishMatchToge();
        else
            CacheLoadTogetherFinish();
    }

    /// <summary>Reads the check time Save_Toge wrote; false when there is none of this version.</summary>
    private bool Load_Toge(out DateTime lastCheck)
    {
        lastCheck = DateTime.MinValue;
        string path = GlobalData.userSavePath + m_strTogetherFile;
        if( !File.Exists( path))
            return false;
        using( BinaryReader br = new BinaryReader( new FileStream( path, FileMode.Open, FileAccess.Read)))
        {
            if( br.ReadInt32() != m_nTogetherFileVersion)
                return false;
            int year = br.ReadInt32();
            int month = br.ReadInt32();
            int day = br.ReadInt32();
            int hour = br.ReadInt32();
            int minute = br.ReadInt32();
            int second = br.ReadInt32();
            lastCheck = new DateTime( year, month, day, hour, minute, second);
        }
        return true;
    }
}
