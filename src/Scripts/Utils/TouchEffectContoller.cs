/*
 * Spawns a pooled touch effect at each new touch while no popup is open. Every frame, Update reads
 * PopupManager to set the enabled flag and then runs the input routine. StartTouch takes an effect
 * from the pool and gives it a callback that returns that same effect to the pool.
 */
using UnityEngine;

namespace Com.Game
{
    public class TouchEffectContoller : MonoBehaviour
    {
        [SerializeField] private Camera _camera;
        [SerializeField] private GameObject _touchEffectPrefab;

        private GenericPool<TouchEffect> _touchEffectPool;

        private bool _isEnabled = true;


        /// <summary>
        /// Selects the input routine that Update runs; it returns TouchInput.
        /// </summary>
        private System.Action InputMetod
        {
            get
            {
                return TouchInput;
            }
        }


        private void Start()
        {
            // The pool is built in Start, which Unity runs before the first Update, so StartTouch
            // finds it ready.
            _touchEffectPool = new GenericPool<TouchEffect>(_touchEffectPrefab, 1);
        }

        private void DisableTouchEffect()
        {
            _isEnabled = false;
        }

        private void EnableTouchEffect()
        {
            _isEnabled = true;
        }

        private void Update()
        {
            if(SingletonMonoBehaviour<PopupManager>.Instance.IsPopupOpened)
            {
                DisableTouchEffect();
            } else
            {
                EnableTouchEffect();
            }

            InputMetod();
        }


        private void TouchInput()
        {

            if(Input.touchCount > 0)
            {
                // Only the first touch is read, and only its Began phase spawns an effect, so
                // fingers that are held or moved add nothing.
                Touch touch = Input.touches[0];
                Vector3 touchPos = _camera.ScreenToWorldPoint(Input.GetTouch(0).position);

                switch(touch.phase)
                {
                    case TouchPhase.Began:
            
                        StartTouch(touchPos);
                        break;
                }
            }
            
        }

        private void MouseInput()
        {
            Vector3 touchPos = _camera.ScreenToWorldPoint(Input.mousePosition);

            if(Input.GetMouseButtonDown(0))
            {
                StartTouch(touchPos);
            }
        }


        private void StartTouch(Vector3 currentTouchPos)
        {
            if (_isEnabled)
            {
                TouchEffect touchEffect = _touchEffectPool.GetObjectFromPool();

                // The lambda captures this particular effect, so each instance releases itself and
                // not another.
                touchEffect.SetDelegate(new TouchEffect.PoolReleaseDelegat(() =>
                {
                    _touchEffectPool.ReleaseObject(touchEffect);
                })).Show(currentTouchPos);
            }
        }

    }
}
