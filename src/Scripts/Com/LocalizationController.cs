/*
 * Picks the UI language and applies it through LanguageManager, keeping the chosen code in a
 * prefs-backed string. Start and ChangeLanguage both go through LoadLocalization. A stored code
 * wins. Otherwise the device culture is used when supported and then stored. If neither applies, a
 * fallback is tried for two system languages.
 */
using Com.Services.Statistics;
using SmartLocalization;
using UnityEngine;

namespace Assets.Scripts.Com
{
    public class LocalizationController : SingletonMonoBehaviour<LocalizationController>
    {
        #region private field

        private SerializedPrefsString StoredLanguage;
        
        #region for debug

        [SerializeField]
        private bool _useForceLang;
        [SerializeField]
        private string _localeID;
        
        #endregion

        #endregion

        #region classLifeCycles
        
        protected override void OnAwake()
        {
            // This is created before base.OnAwake, so it exists before Start or ChangeLanguage can
            // read it.
            StoredLanguage = new SerializedPrefsString("LocaliztionCode", "");
            base.OnAwake();
        }

        public void ChangeLanguage(string code)
        {
            // Storing the code first makes LoadLocalization take its stored-code branch and load
            // exactly this code.
            StoredLanguage.Value = code;
            LoadLocalization();
        }

        void Start()
        {
            LanguageManager.SetDontDestroyOnLoad();
            LoadLocalization();
        }

        #endregion

        #region private methods

        private void LoadLocalization()
        {
            LanguageManager.SetDontDestroyOnLoad();
            string storedLanguageCode = StoredLanguage.Value;

            // An empty value means no language has been chosen or detected yet.
            if (string.IsNullOrEmpty(storedLanguageCode))
            {
                SmartCultureInfo devLang = LanguageManager.Instance.GetDeviceCultureIfSupported();
                if (devLang != null)
                {
                    Debug.Log(devLang.languageCode);
                    LanguageManager.Instance.ChangeLanguage(devLang);
                    // The code of the culture that actually loaded is saved, so later launches
                    // skip device detection.
                    StoredLanguage.Value = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
                }
                else
                {
                    // When the device culture is unsupported, Ukrainian and Belarusian systems are
                    // switched to "ru". Nothing is stored in this branch, so detection runs again
                    // on every launch.
                    if (Application.systemLanguage.ToString() == "Ukrainian" || Application.systemLanguage.ToString() == "Belarusian")
                    {
                        LanguageManager.Instance.ChangeLanguage("ru");
                    } 
                    Debug.Log("Supported Lang is null");
                }
            }
            else
            {
                Debug.LogFormat("Load stored language code: {0}", storedLanguageCode);
                LanguageManager.Instance.ChangeLanguage(storedLanguageCode);
            }
        }

        #endregion
    }
}
