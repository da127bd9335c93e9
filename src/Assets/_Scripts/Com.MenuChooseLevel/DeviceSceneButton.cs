/*
 * Plays the button's attention animation on start when any achievement is ready to be received.
 */
using Com.Scenes;
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class DeviceSceneButton : LevelChangerButton
	{
		private const string ButtonAnimTrigger = "StartAnim";

		[SerializeField]
		private Animator _animator;

		private void Start()
		{
			if (AchievementDictionary.AnyAchievementReadyToRieceved())
			{
				_animator.SetTrigger(ButtonAnimTrigger);
			}
		}
	}
}
