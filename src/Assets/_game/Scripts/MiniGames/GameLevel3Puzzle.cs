/*
 * A puzzle piece that, once StartMove is called, flies off in a fixed direction every frame, fades
 * out after leaving the camera view, and then deactivates itself. Start caches the transform, all
 * child sprites and the UI camera. StartMove also disables the collider, so the moving piece no
 * longer takes hits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3Puzzle : MonoBehaviour
    {
        #region private fields
        
        private Transform _instanceTransform;
        private tk2dCamera _camera;
        private bool _isMove;
        private bool _isHiden;

        private Vector3 _moveDirection;

        private List<tk2dSprite> _sprites;
        
        #endregion

        #region monobehaviour callbacks

        private void Start()
        {
            _instanceTransform = transform;
            _sprites = _instanceTransform.GetComponentsInChildren<tk2dSprite>().ToList();
            // The camera is looked up only when none is set, and nothing else in this class
            // assigns _camera.
            if (_camera == null)
                _camera = tk2dUIManager.Instance.GetUICameraForControl(gameObject).GetComponent<tk2dCamera>();
        }

        public void StartMove(Vector3 direction)
        {
            _isMove = true;
            _moveDirection = direction;
            GetComponent<Collider>().enabled = false; 
        }

        private void Update()
        {
            if (_isMove)
            {
                // Each Update moves the piece by 0.3 times _moveDirection in world space, with no
                // delta-time scaling.
                _instanceTransform.Translate(_moveDirection * 0.3f , Space.World);
                if (!_isHiden)
                {
                    // The off-screen test uses a 2-unit margin. For example, on a view 20 units
                    // wide the piece hides once |x| exceeds 12. _isHiden makes the fade and the
                    // MoveEnd call happen only once.
                    if (Mathf.Abs(_instanceTransform.position.x) > _camera.ScreenExtents.width / 2f + 2f ||
                        Mathf.Abs(_instanceTransform.position.y) > _camera.ScreenExtents.height / 2f + 2f)
                    {
                        _isHiden = true;
                        _sprites.ForEach(a => a.HideToAlpha(0.2f));
                        // MoveEnd runs after 0.2 s, the same as the fade duration.
                        Invoke("MoveEnd", 0.2f);
                    }
                }
                
            }
        }

        private void MoveEnd()
        {
            gameObject.SetActive(false);
        }

        #endregion
    }
}
