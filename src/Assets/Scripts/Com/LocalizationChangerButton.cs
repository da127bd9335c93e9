/*
 * A language button: tapping it logs a settings event and asks LocalizationController to switch to
 * this button's language, while it keeps an on and an off object showing whether that language is
 * the one loaded.
 */
using Assets.Scripts.Com;
using Com;
using Com.Services.Statistics;
using SmartLocalization;
using UnityEngine;

public class LocalizationChangerButton : AbstractButton
{
    #region private field
    
    [SerializeField] private LocalizationCode localizationCode;
    [SerializeField] private GameObject onState;
    [SerializeField] private GameObject offState;

    #endregion
    
    #region private methods

    /// <summary>
    /// The enum member's name is passed as the language code, so localizationCode ru requests "ru".
    /// </summary>
    protected override void ButtonAction()
    {
        SingletonMonoBehaviour<StatisticController>.Instance.LogEvent("Settings", "tap_language", string.Empty, 0);
        SingletonMonoBehaviour<LocalizationController>.Instance.ChangeLanguage(localizationCode.ToString());
    }

    /// <summary>
    /// Ignores its argument and reads LanguageManager.Instance; SetActive is only called when the
    /// wanted state differs from the current one.
    /// </summary>
    private void OnLoaclizationChange(LanguageManager manager)
    {
        if (onState != null && onState.activeSelf != (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == localizationCode.ToString()))
            onState.SetActive(LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == localizationCode.ToString());

        if (offState != null && offState.activeSelf != (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode != localizationCode.ToString()))
            offState.SetActive(LanguageManager.Instance.CurrentlyLoadedCulture.languageCode != localizationCode.ToString());
    }
    
    #endregion
    
    #region classLifeCycles
    
    protected override void OnEnable()
    {
        LanguageManager.Instance.OnChangeLanguage += OnLoaclizationChange;
        // Sync the on/off objects right away so they are correct before any change event fires.
        OnLoaclizationChange(null);
    
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        if (LanguageManager.Instance != null)
        {
            LanguageManager.Instance.OnChangeLanguage -= OnLoaclizationChange;
        }

        base.OnDisable();
    }
    
    #endregion

    #region private classes, structs, enums

    private enum LocalizationCode
    {
        ru,
        en
    }
    
    #endregion
}
