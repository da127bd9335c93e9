/*
 * Moves the menu cameras up to the settings view and back, swapping the bottom and top GUI groups
 * by scaling them to zero or one. isSettingsOpened is set at the start of opening but cleared only
 * after the closing move ends. MainMenuController reads it to pause its idle timer, so the timer
 * also stays paused during both transitions.
 */
using System;
using System.Collections.Generic;
using Com.ExtensionMethods;
using DG.Tweening;
using UnityEngine;

namespace Map
{
	public class MainMenuAuthorsController : MonoBehaviour 
	{
		[SerializeField] private Transform _cameras;
		[SerializeField] private List<Transform> _bottomGUI = new List<Transform>();
		[SerializeField] private List<Transform> _topGUI = new List<Transform>();

		[NonSerialized] [HideInInspector] 
		public bool isSettingsOpened;

		/// <summary>
		/// Static, so the first-entry sound plays once per app run, not once per scene load.
		/// </summary>
		private static bool isFirstEntry = true;

		public void OpenSettings()
		{
			isSettingsOpened = true;
			_bottomGUI.ForEach(a => a.DOScale(Vector3.zero, 0.1f));
			// The top GUI appears only after the one-second camera move completes.
			_cameras.DOLocalMoveY(15.36f, 1).OnComplete(() => 
			{
				if (isFirstEntry)
				{
					SoundItemManager.PlayLocalizedSound("Sounds.Settings.FirstEntry");
					isFirstEntry = false;
				}

				_topGUI.ForEach(a => a.DOScale(Vector3.one, 0.2f));
			});
		}

		public void CloseSettings()
		{
			_topGUI.ForEach(a => a.DOScale(Vector3.zero, 0.1f));
			_cameras.DOLocalMoveY(0, 1).OnComplete(() => 
			{
				isSettingsOpened = false;
				_bottomGUI.ForEach(a => a.DOScale(Vector3.one, 0.2f));
			});
		}
	}
}
