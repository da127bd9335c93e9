/*
 * Slides a popup window between a hidden and a shown local position with DOTween. It plays a
 * random localized sound chosen by internet availability and pops the close button in late.
 */
using System;
using Com.Services;
using DG.Tweening;
using UnityEngine;

public class PopupScreenWindow : AbstractPopupScreen
{
    [SerializeField] protected Transform _window;

    [SerializeField] private Transform _closeButton;

    [SerializeField] private Vector3 _showedPos = new Vector3(0f, 0f, 0f);

    [SerializeField] private Ease _showEase = Ease.OutBack;

    /// <summary>
    /// The default hidden spot is 20.48 units below the center. Awake starts the window there, so
    /// the first show slides it in.
    /// </summary>
    [SerializeField] private Vector3 _hiddenPos = new Vector3(0f, -20.48f, 0f);

    [SerializeField] private Ease _hideEase = Ease.InBack;

    [SerializeField] private System.Collections.Generic.List<string> showWithInternetSounds;

    [SerializeField] private System.Collections.Generic.List<string> showWithoutInternetSounds;
  
    [SerializeField] bool ignoreIsPlaying = false;

    protected override void OnShow()
    {
        _window.DOLocalMove(_showedPos, 0.2f).SetEase(_showEase);

        // An empty or null list for the detected connection state plays nothing.
        InternetConnection.CheckConnection(() =>
        {
            if (!showWithInternetSounds.IsNullOrEmpty())
                SoundItemManager.PlayLocalizedSound(showWithInternetSounds.GetRandomItem(), string.Empty, null, ignoreIsPlaying);
        },
            () =>
            {
                if (!showWithoutInternetSounds.IsNullOrEmpty())
                    SoundItemManager.PlayLocalizedSound(showWithoutInternetSounds.GetRandomItem(), string.Empty, null, ignoreIsPlaying);
            }, InternetConnection.InternetFailedMessageType.none);

        if (_closeButton != null)
        {
            // The close button starts invisible and grows in over 0.5 s after a 3.5 s delay.
            _closeButton.localScale = Vector3.zero;
            _closeButton.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(3.5f);
        }
    }

    protected override void OnHide(Action callback)
    {
        // The callback runs only when the slide-out tween completes.
        _window.DOLocalMove(_hiddenPos, 0.2f).SetEase(_hideEase).OnComplete(() =>
        {
            if (callback != null)
                callback();
        });
    }

    protected override void Awake()
    {
        _window.localPosition = _hiddenPos;
    }
}
