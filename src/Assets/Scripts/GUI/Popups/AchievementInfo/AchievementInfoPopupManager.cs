/*
 * Fills an achievement info popup for the achievement set in the static Achievement field. Start
 * looks the record up, places its preview prefab under the preview wrapper, and fills the
 * localized title, description and reward text. It also plays the unlocked or locked sound and
 * sets up the collect button. ReciveAchive marks the record received, refreshes the button and
 * asks PopupManager to close the top popup.
 */
using System.Linq;
using Com.Achivements;
using SmartLocalization;
using UnityEngine;

namespace Com
{
    public class AchievementInfoPopupManager : PopupScreenWindow
    {
        /// <summary>
        /// Static, so whoever opens the popup sets it before instantiating the prefab; Start reads
        /// it once.
        /// </summary>
        public static AchievementId Achievement;

        [SerializeField] private Transform _achievementPreviewWp;
        [SerializeField] private tk2dTextMesh _achievementTitleLabel;
        [SerializeField] private tk2dTextMesh _achievementDescriptoionLabel;
        [SerializeField] private tk2dTextMesh _achievementRewardLabel;
        [SerializeField] private AchievementInfoCollectButton _collectButton;

        private BaseAchievement _achievementData;

        private void Start()
        {
            // When the lookup returns null, all setup is skipped and the labels and button keep
            // their prefab state.
            _achievementData = AchievementDictionary.GetAchivement(Achievement);

            if (_achievementData != null)
            {
                var preview = Instantiate(Resources.Load(_achievementData.PreviewResourcesPath)) as GameObject;
                preview.transform.parent = _achievementPreviewWp;
                preview.transform.localPosition = Vector3.zero;
                preview.transform.localScale = Vector3.one;

                // Every transform in the preview hierarchy, the root included, is moved to layer
                // 13.
                preview.GetComponentsInChildren<Transform>().ToList().ForEach(a => a.gameObject.layer = 13);

                _achievementTitleLabel.text = LanguageManager.Instance.GetTextValue(_achievementData.TitleLocalizationKey);
                _achievementDescriptoionLabel.text = LanguageManager.Instance.GetTextValue(_achievementData.DescriptionLocalizationKey);
                _achievementRewardLabel.text = _achievementData.RewardOnComplete.ToString();

                // A sound plays only for achievements not yet received, picked by whether the
                // reward is ready to collect.
                if (_achievementData.IsRecived == false)
                {
                    if (_achievementData.IsReadyToRecive)
                        SoundItemManager.PlayLocalizedSound(_achievementData.UnlockedSoundID);
                    else
                        SoundItemManager.PlayLocalizedSound(_achievementData.LockedSoundID);
                }

                RefreshCollectButton();
            }
        }

        private void RefreshCollectButton()
        {
            // Both branches pass the same record; only the localized caption differs between
            // received and not received.
            if (_achievementData.IsRecived)
                _collectButton.SetState(_achievementData,
                    LanguageManager.Instance.GetTextValue("CommonPopups.Achievement.GatherDone"));
            else
                _collectButton.SetState(_achievementData,
                    LanguageManager.Instance.GetTextValue("CommonPopups.Achievement.Gather"));
        }

        public void ReciveAchive()
        {
            _achievementData.IsRecived = true;
            RefreshCollectButton();
            PopupManager.Instance.HidePopup();
        }
    }
}
