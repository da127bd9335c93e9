/*
 * Sets every listed tk2d sprite to the sprite name stored as the localized text of one key, on
 * enable and on each language change.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationSprite : MonoBehaviour
{
    [SerializeField] protected string _key;
    [SerializeField] protected List<tk2dSprite> _sprites = new List<tk2dSprite>();

    void OnEnable()
    {
        SmartLocalization.LanguageManager.Instance.OnChangeLanguage += SetSprite;
        SetSprite(null);
    }

    void OnDisable()
    {
        if (SmartLocalization.LanguageManager.Instance != null)
            SmartLocalization.LanguageManager.Instance.OnChangeLanguage -= SetSprite;
    }

    /// <summary>
    /// Virtual so subclasses can change how the name is applied; the argument is unused.
    /// </summary>
    protected virtual void SetSprite(SmartLocalization.LanguageManager manager)
    {
        var spriteName = SmartLocalization.LanguageManager.Instance.GetTextValue(_key);

        _sprites.ForEach(a => a.SetSprite(spriteName));
    }
}
