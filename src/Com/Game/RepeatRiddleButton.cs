/*
 * A button that replays the current guide riddle and flashes its sprites when no quest object has
 * completed for a while. A timer grows each frame and is reset by any quest object's completion.
 * After _glowingWaitTime seconds it starts a color tween.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	public class RepeatRiddleButton : AbstractButton
	{
		#region SeriaalizeFields

		[SerializeField]
		private List<tk2dSprite> _sprites;
		[SerializeField]
		private Color _startColor;
		[SerializeField]
		private Color _glowColor;

		[SerializeField]
		private float _glowingWaitTime = 8;
		[SerializeField]
		private int _glowingCount = 3;

		#endregion

		#region Private Fields

		private float _timer;

		#endregion

		#region MonoBehaviour

		protected override void OnEnable()
		{
			base.OnEnable();
			AbstractQuestObject.OnComplete += QuestObjectComplete;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			AbstractQuestObject.OnComplete -= QuestObjectComplete;
		}

		#endregion


		#region Override of AbstractButton

		protected override void ButtonAction()
		{
			BaseQuestManager.RepeatGuidRiddle();
		}

		#endregion

		#region Private Methods

		private void QuestObjectComplete(AbstractQuestObject questObject)
		{
			_timer = 0;
		}

		private void Update()
		{
			_timer += Time.deltaTime;
			if (_timer > _glowingWaitTime)
			{
				// The timer restarts after each flash, so with the default 8 s the button flashes
				// every 8 s until a completion resets it.
				_timer = 0;
				StartGlowing();
			}
		}

		private void StartGlowing()
		{
			// The loop count is doubled so that each flash goes to _glowColor and back. The
			// default 3 gives three flashes of 0.2 s legs.
			LeanTween.value(gameObject, _startColor, _glowColor, 0.2f)
				.setLoopCount(_glowingCount * 2)
				.setLoopType(LeanTweenType.pingPong)
				.setOnUpdate(color =>
				{
					_sprites.ForEach(a => a.color = color);
				});
		}

		#endregion
	}
}
