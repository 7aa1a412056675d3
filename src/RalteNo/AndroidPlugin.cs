/*
 * Calls into a Java class through Unity's JNI bridge. Each public method is a direct pass-through
 * that calls CallStatic with a Java method name and the same arguments. The shared instance from
 * ShowForm builds the AndroidJavaClass once, in its constructor, and every call reuses it.
 * GetAvailableRewardItems is the only method that turns a returned Java object into C# values: it
 * walks a Java list and wraps each element in a RewardItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RalteNo
{
    public class AndroidPlugin
    {
        private static AndroidPlugin _instance;
        /// <summary>
        /// Every method invokes a static Java method on this handle by name. A Java method name
        /// that does not match is only found at the moment that call runs.
        /// </summary>
        private AndroidJavaClass ralteNoPlugin;

        public AndroidPlugin()
        {
            ralteNoPlugin = new AndroidJavaClass("com.p31soft.methodchannel.RalteNoPluginMethodChannel");
        }

        /// <summary>
        /// Creates the instance on first read, so the Java class is looked up then and not at
        /// startup.
        /// </summary>
        public static AndroidPlugin ShowForm
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AndroidPlugin();
                }
                return _instance;
            }
        }

        public void Init(string apiKey)
        {
            ralteNoPlugin.CallStatic("init", apiKey);
        }

        public void SetGCMSenderId(string gcmSenderId)
        {
            ralteNoPlugin.CallStatic("setGCMSenderId", gcmSenderId);
        }

        public void StartSession()
        {
            ralteNoPlugin.CallStatic("startSession");
        }

        public void Load(int eventIndex)
        {
            ralteNoPlugin.CallStatic("load", eventIndex);
        }

        public void Show()
        {
            ralteNoPlugin.CallStatic("show");
        }

        public void CloseDefaultView()
        {
            ralteNoPlugin.CallStatic("closeDefaultView");
        }

        public void SetNumberOfInAppPurchases(int numberOfInAppPurchases)
        {
            ralteNoPlugin.CallStatic("setNumberOfInAppPurchases", numberOfInAppPurchases);
        }

        /// <summary>
        /// Unity builds the JNI signature from the argument types, so this overload and the bool
        /// one reach different Java overloads of the same name.
        /// </summary>
        public void SetCustomParameter(int index, long value)
        {
            ralteNoPlugin.CallStatic("setCustomParameter", index, value);
        }
        public void SetCustomParameter(int index, bool value)
        {
            ralteNoPlugin.CallStatic("setCustomParameter", index, value);
        }

        public void SetTimeoutInterval(int timeoutInterval)
        {
            ralteNoPlugin.CallStatic("setTimeoutInterval", timeoutInterval);
        }

        public void SetPrintTestDeviceId(bool isPrinting)
        {
            ralteNoPlugin.CallStatic("setPrintTestDeviceId", isPrinting);
        }

        /// <summary>
        /// The Java string return is converted into a C# string by CallStatic&lt;string&gt;.
        /// </summary>
        public string TestDeviceId()
        {
            return ralteNoPlugin.CallStatic<string>("testDeviceId");
        }

        public void PrintTestDeviceIdByLog()
        {
            ralteNoPlugin.CallStatic("printTestDeviceIdByLog");
        }

        public void PrintReferrerByLog()
        {
            ralteNoPlugin.CallStatic("printReferrerByLog");
        }

        public void SetReferrer(string referrer)
        {
            ralteNoPlugin.CallStatic("setReferrer", referrer);
        }

        public void CheckRewardItems(bool isSynchronized)
        {
            ralteNoPlugin.CallStatic("checkRewardItems", isSynchronized);
        }

        /// <summary>
        /// Builds a new C# list on each call, so changing the returned list never touches the Java
        /// side.
        /// </summary>
        public IList<RewardItem> GetAvailableRewardItems()
        {
            IList<RewardItem> rewardItems = new List<RewardItem>();

            AndroidJavaObject availableRewardItems = ralteNoPlugin.CallStatic<AndroidJavaObject>("getAvailableRewardItems");

            // The size is read once before the loop. For a Java list of size 3, this calls get(0),
            // get(1) and get(2).
            for (int i = 0, l = availableRewardItems.Call<int>("size"); i < l; i += 1)
            {
                AndroidJavaObject availableRewardItem = availableRewardItems.Call<AndroidJavaObject>("get", i);
                // RewardItem reads its three getters right away, so the C# copy holds the values
                // as they were at this moment.
                RewardItem rewardItem = new RewardItem(availableRewardItem);
                rewardItems.Add(rewardItem);
            }

            return rewardItems;
        }
    }
}
