// The scene registry: each scene name that the game loads, mapped to the controller objects (and their
// components) that the code shows the scene holds. Only controllers: every other object that they look up is
// made on demand by the engine stand-in. Names that are hidden table values are registered under the value
// that the table stand-in gives (j.PaneLoader: "s" + id).
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>The first scene: the logo, with the objects that Unity's first scene keeps for the whole run.</summary>
    public const string First = "LogoFade";

    static bool registered;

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
        Engine.RegisterScene("MyRoom", "ContainerBase", typeof(CategoryLogic), typeof(RequestFriendList));
        Engine.RegisterScene("MyRoom", j.PaneLoader.ShowForm(33735), typeof(NetworkMyroom));
        Engine.RegisterScene("MyRoom", "CamMatchBox", typeof(MatchUser));
        Engine.RegisterScene("MyRoom", "LayerDialog", typeof(ShowNEWS));
        Engine.RegisterScene("MyRoom", j.PaneLoader.ShowForm(64348), typeof(BilboardManager));
        Engine.RegisterScene("MyRoom", "AvataManager", typeof(AvataManager));
        Engine.RegisterScene("MyRoom", "DispHeartRuby", typeof(DispHeartRuby));
        Engine.RegisterScene("MyRoom", "TodayCPL", typeof(TodayCPL));
        Engine.RegisterScene("MyRoom", "LobbyScripts", typeof(Item));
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
            Engine.RegisterScene("MyRoom", "Camera_Menu_Sub/" + tab);
        // sign-up (issue 28): the clause texts sit under the table that ClausesInit scales (RegisterMember.cs:644)
        Engine.RegisterScene("InputProfile", "Clause/Pop_service");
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
        // its parent), the lobby background beside its caption, the page scroll bar beside its page labels, and the six room tiles of a list page (ClubList.listout_seq) under the room list
        Engine.RegisterScene("club", "RoomPanels/MemberPanel");
        Engine.RegisterScene("club", "Background/ClubBackground");
        Engine.RegisterScene("club", "Scroll/matching_Stroll");
        for (int i = 0; i < 6; i++) Engine.RegisterScene("club", "ClubList/Rooms/" + i, typeof(ClubRoom));
    }
}
