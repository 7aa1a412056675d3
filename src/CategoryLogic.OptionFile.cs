using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The option file and the start-up notice chain of the my-room hub.
/// </summary>
public partial class CategoryLogic
{
    /// <summary>Cleared by NetworkMyroom whenever it opens a list in place of a profile.</summary>
    public bool isProfileOpened;

    // Read or cleared by the profile, present and tutorial pages. No step of the first commit sets
    // them, so they keep these values until one does.
    /// <summary>Set with presentClothIndex when a present opens its sender's profile.</summary>
    public int cke;
    /// <summary>Cleared when the avatar page closes (ProfileBox_SelectAvata).</summary>
    public bool ckf;
    /// <summary>Cleared when the avatar-info code is dropped after a favourite change.</summary>
    public bool clz;
    /// <summary>The wish a present answers; PresentClothBox sends its image path and clears it.</summary>
    public WishGift ckh;
    /// <summary>The open category panel; the profile takes the back key only while it is null.</summary>
    public GameObject ctab_Panel;
    /// <summary>The profile closes back to the browser camera once when this is set.</summary>
    public bool returnToBrowser;
    /// <summary>The board category the next profile opens on; -1 when none is pending.</summary>
    public int pendingCategory = -1;
    /// <summary>The caption and rhythm-lobby windows ShortTimeTutorial waits on.</summary>
    public PopupPacket m_CaptionPacket;
    public PopupPacket m_RythmLobby;

    /// <summary>The clips of the appearing character (m_appearCharacter) that the news plays.</summary>
    public Animation characterAnimation
    {
        get { return m_appearCharacter.animation; }
    }

    /// <summary>
    /// Finds the user option file where Option keeps it (the data folder on the editor and desktop,
    /// the persistent folder on the devices), writes the default file when there is none, and
    /// takes the gem state from it into the account, which InitOptionData then reads.
    /// </summary>
    void LoadUserGameOption()
    {
        string dataPath = string.Empty;
        if ((int)Application.platform == j.SelectionStream.ShowForm(75600) || (int)Application.platform == j.SelectionStream.ShowForm(75604) ||
            (int)Application.platform == j.SelectionStream.ShowForm(75608) || Application.platform == RuntimePlatform.OSXEditor)
        {
            dataPath = Application.dataPath + j.PaneLoader.ShowForm(8403);
        }
        else if ((int)Application.platform == j.SelectionStream.ShowForm(75612) || (int)Application.platform == j.SelectionStream.ShowForm(75616))
        {
            dataPath = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
        }
        m_optionFilePath = dataPath + j.PaneLoader.ShowForm(84466);

        if (!File.Exists(m_optionFilePath))
        {
            SaveUserGameOptionDefault();
        }

        XmlDocument doc = new XmlDocument();
        doc.Load(m_optionFilePath);
        XmlNode gem = doc.SelectSingleNode("//" + j.PaneLoader.ShowForm(84516));
        int gemState;
        if (gem != null && int.TryParse(gem.InnerText, out gemState))
        {
            GlobalData.myAccountInfo.aue = gemState;
        }
    }

    /// <summary>
    /// The next notice after the news popups: each friend the list marks as new (isFirst) is shown
    /// once in the new-friend popup; when none is left the popup closes.
    /// </summary>
    void PopupCancelFriend(GameObject obj)
    {
        for (int i = 0; i < GlobalData.friendListData.Count; i++)
        {
            UserAccountData friend = GlobalData.friendListData[i];
            if (friend.isFirst != 0)
            {
                friend.isFirst = 0;
                OpenNewFriendPopup(friend.uid, friend.name, friend.lastColor, friend.lastWindow, null);
                return;
            }
        }
        m_ShortTimeMessage.Close_Popup();
    }
}
