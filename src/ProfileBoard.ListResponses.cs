using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// The reply handlers of the board requests (RequestBoard, RequestBoardReply, ReqUserLog) and the
// request state that those senders keep.
public partial class ProfileBoard : MonoBehaviour
{
    // Board cursor values: kNULL is the start and "no entry", kINVALID the closed edit row, kEMPTY
    // the empty request option.
    private const int kNULL = 0;
    private const int kINVALID = -1;
    private const string kEMPTY = "";
    // Retries made for the request in flight.
    private int requestCount;
    // Start index (or parent post for replies) of the request in flight.
    private int backupIndex;

    // Set by ProfileBox.SetProfile from a pending category: a preset theme talk (themeTalkCode)
    // replaces the talk popup of the next write; categoryId is the board category asked for and
    // browserCameraMode tells the board to come back to the browser camera.
    public bool openThemeTalk;
    public int themeTalkCode;
    public int categoryId;
    public bool browserCameraMode;
    // Child-name lookups of the board layouts (ProfileBoard.2/.4), built on first use.
    private static Dictionary<string, int> dqv, dqy, dqz, dra;
    // The draft being written: its row in currentItems (lastWindow), the post it answers
    // (nextContainer, kINVALID for a new post), its theme/privacy code (nameCount), the post a
    // photo upload is for (childVersion) and the board owner's code sent with each request.
    public int lastWindow = kINVALID;
    private int nextContainer = kINVALID, nameCount, childVersion = kINVALID, variableDisposed;
    // Post picked in the last reply popup, last pressed row, post waiting for erase confirmation,
    // post being recommended (kINVALID when none).
    private int namesCache = kINVALID, pathInstance, nextUri = kINVALID, reasonDisposed = kINVALID;
    // Side of the square photo thumbnail; counter of the editor's test photo loader.
    private int sessionHandle = 256, previousWrapper;

    // The write and request state of ProfileBoard.6: the draft photo pair (eraseImageData thumbnail, warehouseData picture), the member whose
    // profile waits for a heart (reasonCode) and the paging values sent with RequestBoard and
    // RequestBoardReply (ReplaceStream's arguments, in its order).
    private Texture2D eraseImageData, warehouseData;
    private int eraseSwitch, doneImage, refreshOption, cameraEnabled, captionSnippet;
    private int presetQuery, sortingKey, nameNext, captionCollection, queryCache;
    private bool eraseGlobal, removeFlag;
    private string reasonCode, optionCode;

    // Retries of a failed board request, as CategoryLogic and RegisterMember retry theirs.
    private const int dRETRY = 3;
    // A draft row exists while lastWindow is at or above this.
    private const int dBoardAllWriteWindow = kNULL;
    // Board list kinds sent with RequestBoard: the same codes SetBoardType keeps in requestType
    // for the main (2), guest (3) and photo (4) boards.
    private enum eTheme { BOARD = 2, GUEST = 3, PICTURE = 4 }
    // Option sent with a photo-board request.
    private string userHisValue = kEMPTY;
    // Cleared when an upload is done, so that the board is laid out again.
    public bool displayUpdate;
    // The blog panel that plays the open and close animations (ProfileBox_SelectAvata).
    public GameObject childFilter;

    // Reads the board entries of a reply: every element that carries a "secretcode" is one entry,
    // with its photo file in "fileportrait" as Recv_sendUpdateBoard reads them. Returns the count.
    private int ReadBoardItems(XmlNode root, int insertAt, int parent)
    {
        int count = 0;
        foreach (XmlNode node in root.ChildNodes)
        {
            XmlNode code = node.SelectSingleNode("secretcode");
            if (code == null)
            {
                continue;
            }
            BlogBoard_ITEM item = default(BlogBoard_ITEM);
            item.index = int.Parse(code.InnerText);
            XmlNode photo = node.SelectSingleNode("fileportrait");
            if (photo != null && photo.InnerText != string.Empty && photo.InnerText != "toll00")
            {
                item.drl = photo.InnerText;
            }
            item.drf = parent != kINVALID;
            item.nameEnabled = (parent != kINVALID) ? parent : kNULL;
            currentItems.Insert(insertAt + count, item);
            count++;
        }
        return count;
    }

