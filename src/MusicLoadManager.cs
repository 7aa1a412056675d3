/*
 * Holds the song catalogue as a list of MusicInfo structs. LoadSoundXML rebuilds the list from a
 * text asset and records its count in size. Release empties the list, and InsertRandomMusic builds
 * one entry and inserts it at a given position. MusicItem.Set copies only the fields it names, so
 * a value in this struct reaches the list item only through that copy.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// Musicファイルのロードやパスを管理するクラス
/// </summary>
public class MusicLoadManager {
	
	/// <summary>
	/// LoadSoundXML fills this struct by reflection over its public fields, so each field name is
	/// also the XML attribute it reads. Renaming a field changes which attribute feeds it.
	/// </summary>
	public struct MusicInfo {
		public int id;

		public string compositerName;

        public string themeName;
		
		public int levelNum;

		public string displayOrder;
		
		public string musicIndex;

        public string albumPath;

        public int tutorialScoreUp;

        public int playType;

        public int addScore;

        public string soundPath;

        public float scaleX;

        public float scaleW;

        public float scaleH;

        public float scaleZ;

        public int lowOs;

        public int proteusPic;

        public int rewardMusicInformationId;

        public int lastVip;

        public int saveHighScore;

        public string jacketPath;

        public string coverPath;

        public int sortOrder;

        public int musicInformationId;

        public string thumbnailPath;

        public int optionFlag;

        public string musicInformation;

        // Read under these names by SelectMusic and ClubPlay; no other name of them exists.
        public string eel;              // category ("kpop", "popular", "jam", "taiwan")
        public int queryInstance;       // new/hot mark
        public int variableDisposed;    // trial order
        public float eea;               // beats per minute
        public string eed;
        public string eef;
        public string eeg;
        public string eei;
        public string childFilter;
        public float eee;
        public int pathInstance;
        public int reasonMap;
        public float playTime;          // song length in seconds
        public float introStartTime;
        public float introEndTime;
        public string infoText;
        public string category;
        public string token;
        public string lastWindow;
        public string musicData;
        public string messageData;
    }

    /// <summary>Song sets by id: ids below NORMAL are not listed songs.</summary>
    public enum eMUSIC_SET {
        NORMAL = 890
    }

    public int size;

    public string folderPath = string.Empty;

	public System.Collections.Generic.List<MusicInfo> mMusics;


	/// <summary>
	/// Fills mMusics from the text asset of this class's name: one element a song, each attribute
	/// named as a MusicInfo field. Attributes that are missing keep the field's default.
	/// </summary>
	public void LoadSoundXML()
	{
		// A new list is made on each call, so loading twice does not duplicate songs. If the asset
		// is missing or its text is empty, the list stays empty and size becomes 0.
		mMusics = new System.Collections.Generic.List<MusicInfo>();
		TextAsset asset = Resources.Load(nameof(MusicLoadManager), typeof(TextAsset)) as TextAsset;
		if (asset != null && asset.text.Length > 0)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(asset.text);
			// Each child of the root element is one song. Non-element nodes such as text or
			// comments have null Attributes and are skipped.
			foreach (XmlNode row in doc.DocumentElement.ChildNodes)
			{
				if (row.Attributes == null)
				{
					continue;
				}
				// The struct is boxed so that FieldInfo.SetValue writes into one shared copy.
				// SetValue on an unboxed struct variable would change only a temporary copy, and
				// every field would keep its default.
				object info = new MusicInfo();
				foreach (System.Reflection.FieldInfo field in typeof(MusicInfo).GetFields())
				{
					XmlAttribute attr = row.Attributes[field.Name];
					if (attr != null)
					{
						// Values are parsed with the invariant culture, so a float such as 1.5
						// reads the same under any device locale. A value that cannot be converted
						// throws and stops the load.
						field.SetValue(info, System.Convert.ChangeType(attr.Value, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
					}
				}
				mMusics.Add((MusicInfo)info);
			}
		}
		size = mMusics.Count;
	}

	public void Release()
	{
		// Only the list is emptied; size keeps the count from the last load.
		mMusics.Clear();
	}

	public void InsertRandomMusic(string strAlbumPath)
	{
		// Builds one entry from ShowForm and gpp results and the given album path, with empty
		// sound and jacket paths. It then inserts the entry at an index from ShowForm; List.Insert
		// throws if that index is greater than the list's count.
		MusicInfo musicInfo = new MusicInfo();
		musicInfo.id = j.SelectionStream.ShowForm(96118);
		musicInfo.compositerName = j.PaneLoader.ShowForm(143370);
		musicInfo.themeName = j.PaneLoader.ShowForm(141245);
		musicInfo.levelNum = j.SelectionStream.ShowForm(96122);
		musicInfo.displayOrder = j.PaneLoader.ShowForm(10996);
		musicInfo.musicIndex = j.PaneLoader.ShowForm(10996);
		musicInfo.albumPath = strAlbumPath;
        musicInfo.tutorialScoreUp = j.SelectionStream.ShowForm(96126);
        musicInfo.addScore = j.SelectionStream.ShowForm(96130);
        musicInfo.soundPath = string.Empty;
        musicInfo.scaleX = j.SelectionStream.gpp(96134);
        musicInfo.scaleW = j.SelectionStream.gpp(96138);
        musicInfo.scaleH = j.SelectionStream.gpp(96142);
        musicInfo.scaleZ = j.SelectionStream.gpp(96146);
        musicInfo.lowOs = j.SelectionStream.ShowForm(96150);
        musicInfo.proteusPic = j.SelectionStream.ShowForm(96154);
        musicInfo.rewardMusicInformationId = j.SelectionStream.ShowForm(96158);
        musicInfo.saveHighScore = j.SelectionStream.ShowForm(96162);
        musicInfo.jacketPath = string.Empty;
        musicInfo.coverPath = j.PaneLoader.ShowForm(143383);
        musicInfo.sortOrder = j.SelectionStream.ShowForm(96166);
        musicInfo.musicInformationId = j.SelectionStream.ShowForm(96170);
        musicInfo.thumbnailPath = j.PaneLoader.ShowForm(143370);
        mMusics.Insert(j.SelectionStream.ShowForm(96174), musicInfo);
    }
}
