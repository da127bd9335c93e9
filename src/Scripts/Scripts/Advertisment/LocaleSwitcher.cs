/*
 * On Awake, keeps the SmartLocalization language manager alive across scene loads and switches it
 * to the system language when that language is supported.
 */
using UnityEngine;
using SmartLocalization;

namespace Com.Localization.Tests
{
    public class LocaleSwitcher : MonoBehaviour
    {
        [SerializeField]
        private string _language = "ru";

        void Awake()
        {
            LanguageManager.SetDontDestroyOnLoad();
            //Попробуем определить язык, заданный системой:
            string systemLanguage = LanguageManager.Instance.GetSupportedSystemLanguageCode();
            //Теперь установим язык
            SetCustomLanguage(systemLanguage);
        }


        private void SetCustomLanguage(string language)
        {
            SmartCultureInfo cultureInfo = LanguageManager.Instance.GetCultureInfo(language);
            // A null culture means the code is not known to the manager, so the current language
            // is kept.
            if (cultureInfo == null)
            {
                return;
            }
            LanguageManager.Instance.ChangeLanguage(language);
        }
    }
}
