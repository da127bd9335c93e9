/*
 * Each start call toggles a casket between open and closed by tweening the knight and the two
 * covers.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class WFF1Casket : BrokenWFFItem
    {
        [SerializeField] private GameObject _knight;
        [SerializeField] private GameObject _leftCover;
        [SerializeField] private GameObject _rightCover;

        private bool _isPlaying;


        protected override void StartAnimation()
        {
            if (!_isPlaying)
            {
                _isPlaying = true;
                // The collider stays off while the knight rises to local y 2.9 over 2 s, so clicks
                // cannot interrupt the move; the 1 s cover tweens finish before it.
                GetComponent<Collider>().enabled = false;

                LeanTween.moveLocalY(_knight, 2.9f, 2f).setOnComplete(() => GetComponent<Collider>().enabled = true );

                LeanTween.rotateZ(_leftCover, 77f, 1f);
                LeanTween.rotateZ(_rightCover, -70f, 1f);
            } else
            {
                _isPlaying = false;
                // Closing sinks the knight over 2 s while the covers wait 1 s and then close over
                // 1 s, so the collider comes back after 2 s.
                GetComponent<Collider>().enabled = false;

                LeanTween.moveLocalY(_knight, 0.32f, 2f);
                LeanTween.rotateZ(_leftCover, 0f, 1f).setDelay(1f);
                LeanTween.rotateZ(_rightCover, 5f, 1f).setDelay(1f).setOnComplete(() => GetComponent<Collider>().enabled = true);
            }
        }
    }
}
