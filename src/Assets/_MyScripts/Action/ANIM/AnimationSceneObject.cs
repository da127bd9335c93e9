/*
 * A tap object that always reports itself as active and passes each click to StartAnimation, which
 * does nothing here.
 */
using UnityEngine;

namespace Com.Game
{
    public class AnimationSceneObject : TapSceneObject
    {
        public override bool IsActive
        {
            get { return true; }
        }

        public override void OnClick()
        {
            StartAnimation();
        }

        protected virtual void StartAnimation() { }
    }
}
