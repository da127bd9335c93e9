/*
 * Tap handler for the phone; the popup it shows is chosen by an int State that other quest objects
 * write.
 */
using UnityEngine;

namespace Com.Game.Level1
{
	public class QuestObjectMobilePhoneState : TapQuestObject
	{
			/// <summary>
			/// This int State hides the inherited quest State inside this class, so
			/// _phoneButton.State writes elsewhere land here.
			/// </summary>
			public int State;

    		protected override void OnAction()
    		{
        		// 1 (set by QuestObjectPhoneCharging) shows the State2 popup, and 2 (set by
        		// QuestObjectOpenPhone) shows State3; 0 or any other value shows nothing.
        		switch (State)
        		{
 					case 1:
                          PopupManager.Instance.ShowPopup(PopupId.GameLevel1MobilePhoneState2);
                          break;
					case 2:
                          PopupManager.Instance.ShowPopup(PopupId.GameLevel1MobilePhoneState3);
                          break;
				}
			}
	}
}
