/*
 * Base for popup screens. Show flags the screen as shown, fetches its PopupData from
 * PopupManager's dictionary, points every anchor at the popups camera and then calls OnShow. Hide
 * clears the flag first and leaves running the callback to OnHide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractPopupScreen : BaseMonoBehaviour
{
    [SerializeField] private List<tk2dCameraAnchor> _anchors = new List<tk2dCameraAnchor>();

    public PopupData PopuData { get; private set; }

    public Camera PopupsCamera { get; private set; }

    public bool IsShown { get; private set; }

    public void Show(PopupId popupId, Camera popupsCamera)
    {
        IsShown = true;

        PopuData = PopupManager.Instance.PopupDictionary.GetObject(popupId);

        PopupsCamera = popupsCamera;

        _anchors.ForEach(a => a.AnchorCamera = PopupsCamera);

        OnShow();
    }

    public void Hide(Action callback)
    {
        IsShown = false;

        OnHide(callback);
    }

    protected abstract void OnShow();

    protected abstract void OnHide(Action callback);
}
