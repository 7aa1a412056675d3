using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using System;

public partial class SelectMusic : MonoBehaviour
{
	private sealed partial class MusicSortEvent : IComparer<MusicLoadManager.MusicInfo> {
		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y) {
			// Songs placed before the NORMAL set sort after all others, in id order.
			if(y.id < (int)MusicLoadManager.eMUSIC_SET.NORMAL) return x.id < (int)MusicLoadManager.eMUSIC_SET.NORMAL ? x.id.CompareTo(y.id) : -1;
			if(x.id < (int)MusicLoadManager.eMUSIC_SET.NORMAL) return 3;
			int score_a = x.queryInstance;
			int score_b = y.queryInstance;
			// When exactly one song is unrated (RATE_NONE), it goes after the rated one. Two songs
			// with equal ratings fall through to position order.
			if(score_a != score_b) {
				if(score_a == SelectMusic.RATE_NONE) return 1;
				if(score_b == SelectMusic.RATE_NONE) return -1;
			}
			// Otherwise songs keep ascending idPosition order.
			if(x.id < y.id) return -1;
			else if(x.id > y.id) return 1;
			else return 0;
		}
	}

	//プレイヤー情報。GlobalDataで保持するには大きすぎるのでここで持つ
	private struct Lately_PLAYER {

		public string name;
		public string id;
		public string url_img;
		public string code;
		public string strIntroduction;

		public int rating;
		public DateTime dateTime;
	};

	//リプレイ通信用の情報を持つ
	private struct ReplayInfo {

		public string pass;
		public string login_id;
	};

	/// <summary>
	/// Lobby music waits until the voice that greets the screen has finished, so the two are not
	/// heard together; then it starts as InitSound starts it.
	/// </summary>
	IEnumerator WaitForPlayVoice()
	{
		while (GlobalMusicManager.musicBack_ != null && GlobalMusicManager.musicBack_.isPlaying)
		{
			yield return null;
		}
		InitSound();
	}

	/// <summary>
	/// The records of a reply: the root's children that hold elements of their own (the status
	/// nodes hold only text). A reply that fails the check gives null and the network error runs.
	/// </summary>
	private List<XmlNode> GetReplyRecords(string xmlText)
	{
		XmlNode root = networkManager.networkAlertManager.CheckResponse(xmlText);
		if (root == null)
		{
			NetworkError();
			return null;
		}
		List<XmlNode> records = new List<XmlNode>();
		foreach (XmlNode n in root.ChildNodes)
		{
			if (n.FirstChild != null && n.FirstChild.NodeType == XmlNodeType.Element)
			{
				records.Add(n);
			}
		}
		return records;
	}

	private static string GetReplyText(XmlNode record, string name)
	{
		XmlNode node = record.SelectSingleNode(name);
		return (node == null) ? null : node.InnerText;
	}

	/// <summary>The target's replays: one pass and log-in id each, then the list is complete.</summary>
	private void Recv_sendReqReplayData(string xmlText)
	{
		List<XmlNode> records = GetReplyRecords(xmlText);
		if (records == null)
		{
			return;
		}
		replayList = new List<ReplayInfo>();
		foreach (XmlNode record in records)
		{
			ReplayInfo info = new ReplayInfo();
			info.pass = GetReplyText(record, "pass");
			info.login_id = GetReplyText(record, "login_id");
			replayList.Add(info);
		}
		LoadReplayListComplete();
	}

	/// <summary>My records, read as ParsingPlayScore reads every score record.</summary>
	private void Recv_sendReqMyScore(string xmlText)
	{
		List<XmlNode> records = GetReplyRecords(xmlText);
		if (records == null)
		{
			return;
		}
		foreach (XmlNode record in records)
		{
			myScoreInfo = ParsingPlayScore(record);
			scoreList.Add(myScoreInfo);
		}
		SetAlbumComp_All();
	}

	/// <summary>Everyone's records of the shown song; the record panel is then drawn.</summary>
	private void Recv_sendReqScore(string xmlText)
	{
		List<XmlNode> records = GetReplyRecords(xmlText);
		if (records == null)
		{
			return;
		}
		foreach (XmlNode record in records)
		{
			scoreList.Add(ParsingPlayScore(record));
		}
		InitPlayRecords();
		SetAlbumComp_All();
	}

	/// <summary>
	/// The week's rankers of the song being fetched (rankerMusicIndex): kept in cachedMyScoreList so
	/// the song is not asked for again, then shown in the full-play view.
	/// </summary>
	private void Recv_sendReqTopScore(string xmlText)
	{
		List<XmlNode> records = GetReplyRecords(xmlText);
		int musicNumber = rankerMusicIndex;
		rankerMusicIndex = 0;
		if (records == null)
		{
			return;
		}
		List<Week_RANKER> rankers = new List<Week_RANKER>();
		foreach (XmlNode record in records)
		{
			Week_RANKER wr = new Week_RANKER();
			wr.idPosition = GetReplyText(record, "uid");
			wr.nameEnabled = GetReplyText(record, "name");
			wr.dataCount = GetReplyText(record, "code");
			int.TryParse(GetReplyText(record, "date"), out wr.ejb);
			int.TryParse(GetReplyText(record, "score"), out wr.ejc);
			rankers.Add(wr);
		}
		cachedMyScoreList[musicNumber] = rankers;
		SetWeelkyRank(rankers, true);
	}

	/// <summary>The players who played together lately, as Lately_PLAYER names them.</summary>
	private void Recv_sendReqScoreTogether(string xmlText)
	{
		List<XmlNode> records = GetReplyRecords(xmlText);
		if (records == null)
		{
			return;
		}
		ReleasePlayRecords();
		lastPlayerList.Clear();
		foreach (XmlNode record in records)
		{
			Lately_PLAYER player = new Lately_PLAYER();
			player.name = GetReplyText(record, "name");
			player.id = GetReplyText(record, "id");
			player.url_img = GetReplyText(record, "url_img");
			player.code = GetReplyText(record, "code");
			player.strIntroduction = GetReplyText(record, "strIntroduction");
			int.TryParse(GetReplyText(record, "rating"), out player.rating);
			DateTime.TryParse(GetReplyText(record, "dateTime"), out player.dateTime);
			lastPlayerList.Add(player);
		}
		SetRecordPlayerList(lastPlayerList);
	}
}
