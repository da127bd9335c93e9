/*
 * Shows the comic until _showTime seconds pass or the first click or touch arrives. It then marks
 * Comics as seen and loads LevelToLoadOnComicsEnd on the next frame. ComicsLoadButton sets both
 * statics, and _isEnded makes the ending happen only once.
 */
using UnityEngine;

namespace Com.Comics
{
	public class ComicsSceneManager : MonoBehaviour
	{
		public static ComicsType Comics;
		public static LevelId LevelToLoadOnComicsEnd;

		[SerializeField] private float _showTime = 10f;

		private float _time;
		private bool _isEnded;

		private void Update()
		{
			if (_isEnded)
			{
				return;
			}

			_time += Time.deltaTime;

			if (_time >= _showTime || Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
			{
				EndComics();
			}
		}

		private void EndComics()
		{
			_isEnded = true;

			ComicsDictionary.SetComicsShowed(Comics);

			SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelToLoadOnComicsEnd, true);
		}
	}
}
