/*
 * On tap exit, fires the animator's "anim" trigger; LoadComplete instead deactivates the inherited
 * _sceneObject GameObject.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3TapIron : TapQuestObject
    {
        private const string AnimTrigger = "anim";

        [SerializeField]
        private Animator _animator;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _animator.SetTrigger(AnimTrigger);
        }

        protected override void LoadComplete()
        {
            _sceneObject.gameObject.SetActive(false);
        }
    }
}
