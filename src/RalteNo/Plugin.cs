/*
 * Public entry point that forwards each call to the shared AndroidPlugin instance. Six methods
 * check Application.platform and do nothing, or return null, when it is not Android:
 * SetGCMSenderId, StartSession, TestDeviceId, PrintTestDeviceIdByLog, PrintReferrerByLog and
 * SetReferrer. All the others forward with no check, so on any platform they create AndroidPlugin
 * and its Java class handle. The parameterless Load and CheckRewardItems fill in default arguments
 * and call their overloads.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RalteNo
{
    public class Plugin
    {
        private static Plugin _instance;

        public Plugin()
        {
        }

        /// <summary>
        /// Holds no state of its own. The shared instance only gives callers one place to reach the
        /// AndroidPlugin forwarders.
        /// </summary>
        public static Plugin ShowForm
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Plugin();
                }
                return _instance;
            }
        }

        /// <summary>
        /// There is no platform check here, so the first Init on any platform builds AndroidPlugin.
        /// </summary>
        public void Init(string apiKey)
        {
            AndroidPlugin.ShowForm.Init(apiKey);
        }

        public void SetGCMSenderId(string gcmSenderId)
        {
            // Off Android the call is dropped silently and AndroidPlugin is never created.
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidPlugin.ShowForm.SetGCMSenderId(gcmSenderId);
            }
        }

        public void StartSession()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidPlugin.ShowForm.StartSession();
            }
        }

        public void Load()
        {
            // The default event index is 1. For example, RalteNoPlugin.LoadAd() leads to Load(1),
            // which reaches the Java "load" method with 1.
            Load(1);
        }

        public void Load(int eventIndex)
        {
            AndroidPlugin.ShowForm.Load(eventIndex);
        }

        public void Show()
        {
            AndroidPlugin.ShowForm.Show();
        }

        public void CloseDefaultView()
        {
            AndroidPlugin.ShowForm.CloseDefaultView();
        }

        public void SetNumberOfInAppPurchases(int numberOfInAppPurchases)
        {
            AndroidPlugin.ShowForm.SetNumberOfInAppPurchases(numberOfInAppPurchases);
        }

        /// <summary>
        /// long keeps the full 64-bit range. int values from the obsolete RalteNoPlugin widen into
        /// it.
        /// </summary>
        public void SetCustomParameter(int index, long value)
        {
            AndroidPlugin.ShowForm.SetCustomParameter(index, value);
        }
        /// <summary>
        /// A separate bool overload keeps true and false from binding to the long overload.
        /// </summary>
        public void SetCustomParameter(int index, bool value)
        {
            AndroidPlugin.ShowForm.SetCustomParameter(index, value);
        }

        public void SetTimeoutInterval(int timeoutInterval)
        {
            AndroidPlugin.ShowForm.SetTimeoutInterval(timeoutInterval);
        }

        public void SetPrintTestDeviceId(bool isPrinting)
        {
            AndroidPlugin.ShowForm.SetPrintTestDeviceId(isPrinting);
        }

        // Only for Android.
        public string TestDeviceId()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return AndroidPlugin.ShowForm.TestDeviceId();
            }
            // Callers on other platforms receive null, so they must handle a null ID.
            return null;
        }

        // Only for Android.
        public void PrintTestDeviceIdByLog()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidPlugin.ShowForm.PrintTestDeviceIdByLog();
            }
        }

        // Only for Android.
        public void PrintReferrerByLog()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidPlugin.ShowForm.PrintReferrerByLog();
            }
        }

        // Only for Android.
        public void SetReferrer(string referrer)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidPlugin.ShowForm.SetReferrer(referrer);
            }
        }

        public void CheckRewardItems()
        {
            // The default is synchronized, meaning true is passed on to Java "checkRewardItems".
            CheckRewardItems(true);
        }

        public void CheckRewardItems(bool isSynchronized)
        {
            AndroidPlugin.ShowForm.CheckRewardItems(isSynchronized);
        }

        public IList<RewardItem> GetAvailableRewardItems()
        {
            // Returns a freshly built list on each call.
            return AndroidPlugin.ShowForm.GetAvailableRewardItems();
        }
    }
}
