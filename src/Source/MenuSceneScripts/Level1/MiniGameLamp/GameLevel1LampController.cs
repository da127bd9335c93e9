/*
 * Lamp mini game in a popup, in which the player drags rightward across the lamp to turn it.
 * Finger positions are converted to world points through the popup camera, and RotateLamp turns
 * the lamp in proportion to horizontal movement. Once the rightward movement adds up to
 * _targetDistance world units, the popup closes. A looping hand-and-arrow tutorial plays from the
 * start, stops on the first valid drag, and restarts after five idle seconds.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1LampController : PopupScreenWindow
    {
        [SerializeField]
        private Transform _lamp;
        [SerializeField]
        private tk2dSprite _tutorHand;
        [SerializeField]
        private tk2dSprite _tutorArrow;
        [SerializeField]
        private Transform _handStartWp;
        [SerializeField]
        private Transform _handEndWp;

        private Camera _camera;
        private float _rotateKoef;
        private float _currentDistance;
        private Vector3 _currentTouchPos;
        private Vector3 _lastTouchPos;
        private bool _isGameComplete;
        private bool _isTutorShowed;
        private System.DateTime _lastTime;

        [SerializeField]
        private LayerMask _raycastLayerMask = -1;
        /// <summary>
        /// With the defaults, _rotateKoef is 720 / 23.04 = 31.25 degrees per unit, so covering the
        /// whole distance turns the lamp 720 degrees.
        /// </summary>
        [SerializeField]
        private float _targetDistance = 23.04f;
        [SerializeField]
        private float _targetAngle = 720f;

        private System.Action InputMetod
        {
            get { return TouchInput; }
        }

        private void Awake()
        {
            _rotateKoef = _targetAngle / _targetDistance;
            // Requires a scene camera tagged GamePopupsCamera; touch points are projected through
            // it.
            _camera = GameObject.FindGameObjectWithTag("GamePopupsCamera").GetComponent<Camera>();
            StartTutor();
        }

        private void Update()
        {
            if (!_isGameComplete)
                InputMetod();

            // The idle check runs only while no tutorial is playing. StopTutor and the recorded
            // _lastTime together set it up.
            if (!_isGameComplete && !_isTutorShowed)
            {
                if ((System.DateTime.Now - _lastTime).TotalSeconds > 5)
                {
                    StartTutor();
                }
            }
        }

        private void MouseInput()
        {
            if (Input.GetMouseButton(0))
            {
                _currentTouchPos = _camera.ScreenToWorldPoint(Input.mousePosition);
                RotateLamp(_currentTouchPos);
            }
        }

        private void TouchInput()
        {
            if (Input.touchCount > 0)
            {
                // Only the touch with finger id 0 is tracked. Began records the starting point;
                // each Moved phase turns the lamp.
                if (Input.GetTouch(0).fingerId == 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        _lastTouchPos = _camera.ScreenToWorldPoint(Input.GetTouch(0).position);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        _currentTouchPos = _camera.ScreenToWorldPoint(Input.GetTouch(0).position);
                        RotateLamp(_currentTouchPos);
                    }
                }
            }
        }

        private void RotateLamp(Vector3 castPoint)
        {
            // A move counts only while the finger is over the lamp and going right. Example: x
            // moves from 1.0 to 1.5, so deltaX is 0.5, the z angle drops by 15.625 degrees and
            // _currentDistance rises by 0.5. Leftward or off-lamp moves only update the last
            // position.
            if (CheckLamp(_currentTouchPos) && _lastTouchPos.x < _currentTouchPos.x)
            {
                var deltaX = _currentTouchPos.x - _lastTouchPos.x;

                _lamp.rotation = Quaternion.Euler(new Vector3(0f, 0f, _lamp.rotation.eulerAngles.z - deltaX * _rotateKoef));
                _currentDistance += deltaX;
                if (_currentDistance >= _targetDistance)
                {
                    CompleteGame();
                }

                StopTutor();
            }
            // Updated on every call, so the next delta is measured from here and the idle timer
            // restarts.
            _lastTouchPos = _currentTouchPos;
            _lastTime = System.DateTime.Now;
        }

        private bool CheckLamp(Vector3 castPoint)
        {
            // Casts forward from z = −200 over 1000 units within the layer mask. A hit counts only
            // if the collider carries the lamp tag.
            var from = new Vector3(castPoint.x, castPoint.y, -200f);
            RaycastHit info;
            if (Physics.Raycast(from, Vector3.forward, out info, 1000f, _raycastLayerMask))
            {
                if (info.collider.tag == "GameLevel1MiniGameLamp")
                {
                    return true;
                }
            }
            return false;
        }

        private void CompleteGame()
        {
            _isGameComplete = true;
            PopupManager.Instance.HidePopup();
        }

        private void StartTutor()
        {
            StartCoroutine(TutorAnim());
            _isTutorShowed = true;
        }

        private void StopTutor()
        {
            _isTutorShowed = false;
        }

        /// <summary>
        /// One cycle waits about 2.6 s in total. Stopping only clears the flag, so the current
        /// cycle finishes and then does not repeat.
        /// </summary>
        private IEnumerator TutorAnim()
        {
            yield return new WaitForSeconds(1);

            _tutorHand.transform.position = _handStartWp.position;
            _tutorHand.ShowFromAlpha(0.2f);
            _tutorArrow.ShowFromAlpha(0.2f);

            yield return new WaitForSeconds(0.2f);

            LeanTween.scale(_tutorHand.gameObject, new Vector3(0.8f, 0.8f, 1), 0.3f);

            yield return new WaitForSeconds(0.4f);

            LeanTween.move(_tutorHand.gameObject, _handEndWp.position, 0.5f);
            _tutorArrow.HideToAlpha(0.5f);

            yield return new WaitForSeconds(0.6f);

            LeanTween.scale(_tutorHand.gameObject, new Vector3(1, 1, 1), 0.3f);

            yield return new WaitForSeconds(0.4f);

            _tutorHand.HideToAlpha(0.2f);

            if (_isTutorShowed)
            {
                StartCoroutine(TutorAnim());
            }
        }
    }
}
