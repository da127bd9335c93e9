/*
 * Starts an animation on click by setting the "StartAnim" trigger on the assigned Animator. With
 * no Animator it logs an exception naming the game object rather than throwing, so play goes on.
 */
using System;
using UnityEngine;

namespace Com.Game.Anims
{
    public class AnimatorAnimationSceneObject : AnimationSceneObject
    {
        private const string AnimatorTrigger = "StartAnim";
        /// <summary>Аниматор</summary>
        [SerializeField]
        private Animator _animator;

        protected override void StartAnimation()
        {
            if (_animator != null)
                _animator.SetTrigger(AnimatorTrigger);
            else
                Debug.LogException(new Exception(string.Format("Missing animator component on {0} animation scene object", gameObject.name)));
        }
    }
}
