using UnityEngine;
using System.Collections.Generic;

public class KeyNote
{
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
}
public class KeyNoteNode
{
	public int measure;
	public int beat;
	public EType type;
	public EKeyNoteDifficulty difficulty;
	private List<KeyNote> easyNotes = new List<KeyNote>();
	private List<KeyNote> normalNotes = new List<KeyNote>();
	private List<KeyNote> hardNotes = new List<KeyNote>();
	private List<KeyNote> expertNotes = new List<KeyNote>();
	private List<KeyNote> masterNotes = new List<KeyNote>();
	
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
	public const int TicksPerMeasure = 192;
	public float bpm;
	public float offset;
	public float startTime;
	public float endTime;
	public int noteCount;
	public float duration;
	public List<KeyNoteNode> easyNodes = new List<KeyNoteNode>();
	public List<KeyNoteNode> normalNodes = new List<KeyNoteNode>();
	public List<KeyNoteNode> hardNodes = new List<KeyNoteNode>();
	public List<KeyNoteNode> expertNodes = new List<KeyNoteNode>();
	public List<KeyNoteNode> masterNodes = new List<KeyNoteNode>();
	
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
