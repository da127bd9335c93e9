/*
 * Shows a completion popup with the static bolt count, plays the completion sounds and enables the
 * close button after a delay. When the popup is destroyed it raises the completed-painting
 * counters on the rate and push controllers. It then shows a rating popup, a push-request popup,
 * or loads the level-choice menu directly. With either popup, the menu load is deferred to that
 * popup's destroy action.
 */
using UnityEngine;
using SmartLocalization;

namespace Com.GameWFF {
	public class WFFDonePopupManager : PopupScreenWindow {
		public static int BoltCount = 0;
		
		[SerializeField]
		private tk2dTextMesh _boltCountLabel;
		[SerializeField]
		private Collider _closeButtonCollider;

		private bool _isClosed = false;

		private void Start() {
			// BoltCount must be set before Start runs; for example, BoltCount 12 shows "+12".
			_boltCountLabel.text = string.Format("+{0}", BoltCount.ToString());
			// The extra sound plays only when the loaded culture's language code is "ru".
			if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ru") {
				SoundItemManager.PlaySound("DefaultTydysh", string.Empty, null);
			}
			SoundItemManager.PlaySound("DefaultQuestComplete", string.Empty, null);
			// The close collider is enabled by this delayed call 1.3 seconds later.
			Invoke("PlaySecondSound", 1.3f);

			Invoke("BackToMenuChoose", 5);

		}

		private void PlaySecondSound() {
			_closeButtonCollider.enabled = true;
		}

		protected override void OnDestroy() {
			// The counters are raised before the checks below, so those checks run after this
			// completion is counted.
			SingletonMonoBehaviour<RateController>.Instance.CountCompletePaintings.Value++;
			SingletonMonoBehaviour<PushController>.Instance.CountCompletePaintings.Value++;
			// Rating has priority over the push request, and at most one popup is shown.
			if (SingletonMonoBehaviour<RateController>.Instance.IsReadyToVote) {
				Debug.Log("Vote");
				SingletonMonoBehaviour<PopupManager>.Instance.ShowPopup(PopupId.CommonRate);
				PopupVoting.SetDestroyAction(() => {
					SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.MenuChooseLevel, true, !WorkForAlmevexBackButton.IsRewarded);
				});
			} else if (SingletonMonoBehaviour<PushController>.Instance.IsRequestAvailable){
				SingletonMonoBehaviour<PopupManager>.Instance.ShowPopup(PopupId.CommonPushRequest);
				PopupPushRequest.SetDestroyAction(() => {
					SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.MenuChooseLevel, true, !WorkForAlmevexBackButton.IsRewarded);
				});
			} else {
				SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.MenuChooseLevel, true, !WorkForAlmevexBackButton.IsRewarded);
			}
			base.OnDestroy();
		}
	}
}
