/*
 * Attaches a spinning, pulsing star sprite to a given transform after a delay. It then either
 * pulses a set number of times and destroys itself, or pulses until Hide is called. Hide cancels
 * every tween on the object and destroys it shortly after.
 */
using System.Collections;
using UnityEngine;

namespace Com
{
    public class TipsStarAnim : MonoBehaviour
    {
        private const float AnimIterationTime = 0.35f;
        [SerializeField] private tk2dSprite _sprite;

        public void Show(Transform tr)
        {
            // A count of 0 selects the endless pulse branch.
            Show(tr, 0, 0);
        }

        public void Show(Transform tr, int count, float delay)
        {
            StartCoroutine(ShowWithDelay(tr, count, delay));
        }

        private IEnumerator ShowWithDelay(Transform tr, int count, float delay)
        {
            yield return new WaitForSeconds(delay);
            // The star resets to invisible, zero scale and the parent's origin, so each pulse
            // grows out from that point.
            _sprite.SetAlpha(0);
            transform.SetParent(tr);
            transform.localScale = Vector3.zero;
            transform.localPosition = Vector3.zero;
            LeanTween.rotateZ(gameObject, -180, 1.4f).setLoopClamp();
            if (count > 0)
            {
                // For example, with count 2 both tweens ping-pong twice, then completion of the
                // scale tween destroys the star.
                LeanTween.value(gameObject, 0f, 1f, AnimIterationTime).setLoopPingPong(count).setOnUpdate(alpha => _sprite.SetAlpha(alpha));
                LeanTween.scale(gameObject, Vector3.one, AnimIterationTime)
                .setLoopPingPong(count).setOnComplete(() => Destroy(gameObject));
            }
            else
            {
                LeanTween.value(gameObject, 0f, 1f, AnimIterationTime).setOnUpdate(alpha => _sprite.SetAlpha(alpha)).setLoopPingPong();
                LeanTween.scale(gameObject, Vector3.one, AnimIterationTime).setLoopPingPong();
            }
        }

        public void Hide()
        {
            LeanTween.cancel(gameObject);
            _sprite.SetAlpha(0.2f);
            // Until destruction 0.2 seconds later, the star stays faintly visible at alpha 0.2.
            Destroy(gameObject, 0.2f);
        }
    }
}
