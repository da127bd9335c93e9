/*
 * Plays a burst of currency icons that fly from this object to a target point, then destroys the
 * object three seconds later. ShowAnimation stores the path step first, then starts one coroutine
 * per icon. Each icon scales in after a random delay, plays a sound, follows a curved path built
 * by GetPath, and then shrinks to nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using DG.Tweening;

namespace Com
{
	public class CurrencyRecievedAnimation : MonoBehaviour {
		private Vector2 _deltaPath;
		private Vector3 _endOfPath;

		[SerializeField]
		private List<GameObject> _curElements = new List<GameObject>();

		private void OnEnable() {

		}

		public void ShowAnimation(int count, Vector3 endPoint) {
			_endOfPath = endPoint;
			_deltaPath.x = (_endOfPath.x - transform.position.x) / 3f;
			_deltaPath.y = (_endOfPath.y - transform.position.y) / 3f;
			for (int i = 0; i < count; ++i) {
				if (i > 0) {
					// Extra icons are copies of element 0, so the serialized list needs at least
					// one entry. A count of 0 starts no icons, but the object is still destroyed.
					var newElement = Instantiate(_curElements[0], Vector3.zero, Quaternion.identity);
					newElement.transform.parent = this.transform;
					_curElements.Add(newElement);
				}
				StartCoroutine(CurrencyAnim(_curElements[i].transform));
			}
			Destroy(this.gameObject, 3f);
		}

		private IEnumerator CurrencyAnim(Transform element) {
			element.DOScale(Vector3.one * UnityEngine.Random.Range(0.8f, 1f), 0.2f).SetDelay(UnityEngine.Random.Range(0f, 0.8f)).SetEase(Ease.OutQuad).OnComplete(() => {
				SoundItemManager.PlaySound("Com.BoltReceived", "Bolt", null);
				// Mathf.Sign of a random value in [-1, 1] picks a bend of +1 or -1, and Sign
				// returns 1 for 0.
				element.DOPath(GetPath((int) Mathf.Sign(UnityEngine.Random.Range(-1f, 1f))), 1f, PathType.CatmullRom, PathMode.Ignore, 10).SetEase(Ease.Linear).OnComplete(() => {
					element.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InQuad);
				});
			});
			yield return new WaitForEndOfFrame();
		}

		/// <summary>
		/// Builds six control points. The loop's i = 0 step adds the start a second time. Two more
		/// points sit one and two thirds of the way along, shifted in y by 0.5 to 1 of the y step
		/// times the direction. The end is added twice. If the y step is 0, the path has no bend.
		/// </summary>
		private Vector3[] GetPath(int direction) {
			List<Vector3> path = new List<Vector3>();
			path.Add(transform.position);
			for (int i = 0; i < 3; i++) {
				path.Add(new Vector3(transform.position.x + _deltaPath.x * i, transform.position.y + _deltaPath.y * i + (i > 0 ? UnityEngine.Random.Range(0.5f, 1f) * _deltaPath.y * direction : 0), transform.position.z));
			}
			path.Add(_endOfPath);
			path.Add(_endOfPath);
			return path.ToArray();
		}
	}
}
