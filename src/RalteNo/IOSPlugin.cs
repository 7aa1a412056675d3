/*
 * Mirrors the public methods of AndroidPlugin for iOS, with the same lazily created shared
 * instance behind ShowForm. It declares native entry points bound to "__Internal", but none of the
 * public methods call them. Every public method has no effect, except TestDeviceId, which returns
 * null, and GetAvailableRewardItems, which passes a null JSON string to LitJson's JsonMapper. It
 * also has Load() and Show(int) overloads that AndroidPlugin does not have.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;
using System.Collections.Generic;

namespace RalteNo
{
    public class IOSPlugin
    {
        /// <summary>
        /// "__Internal" tells Unity to resolve these symbols from the app binary itself, where
        /// native code is statically linked on iOS.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void _init(string apiKey);

        [DllImport("__Internal")]
        private static extern void _load(int eventIndex);

        [DllImport("__Internal")]
        private static extern void _show();

        [DllImport("__Internal")]
        private static extern void _closeDefaultView();

        [DllImport("__Internal")]
        private static extern void _setNumberOfInAppPurchases(int numberOfInAppPurchases);

        [DllImport("__Internal")]
        private static extern void _setCustomParameter(int index, long value);

        /// <summary>
        /// The bool variant has its own native name, because a C symbol cannot be overloaded the
        /// way the long version is in C#.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void _setCustomParameterWithBool(int index, bool value);
        
        [DllImport("__Internal")]
        private static extern void _setTimeoutInterval(int timeoutInterval);

        [DllImport("__Internal")]
        private static extern void _setPrintTestDeviceId(bool isPrinting);

        [DllImport("__Internal")]
        private static extern string _testDeviceId();

        [DllImport("__Internal")]
        private static extern void _checkRewardItems(bool isSynchronized);

        [DllImport("__Internal")]
        private static extern string _getAvailableRewardItems();

        private static IOSPlugin _instance;

        public IOSPlugin()
        {
        }

        /// <summary>
        /// Creates the instance on first read. Unlike AndroidPlugin, the constructor does no work.
        /// </summary>
        public static IOSPlugin ShowForm
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IOSPlugin();
                }
                return _instance;
            }
        }
        
        public void Init(string apiKey)
        {
        }
        
        public void Load()
        {
        }
        
        public void Load(int eventIndex)
        {
        }
        
        public void Show()
        {
        }

        public void Show(int eventIndex)
        {
        }
        
        public void CloseDefaultView()
        {
        }
        
        public void SetNumberOfInAppPurchases(int numberOfInAppPurchases)
        {
        }
        
        public void SetCustomParameter(int index, long value)
        {
        }
        public void SetCustomParameter(int index, bool value)
        {
        }
        public void SetTimeoutInterval(int timeoutInterval)
        {
        }

        public void SetPrintTestDeviceId(bool isPrinting)
        {
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public string TestDeviceId()
        {
            return null;
        }

        public void CheckRewardItems(bool isSynchronized)
        {
        }

        public IList<RewardItem> GetAvailableRewardItems()
        {
            string arrayJson = null;
            // The JSON input is always null here. Whatever comes back is returned as the list.
            RewardItem[] rewardItems = JsonMapper.ToObject<RewardItem[]>(arrayJson);
            // An array converts implicitly to IList, so the result is fixed-size, and Add or
            // Remove on it throws NotSupportedException.
            return rewardItems;
        }

        public void PrintTestDeviceIdByLog()
        {
        }

        public void PrintReferrerByLog()
        {
        }

        public void SetReferrer(string referrer)
        {
        }

        public void SetGCMSenderId(string gcmSenderId)
        {
        }

        public void StartSession()
        {
        }
    }
}
