/*
 * Keeps a per-account activity log in memory and persists it as an XML file under
 * GlobalData.loginIdPath; it also saves and loads plain lists of send times. Add, LoadToBlogBoard
 * and Insert load the static loginfo list lazily from the file the first time any of them runs,
 * and Clear drops it so the next call rereads the file. Add puts the newest entry first and saves
 * at once, while Insert only changes memory until Save is called. Both file formats share the same
 * root, two header elements and item list, and LoadListNode rejects a file whose headers do not
 * match.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public partial class PBLogManager : MonoBehaviour {

	/// <summary>
	/// One log entry: uid and index identify the source, and nickname holds the formatted display
	/// text built by the Add_ helpers.
	/// </summary>
	public struct PBlog_ITEM
	{
		public int		index;
		public string	uid;
		public string	nickname;
		public DateTime sent_time;
	}

	/// 쌓인 로그.
	private static List<PBlog_ITEM> loginfo = null;

	private static string FileName = j.PaneLoader.ShowForm(124358);		/// 저장 경로.
	/// <summary>
	/// SaveRecvItemXml writes only the first MaxCount entries; more can sit in memory until the
	/// next load.
	/// </summary>
	private static int MaxCount = j.SelectionStream.ShowForm(81060);								/// 로그 최대 저장 갯수.
	
	/// 모두 지워버리자.
	public static void Clear() {
		// Dropping the list rather than only emptying it makes the next Add, Insert or
		// LoadToBlogBoard reload from the file, which Clear leaves in place.
		if (loginfo != null)
		{
			loginfo.Clear();
			loginfo = null;
		}
	}
	
	/// 로그하나 추가하기.
	public static void Add(string text, string uid, int idx) {
		/// 내장변수 열어 보고 없으면 파일에서 열어.
		if (loginfo == null)
		{
			loginfo = new List<PBlog_ITEM>();
			Load_PBLog(loginfo);
		}

		PBlog_ITEM item;
		item.nickname = text;
		item.sent_time = GlobalData.GetServerTime();
		item.index = idx;
		item.uid = uid;
		
		/// 맨 앞에 넣자.
		loginfo.Insert(j.SelectionStream.ShowForm(80912), item);
		// Each Add rewrites the whole file.
		SaveRecvItemXml(loginfo);
	}

	public static void Save() {
		if (loginfo != null)
		{
			SaveRecvItemXml(loginfo);
		}
	}

	// 벌레방지.
	public static string Replace_LF(string text) {
		// Every occurrence of the first looked-up string is replaced by the second; text must not
		// be null.
		return text.Replace(j.PaneLoader.ShowForm(6084), j.PaneLoader.ShowForm(4084));
	}
	
	/// 로그를 메모장에 저장할 때 양식.
	public static void Add_Present(string uid, string nickid, string itemName) {
		// The formatted description becomes the stored nickname, and the item name passes through
		// Replace_LF first.
		Add(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80916), nickid, Replace_LF(itemName)), uid, j.SelectionStream.ShowForm(80920));
	}

	/// 로그를 메모장에 저장할 때 양식.
	public static void Add_Reply(string uid, string nickid, int idx) {
		// 내가 단 댓글이라면 그래. 무시.
		if (uid != GlobalData.myAccountInfo.ridx)
		{
			// 닉네임 + 메시지
			Add(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80924), nickid), uid, idx);
		}
	}

	/// 로그를 메모장에 저장할 때 양식.
	public static void Add_GuestBoard(string uid, string nickid) {
		// 내가 단 방명록이라면 그래. 무시.
		if (uid != GlobalData.myAccountInfo.ridx)
		{
			Add(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80928), nickid), uid, j.SelectionStream.ShowForm(80932));
		}
	}
	
	/// 로그를 메모장에 저장할 때 양식.
	public static void Add_Memo(string uid, string nickid) {
		Add(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80936), nickid), uid, j.SelectionStream.ShowForm(80940));
	}
        
    /// <summary>
    /// Same pattern as Add_Present, with its own text and index values.
    /// </summary>
    public static void Add_Pester(string uid, string nickid, string itemName)
    {
		Add(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80944), nickid, Replace_LF(itemName)), uid, j.SelectionStream.ShowForm(80948));
    }

	public static void LoadToBlogBoard(List<ProfileBoard.BlogBoard_ITEM> ListBlogBoard) {
		/// 내장변수 열어 보고 없으면 파일에서 열어.
		if (loginfo == null)
		{
			loginfo = new List<PBlog_ITEM>();
			Load_PBLog(loginfo);
		}
		// The target is emptied first, so it ends up an exact copy of the log in its current
		// order.
		ListBlogBoard.Clear();
		for (int i=j.SelectionStream.ShowForm(80952);i<loginfo.Count;i+=j.SelectionStream.ShowForm(80956))
		{
			ProfileBoard.BlogBoard_ITEM item = default(ProfileBoard.BlogBoard_ITEM);
			
			// The entry's uid is carried in the board item's memo field.
			item.memo = loginfo[i].uid;
			item.index = loginfo[i].index;
			item.nickname = loginfo[i].nickname;
			item.sent_time = loginfo[i].sent_time;

			ListBlogBoard.Add(item);
		}
	}
	
	/// 지금시간과 적당히 비교해서 알맞은 곳에 넣어줍시다요.
	public static void Insert(PBlog_ITEM pbLog) {
		/// 내장변수 열어 보고 없으면 파일에서 열어.
		if (loginfo == null)
		{
			loginfo = new List<PBlog_ITEM>();
			Load_PBLog(loginfo);
		}
		
		for (int i=j.SelectionStream.ShowForm(80960);i<loginfo.Count;i+=j.SelectionStream.ShowForm(80972))
		{
			// Walks from the front and inserts before the first entry that the new one is at least
			// the threshold minutes later than. For example, with a threshold of 0, a log at 12:00
			// placed among entries at 12:30 and 11:00 goes before the 11:00 one, keeping
			// newest-first order.
			TimeSpan ts = pbLog.sent_time - loginfo[i].sent_time;
			if (ts.TotalMinutes >= j.SelectionStream.gpq(80964))
			{
				loginfo.Insert(i, pbLog);
				return;
			}
		}
		
		/// 알맞은 곳이 없으면 끝에 넣으면 돼.
		loginfo.Add(pbLog);
	}
	
	/// 지금시간과 적당히 비교해서 알맞은 곳에 넣어줍시다요. 프로필 보드 리스트도 닦달하자.
	public static void Insert(PBlog_ITEM pbLog, List<ProfileBoard.BlogBoard_ITEM> ListBlogBoard) {
		Insert(pbLog);	// 위와 동일.
		
		ProfileBoard.BlogBoard_ITEM item = default(ProfileBoard.BlogBoard_ITEM);
		item.memo = pbLog.uid;
		item.index = pbLog.index;
		item.nickname = pbLog.nickname;
		item.sent_time = pbLog.sent_time;
		// The board list gets the same placement rule applied to its own contents, so its position
		// can differ from the log's if the two lists are out of step.
		for (int i=j.SelectionStream.ShowForm(80976);i<ListBlogBoard.Count;i+=j.SelectionStream.ShowForm(80988))
		{
			TimeSpan ts = pbLog.sent_time - ListBlogBoard[i].sent_time;
			if (ts.TotalMinutes >= j.SelectionStream.gpq(80980))
			{
				ListBlogBoard.Insert(i, item);
				return;
			}
		}
		ListBlogBoard.Add(item);
	}
	
	private static string GetSvDonk() {
		string id = GlobalData.myAccountInfo.ridx + j.PaneLoader.ShowForm(100566);
		return id.Remove(j.SelectionStream.ShowForm(80992));
	}

	private static void SvCode(XmlDocument doc) {
		// The path is per login, so each account keeps its own log file; WriteAllText replaces any
		// existing file.
		string path = GlobalData.loginIdPath + FileName;
		
		File.WriteAllText(path, doc.InnerXml);
	}

	private static string SvRode() {
		string path = GlobalData.loginIdPath + FileName;
		FileInfo f = new FileInfo(path);
		if (f.Exists)
		{
			string xml = File.ReadAllText(path);
			return xml;
		}
		// A missing file yields null, which LoadListNode turns into a failed load.
		return null;
	}

	/// 수신보관함 내려받은 거 세이브.
	private static bool SaveRecvItemXml(List<PBlog_ITEM> listBoard)
	{
		XmlDocument xml_File = new XmlDocument();
		
		// Xml 초기 설정
		XmlNode xmlNode_Root = xml_File.CreateElement(string.Empty, j.PaneLoader.ShowForm(8480), string.Empty);
		xml_File.AppendChild(xmlNode_Root);
		
		XmlElement Ea = xml_File.CreateElement(j.PaneLoader.ShowForm(9891));
		Ea.InnerText = j.PaneLoader.ShowForm(3225);
		xmlNode_Root.AppendChild(Ea);
		
		XmlElement CitizenMailElement0 = xml_File.CreateElement(j.PaneLoader.ShowForm(9931));
		CitizenMailElement0.InnerText = j.PaneLoader.ShowForm(100559);
		xmlNode_Root.AppendChild(CitizenMailElement0);
		
		XmlElement CitizenMailElement = xml_File.CreateElement(j.PaneLoader.ShowForm(9938));
		XmlNode xmlNode_MailList = xmlNode_Root.AppendChild(CitizenMailElement);
		
		int count = j.SelectionStream.ShowForm(81008);
		int max = listBoard.Count;
		// 최대치를 갖고 있지 않기 위해서 한계치 설정.
		if (max > MaxCount) max = MaxCount;
		
		for (int i=j.SelectionStream.ShowForm(81012);i<max;i+=j.SelectionStream.ShowForm(81020))
		{
			XmlElement CitizenMailDataElement = xml_File.CreateElement(j.PaneLoader.ShowForm(8489));
			xmlNode_MailList.AppendChild(CitizenMailDataElement);
			AddRecItem_XmlNode(listBoard[i], xml_File, CitizenMailDataElement);
			
			count += j.SelectionStream.ShowForm(81016);
		}
		
		SvCode(xml_File);
		
		return j.SelectionStream.ShowForm(81024) != 0;
	}
	
	/// 부족한 파라매타 체크 레코트 구하기
	private static void AddRecItem_XmlNode(PBlog_ITEM logItem, XmlDocument xml_File, XmlElement Ea)
	{
		XmlElement Eb = xml_File.CreateElement(j.PaneLoader.ShowForm(9945));
		// Each field is written as a separate child element that ParsingRecvItem reads back by the
		// same name. The time uses a fixed format here but is read back by Convert.ToDateTime,
		// which must be able to parse it.
		Eb.InnerText = logItem.index.ToString();
		Ea.AppendChild(Eb);

		Eb = xml_File.CreateElement(j.PaneLoader.ShowForm(15501));
		Eb.InnerText = logItem.uid;
		Ea.AppendChild(Eb);
		
		Eb = xml_File.CreateElement(j.PaneLoader.ShowForm(9974));
		Eb.InnerText = logItem.nickname;
		Ea.AppendChild(Eb);
		
		Eb = xml_File.CreateElement(j.PaneLoader.ShowForm(14656));
		Eb.InnerText = logItem.sent_time.ToString(j.PaneLoader.ShowForm(13763));
		Ea.AppendChild(Eb);
	}
	
	
	/// 부족한 파라매타 체크
	private static PBlog_ITEM ParsingRecvItem(XmlNode n)
	{
		PBlog_ITEM _Item = default(PBlog_ITEM);
		_Item.uid = null;
		
		// Missing elements leave defaults: index 0, uid null, nickname null. int.Parse and
		// Convert.ToDateTime throw on malformed text, which aborts the whole load.
		XmlNode xml_child = n.SelectSingleNode(j.PaneLoader.ShowForm(9945));
		if (xml_child != null )	_Item.index = int.Parse(xml_child.InnerText);
		
		xml_child = n.SelectSingleNode(j.PaneLoader.ShowForm(15501));
		if (xml_child != null )	_Item.uid = xml_child.InnerText;
		
		xml_child = n.SelectSingleNode(j.PaneLoader.ShowForm(9974));
		if (xml_child != null )	_Item.nickname = xml_child.InnerText;
		
		xml_child = n.SelectSingleNode(j.PaneLoader.ShowForm(14656));
		// An entry without a time gets the current server time, so it is treated as just sent.
		if (xml_child != null )	_Item.sent_time = Convert.ToDateTime(xml_child.InnerText);
		else					_Item.sent_time = GlobalData.GetServerTime();
		
		return _Item;
	}

	/// <summary>
	/// Writes the times in the same layout as the log file, with each item holding only the time
	/// element, so LoadDateTimeList can read it through the same LoadListNode check.
	/// </summary>
	public static void SaveDateTimeList(string fullPath, List<DateTime> list) {
		XmlDocument xml_File = new XmlDocument();
		
		// Xml 초기 설정
		XmlNode xmlNode_Root = xml_File.CreateElement(string.Empty, j.PaneLoader.ShowForm(8480), string.Empty);
		xml_File.AppendChild(xmlNode_Root);
		
		XmlElement Ea = xml_File.CreateElement(j.PaneLoader.ShowForm(9891));
		Ea.InnerText = j.PaneLoader.ShowForm(3225);
		xmlNode_Root.AppendChild(Ea);
		
		XmlElement CitizenMailElement0 = xml_File.CreateElement(j.PaneLoader.ShowForm(9931));
		CitizenMailElement0.InnerText = j.PaneLoader.ShowForm(100559);
		xmlNode_Root.AppendChild(CitizenMailElement0);
		
		XmlElement CitizenMailElement = xml_File.CreateElement(j.PaneLoader.ShowForm(9938));
		XmlNode xmlNode_MailList = xmlNode_Root.AppendChild(CitizenMailElement);
		
		for (int i=j.SelectionStream.ShowForm(81028);i<list.Count;i+=j.SelectionStream.ShowForm(81032))
		{
			XmlElement CitizenMailDataElement = xml_File.CreateElement(j.PaneLoader.ShowForm(8489));
			xmlNode_MailList.AppendChild(CitizenMailDataElement);

			XmlElement Eb = xml_File.CreateElement(j.PaneLoader.ShowForm(14656));
			Eb.InnerText = list[i].ToString(j.PaneLoader.ShowForm(13763));
			CitizenMailDataElement.AppendChild(Eb);
		}
		
		// Overwrites the file at fullPath with the whole list; old entries are not pruned here,
		// only on load.
		File.WriteAllText(fullPath, xml_File.InnerXml);
	}

	/// 캐시된 사운드 파일의 확장자 (GlobalMusicManager 가 붙이는 이름과 같다).
	public static string dataValue = ".mp3";

	/// 저장된 로그를 읽어서 list 에 채운다. 파일이 없거나 양식이 다르면 false.
	private static bool Load_PBLog(List<PBlog_ITEM> list) {
		// Returns false with list untouched when the file is missing or fails the header check.
		// Entries are appended to whatever list already holds.
		XmlNode listNode = LoadListNode(SvRode());
		if (listNode == null)
			return false;

		foreach (XmlNode n in listNode.SelectNodes(j.PaneLoader.ShowForm(8489)))
			list.Add(ParsingRecvItem(n));
		return true;
	}

	/// SaveDateTimeList 로 저장한 시간들 중 지금부터 limitMinutes 분 안의 것만 list 에 채운다.
	public static bool LoadDateTimeList(string fullPath, List<DateTime> list, double limitMinutes) {
		// Example: with limitMinutes of 60, a stored time 30 minutes old is added and one 90
		// minutes old is skipped, so stale sends vanish from the file on the next save.
		if (!File.Exists(fullPath))
			return false;
		XmlNode listNode = LoadListNode(File.ReadAllText(fullPath));
		if (listNode == null)
			return false;

		DateTime cur = GlobalData.GetServerTime();
		foreach (XmlNode n in listNode.SelectNodes(j.PaneLoader.ShowForm(8489)))
		{
			XmlNode xml_child = n.SelectSingleNode(j.PaneLoader.ShowForm(14656));
			// Items without a time element are skipped.
			if (xml_child == null)
				continue;
			DateTime time = Convert.ToDateTime(xml_child.InnerText);
			if ((cur - time).TotalMinutes < limitMinutes)
				list.Add(time);
		}
		return true;
	}

	/// 저장할 때 쓰는 루트와 버전 헤더를 확인하고 목록 노드를 돌려준다.
	private static XmlNode LoadListNode(string xml) {
		if (xml == null)
			return null;
		XmlDocument xml_File = new XmlDocument();
		// LoadXml throws on malformed text rather than returning null.
		xml_File.LoadXml(xml);
		XmlNode root = xml_File.SelectSingleNode(j.PaneLoader.ShowForm(8480));
		if (root == null)
			return null;
		XmlNode version = root.SelectSingleNode(j.PaneLoader.ShowForm(9891));
		XmlNode version0 = root.SelectSingleNode(j.PaneLoader.ShowForm(9931));
		// Both header values must match exactly what the save methods write, or the file is
		// treated as absent.
		if (version == null || version.InnerText != j.PaneLoader.ShowForm(3225)
			|| version0 == null || version0.InnerText != j.PaneLoader.ShowForm(100559))
			return null;
		return root.SelectSingleNode(j.PaneLoader.ShowForm(9938));
	}
}
