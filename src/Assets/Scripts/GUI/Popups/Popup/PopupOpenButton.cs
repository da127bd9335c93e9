/*
 * Opens the popup whose PopupId is set in the inspector.
 */
using UnityEngine;

public class PopupOpenButton : AbstractButton
{
    [SerializeField] private PopupId _popupId;

    protected override void ButtonAction()
    {
        PopupManager.Instance.ShowPopup(_popupId);
    }
}
