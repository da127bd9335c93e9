/*
 * Holds a dialog button's label and an optional callback; Action runs the callback, or does
 * nothing when none was given.
 */
using System;
using UnityEngine;

namespace Com
{
  public class MobileSystemDialogButton
  {
    public string ButtonLabel;
    private Action _buttonAction;

    public MobileSystemDialogButton(string buttonLabel, Action buttonAction = null)
    {
        ButtonLabel = buttonLabel;
        _buttonAction = buttonAction;
    }

    public void Action()
    {
      if (_buttonAction != null)
        _buttonAction();
    }
  }
}
