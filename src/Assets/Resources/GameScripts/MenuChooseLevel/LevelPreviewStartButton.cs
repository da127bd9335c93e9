/*
 * Start button of a level preview. RefreshState caches the Start or Continue state and loops a
 * pulse animation; a tap then continues the saved game or, for Start, opens the difficulty popup.
 * StartNewGame subscribes to the popup's choose event and to the popup-hide event, and PopupClosed
 * removes both handlers once that popup hides. It saves the difficulty and loads the start comics
 * only if a choice was made.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Serialization;

namespace Com.MenuChooseLevel
{
	public class LevelPreviewStartButton : LevelPreviewBaseButton
	{
		[SerializeField] tk2dSprite _redPlay;
		[SerializeField] tk2dSprite _bluePlay;

		bool _isDifficultyChoosen;
		GameLevelsDifficulty _difficulty;
		
		/// <summary>
		/// Set only by RefreshState, for Start and Continue; StartLevel does nothing for any other
		/// value.
		/// </summary>
		GameLevelState _cachedLevelState;

		protected override void StartLevel()
		{
			switch(_cachedLevelState)
			{
			case GameLevelState.Start:
				StartNewGame(false);
				break;
			case GameLevelState.Continue:
				ContinueGame();
				break;
			}
		}

		protected void StartNewGame(bool isCheckDifficulty)
		{
			ChooseDifficultyPopupManager.IsCheckDifficulty = isCheckDifficulty;
			// Seeds the popup with the difficulty already saved for this level.
			ChooseDifficultyPopupManager.CurrentDifficulty = GameLevelsSavesConfig.GetLevelSavesConfig(_levelPreview.LevelData.LevelId).CurrentDifficulty;

			ChooseDifficultyPopupManager.OnChooseDifficulty += ChooseDifficulty;
			PopupManager.OnPopupHide += PopupClosed;
			PopupManager.Instance.ShowPopup(PopupId.CommonChooseDifficulty);
		}

		protected void ContinueGame()
		{
			base.StartLoadLevel();
		}
		
		void ChooseDifficulty(GameLevelsDifficulty difficulty)
		{
			_isDifficultyChoosen = true;
			_difficulty = difficulty;
		}
		
		void PopupClosed(PopupId popupId)
		{
			if(popupId == PopupId.CommonChooseDifficulty)
			{
				PopupManager.OnPopupHide -= PopupClosed;
				ChooseDifficultyPopupManager.OnChooseDifficulty -= ChooseDifficulty;
				
				// Closing the popup without a choice leaves the level and its saves untouched.
				if(_isDifficultyChoosen)
				{
					GameLevelsSavesConfig.SetLevelDifficulty(_levelPreview.LevelData.LevelId, _difficulty);
					LoadComics();
				}
			}
		}
		
		protected void LoadComics()
		{
			_levelPreview.ResetGameLevel();

			// The comics scene gets the level's start comics and the level id to load when they
			// end.
			Comics.ComicsSceneManager.Comics = _levelPreview.LevelData.StartLevelComics.Comics;
			Comics.ComicsSceneManager.LevelToLoadOnComicsEnd = _levelId;
			LevelChanger.Instance.StartLoadLevel(LevelId.Comics, true, false);
		}

		protected override void RefreshState(GameLevelState levelState)
		{
			switch(levelState)
			{
			case GameLevelState.Start:
			case GameLevelState.Continue:
				_cachedLevelState = levelState;
				StartCoroutine(ButtonPlayAnimation());

				SetState(true);
				GetComponent<Collider>().enabled = true;
				break;
			default:
				SetState(false);
				GetComponent<Collider>().enabled = false;
				break;
			}
		}

		protected override IEnumerator LevelPresentation()
		{
			yield return new WaitForSeconds(1.5f);
			
			// Cancels the running pulse tweens so they don't fight the scale-down.
			LeanTween.cancel(gameObject);
			LeanTween.scale(gameObject, Vector3.zero, 0.2f).setOnComplete(() =>
			                                                              {
				SetState(false);
			});
		}
		
		/// <summary>
		/// Grows to 1.05 while fading the blue and then the red overlay in and out, shrinks back,
		/// and restarts itself. The waits add up to 1 + 0.6 + 0.4 + 3 = 5 s per cycle.
		/// </summary>
		IEnumerator ButtonPlayAnimation()
		{
			LeanTween.scale(gameObject, new Vector3(1.05f, 1.05f, transform.localScale.z), 1.5f);

			_bluePlay.SetAlpha(0.67f, 1f);
			yield return new WaitForSeconds(1f);
			_redPlay.SetAlpha(0.67f, 1f);

			yield return new WaitForSeconds(0.6f);
			_bluePlay.SetAlpha(0f, 0f);

			yield return new WaitForSeconds(0.4f);
			_redPlay.SetAlpha(0.67f, 0f);

			LeanTween.scale(gameObject, Vector3.one, 1.5f);

			yield return new WaitForSeconds(3f);

			StartCoroutine(ButtonPlayAnimation());
		}
	}
}
