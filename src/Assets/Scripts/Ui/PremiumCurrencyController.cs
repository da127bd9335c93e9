/*
 * Keeps a premium currency balance in PlayerPrefs and raises a static event whenever a write
 * changes it. It can also play a flying-currency animation between two points when currency is
 * added.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace Com
{
	public class PremiumCurrencyController : SingletonMonoBehaviour<PremiumCurrencyController>
	{
		public static event Action OnCurrencyCountChange;

		/// <summary>
		/// The balance lives only in PlayerPrefs under this key; with no saved value it reads as 0.
		/// </summary>
		private const string PremiumCurrencyPrefs = "JKFDLkfdsfdslfK";

		private const string PremiumCurrencyAnimPrefabPath = "GUI/CurrencyReceived";

		private GenericPool<Transform> currencyRecieavedAnimation;

		public int CurrencyCount {
			get {
				return PlayerPrefs.GetInt(PremiumCurrencyPrefs, 0);
			}
			private set {
				// The write and the event happen only on a real change, so adding 0 does nothing.
				if (CurrencyCount != value) {
					PlayerPrefs.SetInt(PremiumCurrencyPrefs, value);
					if (OnCurrencyCountChange != null) {
						OnCurrencyCountChange();
					}
				}
			}
		}

		private void OnEnable() {

		}

		public void AddCurrency(int value) {
			CurrencyCount += value;
		}

		public void AddCurrency(int value, Transform startCurrencyWp, Transform endCurrencyWp) {
			AddCurrency(value, startCurrencyWp.position, endCurrencyWp.position);
		}

		public void AddCurrency(int value, Vector3 startPos, Vector3 endPos) {
			AddCurrency(value);

			GameObject currAnim = Instantiate(Resources.Load(PremiumCurrencyAnimPrefabPath)) as GameObject;
			currAnim.transform.position = startPos;
			// The animation gets the amount clamped to 0..10, so adding 75 passes 10, but the
			// balance still changes by the full value.
			currAnim.GetComponent<CurrencyRecievedAnimation>().ShowAnimation(Mathf.Clamp(value, 0, 10), endPos);
		}
	}
}
