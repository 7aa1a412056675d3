/*
 * Exposes an older API under older method names and forwards every call to
 * RalteNo.Plugin.ShowForm. LoadAd maps to Load, ShowAd to Show, and CloseAd to CloseDefaultView.
 * The Obsolete attribute makes the compiler warn wherever this class is used. It offers only a
 * subset of Plugin: there are no reward item, referrer or logging methods, so callers need Plugin
 * for those.
 */
using System;
using UnityEngine;
using RalteNo;

/**
 * Please use RalteNo.Plugin().
 */
[Obsolete("Please use RalteNo.Plugin.")]
public class RalteNoPlugin
{
    private static RalteNoPlugin _instance;

    public RalteNoPlugin()
    {
    }

    /// <summary>
    /// Created on first access; it holds no state, so every call simply forwards to
    /// RalteNo.Plugin.ShowForm.
    /// </summary>
    public static RalteNoPlugin ShowForm
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RalteNoPlugin();
            }
            return _instance;
        }
    }

    public void Init(string apiKey)
    {
        RalteNo.Plugin.ShowForm.Init(apiKey);
    }

    public void SetGCMSenderId(string gcmSenderId)
    {
        RalteNo.Plugin.ShowForm.SetGCMSenderId(gcmSenderId);
    }

    public void StartSession()
    {
        RalteNo.Plugin.ShowForm.StartSession();
    }

    /// <summary>
    /// Goes through Plugin.Load(), which supplies event index 1.
    /// </summary>
    public void LoadAd()
    {
        RalteNo.Plugin.ShowForm.Load();
    }

    public void LoadAd(int eventIndex)
    {
        RalteNo.Plugin.ShowForm.Load(eventIndex);
    }

    public void ShowAd()
    {
        RalteNo.Plugin.ShowForm.Show();
    }

    public void CloseAd()
    {
        RalteNo.Plugin.ShowForm.CloseDefaultView();
    }

    public void SetNumberOfInAppPurchases(int numberOfInAppPurchases)
    {
        RalteNo.Plugin.ShowForm.SetNumberOfInAppPurchases(numberOfInAppPurchases);
    }

    /// <summary>
    /// The int value binds to Plugin's long overload, not the bool one, because int has no implicit
    /// conversion to bool.
    /// </summary>
    public void SetCustomParameter(int index, int value)
    {
        RalteNo.Plugin.ShowForm.SetCustomParameter(index, value);
    }

    public void SetCustomParameter(int index, bool value)
    {
        RalteNo.Plugin.ShowForm.SetCustomParameter(index, value);
    }

    public void SetTimeoutInterval(int timeoutInterval)
    {
        RalteNo.Plugin.ShowForm.SetTimeoutInterval(timeoutInterval);
    }

    public void SetPrintTestDeviceId(bool isPrinting)
    {
        RalteNo.Plugin.ShowForm.SetPrintTestDeviceId(isPrinting);
    }

    /// <summary>
    /// Returns null on any platform other than Android.
    /// </summary>
    public string TestDeviceId()
    {
        return RalteNo.Plugin.ShowForm.TestDeviceId();
    }
}
