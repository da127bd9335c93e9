/// <summary>
/// Window popup that adds nothing to PopupScreenWindow's slide and sound behaviour.
/// </summary>
public class AnotherAppsPopupManager : PopupScreenWindow
{
}
