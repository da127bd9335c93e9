/*
 * Switches GameObjects on and off per language: each entry enables its enableObjects and disables
 * its disableObjects when its code matches the loaded language, and does the reverse otherwise. It
 * runs on enable and on every language change.
 */
using UnityEngine;

namespace Com.Localization
{
    public class LocalizationObjectSwapper : MonoBehaviour
    {
        [SerializeField] private SwapperData[] _data;

        void OnEnable()
        {
            SmartLocalization.LanguageManager.Instance.OnChangeLanguage += OnLocalizationChange;
            SwapObjects();
        }

        void OnDisable()
        {
            if (SmartLocalization.LanguageManager.Instance != null)
                SmartLocalization.LanguageManager.Instance.OnChangeLanguage -= OnLocalizationChange;
        }

        private void OnLocalizationChange(SmartLocalization.LanguageManager manager)
        {
            SwapObjects();
        }   

        private void SwapObjects()
        {
            // Entries apply in array order, so an object in two entries ends with the later
            // entry's state; e.g. with en loaded, an object in both ru's and en's enableObjects is
            // turned off by ru, then on by en.
            foreach (var data in _data)
            {
                if (data.languageCode != SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode)
                {
                    data.Deactiate();  
                }
                else
                {
                    data.Activate();
                }
            }
        }

        [System.Serializable]
        struct SwapperData
        {
            public string languageCode;
            public GameObject[] enableObjects;
            public GameObject[] disableObjects;

            public void Activate()
            {
                SetObjectsState(enableObjects, true);
                SetObjectsState(disableObjects, false);
            }

            /// <summary>
            /// Inverse of Activate, applied to every entry whose language is not loaded.
            /// </summary>
            public void Deactiate()
            {
                SetObjectsState(enableObjects, false);
                SetObjectsState(disableObjects, true);
            }

            public void SetObjectsState(GameObject[] objects, bool state)
            {
                foreach (var obj in objects)
                {
                    obj.SetActive(state);
                }
            }
        }
    }
}
