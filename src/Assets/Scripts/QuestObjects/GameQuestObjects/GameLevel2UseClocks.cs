/*
 * Both ExitState and LoadComplete fire the pendulum's "Anim" trigger and swap the closed door for
 * the open one, so the clock reaches the same end state either way; ExitState only adds a
 * zero-second yield first.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2UseClocks : TapQuestObject
    {
        private const string PendulumAnimTrigger = "Anim";

        [SerializeField]
        private Animator _pendulumAnimator;
        [SerializeField]
        private GameObject _openDoor;
        [SerializeField]
        private GameObject _closedDoor;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _pendulumAnimator.SetTrigger(PendulumAnimTrigger);
            _openDoor.SetActive(true);
            _closedDoor.SetActive(false);
        }

        protected override void LoadComplete()
        {
            _pendulumAnimator.SetTrigger(PendulumAnimTrigger);
            _openDoor.SetActive(true);
            _closedDoor.SetActive(false);
        }
    }
}
