/*
 * Device part bound to one achievement. It shows the achievement as received, ready to claim or
 * not received, and counts as unlocked once it is received. Clicking it opens the achievement info
 * popup. If the received state changed while the popup was open, the reward is paid in premium
 * currency, the visuals refresh, and the shared unlock event tells the other parts to refresh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Device
{
    public class AchievementDevicePart : AbstractDevicePart
    {
        [SerializeField]
        private AchievementId _achievement;

        [SerializeField]
        private tk2dSprite _achievementSpriteBg;

        [SerializeField]
        private tk2dSprite _achievementSpritePreview;

        [SerializeField]
        private GameObject _achieveToReceive;

        [SerializeField]
        private GameObject _acieveRays;

        [SerializeField]
        private List<GameObject> _stars = new List<GameObject>();


        /// <summary>
        /// Sprite id set in the editor and restored once the achievement is received. The
        /// not-received look uses sprite 0 instead.
        /// </summary>
        private int _cachedBgSpriteId;

        private Achivements.BaseAchievement _achievementData;

        /// <summary>
        /// Received flag saved when the popup opens and compared when it closes.
        /// </summary>
        private bool _cachedAchievementState;

        /// <summary>
        /// Reads the data fetched in Awake, so it is valid only after Awake. Writes are ignored.
        /// </summary>
        public override bool IsUnlocked
        {
            get
            {
                return _achievementData.IsRecived;
            }
            set
            {
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            AchievementDictionary.OnAchievementReadyToRieceved += CheckAchievement;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            AchievementDictionary.OnAchievementReadyToRieceved -= CheckAchievement;
        }

        protected override void Awake()
        {
            base.Awake();
            _achievementData = AchievementDictionary.GetAchivement(_achievement);
            _cachedBgSpriteId = _achievementSpriteBg.spriteId;
        }

        private void Start()
        {
            RefreshState();
        }

        private void CheckAchievement(Achivements.BaseAchievement achievement)
        {
            // The event is static and shared by all parts, so only this part's own achievement
            // triggers a refresh.
            if (achievement.Achievement == _achievement)
            {
                RefreshState();
            }
        }

        private void RefreshState()
        {
            if (_achievementData.IsRecived)
            {
                SetRecivedState();
            }
            else if (_achievementData.IsReadyToRecive)
            {
                SetReadyToReciveState();
            }
            else
            {
                SetNotRecievedState();
            }
        }

        private void SetRecivedState()
        {
            StopAchieveAnimation();
            _achievementSpriteBg.SetSprite(_cachedBgSpriteId);
            _achievementSpritePreview.SetAlpha(1);   
        }

        private void SetReadyToReciveState()
        {
            // Starts from the not-received look, whose stop call cancels running tweens, so
            // repeated refreshes do not stack animations.
            SetNotRecievedState();
            _achieveToReceive.SetActive(true);
            // Pulses to 105% scale over 0.8 seconds each way and loops forever. The z scale is
            // kept.
            LeanTween.scale(gameObject, new Vector3(1.05f, 1.05f, gameObject.transform.localScale.z), 0.8f).setLoopPingPong(-1);
            LeanTween.rotateAroundLocal(_acieveRays, Vector3.forward, 360, 10).setRepeat(-1);
            // Each star gets its own random period of 3 to 6 seconds per full turn.
            _stars.ForEach(a => LeanTween.rotateAroundLocal(a, Vector3.forward, 360, UnityEngine.Random.Range(3f, 6f)).setRepeat(-1));
        }

        private void SetNotRecievedState()
        {
            StopAchieveAnimation();
            _achievementSpriteBg.SetSprite(0);
            _achievementSpritePreview.SetAlpha(0);
        }

        private void StopAchieveAnimation()
        {
            LeanTween.cancel(gameObject);
            // Cancelling leaves the pulse wherever it stopped, so x and y scale are reset to 1.
            gameObject.transform.localScale = new Vector3(1f, 1f, gameObject.transform.localScale.z);
            LeanTween.cancel(_acieveRays);
            _stars.ForEach(a => LeanTween.cancel(a));
            _achieveToReceive.SetActive(false);
        }

        protected override void ButtonAction()
        {
            // Subscribed here and removed only when this popup id closes, so other popups do not
            // end the wait.
            PopupManager.OnPopupHide += PopupClosed;
            _cachedAchievementState = _achievementData.IsRecived;
            AchievementInfoPopupManager.Achievement = _achievementData.Achievement;
            SingletonMonoBehaviour<PopupManager>.Instance.ShowPopup(PopupId.CommonAchievementInfo);
        }

        private void PopupClosed(PopupId popupId)
        {
            if (popupId == PopupId.CommonAchievementInfo)
            {
                PopupManager.OnPopupHide -= PopupClosed;
                if (_cachedAchievementState != _achievementData.IsRecived)
                {
                    // Passes this part's transform and the transform of the object tagged
                    // CurrencyVeiw along with the reward.
                    SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(_achievementData.RewardOnComplete, transform, GameObject.FindGameObjectWithTag("CurrencyVeiw").transform);
                    RefreshState();
                    // Raised after the refresh, so the parts listening to the unlock event see
                    // this part as unlocked.
                    PartUnlockedEvent();
                }
            }
        }
    }
}
