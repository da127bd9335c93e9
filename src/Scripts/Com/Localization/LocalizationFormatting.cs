/*
 * Sets this object's local scale from the entry matching the loaded language, once in Awake; later
 * language changes do not rescale it.
 */
using UnityEngine;

namespace Com.Localization
{
    public class LocalizationFormatting : MonoBehaviour
    {
        [SerializeField]
        private FormatData[] _data;
        
        void Awake()
        {
            foreach (var data in _data)
            {
                if (data.languageCode != SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode)
                    continue;
                
                // No break, so if several entries match, the last one's size wins; no match leaves
                // the scale as it is.
                transform.localScale = data.size;
            }
        }
        
        [System.Serializable]
        private struct FormatData
        {
            public string languageCode;
            public Vector3 size;
        }
    }
}
