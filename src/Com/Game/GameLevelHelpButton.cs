/*
 * A popup-opening help button. It deactivates itself on the ligth difficulty. While its linked
 * quest object is incomplete, it starts with its collider off and its sprites faded out. Show
 * turns the collider back on and fades the sprites in.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	public class GameLevelHelpButton : PopupOpenButton 
	{
		#region SerializeFields

		[SerializeField]
		private AbstractQuestObject _questObject;

		[SerializeField]
		private List<tk2dSprite> _sprites;

		#endregion

		#region Private Fields

		private bool _isShowed = true;


		#endregion


		
		#region MonoBehaviour

		private void Start()
		{
			// Reads BaseQuestManager.Instance in Start, so the manager's Awake must already have
			// run.
			if (BaseQuestManager.Instance.CurrentDifficulty == Serialization.GameLevelsDifficulty.ligth)
			{
				gameObject.SetActive(false);
				return;
			}

			if (_questObject != null && _questObject.State != QuestObjectState.Complete)
			{
				_isShowed = false;
				GetComponent<Collider>().enabled = false;
				_sprites.ForEach(a => a.SetAlpha(0, 0, null));
			}
		}

		#endregion

		#region Public Methods

		public void Show()
		{
			_isShowed = true;
			GetComponent<Collider>().enabled = true;
			_sprites.ForEach(a => a.ShowFromAlpha(0.5f, null));
		}

		#endregion
	}
}
