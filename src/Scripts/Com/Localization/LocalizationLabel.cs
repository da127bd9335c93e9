/*
 * Writes the localized text for one key into a list of tk2d text meshes, on enable and again on
 * each language change.
 */
using System.Collections.Generic;
using System.Linq;
using SmartLocalization;
using UnityEngine;

namespace Assets.Scripts.Com
{
    public class LocalizationLabel : MonoBehaviour
    {
        [SerializeField] protected string _key;
        [SerializeField] protected List<tk2dTextMesh> _labels = new List<tk2dTextMesh>();

        void OnEnable()
        {
            LanguageManager.Instance.OnChangeLanguage += SetLabel;
            SetLabel();
        }

        void OnDisable()
        {
            if (LanguageManager.Instance != null)
                LanguageManager.Instance.OnChangeLanguage -= SetLabel;
        }

        private void Start()
        {
        }

        /// <summary>
        /// The optional parameter lets this serve both as the change-event handler and as a direct
        /// call.
        /// </summary>
        private void SetLabel(LanguageManager manager = null)
        {
            var localizedText = LanguageManager.Instance.GetTextValue(_key);

            // A missing or empty value only logs the key and leaves the labels' current text.
            if (string.IsNullOrEmpty(localizedText))
            {
                Debug.Log(string.Format("Null localization for key: {0}", _key), gameObject);
            }
            else
            { 
                _labels.ForEach(a => a.text = localizedText);
            }
        }

        /// <summary>
        /// Editor context-menu helper that replaces the list with all active tk2dTextMesh
        /// components on this object and its children.
        /// </summary>
        [ContextMenu("add all child text mesh")]
        private void AddAllChildTextMesh()
        {
            _labels = GetComponentsInChildren<tk2dTextMesh>().ToList();
        }
    }
}
