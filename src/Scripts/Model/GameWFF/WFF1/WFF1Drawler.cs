/*
 * Each click toggles a drawer between two looks: open shows the open mesh and hides the closed
 * mesh and the handle, and closed restores them.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class WFF1Drawler : BaseAnimatedObject
    {
        [SerializeField] private MeshRenderer _open;
        [SerializeField] private MeshRenderer _closed;
        [SerializeField] private MeshRenderer _handle;

        /// <summary>
        /// Starts false, so the first click opens the drawer.
        /// </summary>
        private bool _isOpen;

        protected override void OnClick()
        {
            if(!_isOpen)
            {
                _open.enabled = true;
                _closed.enabled = false;
                _handle.enabled = false;
                _isOpen = true;
            } else
            {
                _open.enabled = false;
                _closed.enabled = true;
                _handle.enabled = true;
                _isOpen = false;
            }
        }
    }
}
