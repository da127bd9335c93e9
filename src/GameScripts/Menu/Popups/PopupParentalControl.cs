/*
 * Parental gate popup. Each showing picks three distinct buttons at random and writes their
 * localized names, separated by commas, as the question. Taps are collected as indices into
 * _buttons. After three taps a matching sequence marks the gate passed and hides the popup, while
 * a wrong one draws a new question. On hide, the static callbacks registered through SetAction run
 * for pass or fail.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class PopupParentalControl : PopupScreenWindow 
{
    [SerializeField] tk2dTextMesh _questionLabel;
    [SerializeField] List<tk2dUIItem> _buttons = new List<tk2dUIItem>();

    /// <summary>
    /// Both lists hold indices into _buttons; the question text key uses the index, e.g. 2 reads
    /// "CommonPopups.ParentalControl.2".
    /// </summary>
    List<int> _answer = new List<int>();
    List<int> _answerUser = new List<int>();

    private static Action onPassed;
    private static Action onFailed;

    private bool parentalControlPassed;

    #region Life cycle
    void OnEnable()
    {
        _buttons.ForEach(obj => obj.OnClickUIItem += InputNumber);
    }

    void OnDisable()
    {
        _buttons.ForEach(obj => obj.OnClickUIItem -= InputNumber);
    }
    #endregion

    public static void SetAction(Action onParentalControlPassed, Action onParentalControlFailed = null)
    {
        onPassed = onParentalControlPassed;
        onFailed = onParentalControlFailed;
    }

    #region Logic
    protected override void OnShow()
    {
        GetNewQuestion();

        base.OnShow();
    }

    protected override void OnHide(Action callback)
    {
        // onPassed stays set after it runs, while onFailed is cleared after one use.
        if(parentalControlPassed && onPassed != null)
        {
            PopupManager.Instance.ResetPreLastPopup();
            onPassed();
        }

        if(!parentalControlPassed && onFailed != null)
        {
            onFailed();
            onFailed = null;
        }

        base.OnHide(callback);
    }

    void GetNewQuestion()
    {
        // Removing from a copy keeps the three picks distinct without changing _buttons, whose
        // order defines the indices.
        List<tk2dUIItem> cachedButtons = new List<tk2dUIItem>(_buttons);

        _answer.Clear();
        _answerUser.Clear();

        string question = string.Empty;

        for(int i = 0; i < 3; i++)
        {
            if(question.Length > 0)
                question += ", ";

			tk2dUIItem buttonData = cachedButtons.RemoveRandomItem();

			_answer.Add(_buttons.FindIndex(obj => obj == buttonData));
			question += SmartLocalization.LanguageManager.Instance.GetTextValue("CommonPopups.ParentalControl." + _answer.Last().ToString());
		}
		
		_questionLabel.text = question;
	}

	public void InputNumber(tk2dUIItem pressedButton)
	{
		_answerUser.Add(_buttons.FindIndex(obj => obj == pressedButton));
	
		// A question of indices 4, 0, 7 needs taps in exactly that order.
		if(_answerUser.Count == 3)
		{
			if(CompareAnwers())
			{
				parentalControlPassed = true;
				PopupManager.Instance.HidePopup();
			}
			
			else
			{
				GetNewQuestion();
			}
		}
	}
	
	bool CompareAnwers()
	{
		int i = 0;
		foreach(int id in _answer)
		{
			if(id != _answerUser[i++])
				return false;
		}

		return true;
	}
	#endregion
}
