/*
 * Tapping this object slides the door to local x -0.49 and back to -0.11, over half a second each
 * way. Taps are ignored while the slide runs.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Ui.Popup;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectDoorNotOpened : TapQuestObject
    {
        [SerializeField] private GameObject _door;
        
        
        /// <summary>
        /// Stays set through both tweens and an extra half-second pause, so taps during that time
        /// do nothing.
        /// </summary>
        private bool _isAnimate;
        
        protected override void OnAction()
        {
            if (!_isAnimate) {
                StartCoroutine(Animate());
            }
        }

        private IEnumerator Animate()
        {
            _isAnimate = true;
            
            // Each wait matches the tween length. The second wait of 1 second covers the
            // 0.5-second return tween plus a 0.5-second pause.
            LeanTween.moveLocalX(_door, -0.49f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            LeanTween.moveLocalX(_door, -0.11f, 0.5f);
            yield return new WaitForSeconds(1f);
            
            _isAnimate = false;
        }
    }
}
