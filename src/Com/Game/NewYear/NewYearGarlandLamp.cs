/*
 * Drives one garland lamp made of off, on and glow sprites. Show sets the off sprite's alpha, and
 * GlowState updates the on and glow sprites together, passing 1 when lit and 0 when not.
 */
using UnityEngine;

namespace Com.Game.NewYear
{
    public class NewYearGarlandLamp : MonoBehaviour
    {
		#region Serialize Fields

		[SerializeField]
		private tk2dSprite _offLamp;
		[SerializeField]
		private tk2dSprite _onLamp;
		[SerializeField]
		private tk2dSprite _glowing;

		#endregion

		#region Public Methods

		public void Show(float time)
		{
			// Any positive time takes the first branch. The time value itself is not passed to
			// SetAlpha.
			if (time > 0)
			{
				_offLamp.SetAlpha(0.2f, 1, null);
			}
			else
			{
				_offLamp.SetAlpha(1, 0, null);
			}
		}

		public void GlowState(bool state)
		{
			_onLamp.SetAlpha(0.1f, state ? 1 : 0, null);
			_glowing.SetAlpha(0.4f, state ? 1 : 0, null);
		}

		#endregion
	}
}
