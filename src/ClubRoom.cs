/*
 * Holds the display state of one club room entry and pushes it into the room's child UI widgets.
 * That state is its description text, colour, game rule, entry flag, head count and per-seat
 * member states. The constructor sets the field defaults and Awake draws once. UpdateRoom must be
 * called again after any field changes, because nothing else refreshes the widgets. Each call
 * looks up every widget again by child name under this transform.
 */
using UnityEngine;

public class ClubRoom : MonoBehaviour {
	/// <summary>
	/// UpdateRoom maps each seat's value to an icon sprite: position, entry and any other value
	/// each give a different sprite.
	/// </summary>
	public enum Person {
		position,		//0=なし,1=ローカルプレイヤー,2=その他プレイヤー
		entry,
		dataCount
	}
	public string idPosition;
	public bool isCloseRoom;		//閉じた感じの部屋ならtrue
	public string roomText;		//どういう人が入っている部屋かという記述
    public bool entry;			//プレイヤーが入っている部屋
	public int entryNum;			//現在部屋にいる人数
	public Color roomColor;		//モード表示の色
	public ClubPlay.GameMode rule;		//ゲームルール
	public Person[] person;				//メンバーの状態
	// Seat numbers of the room info (ClubList.ClubRooomInfo.GetPositionNum): seat n is
	// SLOT_START + n * SLOT_MOVE, which ClubPlay uses as the index of its avatar positions.
	public const int SLOT_START = 0;
	public const int SLOT_MOVE = 1;

	/// <summary>
	/// Defaults are set here rather than in field initializers. person is sized from a looked-up
	/// count, and its elements start as position, the enum's zero value.
	/// </summary>
	public ClubRoom() {
		roomText = j.PaneLoader.ShowForm(45641);

		// Color32 takes bytes, so each looked-up channel is cast; in unchecked C# a value outside
		// 0 to 255 keeps only its low eight bits.
		roomColor = new Color32((byte)j.SelectionStream.ShowForm(32072),
								(byte)j.SelectionStream.ShowForm(32076), 
								(byte)j.SelectionStream.ShowForm(32080), 
								(byte)j.SelectionStream.ShowForm(32084));

		rule = (ClubPlay.GameMode)j.SelectionStream.ShowForm(32088);
		person = new Person[j.SelectionStream.ShowForm(32092)];
	}

	public void Awake () {
		UpdateRoom();
	}

	public void UpdateRoom() {
		UILabel modeLabel = transform.FindChild(j.PaneLoader.ShowForm(44573)).GetComponent<UILabel>();
		UISlicedSprite modeColor = transform.FindChild(j.PaneLoader.ShowForm(44608)).GetComponent<UISlicedSprite>();
		modeLabel.text = roomText;
		modeColor.color = roomColor;

		UISprite isOK = transform.FindChild(j.PaneLoader.ShowForm(44671)).GetComponent<UISprite>();
		UISlicedSprite flameCientral = transform.FindChild(j.PaneLoader.ShowForm(44730)).GetComponent<UISlicedSprite>();
		UILabel isOKCentral = transform.FindChild(j.PaneLoader.ShowForm(44795)).GetComponent<UILabel>();
		// The head count is formatted with a looked-up format string before it reaches the central
		// label.
		isOKCentral.text = entryNum.ToString(j.PaneLoader.ShowForm(37840));
		// The entry flag picks between two sprite pairs, one for the marker and one for the
		// central frame.
		if ( entry == true ) {
			isOK.spriteName = j.PaneLoader.ShowForm(44834);
			flameCientral.spriteName = j.PaneLoader.ShowForm(44873);
		}
		else {
			isOK.spriteName = j.PaneLoader.ShowForm(44916);
			flameCientral.spriteName = j.PaneLoader.ShowForm(44957);
		}

		UISprite closeLabel = transform.FindChild(j.PaneLoader.ShowForm(45002)).GetComponent<UISprite>();
		UISlicedSprite closeColor = transform.FindChild(j.PaneLoader.ShowForm(45063)).GetComponent<UISlicedSprite>();
		//部屋キャラクタ有りなら閉じた感じの見た目になる
		if ( isCloseRoom == true ) {
			closeLabel.spriteName = j.PaneLoader.ShowForm(38480);
			closeColor.spriteName = j.PaneLoader.ShowForm(38441);
		}
		else {
			closeLabel.spriteName = j.PaneLoader.ShowForm(38564);
			closeColor.spriteName = j.PaneLoader.ShowForm(38519);
		}

		UISprite modeSprite = transform.FindChild(j.PaneLoader.ShowForm(45130)).GetComponent<UISprite>();
		UISlicedSprite modeFrame = transform.FindChild(j.PaneLoader.ShowForm(45191)).GetComponent<UISlicedSprite>();

		// Only NORMAL and SYNCHRO set sprites; any other rule leaves modeSprite and modeFrame
		// showing whatever names they already had.
		switch (rule) {
			case ClubPlay.GameMode.NORMAL:
				modeSprite.spriteName = j.PaneLoader.ShowForm(38656);
				modeFrame.spriteName = j.PaneLoader.ShowForm(38605);
				break;
			case ClubPlay.GameMode.SYNCHRO:
				modeSprite.spriteName = j.PaneLoader.ShowForm(38754);
				modeFrame.spriteName = j.PaneLoader.ShowForm(38703);
				break;
			default:
				break;
		}

		// The icon array is built with a looked-up length and filled at four looked-up indices,
		// each found by its own child name.
		UISprite[] memberIcon = new UISprite[j.SelectionStream.ShowForm(32028)];
		memberIcon[j.SelectionStream.ShowForm(32032)] = transform.FindChild(j.PaneLoader.ShowForm(45258)).GetComponent<UISprite>();
		memberIcon[j.SelectionStream.ShowForm(32036)] = transform.FindChild(j.PaneLoader.ShowForm(45317)).GetComponent<UISprite>();
		memberIcon[j.SelectionStream.ShowForm(32040)] = transform.FindChild(j.PaneLoader.ShowForm(45376)).GetComponent<UISprite>();
		memberIcon[j.SelectionStream.ShowForm(32044)] = transform.FindChild(j.PaneLoader.ShowForm(45435)).GetComponent<UISprite>();

		int i = j.SelectionStream.ShowForm(32048);
		// Icons follow the order of person. i starts at a looked-up index and grows by a fixed
		// step per member, so every index it reaches must be a filled slot of memberIcon.
		foreach (Person member in person) {
			switch (member) {
				case Person.position:
					memberIcon[i].spriteName = j.PaneLoader.ShowForm(45494);
					break;
				case Person.entry:
					memberIcon[i].spriteName = j.PaneLoader.ShowForm(45541);
					break;
				default:
					memberIcon[i].spriteName = j.PaneLoader.ShowForm(45592);
					break;
			}
			i += j.SelectionStream.ShowForm(32064);
		}
	}
}
