/*
 * Holds a chart in memory. KeyNote carries one note's chart data and its play state, and
 * KeyNoteNode groups the notes that share a measure and beat, with one list per difficulty.
 * NoteSheet keeps the header values and one node list per difficulty. Loading adds nodes through
 * AddNode and notes through AddKeyNote; play reads them back through GetNodeArray and
 * GetKeyNoteArray, which return the live lists rather than copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyNote
{
	/// <summary>
	/// Judgement byte of a bot note (GameSub.GetAutoBotNote), read by GamePlay.GetRecordScoreEnemy as the
	/// replay bytes are: the low bits are the judge (0 a miss, 1 to 3 the lower grades) and 4 the top grade,
	/// as EJudgement numbers them. The two error marks lie above those bits, so they count as misses.
	/// </summary>
	public enum JUDGE_COLOR : byte
	{
		MISS = 0,
		BAD = 1,
		COOL = 2,
		GOOD = 3,
		PERFECT = 4,
		MODELER_ERROR = 8,
		PLUGIN_ERROR = 16
	}

	public int id;
	public EKeyNoteType keyNoteType;
	public int lane;
	public int tick;
	public int endTick;
	public float time;
	public bool isPressed;
	public int soundIndex;
	public float endTime;
	public float speed;
	public float scale;
	public int slideDirection;
	public Vector3 startPosition;
	public Vector3 endPosition;
	public Vector3 currentPosition;
	public int groupIndex;
	public int colorIndex;
	public int chainIndex;
	public float alpha;
	public Vector3 targetPosition;
	public Vector2 uvOffset;
	public AudioSource audioSource;
	public bool isProcessed;
	public EType type;
	public int nodeIndex;
	public int measure;
	public int beat;
	public float judgeTime;
	public EJudgement judgement = (EJudgement)j.SelectionStream.ShowForm(24024);
	public int score = j.SelectionStream.ShowForm(24028);

	// Read from the chart by SFParser: the long-note length, and the node's signature copied by LoadKeynote.
	public int _extra;
	public int signature;
	// Set while playing (GamePlay): hole the note flies to and the paired hole (-1 none), slider slot,
	// editor-saved start and star positions (the _OT file), the finger that holds a long note.
	public int holeIndex;
	public int lastColor;
	public int longerDegree;
	public Vector3 noteStartPos;
	public Vector2 v2StarPos;
	public int nextQuery;
	// Play state: time left to the hit line and its last value, hit-window and long-combo timers,
	// mesh offset and scale, combo counters and the marker slot of the note.
	public float app;
	public float aps;
	public float apx;
	public float aqe;
	public bool apq;
	public bool isHit;
	public float moveDeltaY;
	public bool bChecked;
	public bool loopingLong;
	public bool isStartTarget;
	public bool stateOfBlindArmy;
	public Vector3 apv;
	public Vector3 apw;
	public Vector3 perGap;
	public float knotType;
	public int nextContainer;
	public int pathInstance;
	public int reasonMap;
	public int variableDisposed;
}
/// <summary>
/// One chart position whose notes are kept apart by difficulty, so a single node serves every
/// difficulty.
/// </summary>
public class KeyNoteNode
{
	public int measure;
	public int beat;
	public EType type;
	public EKeyNoteDifficulty difficulty;
	public int signature;
	private List<KeyNote> easyNotes = new List<KeyNote>();
	private List<KeyNote> normalNotes = new List<KeyNote>();
	private List<KeyNote> hardNotes = new List<KeyNote>();
	private List<KeyNote> expertNotes = new List<KeyNote>();
	private List<KeyNote> masterNotes = new List<KeyNote>();
	
	/// <summary>
	/// Chooses the list by the node's own difficulty field rather than by a parameter. Notes added
	/// under another difficulty are not returned until that field changes, and an unlisted value
	/// gives null.
	/// </summary>
	public List<KeyNote> GetKeyNoteArray()
	{
		switch (this.difficulty)
		{
		case EKeyNoteDifficulty.Easy:
			return this.easyNotes;
		case EKeyNoteDifficulty.Normal:
			return this.normalNotes;
		case EKeyNoteDifficulty.Hard:
			return this.hardNotes;
		case EKeyNoteDifficulty.Expert:
			return this.expertNotes;
		case EKeyNoteDifficulty.Master:
			return this.masterNotes;
		}
		return null;
	}
	
	/// <summary>
	/// Adds without checking for duplicates. An unlisted difficulty adds nothing and returns the
	/// other flag value.
	/// </summary>
	public bool AddKeyNote(EKeyNoteDifficulty eDifficuty, KeyNote keynote)
	{
		switch (eDifficuty)
		{
		case EKeyNoteDifficulty.Easy:
			this.easyNotes.Add(keynote);
			break;
		case EKeyNoteDifficulty.Normal:
			this.normalNotes.Add(keynote);
			break;
		case EKeyNoteDifficulty.Hard:
			this.hardNotes.Add(keynote);
			break;
		case EKeyNoteDifficulty.Expert:
			this.expertNotes.Add(keynote);
			break;
		case EKeyNoteDifficulty.Master:
			this.masterNotes.Add(keynote);
			break;
		default:
			return System.Convert.ToInt32(j.SelectionStream.ShowForm(24032)) != 0;
		}
		return System.Convert.ToInt32(j.SelectionStream.ShowForm(24036)) != 0;
	}
}
public class NoteSheet
{
	/// <summary>
	/// A tick is 1/192 of a measure, so tick 96 is halfway through the first measure and tick 384
	/// starts the third.
	/// </summary>
	public const int TicksPerMeasure = 192;
	public float bpm;
	public float offset;
	public float startTime;
	public float endTime;
	public int noteCount;
	public float duration;
	// Chart header as SFParser reads it: screen size, the stored beat value, beat time and beat count.
	public float _screenSize;
	public float _BPS;
	public float _beatTime;
	public int _totalBeat;
	public float loadEventHandler;
	public List<KeyNoteNode> easyNodes = new List<KeyNoteNode>();
	public List<KeyNoteNode> normalNodes = new List<KeyNoteNode>();
	public List<KeyNoteNode> hardNodes = new List<KeyNoteNode>();
	public List<KeyNoteNode> expertNodes = new List<KeyNoteNode>();
	public List<KeyNoteNode> masterNodes = new List<KeyNoteNode>();
	
	/// <summary>
	/// Returns the list itself, so a caller's changes alter the sheet. An unlisted difficulty gives
	/// null.
	/// </summary>
	public List<KeyNoteNode> GetNodeArray(EKeyNoteDifficulty eDifficulty)
	{
		switch (eDifficulty)
		{
		case EKeyNoteDifficulty.Easy:
			return this.easyNodes;
		case EKeyNoteDifficulty.Normal:
			return this.normalNodes;
		case EKeyNoteDifficulty.Hard:
			return this.hardNodes;
		case EKeyNoteDifficulty.Expert:
			return this.expertNodes;
		case EKeyNoteDifficulty.Master:
			return this.masterNodes;
		}
		return null;
	}
	
	/// <summary>
	/// Does not set noteNode.difficulty; GetKeyNoteArray relies on the caller setting it. Duplicate
	/// nodes are not checked.
	/// </summary>
	public bool AddNode(EKeyNoteDifficulty eDifficulty, KeyNoteNode noteNode)
	{
		switch (eDifficulty)
		{
		case EKeyNoteDifficulty.Easy:
			this.easyNodes.Add(noteNode);
			break;
		case EKeyNoteDifficulty.Normal:
			this.normalNodes.Add(noteNode);
			break;
		case EKeyNoteDifficulty.Hard:
			this.hardNodes.Add(noteNode);
			break;
		case EKeyNoteDifficulty.Expert:
			this.expertNodes.Add(noteNode);
			break;
		case EKeyNoteDifficulty.Master:
			this.masterNodes.Add(noteNode);
			break;
		default:
			return System.Convert.ToInt32(j.SelectionStream.ShowForm(24040)) != 0;
		}
		return System.Convert.ToInt32(j.SelectionStream.ShowForm(24044)) != 0;
	}
}
