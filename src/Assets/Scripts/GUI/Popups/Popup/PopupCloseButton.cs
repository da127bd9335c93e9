/// <summary>
/// Closes the current popup through PopupManager. The enable hooks only forward to the base, and
/// BackButtonAction runs the same close.
/// </summary>
public class PopupCloseButton : AbstractButton
{
    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void ButtonAction()
    {
        PopupManager.Instance.HidePopup();
    }

    private void BackButtonAction()
    {
        ButtonAction();
    }
}
