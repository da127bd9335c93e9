/*
 * A scene object that fires the StartAnim trigger on its Animator when clicked.
 */
using UnityEngine;

namespace Com.GameWFF
{
	public class BaseAnimatedObject : BaseWFFSceneObject
	{
		[SerializeField]
		private Animator _animator;

		private const string StartAnimationTrigger = "StartAnim";

		protected override void OnClick ()
		{
			StartAnimator ();
		}

		protected void StartAnimator()
		{
			// With no Animator assigned, a click does nothing.
			if (_animator != null) 
			{
				_animator.SetTrigger (StartAnimationTrigger);
			}
		}
	}
}
