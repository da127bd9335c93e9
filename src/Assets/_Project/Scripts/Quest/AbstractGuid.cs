/*
 * Base for a guide that shows a localized phrase in its text mesh while the voice with the same
 * key plays under tag guide. When the voice ends, the text is cleared and _isShowed is reset.
 */
using UnityEngine;

namespace Com.Game
{
    public abstract class AbstractGuid : MonoBehaviour
    {
        [SerializeField]
        protected tk2dTextMesh _guidTextMesh;

        protected bool _isShowed;

        public virtual void ShowGuidPhrase(string key)
        {
            _isShowed = true;
            SetGuidText(SmartLocalization.LanguageManager.Instance.GetTextValue(key));
            // If the clip is missing or a localized sound is already playing, no voice starts, so
            // this callback never runs and the text stays.
            SoundItemManager.PlayLocalizedSound(key, "guide", () =>
            {
                _isShowed = false;
                ClearGuidPhrase();
            });
        }

        public virtual void ClearGuidPhrase()
        {
            SetGuidText(string.Empty);
        }

        protected void SetGuidText(string text)
        {
            _guidTextMesh.text = text;
        }
    }
}
