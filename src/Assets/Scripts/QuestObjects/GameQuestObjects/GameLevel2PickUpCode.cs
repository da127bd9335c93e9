/*
 * Plays a level 2 cutscene in which a car drives off and a code object moves onto a waypoint, and
 * rebuilds that end state on load. EnterState is a coroutine: it turns scene interaction off,
 * scrolls the room, waits, drives the car while spinning its wheels, then hides the ball and
 * tweens the code to its waypoint before turning interaction back on. LoadActive sets the same end
 * positions at once, and LoadComplete reuses it. The 45.33 x target appears in both places and
 * must match.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2PickUpCode : PickUpObject
    {
        [SerializeField]
        private GameObject _auto;
        [SerializeField]
        private GameObject _ballon;
        [SerializeField]
        private GameObject _ball;
        [SerializeField]
        private GameObject _code;
        [SerializeField]
        private Transform _codeWp;
        [SerializeField]
        private GameObject _fanParticles;
        [SerializeField]
        private System.Collections.Generic.List<Transform> _wheels = new System.Collections.Generic.List<Transform>();

        protected override IEnumerator EnterState()
        {
            SetStateSceneObject(false);
            RoomScrollableArea.WorldSetPosition(0, 1, false);
            // eulerAngles.z is in 0 to 360, so a z of 20 gives a 2 second wait in total, and 40
            // gives 1 second.
            if(_ballon.transform.localRotation.eulerAngles.z < 35)
            {
                yield return new WaitForSeconds(1);
            }
            yield return new WaitForSeconds(1);
            RoomScrollableArea.WorldSetPosition(64, 5);
            LeanTween.moveLocalX(_auto, 45.33f, 5);
            // Goes from 0 to -360 over 0.3 seconds and restarts on each loop; each wheel keeps its
            // x and y and gets the new z.
            LeanTween.value(gameObject, 0, -360, 0.3f).setOnUpdate((float angle) =>
            {
                _wheels.ForEach(a => a.localRotation = Quaternion.Euler(new Vector3(a.localRotation.eulerAngles.x, a.localRotation.eulerAngles.y, angle)));
            }).setLoopClamp();
            // Matches the 5 second drive tween.
            yield return new WaitForSeconds(5);
            _ball.SetActive(false);
            // Cancels tweens attached to this object, which stops the looping wheel spin.
            LeanTween.cancel(gameObject);
            LeanTween.move(_code, _codeWp.position, 1f);
            LeanTween.rotate(_code, _codeWp.rotation.eulerAngles, 1f);
            yield return new WaitForSeconds(1);
            // Runs only after the 1 second code tween has finished.
            SetStateSceneObject(true);
            _fanParticles.SetActive(false);
        }

        protected override void LoadActive()
        {
            _auto.transform.localPosition = new Vector3(45.33f, _auto.transform.localPosition.y, _auto.transform.localPosition.z);
            // Parenting makes the code follow any later movement of the car.
            _code.transform.parent = _auto.transform;
            _code.transform.position = _codeWp.position;
            _code.transform.rotation = _codeWp.rotation;
            _ball.SetActive(false);
        }

        protected override void LoadComplete()
        {
            base.LoadComplete();
            LoadActive();
        }
    }
}
