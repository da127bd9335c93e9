/*
 * Turns finished touches into physics casts into the scene and hands the hits to subclasses
 * through InputAction. Each frame Update first runs ProcessingInput, which casts at every touch
 * that ended this frame unless the object is inactive or locked. It then runs CheckInput, which
 * tracks the first touch and sets _isLocked once that touch has dragged sideways. A drag therefore
 * suppresses the cast when the finger lifts, while a short tap gets through. Hits are dropped
 * whenever any of them belongs to a GUI-tagged collider.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com
{
    public class BaseGameCamera : MonoBehaviour
    {
        /// <summary>
        /// Chooses which branch Cast takes: a thin ray or a sphere of _castRadius.
        /// </summary>
        private enum CastType
        {
            Ray,
            Sphere,
        }

#pragma warning disable 0649

        /// <summary>
        /// A value of -1 sets every bit, so by default the casts test all layers.
        /// </summary>
        [SerializeField] private LayerMask _raycastLayerMask = -1;
        /// <summary>
        /// When true every collider along the cast is returned; otherwise only the first one hit.
        /// </summary>
        [SerializeField] private bool _castAll;
        [SerializeField] private CastType _castType;
        [SerializeField] private float _castRadius;

        /// <summary>
        /// Both positions are in world space; _startTouchPos is taken when a press begins and
        /// compared against _currentTouchPos while it moves.
        /// </summary>
        private Vector3 _currentTouchPos;
        private Vector3 _startTouchPos;
        /// <summary>
        /// Set by the drag checks and cleared on the next press; while true, ProcessingInput skips
        /// casting.
        /// </summary>
        protected bool _isLocked = false;

        private Camera _camera;
		protected bool _isActive = true;
        [HideInInspector]
		public bool IsActive
		{
			get
			{
				return this._isActive;
			}
			set
			{
				this._isActive = value;
			}
		}

        /// <summary>
        /// Delegate run by ProcessingInput; it returns the touch handler, so subclasses that
        /// override ProcessingInput can still reach it.
        /// </summary>
        protected System.Action CastInputMetod
        {
            get { return TouchInput; }
        }
        
        protected System.Action CheckInputMetod
        {
            get { return CheckTouchInput; }
        }

        private void Awake()
        {
            _camera = GetComponent<Camera>();
        }

        private void Update()
        {
            // Casting runs before the drag check, so the release frame is judged by the lock state
            // left from earlier frames.
            ProcessingInput();
            CheckInput();
        }

        protected virtual void ProcessingInput()
        {
			if (!this.IsActive)
			{
				return;
			}
			
			if (_isLocked)
            {
                return;
            }

            CastInputMetod.Invoke();
        }
        
        protected virtual void CheckInput()
        {
            CheckInputMetod.Invoke();
        }
        
        private void TouchInput()
        {
            // Every touch whose phase is Ended in this frame gets its own cast, so two fingers
            // lifting together give two InputAction calls.
            if (Input.touchCount == 0)
                return;

            var touches = Input.touches.Where(t => t.phase == TouchPhase.Ended);
            foreach (var touch in touches)
            {
                var castPoint = _camera.ScreenToWorldPoint(touch.position);
                StartInputAction(Cast(castPoint), castPoint);
            }
        }
        
        private void MouseInput()
        {
            if (!Input.GetMouseButtonUp(0))
                return;

            var castPoint = _camera.ScreenToWorldPoint(Input.mousePosition);
            StartInputAction(Cast(castPoint), castPoint);
        }
        
        /// <summary>
        /// Looks only at touch index 0 and only when its fingerId is 0. A Began phase clears the
        /// lock, and Moved locks it once the x distance from the start exceeds 0.1 world units. The
        /// Ended phase is not handled, so the lock lasts until the next press.
        /// </summary>
        private void CheckTouchInput()
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).fingerId == 0)
                {
                    _currentTouchPos = _camera.ScreenToWorldPoint(Input.GetTouch(0).position);

                    switch (Input.GetTouch(0).phase)
                    {
                        case TouchPhase.Began:
                            _isLocked = false;
                            _startTouchPos = _currentTouchPos;
                            break;
                        case TouchPhase.Moved:
                            if (Mathf.Abs(_currentTouchPos.x - _startTouchPos.x) > 0.1f)
                            {
                                _isLocked = true;
                            }
                            break;
                    }

                }
            }
        }
        
        private void CheckMouseInput()
        {
            // Mouse version of the same drag rule: button down clears the lock and records the
            // start, and holding the button locks once the x drift passes 0.1.
            _currentTouchPos = _camera.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                _isLocked = false;
                _startTouchPos = _currentTouchPos;
            }

            if (Input.GetMouseButton(0))
            {
                if (Mathf.Abs(_currentTouchPos.x - _startTouchPos.x) > 0.1f)
                {
                    _isLocked = true;
                }
            }
        }

        /// <summary>
        /// A _castType not matched by the switch returns the empty list.
        /// </summary>
        private List<RaycastHit> Cast(Vector3 castPoint)
        {
            var result = new List<RaycastHit>();
            switch (_castType)
            {
                case CastType.Ray:
                    result = CastRay(castPoint);
                    break;
                case CastType.Sphere:
                    result = CastSphere(castPoint);
                    break;
            }
            return result;
        }
        
        private List<RaycastHit> CastRay(Vector3 castPoint)
        {
            var result = new List<RaycastHit>();
            // The cast starts at z = -200 and runs 1000 units along +z, so it reaches colliders
            // whose z lies between -200 and 800 under the touched x and y.
            var position = new Vector3(castPoint.x, castPoint.y, -200);
            if (_castAll)
            {
                result = Physics.RaycastAll(position, Vector3.forward,
                    1000, _raycastLayerMask).ToList();
            }
            else
            {
                RaycastHit hit;
                if (Physics.Raycast(position, Vector3.forward,
                        out hit,
                        1000, _raycastLayerMask))
                {
                    result.Add(hit);
                }
            }

            return result;
        }
        
        private List<RaycastHit> CastSphere(Vector3 castPoint)
        {
            var result = new List<RaycastHit>();
            var position = new Vector3(castPoint.x, castPoint.y, -200);
            if (_castAll)
            {
                result = Physics.SphereCastAll(position, _castRadius, Vector3.forward,
                1000, _raycastLayerMask).ToList();
            }
            else
            {
                RaycastHit hit;
                if (Physics.SphereCast(position, _castRadius, Vector3.forward,
                        out hit, 1000, _raycastLayerMask))
                {
                    result.Add(hit);
                }
            }
        
            return result;
        }
        
        /// <summary>
        /// Empty results and GUI hits both stop here, so InputAction only ever receives a non-empty
        /// list with no GUI colliders.
        /// </summary>
        private void StartInputAction(List<RaycastHit> hits, Vector3 castPoint)
        {
            if (hits.Count == 0)
            {
                return;
            }

            if (!CheckGUI(hits))
            {
                return;
            }

            InputAction(hits, castPoint);
        }
        
        protected virtual void InputAction(List<RaycastHit> hits, Vector3 castPoint)
        {
        }

        /// <summary>
        /// Returns false as soon as any hit carries the GameGUI or InventoryPanel tag. With
        /// _castAll on, one panel hit blocks every scene object behind it.
        /// </summary>
        protected bool CheckGUI(List<RaycastHit> hits)
        {
            foreach (var hit in hits)
            {
                if (hit.collider.CompareTag("GameGUI") || hit.collider.CompareTag("InventoryPanel"))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
