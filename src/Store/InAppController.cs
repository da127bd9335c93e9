/*
 * Static facade over the in-app store: it owns the product catalog and the platform manager, both
 * created lazily on first access, and routes purchase and restore requests through an internet
 * check to that manager. Managers report back through ProductListReceived and PurchaseSuccesses,
 * which raise the static events UI code subscribes to, and through Show/HideConnectionToStore,
 * which toggle a store-connection overlay on the singleton instance. It also builds localized
 * result dialogs, persists subscription and date values as strings in prefs, and adds up time
 * between resume and pause into a stored counter.
 */
using Com;
using Com.Services;
using SmartLocalization;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace Store
{
    /// <summary>
    /// Keys of the product catalog; none has no catalog entry, so lookups with it return null.
    /// </summary>
    public enum InAppProduct
    {
        none,
        unlockAll,
        ScrewPack1,
        ScrewPack2
    }

    public sealed class InAppController : SingletonMonoBehaviour<InAppController>
    {
        public static event Action OnProductListReceived;
        public static event Action<InAppProduct> OnPurchaseSuccesses;

        /// <summary>
        /// Each access builds a new dialog with freshly looked-up localized text, so the text
        /// follows the current language.
        /// </summary>
        public static MobileSystemDialog SuccesBuy
        {
            get
            {
                return new MobileSystemDialog(LanguageManager.Instance.GetTextValue("InApps.Dialog.Title"), LanguageManager.Instance.GetTextValue("InApps.Dialog.PurchaseSuccesses"),
                                              new List<Com.MobileSystemDialogButton> { new Com.MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("InApps.Dialog.Ok"), null) });
            }
        }

        public static MobileSystemDialog SuccesRestore
        {
            get
            {
                return new MobileSystemDialog(LanguageManager.Instance.GetTextValue("InApps.Dialog.Title"), LanguageManager.Instance.GetTextValue("InApps.Dialog.RestoreSuccesses"),
                                              new List<Com.MobileSystemDialogButton> { new Com.MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("InApps.Dialog.Ok"), null) });
            }
        }

        public static MobileSystemDialog NothingToRestore
        {
            get
            {
                return new MobileSystemDialog(LanguageManager.Instance.GetTextValue("InApps.Dialog.Title"), LanguageManager.Instance.GetTextValue("InApps.Dialog.NothingToRestore"),
                                              new List<Com.MobileSystemDialogButton> { new Com.MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("InApps.Dialog.Ok"), null) });
            }
        }


        public static MobileSystemDialog AlreadyRestored
        {
            get
            {
                return new MobileSystemDialog(LanguageManager.Instance.GetTextValue("InApps.Dialog.Title"), LanguageManager.Instance.GetTextValue("InApps.Dialog.AlreadyRestored"),
                                              new List<Com.MobileSystemDialogButton> { new Com.MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("InApps.Dialog.Ok"), null) });
            }
        }

        public const string SubscriptionExpirationDatePrefs = "LDkl432lfkjdFlkfjtld";
        public const string CurrentDatePrefs = "asfklsl4KLJ4lfs";

        public const float YieldRestoreTime = 1.5f;
        [SerializeField] private GameObject _connectionToStore;

        /// <summary>
        /// Tracks the overlay state so repeated Show or Hide calls reach the manager's progress
        /// hooks only on an actual change.
        /// </summary>
        private static bool _isShowedConnectionToStore = false;

        private static AbstractProductData _cachedInApp;

        private static AbstractInAppManager _inAppManager;
        private static AbstractInAppManager InAppManager
        {
            get
            {
                // Created on first access with a fixed concrete type; changing the platform
                // manager means changing this line.
                if (_inAppManager == null)
                {
                    _inAppManager = new UnityGoogleInAppManager(); 
                }

                return _inAppManager;
            }
        }

        private static InAppDictionary _inAppDic;
        public static InAppDictionary InAppDic
        {
            get
            {
                // Lazily built so static callers such as the IAP manager's constructor can read
                // the catalog without depending on this component's Awake.
                if (_inAppDic == null)
                {
                    _inAppDic = new InAppDictionary();
                }

                return _inAppDic;
            }
        }

        private SerializedPrefsString _subscriptionExpirationDate;
        public long SubscriptionExpirationDate
        {
            set
            {
                // Stored as a decimal string; the getter parses it back with Convert.ToInt64, so a
                // non-numeric stored value throws FormatException.
                _subscriptionExpirationDate.Value = value.ToString();
            }
            get
            {
                return System.Convert.ToInt64(_subscriptionExpirationDate.Value);
            }
        }

        private SerializedPrefsString _currentDate;
        public long CurrentDate
        {
            get
            {
                return System.Convert.ToInt64(_currentDate.Value);
            }
            set
            {
                _currentDate.Value = value.ToString();
            }
        }

        public bool IsSubscriptionActive
        {
            get
            {
                return false;
            }
        }

        protected override void OnAwake()
        {
            // The prefs wrappers are created ahead of InAppManager.Init; until OnAwake runs, the
            // date properties would dereference null.
            _subscriptionExpirationDate = new SerializedPrefsString(SubscriptionExpirationDatePrefs, "0");
            _currentDate = new SerializedPrefsString(CurrentDatePrefs, "0");
            InAppManager.Init();
        }

        public bool IsUnlockedAll
        {
            get
            {
                // Throws if the unlockAll entry is missing or is not a NonConcumableProductData.
                return ((NonConcumableProductData)InAppDic.GetObject(InAppProduct.unlockAll)).IsPurchased.Value;
            }
        }


        public static void PurchaseProduct(InAppProduct productType)
        {
            // The manager is only called from the success callback of the connection check; the
            // buy message type selects which failure message that check uses.
            InternetConnection.CheckConnection(() =>
            {
                InAppManager.PurchaseProduct(productType);
            },
            null, InternetConnection.InternetFailedMessageType.buy
            );
        }
        
        public static void RestorePurchases()
        {
            InternetConnection.CheckConnection(() =>
            {
                InAppManager.RestorePurchases();
            },
            null, InternetConnection.InternetFailedMessageType.restore
            );
        }

        public static void ProductListReceived()
        {
            if (OnProductListReceived != null)
            {
                OnProductListReceived();
            }
        }

        /// <summary>
        /// Raises OnPurchaseSuccesses after the timer bookkeeping below; the event is skipped when
        /// no one has subscribed.
        /// </summary>
        public static void PurchaseSuccesses(InAppProduct productType)
        {
            // While the stored flag is still true, the seconds since the last resume are added to
            // Timer once and the flag is cleared, so later purchases leave Timer alone; e.g.
            // resumed at 10:00:00 and buying at 10:04:10 adds 250.
            if (TimerActive.Value)
            {
                TimerActive.Value = false;
                Timer.Value += (int)(DateTime.Now - _startAppTime).TotalSeconds;
            }

            if (OnPurchaseSuccesses != null)
            {
                OnPurchaseSuccesses(productType);
            }
        }



        private static SerializedPrefsBool _timerActive;
        private static SerializedPrefsBool TimerActive
        {
            get
            {
                if (_timerActive == null)
                {
                    // Defaults to true when the key has never been written.
                    _timerActive = new SerializedPrefsBool("INAPP_TIMER_IS_ACTIVE", true);
                }

                return _timerActive;
            }
        }

        private static SerializedPrefsInt _timer;
        private static SerializedPrefsInt Timer
        {
            get
            {
                if (_timer == null)
                {
                    _timer = new SerializedPrefsInt("INAPP_TIMER_VALUE", 0);
                }

                return _timer;
            }
        }

        private static DateTime _startAppTime;

        public static void ShowConnectionToStore()
        {
            if (!_isShowedConnectionToStore)
            {
                InAppManager.ShowProgressActivity();
                _isShowedConnectionToStore = true;
                // Needs the singleton instance to exist with its overlay object assigned in the
                // inspector.
                SingletonMonoBehaviour<InAppController>.Instance._connectionToStore.SetActive(true);
            }
        }


        public static void HideConnectionToStore()
        {
            if (_isShowedConnectionToStore)
            {
                InAppManager.HideProgressActivity();
                _isShowedConnectionToStore = false;
                SingletonMonoBehaviour<InAppController>.Instance._connectionToStore.SetActive(false);
            }
        }

        public static void DebugMessage(string text)
        {
        }

        protected override void OnApplicationPause(bool status)
        {
            if (status)
            {
                // Pausing adds the seconds since the last resume to Timer; resuming only resets
                // the start time, so paused time is not counted. Example: resumed at 12:00:00,
                // paused at 12:01:30 adds 90.
                Timer.Value += (int)(DateTime.Now - _startAppTime).TotalSeconds;
            }
            else
            {
                _startAppTime = DateTime.Now;
            }
        }
    }
}
