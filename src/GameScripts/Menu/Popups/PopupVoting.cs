/*
 * Runs a rating popup. Tapping a star records a 1-based rating and fills that many star images. A
 * rating of three or fewer shrinks the stars to reveal a feedback field with send and cancel
 * buttons. Four or more checks the connection and opens the app's market link. Sending feedback
 * also checks the connection, then builds a mail subject and body from localized text, version,
 * language, device and time. Both paths clear RateController's voting flag and hide the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using System;
using Com.Services;
using Com.Services.Statistics;

public class PopupVoting : PopupScreenWindow 
{
	[SerializeField] Transform cancelButton;
	[SerializeField] Transform sendButton;
	[SerializeField] Transform sendButtonDisabled;
	[SerializeField] tk2dUITextInput input;

	[SerializeField] List<GameObject> filledStars;
	[SerializeField] List<tk2dUIItem> stars;

	private const string FeedbackEmailAdress = "feedback@studio.example";
	private const string SubjectFormat = "[Vote feedback] \"{0}\", version {1} ({2})";
	private const string BodyFormat = "{0} \n\n\n ________________________________ \n {1} \n\n {2} {3} {4} \n\n Time: {5}";

	/// <summary>
	/// Static and one-shot: OnDisable runs it once and clears it, so SetDestroyAction must be
	/// called again for each showing.
	/// </summary>
	private static Action onDestroy;
	private int starsCount;
	private static Action<GameObject> agr;

	public static void SetDestroyAction(Action newOnDestroyAction)
	{
		onDestroy = newOnDestroyAction;
	}

	#region Life cycle

	protected override void OnHide(Action callback)
	{
		StatisticController.Instance.LogEvent("Vote", "close_window");

		base.OnHide(callback);
	}
	
	protected override void OnShow()
	{
		StatisticController.Instance.LogEvent("Vote", "open_window");

		base.OnShow();
	}

	void OnVotingTextChanged(tk2dUITextInput inputChanged)
	{
		// Keeps one send button visible, the disabled one while the text is empty and the live one
		// otherwise, calling SetActive only when the state changes.
		if(sendButtonDisabled.gameObject.activeSelf != string.IsNullOrEmpty(input.Text))
			sendButtonDisabled.gameObject.SetActive(string.IsNullOrEmpty(input.Text));
		if(sendButton.gameObject.activeSelf != !(string.IsNullOrEmpty(input.Text)))
			sendButton.gameObject.SetActive(!string.IsNullOrEmpty(input.Text));
	}
	#endregion

	void SendButtonPressed()
	{
		StatisticController.Instance.LogEvent("Vote", "tap_send_button");

		InternetConnection.CheckConnection(OpenMail);
	}

	void OpenMail()
	{
		OpenMailTemplate(ComposeSubject(), ComposeBody());

		RateController.Instance.IsVotingAvailibale.Value = false;
		PopupManager.Instance.HidePopup();
	}

	void StarPressed(tk2dUIItem item)
	{
		// For example, tapping the third star gives 3; an item not in the list gives IndexOf -1,
		// hence 0.
		starsCount = stars.IndexOf(item) + 1;
		StatisticController.Instance.LogEvent("Vote", string.Format("tap_{0}_smile", starsCount));

		// Rating 2 activates filledStars[0] and [1] and deactivates the rest.
		for(int i = 0; i < filledStars.Count; i++)
		{
			if(filledStars[i].activeSelf != (i < starsCount))
				filledStars[i].SetActive(i < starsCount);
		}

		if(starsCount <= 3)
		{
			stars.ForEach(star => 
			              {
				// Only the last star's 0.5 s shrink reveals the feedback controls, once it
				// completes.
				if(stars.Last() == star)
				{
					star.transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
					                                                       {
						sendButtonDisabled.gameObject.SetActive(true);
						cancelButton.gameObject.SetActive(true);
						sendButtonDisabled.DOScale(Vector3.one, 0.5f);
						cancelButton.DOScale(Vector3.one, 0.5f);
						input.transform.DOScale(Vector3.one, 0.5f);
					});

				}
				else
				{
					star.transform.DOScale(Vector3.zero, 0.5f);
				}
			});
		}
		else
		{
			InternetConnection.CheckConnection(() => 
			                                  {
				// Invoke finds the method by name, so renaming VotingTransition breaks this
				// delayed call.
				Invoke("VotingTransition", 0.2f);
			});
		}
	}

	void VotingTransition()
	{
		Application.OpenURL("market://details?id=com.example.app");

		RateController.Instance.IsVotingAvailibale.Value = false;
		PopupManager.Instance.HidePopup();
	}

	void OpenMailTemplate(string subject, string body)
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			Debug.Log("Feedback button clicked");
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			// EscapeURL encodes spaces as '+', and these become %20 so the mail app shows real
			// spaces; a typed '+' is already %2B and unaffected.
			Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", FeedbackEmailAdress, WWW.EscapeURL(subject).Replace("+", "%20"), WWW.EscapeURL(body).Replace("+", "%20")));
		}
	}
	
	string ComposeSubject()
	{
		return string.Format(
			SubjectFormat,
			SmartLocalization.LanguageManager.Instance.GetTextValue("Popup.RateUs.Feedback.AppName"),
			Application.version,
			SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode
			);
	}
	
	string ComposeBody()
	{
		// The arguments fill BodyFormat in order: the typed text, a localized string, device
		// model, OS, system language, then local time with its UTC offset.
		return string.Format(
			BodyFormat,
			input.Text,
			SmartLocalization.LanguageManager.Instance.GetTextValue("Popup.RateUs.Feedback.DoNotDelete"),
			GetDeviceModel(),
			GetOsVersion(),
			Application.systemLanguage.ToString(),
			System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss UTCz")
			);
	}
	
	string GetDeviceModel()
	{
		return SystemInfo.deviceModel;
	}
	
	string GetOsVersion()
	{
		return SystemInfo.operatingSystem;
	}

	#region Life cycle
	protected override void OnEnable()
	{
		base.OnEnable();

		// Each enable resets the popup to the star choice by zero-scaling the feedback controls
		// and clearing filled stars.
		input.transform.localScale = Vector3.zero;
		sendButtonDisabled.localScale = Vector3.zero;
		cancelButton.localScale = Vector3.zero;

		filledStars.ForEach(star => star.SetActive(false));
		sendButton.gameObject.SetActive(false);

		// Each subscription is removed in OnDisable, so repeated enable cycles don't stack
		// duplicate handlers.
		input.OnTextChange += OnVotingTextChanged;
		stars.ForEach(star => star.OnClickUIItem += StarPressed);
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		input.OnTextChange -= OnVotingTextChanged;
		stars.ForEach(star => star.OnClickUIItem -= StarPressed);

		if(onDestroy != null)
		{
			onDestroy();
			onDestroy = null;
		}
	}
	#endregion
}
