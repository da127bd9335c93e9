/*
 * Shows a tutorial hand sprite at a given waypoint and hides it whenever any AbstractQuestObject
 * raises OnComplete. The handler is subscribed only between OnEnable and OnDisable.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game
{
    public class TutorHandContoller : MonoBehaviour
    {
        [SerializeField] private Transform _handObject;
        [SerializeField] private tk2dSprite _handSprite;

        private bool _isShowed = false;


        void OnEnable()
        {
            AbstractQuestObject.OnComplete += HideHand;
        }

        void OnDisable()
        {
            AbstractQuestObject.OnComplete -= HideHand;
        }

        private void Start()
        {
            _handSprite.SetAlpha(0);
        }


        public void Show(Transform handWp)
        {
            StartCoroutine(ShowHand(handWp));
        }

        private IEnumerator ShowHand(Transform handWp)
        {
            // If the hand is already showing, it fades out first and the move waits 0.2 s for that
            // fade; a null waypoint only hides the hand.
            if (HideHand())
            {
                yield return new WaitForSeconds(0.2f);
            }

            if (handWp != null)
            {
                _isShowed = true;
                _handObject.position = handWp.position;
                _handObject.rotation = handWp.rotation;
                _handObject.localScale = handWp.localScale;
                _handSprite.ShowFromAlpha(0.2f);
            }
        }

        /// <summary>
        /// Returns whether a visible hand was hidden, which tells ShowHand whether to wait before
        /// moving it.
        /// </summary>
        private bool HideHand()
        {
            if (_isShowed)
            {
                _isShowed = false;
                _handSprite.HideToAlpha(0.2f);
                return true;
            }

            return false;
        }

        private void HideHand(AbstractQuestObject questObject)
        {
            HideHand();
        }
    }
}
