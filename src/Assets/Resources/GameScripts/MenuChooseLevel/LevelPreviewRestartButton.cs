/*
 * Restart button of a level preview, clickable only while the level is in the Continue state; a
 * tap reuses the start button's new-game path to reopen the difficulty choice.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Serialization;

namespace Com.MenuChooseLevel
{
	public class LevelPreviewRestartButton : LevelPreviewStartButton
	{
		protected override void StartLevel()
		{
			// A difficulty check is requested only when the saved state is Continue.
			StartNewGame(_levelPreview.LevelData.LevelState == GameLevelState.Continue);
		}
		
		protected override void RefreshState(GameLevelState levelState)
		{
			switch(levelState)
			{
			case GameLevelState.Continue:
				SetState(true);
				this.GetComponent<Collider>().enabled = true;
				break;
			default:
				SetState(false);
				this.GetComponent<Collider>().enabled = false;
				break;
			}
		}

		protected override IEnumerator LevelPresentation()
		{
			yield return new WaitForSeconds(1.5f);
			
			// After the delay the button shrinks to zero, then the Complete branch hides it and
			// disables its collider.
			LeanTween.scale(gameObject, Vector3.zero, 0.5f).setOnComplete(() =>
			                                                              {
				RefreshState(GameLevelState.Complete);
			});
		}
	}
}
