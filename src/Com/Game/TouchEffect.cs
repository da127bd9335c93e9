/*
 * Plays a short tap highlight and hands itself back to an object pool when done. Show places the
 * effect at the tap, fades both squares in and schedules StartHide by name. StartHide fades the
 * outer square and schedules Hide, whose inner fade ends by calling the release callback set with
 * SetDelegate.
 */
using UnityEngine;

namespace Com.Game
{
    /// <summary>
    /// Эффект тапа
    /// </summary>
    public class TouchEffect : MonoBehaviour, IPoolObject
    {
        /// <summary>Спрайт первого квадрата</summary>
        [SerializeField]
        private tk2dSprite _innerSprite;
        /// <summary>Спрайт второго квадрата</summary>
        [SerializeField]
        private tk2dSprite _outerSprite;

        /// <summary>Первый квадрат(яркий) показан</summary>
        private bool _isShowed = false;

        /// <summary>Возможно инвертировать вызов ReleaseObject()</summary>
        private PoolReleaseDelegat _releaseMethod = null;

        public TouchEffect SetDelegate( PoolReleaseDelegat callback )
        {
            // Only the first callback is kept; later calls leave it unchanged.
            if( _releaseMethod == null )
                _releaseMethod = callback;
            return this;
        }

        public TouchEffect Show( Vector3 showPos )
        {
            // A Show while already visible is ignored, so a tap during the effect does not restart
            // it.
            if( !_isShowed )
            {
                _isShowed = true;
                transform.position = new Vector3( showPos.x, showPos.y, -90f );
                _innerSprite.SetAlpha( 0.5f, 0.10f );
                _outerSprite.SetAlpha( 0.3f, 0.10f );
                // Invoke looks methods up by name, so renaming StartHide or Hide breaks the
                // sequence; Hide runs about 0.25 s after Show (0.15 + 0.10).
                Invoke("StartHide", 0.15f );
            }
            return this;
        }

        private void StartHide()
        {
            Invoke( "Hide", 0.10f );
            _outerSprite.SetAlpha( 0f, 0.15f );
        }

        private void Hide()
        {
            if( _isShowed )
            {
                _isShowed = false;
                _innerSprite.SetAlpha( 0f, 0.05f, ReleaseObject );
            }
        }

        /// <summary>
        /// Callback высвобождения объекта
        /// </summary>
        public void ReleaseObject()
        {
            if( _releaseMethod != null )
                _releaseMethod();
        }

        public delegate void PoolReleaseDelegat();
    }
}
