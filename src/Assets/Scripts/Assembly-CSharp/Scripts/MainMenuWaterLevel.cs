/*
 * WaterLeveling waits a random 2 to 5 seconds, then moves _objectWithWater linearly over 2 seconds
 * to a random local y between _minPosition and _maxPosition, and repeats. If the wait is shorter
 * than the move, a new tween begins while the old one is still running.
 */
using System.Collections;
using UnityEngine;

namespace Com.MainMenu
{
	public class MainMenuWaterLevel : MonoBehaviour 
	{
		[SerializeField] private GameObject _objectWithWater;
		[SerializeField] private float _minPosition;
		[SerializeField] private float _maxPosition;

		public IEnumerator WaterLeveling()
		{
			yield return new WaitForSeconds(Random.Range(2, 5f));

			LeanTween.moveLocalY(_objectWithWater, Random.Range(_minPosition, _maxPosition), 2).setEase(LeanTweenType.linear);

			StartCoroutine(WaterLeveling());
		}
	}
}
