/*
 * A level button that goes through the Comics scene first when its comic is unseen, leaving the
 * comic and target level in ComicsSceneManager's static fields.
 */
using Com.Scenes;
using UnityEngine;

namespace Com.Comics
{
	public class ComicsLoadButton : LevelChangerButton
	{
		[SerializeField] private ComicsType _comics;

		protected override void StartLoadLevel()
		{
			if (ComicsDictionary.GetComicsDataByType(_comics).IsShowed)
			{
				base.StartLoadLevel();
				return;
			}

			ComicsSceneManager.Comics = _comics;
			ComicsSceneManager.LevelToLoadOnComicsEnd = _levelId;
			SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.Comics, true, _isLoadwithAd);
		}
	}
}
