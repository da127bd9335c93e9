/*
 * Fullscreen popup that only fades its background sprite. Awake makes the sprite transparent at
 * once, and showing fades it in over _showHideTime. Hiding fades it out and waits the same time
 * before running the callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class PopupScreenFullscreen : AbstractPopupScreen
{
    [SerializeField] protected tk2dSprite _mainBG;

    [SerializeField] protected float _showHideTime = 0.2f;

    protected override void Awake()
    {
        _mainBG.SetAlpha(0f, 0f);
    }

    protected override void OnShow()
    {
        StartCoroutine(OnShowCoroutine());
    }

    protected override void OnHide(Action callback)
    {
        StartCoroutine(OnHideCoroutine(callback));
    }

    protected virtual IEnumerator OnShowCoroutine()
    {
        _mainBG.SetAlpha(1f, _showHideTime);

        yield break;
    }

    protected virtual IEnumerator OnHideCoroutine(Action callback)
    {
        _mainBG.SetAlpha(0f, _showHideTime);

        yield return new WaitForSeconds(_showHideTime);

        if (callback != null)
            callback();
    }
}
