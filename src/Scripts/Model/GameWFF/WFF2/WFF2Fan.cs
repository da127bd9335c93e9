/*
 * Toggles a fan: the particles play or stop, and the on/off button moves to local y -2.7 when on
 * or -2.4 when off, over 0.5 s.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class WFF2Fan : BrokenWFFItem
    {
        [SerializeField] private ParticleSystem _airParticles;
        [SerializeField] private Transform _buttonOnOff;

        private bool _isPlaying;

        protected override void StartAnimation()
        {
            if(_isPlaying)
            {
                _isPlaying = false;
                _airParticles.Stop();
                // Cancelling the running button tween first stops a quick second toggle from
                // fighting the previous move.
                LeanTween.cancel(_buttonOnOff.gameObject);
                LeanTween.moveLocalY(_buttonOnOff.gameObject, -2.4f, 0.5f);
            } else
            {
                _isPlaying = true;
                _airParticles.Play();
                LeanTween.cancel(_buttonOnOff.gameObject);
                LeanTween.moveLocalY(_buttonOnOff.gameObject, -2.7f, 0.5f);
            }
        }
    }
}
