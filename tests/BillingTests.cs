using UnityEngine;
using Xunit;

// A purchase goes to the store through the billing SDK and comes back to the game through the plug-in manager's
// events; with no store here it must stay unpaid unless a test itself says the store was paid.
public class BillingTests
{
    [Fact]
    public void PurchaseComesBackUnpaidThroughThePluginManager()
    {
        EngineRun.Start();
        new GameObject("SOLMEVIAAndroidPluginManager", typeof(SOLMEVIAAndroidPluginManager));
        string failed = null, paid = null;
        System.Action<string> onFail = m => failed = m, onPaid = m => paid = m;
        SOLMEVIAAndroidPluginManager.billingPurchageAPI2FailEvent += onFail;
        SOLMEVIAAndroidPluginManager.billingPurchageAPI2SuccessEvent += onPaid;
        try
        {
            IapItemDb.Instance().PopPurchaseDialog(IapItemDb.Instance().ItemId(3), "payload");
            EngineRun.Frames(3);
        }
        finally
        {
            SOLMEVIAAndroidPluginManager.billingPurchageAPI2FailEvent -= onFail;
            SOLMEVIAAndroidPluginManager.billingPurchageAPI2SuccessEvent -= onPaid;
        }

        Assert.NotNull(failed);
        Assert.Null(paid);
    }
}
