/*
 * Every frame, copies the waypoint's world position onto this object, then forces the animator
 * into the idle state, unless already there, when the object is more than 2 units beyond half the
 * camera's screen width from x = 0.
 */
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2PetrushkaBody : MonoBehaviour
    {
        private const string OutOfScreenTriggerName = "OutOfScreen";
        private const string PetrushkaIdleStateName = "petruska_idle";

        [SerializeField]
        private tk2dCamera _mainCamera;
        [SerializeField]
        private Transform _petrushkaWpt;
        [SerializeField]
        private Animator _animator;

        private Transform _selfTransform;

        private void Start()
        {
            _selfTransform = transform;
        }

        private void Update()
        {
            _selfTransform.position = _petrushkaWpt.position;
            CheckToHide();
        }

        private void CheckToHide()
        {
            // Example: with a screen width of 10 the limit is 10 / 2 + 2 = 7, so x = -7.5 passes
            // this test.
            if(Mathf.Abs(_selfTransform.position.x) > _mainCamera.ScreenExtents.width / 2 + 2)
            {
                if(!_animator.GetCurrentAnimatorStateInfo(0).IsName(PetrushkaIdleStateName))
                {
                    _animator.Play(PetrushkaIdleStateName);
                }
            }
        }
    }
}
