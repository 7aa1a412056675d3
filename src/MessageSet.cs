using System;

/// <summary>One chat message of a messenger pack: id, text, time string and whether this user sent it.</summary>
public class MessageSet
{
	public UInt64 idPosition;
	public string nameEnabled;
	public string ccv;
	public bool ccw;
}
