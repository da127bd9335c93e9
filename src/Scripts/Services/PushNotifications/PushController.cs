/*
 * A singleton that schedules reminder notifications when the app is paused and cancels them when
 * it resumes, delegating to an IPushService backend. The backend is created only once push is
 * enabled in prefs; until then every push call is a no-op. It also tracks completed paintings to
 * decide when to ask the player to enable push.
 */
using System;
using System.Collections.Generic;
using Com.Services.PushNotifications.Custom;
using SmartLocalization;

public class PushController : SingletonMonoBehaviour<PushController>, IPushService
{
    #region privateField

    private IPushService _behavior;

    protected override void Awake()
    {
        // The prefs must exist before Create, which reads IsAvailibale.
        CountCompletePaintings = new SerializedPrefsInt("PushController.CompletePaintings".EncryptToBase64(), 0);
        pushAvailable = new SerializedPrefsBool("PushController.PushAvailable".EncryptToBase64(), false);

        base.Awake();

        Create();
    }

    #endregion

    #region private fields

    private bool IsInitiated;

    public SerializedPrefsInt CountCompletePaintings;
    private SerializedPrefsBool pushAvailable;

    #endregion

    #region properties, indexers

    public bool IsRequestAvailable
    {
        get
        {
            // True only while push is off and exactly 1 or 3 paintings are complete; a count of 2
            // gives false.
            return !pushAvailable.Value && (CountCompletePaintings.Value == 1 || CountCompletePaintings.Value == 3);
        }
    }

    public bool IsAvailibale
    {
        get { return pushAvailable.Value; }
        set { pushAvailable.Value = value; }
    }
    #endregion

    #region classLifeCycles

    public void Create()
    {
        // IsInitiated is only set past this guard, so after IsAvailibale becomes true a later call
        // to Create still builds the backend.
        if (IsInitiated || !IsAvailibale) return;

        IsInitiated = true;

        _behavior = new AndroidPushService();
        // Cancels any notifications already scheduled.
        CancelAllLocalNotifications();
    }

    public void CreateLocalPush(string title, string body, DateTime fireTime)
    {
        if (_behavior == null)
            return;

        _behavior.CreateLocalPush(title, body, fireTime);
    }

    public void CancelAllLocalNotifications()
    {
        if (_behavior == null)
            return;

        _behavior.CancelAllLocalNotifications();
    }

    protected override void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            CreatePushes();
        }
        else
        {
            CancelAllLocalNotifications();
        }
    }

    public void CancelAllLocalNotificationsDelayed()
    {
        // Invoke finds the method by name, so renaming CancelAllLocalNotifications breaks this
        // call without a compile error.
        Invoke("CancelAllLocalNotifications", 3f);
    }

    public void CreatePushes()
    {
        var appName = LanguageManager.Instance.GetTextValue("Feedback.AppName");
        // Each of the four pushes, at 1, 3, 7 and 14 days, uses one of two text keys picked by
        // GetRandomItem and is titled with the app name.
        var pushBody = GetPushBody(new List<string> { "Service.Push.Day01_var1", "Service.Push.Day01_var2" }.GetRandomItem());
        CreateLocalPush(appName, pushBody, DateTime.Now.AddDays(1));

        pushBody = GetPushBody(new List<string> { "Service.Push.Day03_var1", "Service.Push.Day03_var2" }.GetRandomItem());
        CreateLocalPush(appName, pushBody, DateTime.Now.AddDays(3));

        pushBody = GetPushBody(new List<string> { "Service.Push.Day07_var1", "Service.Push.Day07_var2" }.GetRandomItem());
        CreateLocalPush(appName, pushBody, DateTime.Now.AddDays(7));

        pushBody = GetPushBody(new List<string> { "Service.Push.Day14_var1", "Service.Push.Day14_var2" }.GetRandomItem());
        CreateLocalPush(appName, pushBody, DateTime.Now.AddDays(14));
    }

    private string GetPushBody(string key)
    {
        return LanguageManager.Instance.GetTextValue(key);
    }
    #endregion
}
