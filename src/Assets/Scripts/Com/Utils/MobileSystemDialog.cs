/*
 * Shows a native Android alert with one or two buttons and runs the matching button's Action when
 * it closes. Show rejects a null or empty button list, builds a MobileNativeMessage for one button
 * or a MobileNativeDialog for two, and logs an error for more; on other platforms it does nothing.
 * Each close handler unsubscribes itself before it runs the action.
 */
using Com;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MobileSystemDialog
{
  private string _titleText;
  private string _bodyText;
  private List<MobileSystemDialogButton> _buttons = new List<MobileSystemDialogButton>();

  private MobileNativeMessage _message;
  private MobileNativeDialog _dialog;

  public MobileSystemDialog(string titleText, string bodyText, List<MobileSystemDialogButton> buttons)
  {
    _titleText = titleText;
    _bodyText = bodyText;
    _buttons = buttons;
  }

  public void Show()
  {
    if(_buttons == null || _buttons.Count == 0)
    {
      Debug.LogError("MobileSystemDialog _buttons.Count = 0");
      return;
    }

    if ( Application.platform == RuntimePlatform.Android)
    {
      switch (_buttons.Count)
      {
        case 1:
          _message = new MobileNativeMessage(_titleText, _bodyText);
          _message.OnComplete += OnMessageClose;
          break;
        case 2:
          _dialog = new MobileNativeDialog(_titleText, _bodyText);
          _dialog.OnComplete += OnDialogClose;
          break;
        default:
          Debug.LogError("Android MobileSystemDialog does not support _buttons.Count>2");
          return;
      }
    }
  }

  private void OnMessageClose()
  {
    _message.OnComplete -= OnMessageClose;

    if (_buttons[0] != null)
      _buttons[0].Action();
  }

  private void OnDialogClose(MNDialogResult result)
  {
    _dialog.OnComplete -= OnDialogClose;

    // YES runs the first button and NO the second; any other result runs none.
    switch (result)
    {
      case MNDialogResult.YES:
        if (_buttons[0] != null)
          _buttons[0].Action();
        break;
      case MNDialogResult.NO:
        if (_buttons[1] != null)
          _buttons[1].Action();
        break;
    }
  }
}
