/*
 * Starts the inherited animation at most once at a time and defines three lamp steps: light up,
 * blow out with the particle burst, and reappear.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class WFF1Hamster : BrokenWFFItem
    {
        [SerializeField] private tk2dSprite _lamp;
        [SerializeField] private tk2dSprite _lampLight;
        [SerializeField] private tk2dSprite _lampShadow;
        [SerializeField] private ParticleSystem _explosion;

        /// <summary>
        /// Set when a run starts and cleared only in LampNewAppear, so every start call is ignored
        /// until that step has run.
        /// </summary>
        private bool _isPlaying;


        protected override void StartAnimation()
        {
            if (!_isPlaying)
            {
                _isPlaying = true;
                base.StartAnimation();
            }
        }

        private void LampLight()
        {
            _lamp.HideToAlpha(2f);
            _lampShadow.SetAlpha(0.2f, 0);
            _lampLight.ShowFromAlpha(2f);
        }

        private void LampBlow()
        {
            _explosion.Play();
            _lampLight.SetAlpha(0);
            _lamp.HideToAlpha(0.2f);
            _lampShadow.SetAlpha(0);
        }

        private void LampNewAppear()
        {
            _lamp.ShowFromAlpha(0.2f);
            _lampShadow.SetAlpha(0.2f, 0.3f);
            _isPlaying = false;
        }

    }
}
