/// <summary>
/// The two popup layouts: in a window or fullscreen.
/// </summary>
public enum PopupType
{
    Window,
    Fullscreen
}
