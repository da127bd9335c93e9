/*
 * Shows a tip star on the current guide quest object once 30 seconds pass with no star showing.
 * When any quest object completes, it resets the timer and hides the star, through a static event
 * it follows only while enabled.
 */
using UnityEngine;

namespace Com.Game
{
    public class QuestTipsController : BaseTipsController
    {
        private const float AutoTipTime = 30f;

        private float _autoTipTimer;

        private void OnEnable()
        {
            AbstractQuestObject.OnComplete += CompleteAnyQuestObject;
        }

        /// <summary>
        /// The handler is removed here so that a disabled or destroyed controller is no longer
        /// called by the static event.
        /// </summary>
        private void OnDisable()
        {
            AbstractQuestObject.OnComplete -= CompleteAnyQuestObject;
        }

        /// <summary>
        /// Показать подсказку
        /// </summary>
        /// <param name="questObject">Квест-объект</param>
        public void ShowManualTip(AbstractQuestObject questObject)
        {
        }

        private void Update()
        {
            _autoTipTimer += Time.deltaTime;

            // While a star shows, the timer keeps growing past 30. If the star is then hidden some
            // other way, the check passes on the next frame, since only a completion resets the
            // timer.
            if (_autoTipTimer > AutoTipTime && !_isAnyStarShowed)
            {
                // The reset happens even when no guide object exists, so the next try comes 30
                // seconds later.
                _autoTipTimer = 0f;

                //Показать звездочку автоматически
                AbstractQuestObject currentGuidObject = BaseQuestManager.GetCurrentGuidObject();
                if (currentGuidObject != null)
                    ShowStar(currentGuidObject.SceneObject.transform);
            }
        }

        private void CompleteAnyQuestObject(AbstractQuestObject questObject)
        {
            _autoTipTimer = 0f;
            HideStar();
        }
    }
}
