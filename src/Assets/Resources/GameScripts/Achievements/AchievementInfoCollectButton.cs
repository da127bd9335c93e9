/*
 * Drives the collect button in the achievement info popup. SetState stores the achievement and
 * picks the button sprite. A tap then plays a sound, and for an achievement that is ready but not
 * yet received it asks the popup manager to hand out the reward; taps on a received achievement do
 * nothing.
 */
using UnityEngine;
using Com.Game.Serialization;
using System.Collections.Generic;

namespace Com.Achivements
{
	public class AchievementInfoCollectButton : AbstractButton
	{
		[SerializeField] tk2dTextMesh _label;
		[SerializeField] tk2dBaseSprite _collectButton;
		[SerializeField] Collider _collectButtonCollider;

		[SerializeField] AchievementInfoPopupManager _popupManager;

		BaseAchievement _achievementData;

		public void SetState(BaseAchievement achievementData, string text)
		{
			_achievementData = achievementData;
			_label.text = text;
			// Sprite 13 is used only when the achievement is not yet received and is ready; both
			// other cases share sprite 15.
			_collectButton.SetSprite(_achievementData.IsRecived == false && _achievementData.IsReadyToRecive == true ? 13 : 15);
			_collectButtonCollider.enabled = true;
		}

		protected override void ButtonAction()
		{
			// SetState must run before any tap, since _achievementData is read here without a
			// check.
			if(_achievementData.IsRecived == false)
			{
				if(_achievementData.IsReadyToRecive == false)
				{
					SoundItemManager.PlayLocalizedSound("Sounds.Popups.AchieventInfo.TapOnLockedCollectButton", string.Empty);
				}
				else
				{
					SoundItemManager.PlayLocalizedSound(new List<string>()
					                                    {
						"Sounds.Popups.AchieventInfo.GetReward_01",
						"Sounds.Popups.AchieventInfo.GetReward_02"
					}.GetRandomItem(), string.Empty);

					_popupManager.ReciveAchive();
				}
			}
		}
	}
}
