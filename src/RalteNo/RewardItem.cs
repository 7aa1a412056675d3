/*
 * Holds one reward entry, copied from an Android object's three getters at construction. A null
 * object leaves the fields at their defaults: null, 0 and null.
 */
namespace RalteNo
{
    public class RewardItem
    {
        public string transactionId;
        public int remainsCount;
        public string imageUrl;

        public RewardItem(UnityEngine.AndroidJavaObject androidRewardItem)
        {
            if (androidRewardItem == null) { return; }
            this.transactionId = androidRewardItem.Call<string>("getTransactionId");
            this.remainsCount = androidRewardItem.Call<int>("getRemainsCount");
            this.imageUrl = androidRewardItem.Call<string>("getImageUrl");
        }
    }
}
