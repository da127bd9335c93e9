/*
 * ExitState shows the fan's on state and presses the button down to local y -2.6 and back to -2.4
 * over 0.2 s each. After a further second it rotates the ball to -40 on z over 1 s. LoadComplete
 * sets the ball's -40 rotation directly.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2SwitchOnFan : TapQuestObject
    {
        [SerializeField]
        private GameObject _onState;
        [SerializeField]
        private GameObject _fanButton;
        [SerializeField]
        private GameObject _ball;
        
        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _onState.SetActive(true);
            LeanTween.moveLocalY(_fanButton, -2.6f, 0.2f);
            yield return new WaitForSeconds(0.2f);
            LeanTween.moveLocalY(_fanButton, -2.4f, 0.2f);
            yield return new WaitForSeconds(1);
            LeanTween.rotateZ(_ball, -40, 1);
        }

        protected override void LoadComplete()
        {
            _ball.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -40));
        }
    }
}
