// core-global: a profile opens without the free-blog popup only for the own profile, a friend, or a user a heart was spent on.
using UnityEngine;
using Xunit;

public class GlobalTests
{
    [Fact]
    public void ProfileOpensFreelyForSelfFriendsAndUsersAHeartWasSpentOnUntilTheChannelChanges()
    {
        EngineRun.Start();
        EngineRun.Global();
        GlobalData.myAccountInfo.idPosition = "me-1";
        GlobalData.friendList.Clear();
        GlobalData.ClearChannelUsers();
        try
        {
            GlobalData.friendList.Add(new SFriendData { idPosition = "friend-2" });

            Assert.True(GlobalData.ToggleDialog("me-1", "me"));
            Assert.True(GlobalData.ToggleDialog("friend-2", "friend"));
            Assert.False(GlobalData.ToggleDialog("stranger-3", "stranger"));

            GlobalData.AddChannelUser("stranger");
            Assert.True(GlobalData.ToggleDialog("stranger-3", "stranger"));

            GlobalData.ClearChannelUsers();
            Assert.False(GlobalData.ToggleDialog("stranger-3", "stranger"));
        }
        finally
        {
            GlobalData.friendList.Clear();
            GlobalData.ClearChannelUsers();
        }
    }

    // Leaving a screen unloads the shop's thumbnails (CategoryLogic.Btn_Shop before the options, song select, the avatar
    // pick); a second leave finds them unloaded already and goes on.
    [Fact]
    public void ThumbnailsUnloadTwiceWithoutALoadBetween()
    {
        EngineRun.Start();
        EngineRun.Global();
        GlobalData.UnloadThumNailAsset();
        GlobalData.UnloadThumNailAsset();
    }
}
