using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The profile that RegisterMember builds while a new member registers: what the screens fill in,
/// the id and default items the server gives back, and the uploaded portraits.
/// </summary>
public class LocalPlayerData
{
	public string _uid          = string.Empty;
	public string _nickName     = string.Empty;
	public string _sex          = string.Empty;
	public string _bloodType    = string.Empty;
	public string _prMessage    = string.Empty;
	public string _birthDay     = string.Empty;
	public string _portraitURL  = string.Empty;
	public string _defaultItem  = string.Empty;
	public int    _age;
	public int    _region;
	public int    _height;
	public int    _style;
	public int    _job;
	public int    _hobby;
	public int    _ideal;
	public int    _comeArea;
	public Dictionary<int, string> _thumbnailURL      = new Dictionary<int, string>();   // upload index -> url
	public List<Texture2D>        _userPortraitsTextures = new List<Texture2D>();
}