    // Parses the common head of a board reply; null when the request failed.
    private XmlNode ReadBoardReply(string xmlData)
    {
        isRefreshing = false;
        requestCount = kNULL;
        if (xmlData == null)
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SER_RECEV_FAIL));
            return null;
        }
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (XmlException)
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SERVERREADMORE), xmlData);
            return null;
        }
        XmlNode xmlRoot = xmlDoc.FirstChild;
        XmlNode errorCode = (xmlRoot != null) ? xmlRoot.SelectSingleNode("ErrorCode") : null;
        if (errorCode == null || errorCode.InnerText != "1")
        {
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SER_RECEV_FAIL));
            return null;
        }
        return xmlRoot;
    }

    // Reply to RequestBoard: the page's posts follow the ones already held, the paging cursor
    // (currentInfo) moves to the last post, and the board is laid out again.
    private void Recv_sendReqBoard(string xmlData)
    {
        XmlNode xmlRoot = ReadBoardReply(xmlData);
        boardCamera.camera.enabled = true;
        if (xmlRoot == null)
        {
            return;
        }
        int added = ReadBoardItems(xmlRoot, currentItems.Count, kINVALID);
        currentInfo.nameEnabled = currentItems.Count;
        if (added > 0)
        {
            currentInfo.idPosition = currentItems[currentItems.Count - 1].index;
        }
        RepositionItem(1);
    }

    // Reply to RequestBoardReply: the replies of post backupIndex go in after the replies of that
    // post already held.
    private void Recv_sendReqBoardReply(string xmlData)
    {
        XmlNode xmlRoot = ReadBoardReply(xmlData);
        if (xmlRoot == null)
        {
            return;
        }
        int at = 0;
        while (at < currentItems.Count && !(currentItems[at].index == backupIndex && !currentItems[at].drf))
        {
            at++;
        }
        if (at == currentItems.Count)
        {
            return;
        }
        at++;
        while (at < currentItems.Count && currentItems[at].drf && currentItems[at].nameEnabled == backupIndex)
        {
            at++;
        }
        int added = ReadBoardItems(xmlRoot, at, backupIndex);
        if (added > 0)
        {
            RepositionItem(1);
        }
    }

    // Reply to ReqUserLog: each visit in the reply (uid, nickname, index, sent time, read as
    // PBLogManager reads its log entries) is merged into the saved log and the log board.
    private void Recv_sendReqPBLog(string xmlData)
    {
        if (xmlData == null)
        {
            isUserLogLoaded = false;
            return;
        }
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (XmlException)
        {
            isUserLogLoaded = false;
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SERVERREADMORE), xmlData);
            return;
        }
        XmlNode xmlRoot = xmlDoc.FirstChild;
        if (xmlRoot == null)
        {
            return;
        }
        foreach (XmlNode n in xmlRoot.SelectNodes(j.PaneLoader.ShowForm(8489)))
        {
            PBLogManager.PBlog_ITEM item = default(PBLogManager.PBlog_ITEM);
            XmlNode child = n.SelectSingleNode(j.PaneLoader.ShowForm(9945));
            if (child != null) item.index = int.Parse(child.InnerText);
            child = n.SelectSingleNode(j.PaneLoader.ShowForm(15501));
            if (child != null) item.uid = child.InnerText;
            child = n.SelectSingleNode(j.PaneLoader.ShowForm(9974));
            if (child != null) item.nickname = child.InnerText;
            child = n.SelectSingleNode(j.PaneLoader.ShowForm(14656));
            item.sent_time = (child != null) ? Convert.ToDateTime(child.InnerText) : GlobalData.GetServerTime();
            PBLogManager.Insert(item, logItems);
        }
        PBLogManager.Save();
        if (currentItems == logItems)
        {
            RepositionItem(1);
        }
    }

    // Names that ProfileBoard.3/.5/.6 read and the first commit defines nowhere else. Their values are
    // not in the first commit: a string is its own name, a number a plain field, an enum is numbered
    // in declaration order.
    // Message durations, colour channels and the popup title's height (InputBoard, the reply handlers).
    private static class globalData
    {
        public static readonly float COLOR_RED, COLOR_GREEN, COLOR_WHITE, COLOR_GRAY, SHORT_Y;
    }
    // Privacy of a post (nameCount); PopupPrivacyBoard_SetRadio paints the rows PREMIUM..SPECIFIED_FRIENDS.
    private enum ePrivacy { EVERY_SEE, PREMIUM, SPECIFIED_FRIENDS }
    // Request kind sent with photo posts and replies (presetQuery).
    private enum BOARD_REQUEST { BOARD_LIST_FRESH }
    // Range of the theme-talk codes (isThemeTalkCode).
    private static readonly int kMIRROR_THEME_INSTANT, kMIRROR_BIRTHDAY_GET;
    // Button sound of the board popups.
    private enum eSoundDefaultPortrait { BTN_COMMON }
    private static readonly string[] strOptionSoundList = { nameof(eSoundDefaultPortrait.BTN_COMMON) };
    // Board plane: the paint lists of a drawn post are cleared after an upload on the write plane.
    // Nothing in the first commit sets the plane or fills the lists (the drawing part is absent).
    private enum eProfilePlaneType { GETBOARD, WRITEBOARD }
    private eProfilePlaneType myPlaneType;
    private readonly List<int> paintCount = new List<int>(), eraseCount = new List<int>();
    private readonly ArrayList strokeArray = new ArrayList(), kernelArray = new ArrayList();
    // Reply button size test (ProfileBoard.3): a profile flag and the id the blog was first opened for.
    private static class json { public static class Profile { public static bool glr; } }
    private static class MultiBlogStatus { public static string UserBlogInitID; }
}
