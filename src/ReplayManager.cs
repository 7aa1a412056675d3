/*
 * Packs a finished play into a binary replay record, sends it to the server, and reads one back
 * for playback. ExportReplayToServer writes a little-endian header, the per-note record bytes and
 * the fever fields. Recv_sendAddReplayData or Error_sendAddReplayData then reports the outcome and
 * sets exportDone. ImportReplay reads the same layout from GlobalData.MS, checks the note count,
 * checksum and format tag, and stores the result in replayData and replayStatus. Input stays
 * locked behind the loading texture and touch blocker set up in Start until an error message or a
 * successful save unlocks it.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class ReplayManager : MonoBehaviour
{

	// 리플레이 입력 기록.
	public byte[]	replayData;



	public enum INPUT_LOCK
	{
		INPUT_UNLOCK,
		INPUT_LOCKED,
	}

	/// <summary>
	/// Format tag written first in every record. BinaryWriter stores it low byte first, so the
	/// stream opens with the characters 'R', 'p', 'l', '2'.
	/// </summary>
	private int const_version_magic = 'R' | 'p' << 8 | 'l' << 16 | '2' << 24;
	public int		success;				// 성공.
	/// <summary>
	/// Set in every path of both export callbacks, failures included. It marks that an answer came,
	/// not that saving worked.
	/// </summary>
	public bool		exportDone;				// 레퍼런스 Exporting 완료. -> 각 게임이 종료되고 있는 시점에서 레퍼런스완료되지않으면대기중.
	public INPUT_LOCK inputLock = INPUT_LOCK.INPUT_UNLOCK;

	/// <summary>
	/// Larger and smaller screen dimension, worked out in Start.
	/// </summary>
	private float	screenMax;
	private float	screenMin;
	
	private UITexture	loadingTexture;
	private UISlicedSprite	touchBlocker;

	// 실패 메시지 창.
	private GameObject errorWindow;

	// Replay용
	public ReplayStatus	replayStatus;

	private void	Start()
	{
		// Shows the loading texture and touch blocker and locks input from the start. The scene
		// objects are looked up by name, so they must exist when this runs.
		ReplayManager ReplayManager = this;
		float num;
		if ((float)Screen.width > (float) Screen.height)
		{
			num = (float)Screen.width;
		}
		else
		{
			num = (float)Screen.height;
		}
		ReplayManager.screenMax = num;
		this.screenMin = ((float)Screen.width >= (float)Screen.height) ? ((float)Screen.height) : ((float)Screen.width);
		this.errorWindow = GameObject.Find("NCollbackGUI");
		this.loadingTexture = GameObject.Find("ResultBack2").GetComponent<UITexture>();
		this.loadingTexture.enabled = true;
		this.touchBlocker = GameObject.Find("touch_window").GetComponent<UISlicedSprite>();
		this.touchBlocker.enabled = true;
		this.inputLock = INPUT_LOCK.INPUT_LOCKED;
	}

	private void	NetworkError(string desc)
	{
        // Clears the overlay and unlocks input, writes desc into the label under errorWindow, and
        // moves the window to the origin to show it. CloseNetError moves it back to x 1250.
        this.loadingTexture.enabled = false;
        this.touchBlocker.enabled = false;
        this.inputLock = INPUT_LOCK.INPUT_UNLOCK;

		UILabel uILabel = GameObject.Find(string.Concat(this.errorWindow.name, "/UIPanel_Exit/label_desc")).GetComponent<UILabel>();
		uILabel.text = desc;
		this.errorWindow.transform.localPosition = Vector3.zero;
	}

	private void	NetworkError(string desc, string xmlError)
	{
		// Unlocks the same way as above, but the message goes through a ShortTimeMessage object
		// along with the raw XML. If no such object exists, nothing is shown.
		this.loadingTexture.enabled = false;
		this.touchBlocker.enabled = false;
		this.inputLock = INPUT_LOCK.INPUT_UNLOCK;

		GameObject gameObject = GameObject.Find("ShortTimeMessage");
		if (gameObject != null)
		{
			ShortTimeMessage component = gameObject.GetComponent<ShortTimeMessage>();
			component.OpenNetworkError(desc, xmlError);
		}
	}

	private void	CloseNetError(GameObject obj)
	{
		this.inputLock = INPUT_LOCK.INPUT_UNLOCK;
		this.errorWindow.transform.localPosition = new Vector3(1250f, 0f, 0f);
	}

	// 서버로 리플레이 정보를 날림. ///////////////////////////////////////////////////////
	public void	ExportReplayToServer(int songID, int param, int score, int maxCombo, int great, int good, int cool, int bad, int miss, byte[] record, short feverStart, short feverEnd, int feverScore, int coupleScore)
	{
		this.inputLock = INPUT_LOCK.INPUT_LOCKED;

		// 체크섬.
		int highScore = (short)(score >> 16);
		// The score is split into two 16-bit halves, each sign-extended, and XORed with the other
		// header fields. Then every tenth record byte is added: indices 0, 10 and 20 for 25 notes.
		// Only the low 16 bits are kept, and ImportReplay recomputes the same value.
		int lowScore = (short)((int)score & 65535);
		short num = (short)(param ^ songID ^ highScore ^ lowScore ^ maxCombo ^ great ^ good ^ cool ^ bad ^ miss);
		for (int i = 0; i < record.Length; i += 10)
		{
			num += (short)record[i];
		}

		// 데이터 저장.
		MemoryStream outStream = new MemoryStream(37 + record.Length);
		// The field order here is the format ImportReplay reads back: ten ints, the 16-bit
		// checksum, the record length, the record bytes, two shorts and two ints. That is 58 bytes
		// plus one per note.
		BinaryWriter aw = new BinaryWriter(outStream);
		aw.Write(const_version_magic);
		aw.Write(songID);
		aw.Write(param);
		aw.Write(score);
		aw.Write(maxCombo);
		aw.Write(great);
		aw.Write(good);
		aw.Write(cool);
		aw.Write(bad);
		aw.Write(miss);
		aw.Write(num);
		int writeRecordLen = record.Length;
		aw.Write(writeRecordLen);
		aw.Write(record);
		aw.Write(feverStart);
		aw.Write(feverEnd);
		aw.Write(feverScore);
		aw.Write(coupleScore);
		aw.Close();
		outStream.Close();

		// The request goes out with this object's two callbacks, and inputLock stays locked until
		// one of them answers.
		GlobalData.dataProtocol.ShowForm(songID, param, outStream.ToArray(), new NetCommander.RecvFuncXML(Recv_sendAddReplayData), new NetCommander.ErrorFunc(Error_sendAddReplayData));
	}

	// 리플레이 XML 받았을 때. //////////////////////////////////////////////////////////
	private void	Recv_sendAddReplayData(string xmlData)
	{
		// Every early return still sets exportDone, so a caller waiting on it is released.
		if (xmlData == null)
		{
			this.NetworkError("xmlData == null");
			this.exportDone = true;
			return;
		}

		// XML 결과를 받아 옴.
		XmlDocument xml = new XmlDocument();
		// With no resolver, external references in the document are not fetched while it loads.
		xml.XmlResolver = null;
		try
		{
			xml.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)181), xmlData);
			this.exportDone = true;
			return;
		}

		XmlNode node2 = xml.FirstChild;
		// The first node must have error_code and new_instance children that hold integers.
		XmlNode node_error_code = node2.SelectSingleNode("error_code");
		string errorCode = node_error_code.InnerText;
		GlobalData.Log(string.Concat("error_code = ", node_error_code.InnerText));

		XmlNode node_new_instance = node2.SelectSingleNode("new_instance");
		string newInstance = node_new_instance.InnerText;
		GlobalData.Log(string.Concat("new_replay_success = ", newInstance));

		int errorCode2 = int.Parse(errorCode);
		int new_records = int.Parse(newInstance);
		// Only error code 0 with new_instance 1 counts as saved, and only this branch hides the
		// overlay and unlocks input.
		if (errorCode2 == 0 &&
			new_records == 1)
		{
			// 리플레이 저장 성공.
			GlobalData.Log("Save OK");
            this.loadingTexture.enabled = false;
            this.touchBlocker.enabled = false;
            this.inputLock = INPUT_LOCK.INPUT_UNLOCK;
		}
		else
		{
			GlobalData.Log(string.Concat("Save Fail. #", newInstance));

			// The error window opens when new_instance is 0 or the server gives an error code.
			int responseCode = int.Parse(newInstance);
			// 저장 실패.
			if (responseCode == 0 || errorCode2 != 0)
			{
				// With error code 0 and new_instance 2, neither test holds, so the failure is only
				// logged and input stays locked.
				this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)180));
			}
		}

		this.exportDone = true;
	}

	// 리플레이 Error ///////////////////////////////////////////////////////////
	private void	Error_sendAddReplayData()
	{
		// A transport failure shows the generic error text and releases waiters through
		// exportDone.
		this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)183));
		this.exportDone = true;
	}


	// Replay 정보 읽기.
	int ReadInt32(MemoryStream ms)
	{
		// Rebuilds a little-endian int from four bytes, in the order BinaryWriter wrote them.
		return ms.ReadByte() | ms.ReadByte() << 8 | ms.ReadByte() << 16 | ms.ReadByte() << 24;
	}
	
	int ReadInt16(MemoryStream ms)
	{
		// Combines two bytes without sign extension, so the result is 0..65535. This matches the
		// masked checksum it is compared with.
		return ms.ReadByte() | ms.ReadByte() << 8;
	}
	
	/// <summary>
	/// Returns false without touching replayStatus when there is no stream, the stored note count
	/// differs from KeyNoteCount, the checksum differs or the format tag differs. Every path that
	/// reads the stream closes it and clears GlobalData.MS.
	/// </summary>
	public bool ImportReplay(int KeyNoteCount)
	{
		// 레퍼런스 파일이 존재하는가?
		if (GlobalData.MS == null)
		{
			return false;
		}
		
		ReplayStatus status = new ReplayStatus();

		MemoryStream inputStream = GlobalData.MS;
		
		inputStream.Seek(0, SeekOrigin.Begin);
		status.version = ReadInt32(inputStream);
		status.songID = ReadInt32(inputStream);
		status.param = ReadInt32(inputStream);
		status.score = ReadInt32(inputStream);
		status.maxCombo = ReadInt32(inputStream);
		status.great = ReadInt32(inputStream);
		status.good = ReadInt32(inputStream);
		status.cool = ReadInt32(inputStream);
		status.bad = ReadInt32(inputStream);
		status.miss = ReadInt32(inputStream);
		status.iCheckSum = ReadInt16(inputStream);
		int numList = ReadInt32(inputStream);
		// The count is checked before any record bytes are read, so a replay recorded for a chart
		// with another note count is dropped at once.
		if (KeyNoteCount != numList)
		{
			inputStream.Close();
			GlobalData.MS = null;
			return false;
		}
		
		// List를 저장.
		replayData = new byte[numList];
		inputStream.Read(replayData, 0, numList);
		
		status.feverStart = ReadInt16(inputStream);
		status.feverEnd = ReadInt16(inputStream);
		status.feverScore = ReadInt32(inputStream);
		status.coupleScore = ReadInt32(inputStream);
		
		inputStream.Close();
		
		// 체크섬.
		int highScore = (short)(status.score >> 16);
		int lowScore = (short)((int)status.score & 65535);
		// Recomputed as in the export, but through ushort and a final 0xFFFF mask, so it compares
		// with the unsigned value ReadInt16 returns.
		int checksum = (ushort)(status.param ^ status.songID ^ highScore ^ lowScore ^ status.maxCombo ^ status.great ^ status.good ^ status.cool ^ status.bad ^ status.miss);
		for (int i = 0; i < numList; i += 10)
		{
			checksum += replayData[i];
		}

		GlobalData.MS = null;
		// The checksum is checked before the format tag. Either mismatch rejects the replay after
		// the stream is already released.
		if ((checksum & 0xFFFF) != status.iCheckSum)
		{
			return false;
		}

		// 같은 Fomrat인가?
		if (status.version != const_version_magic) { return false; }

		replayStatus = status;
		return true;
	}

	/// <summary>
	/// Header and fever values from one imported replay. The checksum and fever start and end hold
	/// 16-bit values widened to int.
	/// </summary>
	public struct ReplayStatus
	{
		public int version;
		public int songID;
		public int param;
		public int score;
		public int maxCombo;
		public int great;
		public int good;
		public int cool;
		public int bad;
		public int miss;
		public int iCheckSum;
		public int feverStart;
		public int feverEnd;
		public int feverScore;
		public int coupleScore;
	}
}
