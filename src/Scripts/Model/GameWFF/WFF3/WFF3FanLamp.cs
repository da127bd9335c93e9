/*
 * Toggles a lamp button between its on and off renderers and shows or hides its shine object; the
 * toggle is public so WFF3Fan can flip it without a click.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class WFF3FanLamp : BaseAnimatedObject
    {
        [SerializeField] private MeshRenderer _btnOn;
        [SerializeField] private MeshRenderer _btnOff;
        [SerializeField] private GameObject _lampShine;

        private bool _isPlaying;

        protected override void OnClick()
        {
            ClickOnButton();
        }

        /// <summary>
        /// Each call reverses the state, so two calls leave the lamp as it was.
        /// </summary>
        public void ClickOnButton()
        {
            if (!_isPlaying)
            {
                _isPlaying = true;
                _btnOff.enabled = false;
                _btnOn.enabled = true;
                _lampShine.SetActive(true);
            }
            else
            {
                _isPlaying = false;
                _btnOff.enabled = true;
                _btnOn.enabled = false;
                _lampShine.SetActive(false);
            }
            
        }
    }
}
