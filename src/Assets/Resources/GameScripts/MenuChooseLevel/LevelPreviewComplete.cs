/*
 * Shows a completed level's preview card. RefreshState snaps the shadow, title background, restart
 * button and collider to the Complete look, or hides them for any other state. LevelPresentation
 * reaches the Complete look over time with a delayed fade and staged scale-ups.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Serialization;
using System.Collections.Generic;

namespace Com.MenuChooseLevel
{
	public class LevelPreviewComplete : LevelPreviewStartButton
	{
		[SerializeField] tk2dSprite _shadow;
		[SerializeField] tk2dSprite _titleBg;

		[SerializeField] GameObject _restartBtn;

		protected override void StartLevel()
		{
			StartNewGame(false);
		}
		
		protected override void RefreshState(GameLevelState levelState)
		{
			switch(levelState)
			{
			case GameLevelState.Complete:
				_shadow.SetAlpha(0.72f, 0f);
				_titleBg.SetAlpha(0f, 0f);
				_restartBtn.SetActive(true);
				// Only the Complete state leaves the collider enabled; the default branch disables
				// it.
				this.GetComponent<Collider>().enabled = true;
				
				SetState(true);
				break;
			default:
				_shadow.SetAlpha(0f, 0f);
				_titleBg.SetAlpha(1f, 0f);
				_restartBtn.SetActive(false);
				this.GetComponent<Collider>().enabled = false;
				
				SetState(false);
				break;
			}
		}
		
		protected override IEnumerator LevelPresentation()
		{
			// Both objects start at zero scale so the later tweens grow them from nothing, while
			// SetState(true) applies at once, before the 2 s wait.
			transform.localScale = Vector3.zero;
			_restartBtn.transform.localScale = Vector3.zero;
			_restartBtn.SetActive(true);
			SetState(true);

			yield return new WaitForSeconds(2f);
			// These are the same alpha values as the Complete case, with 0.2 passed instead of 0.
			_shadow.SetAlpha(0.72f, 0.2f);
			_titleBg.SetAlpha(0f, 0.2f);
			yield return new WaitForSeconds(0.2f);
			LeanTween.scale(gameObject, Vector3.one, 0.2f);
			yield return new WaitForSeconds(0.2f);
			LeanTween.scale(_restartBtn, Vector3.one, 0.2f);

			
			// The collider is enabled only after the full sequence, about 2.4 s after the start.
			this.GetComponent<Collider>().enabled = true;
		}
	}
}
