// The scene registry: each scene name that the game loads, mapped to the controller objects (and their
// components) that the code shows the scene holds. Only controllers: every other object that they look up is
// made on demand by the engine stand-in. Names that are hidden table values are registered under the value
// that the table stand-in gives (j.PaneLoader: "s" + id).
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>The first scene: the logo, with the objects that Unity's first scene holds. Off Android the plug-in
    /// manager's Awake returns before its DontDestroyOnLoad (first-commit order), so that object is gone once the title
    /// loads and the SDK stand-ins' answers find no receiver.</summary>
    public const string First = "LogoFade";

    static bool registered;

    /// <summary>My room, under its name and under the table name that the code's returns to it load
    /// (RankBox.BackToMyroom and GotchaBox.BackToMyroom, Option, Notice: j.PaneLoader.ShowForm(41152)).</summary>
    static void MyRoom(string objectName, params Type[] components)
    {
        Engine.RegisterScene("MyRoom", objectName, components);
        Engine.RegisterScene(j.PaneLoader.ShowForm(41152), objectName, components);
    }

    public static void Register()
    {
        if (registered) return;
        registered = true;
        Engine.RegisterScene(First, "appManager", typeof(GlobalData));
        Engine.RegisterScene(First, "GlobalMusicManager", typeof(AudioSource), typeof(audio_play), typeof(GlobalMusicManager));
        Engine.RegisterScene(First, "GlobalMusicManager/musicBack", typeof(AudioSource));
        Engine.RegisterScene(First, "SOLMEVIAAndroidPluginManager", typeof(SOLMEVIAAndroidPluginManager));
        Engine.RegisterScene(First, "LogoFade", typeof(LogoFade));
        Engine.RegisterScene(NxLevelDefinition.SceneName_Title, "MainLogic", typeof(NetCostLogic));
        Engine.RegisterScene(j.PaneLoader.ShowForm(98924), j.PaneLoader.ShowForm(45872), typeof(DownProgress), typeof(ImageProcessor));
        Engine.RegisterScene("Main1", "NetworkTitle", typeof(NetworkTitle));
        Engine.RegisterScene("InputProfile", "InputProfile", typeof(InputProfile));
        Engine.RegisterScene("InputProfile", j.PaneLoader.ShowForm(13885), typeof(RegisterMember));
        Engine.RegisterScene("InputProfile", "NetTimeChecker", typeof(NetTimeChecker));
        MyRoom("ContainerBase", typeof(CategoryLogic), typeof(RequestFriendList));
        MyRoom(j.PaneLoader.ShowForm(33735), typeof(NetworkMyroom));
        MyRoom("CamMatchBox", typeof(MatchUser));
        MyRoom("LayerDialog", typeof(ShowNEWS));
        MyRoom(j.PaneLoader.ShowForm(64348), typeof(BilboardManager));
        MyRoom("AvataManager", typeof(AvataManager));
        MyRoom("DispHeartRuby", typeof(DispHeartRuby));
        MyRoom("TodayCPL", typeof(TodayCPL));
        MyRoom("LobbyScripts", typeof(Item));
        Engine.RegisterScene("SelectMusic", "SelectMusic", typeof(SelectMusic));
        Engine.RegisterScene("GamePlay", "_GamePlay", typeof(GamePlay));
        Engine.RegisterScene("LevelUpAni", "UILevelUp", typeof(GlobalData).Assembly.GetType("UILevelUp"));
        Engine.RegisterScene("NextAni", "UIRoulette", typeof(UIRoulette));
        Engine.RegisterScene("m04.RankScene", "RankBox", typeof(RankBox));
        Engine.RegisterScene(j.PaneLoader.ShowForm(40672), j.PaneLoader.ShowForm(40672), typeof(ProfileBox));
        Engine.RegisterScene("m03.MessengerScene", j.PaneLoader.ShowForm(75012), typeof(Messenger));
        Engine.RegisterScene("club", "_ClubBase", typeof(ClubPlay));
        Engine.RegisterScene("Surfing", "Surfing", typeof(SurfingBox));
        Engine.RegisterScene("PresentBoxPage", "GiftBox", typeof(PresentBox));
        Engine.RegisterScene("MusicPage", j.PaneLoader.ShowForm(33413), typeof(CashShopManager));
        Engine.RegisterScene("EventPage", "EventBox", typeof(EventBox));
        Engine.RegisterScene("Option_page", "Option", typeof(Option));
        // my room hub: the tab buttons under the match box's menu camera, that MatchUser.Awake sorts by name
        foreach (string tab in new[] { "btn0", "btn1", "btn2", "btn3", "btn4", "latelyChrasu", "usechrase", "MatchUserBtn_Sub_USER", "MatchUserBtn_Sub_VISIT", "MatchUserBtn_Sub_VISITING", "MatchUserBtn_Sub_friend", "MyBlogBtn", "MatchUserBtn_Sub_FRIENDING", "OtherBlogBtn", "OtherListTogeBtn", "OtherBoardBtn", "OtherListBtnStarQuery", "OtherListBtnItemCount", "OtherListBtnRankingFull" })
            MyRoom("Camera_Menu_Sub/" + tab);
        // sign-up: the clause texts sit under the table that ClausesInit scales (RegisterMember.cs:645)
        Engine.RegisterScene("InputProfile", "Clause/Pop_service");
        // the nickname field: the input that InputProc and CheckNickname name, its label under it (RegisterMember.cs:303/2440/2482)
        Engine.RegisterScene("InputProfile", "Nickname/confirm_input", typeof(UIInput));
        Engine.RegisterScene("InputProfile", "Nickname/confirm_input/confirm_Text", typeof(UILabel));
        // Gacha, gift box, clothing gift. The gacha's objects that GotchaBox.Awake reaches through parents
        // and a child (CE_GotchaRoot's stage and its camera root two levels up, the chance timer's and effect's and
        // the background's parents) stand in the scene under names that nothing reads.
        foreach (string scene in new[] { "photo", j.PaneLoader.ShowForm(82763) })
        {
            Engine.RegisterScene(scene, "GotchaBox", typeof(GotchaBox));
            Engine.RegisterScene(scene, "GotchaCamera", typeof(Camera));
            Engine.RegisterScene(scene, "GotchaCamera/GotchaStage");
            Engine.RegisterScene(scene, "GotchaCamera/GotchaStage/CE_GotchaRoot");
            Engine.RegisterScene(scene, "GotchaCamera/GotchaStage/CE_GotchaRoot/BoxStage");
            Engine.RegisterScene(scene, "GotchaChance/TEXT_Timer");
            Engine.RegisterScene(scene, "GotchaChanceEffect/" + j.PaneLoader.ShowForm(48953));
            Engine.RegisterScene(scene, "GotchaBackground/" + j.PaneLoader.ShowForm(47745));
        }
        Engine.RegisterScene("LT_PresentClothUI", "PresentClothBox", typeof(PresentClothBox));
        // the gift box's tab bar, whose children gsText.SetTabButton_PresentBox labels (PresentBox.cs:193)
        Engine.RegisterScene("PresentBoxPage", "PresentTabs/" + j.PaneLoader.ShowForm(101757));
        // Cash shop: the shop that the music page's CashShopManager finds under "Menu" (CashShopManager.cs:27).
        Engine.RegisterScene("MusicPage", "Menu", typeof(CashShop));
        // friend surfing: the member's name label sits two levels under the list parts that SurfingBox moves
        Engine.RegisterScene("Surfing", "Surfing/ListParts");
        Engine.RegisterScene("Surfing", "ListParts/label_UserID");
        // options: the voice grid three levels under the voice box (Option.Awake, Option.cs:280-283), whose
        // levels the code does not name; the title that log-out returns to (Option.LoadLevelTitle, Option.cs:1357)
        Engine.RegisterScene("Option_page", "voiceBox/voiceBox1/voiceBox2/voiceGridParent/" + j.PaneLoader.ShowForm(111402));
        Engine.RegisterScene(j.PaneLoader.ShowForm(16833), "MainLogic", typeof(NetCostLogic));
        // messenger: the left menu's numbered buttons (0-19) that Messenger.Awake reads into menuButtons, under the menu root
        // (the container's parent); buttons 0 and 3 hold the labels that it names, after their background as NGUI buttons hold them
        Engine.RegisterScene("m03.MessengerScene", "GameObjects");
        Engine.RegisterScene("m03.MessengerScene", "GameObjects/GameObjects_Container");
        for (int i = 0; i < 20; i++) Engine.RegisterScene("m03.MessengerScene", "GameObjects/GameObjects_Container/" + i);
        foreach (string button in new[] { "0", "3" })
        {
            Engine.RegisterScene("m03.MessengerScene", "GameObjects/GameObjects_Container/" + button + "/Background", typeof(UISlicedSprite));
            Engine.RegisterScene("m03.MessengerScene", "GameObjects/GameObjects_Container/" + button + "/Label", typeof(UILabel));
        }
        // club: the member panel beside the start and control panels and the invite button (ClubPlay.Awake finds them under
        // its parent), the lobby background beside its caption, the page scroll bar beside its page labels, and the six room tiles of a list page (ClubList.listout_seq) under the room list,
        // each named as ClubPlay.BtnProcess takes a tile, the list under the club's base whose BtnProcess the tiles send to
        Engine.RegisterScene("club", "RoomPanels/MemberPanel");
        Engine.RegisterScene("club", "Background/ClubBackground");
        Engine.RegisterScene("club", "Scroll/matching_Stroll");
        for (int i = 0; i < 6; i++) Engine.RegisterScene("club", "_ClubBase/ClubList/Rooms/ClubRoom", typeof(ClubRoom));
        // club: the avatar manager (ClubPlay.Awake finds it; the room's avatars come from it), and the create and modify
        // dialogs on their same-named objects, each under the panel that its cancel closes (ClubCreate.cs, ClubModifyRoom)
        Engine.RegisterScene("club", "AvataManager", typeof(AvataManager));
        Engine.RegisterScene("club", "CreateRoomPanel/ClubCreate", typeof(ClubCreate));
        Engine.RegisterScene("club", "ModifyRoomPanel/ClubModifyRoom", typeof(ClubModifyRoom));
    }
}
