/*
 * Window popup that uses PopupScreenWindow's show, hide and sound behaviour unchanged.
 */
using UnityEngine;

public class BuyAllAndroidPopupManager : PopupScreenWindow
{
}
