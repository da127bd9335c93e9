/*
 * Window popup that relies entirely on PopupScreenWindow for showing and hiding.
 */
using SmartLocalization;
using UnityEngine;

public class NewYearPopupManager : PopupScreenWindow
{
}
