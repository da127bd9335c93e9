/*
 * A button offering a rewarded ad for free screws. It polls ad availability every three seconds to
 * show or hide itself, and starts the ad tagged "get_free_screws" after an internet check. On a
 * matching reward it adds 75 premium currency, animated when both waypoints are set.
 */
using UnityEngine;
using Com.Popups;
using DG.Tweening;
using Com;
using Advertisment;
using Com.Services;

namespace Com.Popups {
	/// <summary>
	/// Store show get free screw ad action.
	/// </summary>
	public class StoreGetFreeScrews : AbstractButton {

		[SerializeField]
		private tk2dSprite _sprite;
		[SerializeField]
		private Transform _startScrewPos;
		[SerializeField]
		private Transform _endScrewPos;

		private Collider _collider;

		/// <summary>
		/// True makes the sprite opaque and clickable; false makes it transparent and disables its
		/// collider.
		/// </summary>
		private bool IsAdActive {
			set {
				_sprite.SetAlpha(value ? 1 : 0);
				_collider.enabled = value;
			}
		}

		protected override void OnEnable() {
			base.OnEnable();
			// Rewards with any tag arrive while the button is enabled and are filtered in
			// AddScrews.
			AdvertismentController.Instance.OnRewardRecieved += AddScrews;
		}

		protected override void OnDisable() {
			base.OnDisable ();
			AdvertismentController.Instance.OnRewardRecieved -= AddScrews;
		}

		private void Start() {
			// IsAdActive needs _collider, which is fetched here; the first poll comes 0.1 s later.
			_collider = GetComponent<Collider> ();
			// A currency view in the scene replaces the serialized end point as the animation
			// target.
			var premiumCurrencySceneView = FindObjectOfType<PremiumCurrencySceneView>();
			if (premiumCurrencySceneView != null) {
				_endScrewPos = premiumCurrencySceneView.transform;
			}
			InvokeRepeating("CheckAdState", 0.1f, 3);
		}

		private void CheckAdState() {
			IsAdActive = AdvertismentController.Instance.IsAvailable(AdType.Rewarded);
		}
		
		protected override void ButtonAction() {
			InternetConnection.CheckConnection(() =>
			                          {
				// The ad runs only from the check's success callback, and its tag must match the
				// one tested in AddScrews.
				AdvertismentController.Instance.Show(AdType.Rewarded, "get_free_screws");
			}, null, InternetConnection.InternetFailedMessageType.watchAds);
		}

		private void AddScrews(int amount, string tag) {
			Debug.Log (1);
			if (tag.Equals ("get_free_screws")) {
								Debug.Log(2);
				// Without both waypoints, the 75 is added with no animation.
				if (_startScrewPos != null && _endScrewPos != null) {
					Debug.Log (3);
					PremiumCurrencyController.Instance.AddCurrency (75, _startScrewPos, _endScrewPos);
				} else {
					Debug.Log (4);
					PremiumCurrencyController.Instance.AddCurrency (75);
				}
			}
		}
	}
}
