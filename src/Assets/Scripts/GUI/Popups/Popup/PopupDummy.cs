/*
 * Fades a popup backdrop sprite in and out and toggles its blocking collider for PopupManager.
 * Keeping the running tween in twener lets Show and Hide kill an unfinished fade before starting
 * another.
 */
using DG.Tweening;
using UnityEngine;

public sealed class PopupDummy : BaseMonoBehaviour
{
    [SerializeField] private tk2dSprite _dummySprite;

    [SerializeField] private Collider _collider;

    private Tween twener;

    public void Show()
    {
        UnityEngine.Debug.Log("Show");
        if (twener != null && twener.IsPlaying())
        {
            UnityEngine.Debug.Log("KillTweener");
            twener.Kill();
        }

        // Fades toward 0.7 alpha over 0.2 and stores the tween so a later Hide can cut it short.
        twener = _dummySprite.SetAlpha(0.7f, 0.2f);
    }

    public void Hide(float time = 0f)
    {
        if (twener != null && twener.IsPlaying())
            twener.Kill();
        // With time zero or less, alpha is set through a zero-duration call that is not stored.
        if (time > 0f)
        {
            twener = _dummySprite.SetAlpha(0f, time);
        }
        else
            _dummySprite.SetAlpha(0f, 0f);
    }

    public void SetBlockColliderState(bool state)
    {
        _collider.enabled = state;
    }
}
