/*
 * Pulses the New Year button. GoToNewYear fully resets that level's data, then loads the Comics
 * scene with the level's start comics, and that level loads once the comics end.
 */
using Com.Comics;
using UnityEngine;

namespace Com.GUISystem.MenuChooseAndroid
{
	public class MenuChooseLevelNewYear : MonoBehaviour 
	{
		[SerializeField] private GameObject _button;

		private GameLevelData _data;

		private void Start()
		{
			_data = GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevelNewYear);

			LeanTween.scale(_button, new Vector3(1.2f, 1.2f, 1f), 0.7f).setLoopPingPong();
		}

		private void GoToNewYear()
		{
			// The data is reset before its comics and level are read, so the run starts fresh.
			_data.FullReset();

			ComicsSceneManager.Comics = _data.StartLevelComics.Comics;
			ComicsSceneManager.LevelToLoadOnComicsEnd = _data.Level;

			SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.Comics, true);
		}
	}
}
