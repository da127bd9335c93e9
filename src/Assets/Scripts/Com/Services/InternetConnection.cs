/*
 * Runs onConnected when Unity reports any network reachability. Otherwise, unless messageType is
 * none, it shows a native dialog with a localized title, a message chosen by messageType and one
 * OK button, and then runs onFailed. Either callback may be null.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

namespace Com.Services
{
    public static class InternetConnection
    {
        public enum InternetFailedMessageType
        {
            none,
            transition,
            buy,
            restore,
            watchAds
        }

        public static void CheckConnection(Action onConnected, Action onFailed = null, InternetFailedMessageType messageType = InternetFailedMessageType.none)
        {
            // Reachability only means a route exists, so onConnected can run while no server
            // answers.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (onConnected != null)
                    onConnected();
                return;
            }

            if (messageType != InternetFailedMessageType.none)
            {
                new MobileSystemDialog(LanguageManager.Instance.GetTextValue("InternetConnection.Dialog.Title"),
                                       LanguageManager.Instance.GetTextValue(string.Format("InternetConnection.Dialog.{0}", messageType)),
                                       new List<MobileSystemDialogButton> { new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("InternetConnection.Dialog.Ok")) }).Show();
            }

            if (onFailed != null)
                onFailed();
        }
    }
}
