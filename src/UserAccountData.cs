/*
 * Holds one user's account and profile state as public fields that other code reads and writes
 * directly, with no logic beyond construction. The constructor fills most strings with empty
 * values, creates each list and dictionary, stamps timeA with the server time and sets the first
 * ten option flags from lookups, so a fresh instance needs no further setup. The short-named
 * properties, level, exp and currentId store nothing themselves: each forwards to one field, so a
 * write through either name is seen through the other.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A reference type: every variable or field that holds an instance, selectFriend included, sees
/// the same object, so a change made through one is seen through all of them.
/// </summary>
public class UserAccountData {
    public string idPosition;
    public string nameEnabled;
    public string dataCount;
    public string childLock;
    /// <summary>
    /// The constructor does not set this string, so it stays null. The same holds for
    /// versionInstance, parentOptions and reasonDisposed, unlike most neighbouring strings.
    /// </summary>
    public string nextQuery;
    public int valueX;
    public int valueY;
    public float floatValueX;
    public float floatValueY;
    public string childFilter;
    public int counterA;
    public string queryInstance;
    public string lastColor;
    public int counterB;
    public int counterC;
    public int counterD;
    public string lastWindow;
    public int counterE;
    public int counterF;
    public int counterG;
    public int nextContainer;
    public int pathInstance;
    public int reasonMap;
    public string textA;
    public string textB;
    public List<Texture> textureList;
    public string textC;
    public string variableDisposed;
    public string valuesMap;
    public string rootHandler;
    public string namesCache;
    public string nextUri;
    public string childVersion;
    public string outputEnabled;
    public string nameCount;
    public string nextOutput;
    public string captionCollection;
    public string queryCache;
    public string propStoreToken;
    public int counterH;
    public int counterI;
    public int counterJ;
    public string queryToken;
    public string reasonInstance;
    public int counterK;
    public string versionInstance;
    public int counterL;
    public string parentOptions;
    public string reasonDisposed;
    public string sessionHandle;
    /// <summary>
    /// Only timeA is set at construction. timeB and timeC keep default(DateTime), the smallest
    /// DateTime value, until assigned, so reading them before then returns that minimum.
    /// </summary>
    public DateTime timeA;
    public DateTime timeB;
    public DateTime timeC;
    public Texture mainTexture;
    public int counterM;
    public List<string> stringListA;
    public Dictionary<string, string> stringMapA;
    public Dictionary<string, string> stringMapB;
    public string previousWrapper;
    public List<string> stringListB;
    public bool flagA;
    public Dictionary<int, string> indexedMapA;
    public Dictionary<int, string> indexedMapB;
    public Dictionary<string, string> stringMapC;
    
    public int counterN;

    /// <summary>
    /// The constructor sets optionA through optionJ. optionK is not assigned there and starts
    /// false.
    /// </summary>
    public bool optionA;
    public bool optionB;
    public bool optionC;
    public bool optionD;
    public bool optionE;
    public bool optionF;
    public bool optionG;
    public bool optionH;
    public bool optionI;
    public bool optionJ;
    public bool optionK;
    
    // Members that callers read and write and that the fields above do not hold.
    public int hp, maxHP, speed, collectPercent, atkAll, atkCount, defCount, newcollectFlag, new_setting, isFirst;
    public float attack, defense;
    /// <summary>
    /// These strings start null, as do the other string fields declared below; currentId differs
    /// because it reads textC, which the constructor sets to empty.
    /// </summary>
    public string uid, name, comment, nowText;
    public DateTime datetime;
    public float playSpeed;
    public bool isLoveLove, soundHitDisable;
    // Other names of the fields above (the obfuscated names in their field order, level/exp for
    // valueX/valueY): one field each; callers are to move to the first names.
    public int level { get { return valueX; } set { valueX = value; } }
    public int exp { get { return valueY; } set { valueY = value; } }
    public float asz { get { return floatValueX; } set { floatValueX = value; } }
    public float ata { get { return floatValueY; } set { floatValueY = value; } }
    public int atb { get { return counterA; } set { counterA = value; } }
    public int atc { get { return counterB; } set { counterB = value; } }
    public int ate { get { return counterD; } set { counterD = value; } }
    public int atf { get { return counterE; } set { counterE = value; } }
    public int atg { get { return counterF; } set { counterF = value; } }
    public int ath { get { return counterG; } set { counterG = value; } }
    public string ati { get { return textA; } set { textA = value; } }
    public string atj { get { return textB; } set { textB = value; } }
    public string atl { get { return textC; } set { textC = value; } }
    public int atm { get { return counterH; } set { counterH = value; } }
    public int atn { get { return counterI; } set { counterI = value; } }
    public int ato { get { return counterJ; } set { counterJ = value; } }
    public int atp { get { return counterK; } set { counterK = value; } }
    public int atq { get { return counterL; } set { counterL = value; } }
    public DateTime att { get { return timeC; } set { timeC = value; } }
    /// <summary>
    /// Assigning through aub or aud replaces the dictionary reference held in indexedMapA or
    /// stringMapC. Assigning null leaves that field null, and the empty dictionary made by the
    /// constructor is dropped.
    /// </summary>
    public Dictionary<int, string> aub { get { return indexedMapA; } set { indexedMapA = value; } }
    public Dictionary<string, string> aud { get { return stringMapC; } set { stringMapC = value; } }
    public int aue { get { return counterN; } set { counterN = value; } }
    public bool auf { get { return optionA; } set { optionA = value; } }
    public bool aug { get { return optionB; } set { optionB = value; } }
    public bool auh { get { return optionC; } set { optionC = value; } }
    public bool aui { get { return optionD; } set { optionD = value; } }
    public bool auj { get { return optionE; } set { optionE = value; } }
    public bool auk { get { return optionF; } set { optionF = value; } }
    public bool aul { get { return optionG; } set { optionG = value; } }
    public bool aum { get { return optionH; } set { optionH = value; } }
    public bool aun { get { return optionI; } set { optionI = value; } }
    public bool auo { get { return optionJ; } set { optionJ = value; } }
    public bool aup { get { return optionK; } set { optionK = value; } }
    public List<string> MenuCategory = new List<string>();
    public string MenuControlText;
    public string userId, targetUid, nickname, strCode, ridx, iconName, userChannelKey;
    public string equipHead, equipHeadband, equipCloth, equipAcc;
    public int compassBar, area, age, country, instance, pets, permission, numberClient, numberPortrait;
    public float latitude, longitude;
    public string lieu_name_v;
    public string uuid, userGUID, login, quickMate, GUILD_NM, MONEYLAST, TITLE_GUIDE;
    public string TITLE_NAME, TITLE_COMMENT, GUILD_NAME, GUILD_MASTER, GUILD_MARK;
    public int GENDER, GOLD, LV, WINNING, PHOTO, avata;
    /// <summary>
    /// currentId takes two hops, through atl to textC, so all three names share one string. A new
    /// instance returns an empty string here, not null.
    /// </summary>
    public string currentId { get { return atl; } set { atl = value; } }   // the room owner whose album song select shows
    public Texture jacketTexture, wallTexture;
    public DateTime loginDate;
    public int starCount;
    public string PortraitPath;
    /// <summary>
    /// The constructor leaves this null, so creating an instance never creates further instances.
    /// </summary>
    public UserAccountData selectFriend;

    /// <summary>
    /// Every instance made runs eleven outside lookups plus one server-time call, so creating many
    /// instances repeats all of that work each time.
    /// </summary>
    public UserAccountData() {
        idPosition = string.Empty;
        nameEnabled = string.Empty;
        dataCount = string.Empty;
        childLock = string.Empty;
        childFilter = string.Empty;
        queryInstance = string.Empty;
        lastColor = string.Empty;
        lastWindow = string.Empty;
        textA = string.Empty;
        textB = string.Empty;
        
        // Collections are created here so callers can add to them or enumerate them without a null
        // check. Each instance gets its own empty lists and maps, not shared with any other
        // instance.
        textureList = new List<Texture>();
        textC = string.Empty;
        variableDisposed = string.Empty;
        valuesMap = string.Empty;
        rootHandler = string.Empty;
        namesCache = string.Empty;
        nextUri = string.Empty;
        childVersion = string.Empty;
        outputEnabled = string.Empty;
        nameCount = string.Empty;
        nextOutput = string.Empty;
        captionCollection = string.Empty;
        queryCache = string.Empty;
        propStoreToken = string.Empty;
        queryToken = string.Empty;
        reasonInstance = string.Empty;
        sessionHandle = j.PaneLoader.ShowForm(15538);
        timeA = GlobalData.GetServerTime();
        mainTexture = new Texture();
        
        stringListA = new List<string>();
        stringMapA = new Dictionary<string, string>();
        stringMapB = new Dictionary<string, string>();
        previousWrapper = string.Empty;
        
        stringListB = new List<string>();
        indexedMapA = new Dictionary<int, string>();
        indexedMapB = new Dictionary<int, string>();
        stringMapC = new Dictionary<string, string>();

        // A flag becomes true for any non-zero result, negative values included. A result of 0
        // gives false, while 1 or -1 gives true.
        optionA = j.SelectionStream.ShowForm(25596) != 0;
        optionB = j.SelectionStream.ShowForm(25600) != 0;
        optionC = j.SelectionStream.ShowForm(25604) != 0;
        optionD = j.SelectionStream.ShowForm(25608) != 0;
        optionE = j.SelectionStream.ShowForm(25612) != 0;
        optionF = j.SelectionStream.ShowForm(25616) != 0;
        optionG = j.SelectionStream.ShowForm(25620) != 0;
        optionH = j.SelectionStream.ShowForm(25624) != 0;
        optionI = j.SelectionStream.ShowForm(25628) != 0;
        optionJ = j.SelectionStream.ShowForm(25632) != 0;
    }
}
