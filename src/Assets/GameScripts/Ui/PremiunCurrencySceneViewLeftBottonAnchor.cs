/*
 * Shows the premium currency count on every label and widens the background sprites to fit the
 * number. It refreshes once at Start, and while enabled it refreshes 0.8 seconds after each
 * count-change event.
 */
using UnityEngine;
using System.Collections.Generic;
using Com;

public class PremiunCurrencySceneViewLeftBottonAnchor : MonoBehaviour {
	
	[SerializeField]
	private List<tk2dSlicedSprite> _currencyBgs;
	[SerializeField]
	private List<tk2dTextMesh> _labels;
	[SerializeField]
	private Transform _screw;
	
	private void OnEnable() {
		PremiumCurrencyController.OnCurrencyCountChange += RefreshLabelsWithDelay;
	}
	
	private void OnDisable() {
		PremiumCurrencyController.OnCurrencyCountChange -= RefreshLabelsWithDelay;
	}
	
	private void Start() {
		RefreshLabels();
	}
	
	private void RefreshLabelsWithDelay() {
		Invoke ("RefreshLabels", 0.8f);
	}
	
	private void RefreshLabels() {
		_labels.ForEach(a => a.text = SingletonMonoBehaviour<PremiumCurrencyController>.Instance.CurrencyCount.ToString());
		// Background width is the estimated text width times 100 plus 200 padding, so a string 0.5
		// units wide gives 250.
		var scaleBg = _labels[0].GetEstimatedMeshBoundsForString(SingletonMonoBehaviour<PremiumCurrencyController>.Instance.CurrencyCount.ToString()).size.x * 100 + 200;
		_currencyBgs.ForEach(a => a.dimensions = new Vector2 (scaleBg, a.dimensions.y));
		// The screw goes right of the first label by the text width plus 1.062, because (scaleBg -
		// 200) / 100 gives back the text width.
		_screw.localPosition = new Vector3(_labels[0].transform.localPosition.x + ((scaleBg - 200) / 100 + 1.062f), _screw.localPosition.y, _screw.localPosition.z);
	}
}
