/*
 * Each time this object is enabled, it sets its label to a localized connecting-to-store message
 * that has the fixed store name formatted into it.
 */
using SmartLocalization;
using UnityEngine;

namespace Store
{
    public class InAppStoreLabel : MonoBehaviour
    {
        [SerializeField] private tk2dTextMesh _label;

        private string StoreName
        {
            get
            {
                return "Google Play";
            }
        }

        void OnEnable()
        {
            _label.text = string.Format(LanguageManager.Instance.GetTextValue("InApps.ConnectionToStore"), StoreName);
        }
    }
}
