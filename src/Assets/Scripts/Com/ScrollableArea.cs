/*
 * Drags a container sideways between two x limits by touch, and lets it glide to a stop after
 * release. TouchStart starts a drag only when a sphere cast from the touch point hits this
 * object's own collider; it then starts UpdateCameraOffset on a repeating timer to sample finger
 * speed. TouchInProgress moves the container by the finger's x change, and TouchEnd eases the
 * sampled speed to zero through RoomGoToNewPos. Every handler reads _currentTouchPos, so it must
 * hold the current pointer position before each runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com
{
  public class ScrollableArea : MonoBehaviour 
  {
    private Camera _GUICamera;

    [SerializeField] private float _scrollBorderXMin = -1f;
    [SerializeField] private float _scrollBorderXMax = 1f;
    [SerializeField] private float _maxScrollSpeed = 1f;
    [SerializeField] private float _swypeEndedTime = 0.2f;
    [SerializeField] private LeanTweenType _swypeEndedEaseType = LeanTweenType.easeInExpo;
    [SerializeField] private float _cameraOffsetUpdateRate = 0.05f;

    [SerializeField] private float _addOnIpad = 10.5f;
    [SerializeField] private float _blockButtonDelta = 0.5f;

    [SerializeField] private Transform _scrollContainer;
    [SerializeField] private List<ScrollableAreaButton> _buttons;


    private bool _isButtonsLocked;
    private bool _isTouchScrollableArea;

    private bool _isFirstUpdate = true;
    private Vector3 _startPos;
    private Vector3 _touchStartPos;
    private Vector3 _currentTouchPos;
    private Vector3 _lastTouchPos;
    private float _cameraSpeedX;
    private bool _isSectondUpdateExists;
    private Vector3 _lastFixedPos;
    private float _platformControllKoef = 1f;

    protected bool _isScroollActive = true;

    public bool IsScroollActive
    {
      get { return _isScroollActive;}
      set { _isScroollActive = value; }
    }

    protected virtual void Awake()
    {
      _startPos = _scrollContainer.localPosition;
      _GUICamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
    }

    /// <summary>
    /// The first call after TouchStart only stores a baseline. Later calls turn the x distance
    /// since the last sample into a per-frame step: 0.5 units over a 0.05 s rate is 10 per second,
    /// times a 0.016 s frame gives 0.16, then clamped to ±_maxScrollSpeed.
    /// </summary>
    private void UpdateCameraOffset()
    {
      if (_isFirstUpdate)
      {
        _isFirstUpdate = false;
        _isSectondUpdateExists = false;
        _lastFixedPos = _currentTouchPos;
        _cameraSpeedX = 0;
      }
      else
      {
        _isSectondUpdateExists = true;
        _cameraSpeedX = ClampScrollSpeed((_currentTouchPos.x - _lastFixedPos.x) / _cameraOffsetUpdateRate * Time.deltaTime );
        _lastFixedPos = _currentTouchPos;
      }
    }

    private void Update()
    {
    }

    private void TouchStart()
    {
      var point = new Vector3(_currentTouchPos.x, _currentTouchPos.y, -100);

      var raycastHitArray = Physics.SphereCastAll(point, 0.5f, Vector3.forward, 300f).ToList();

      _isTouchScrollableArea = raycastHitArray.FindIndex(a => a.collider == GetComponent<Collider>()) >= 0;

      if (_isTouchScrollableArea)
      {
        // TouchEnd registers its glide on this gameObject, so cancelling here stops an earlier
        // glide from fighting the new drag.
        LeanTween.cancel(gameObject);
        _touchStartPos = _currentTouchPos;
        _lastTouchPos = _currentTouchPos;
        _isFirstUpdate = true;

        InvokeRepeating("UpdateCameraOffset", 0.05f, _cameraOffsetUpdateRate);
      }
    }

    private void TouchInProgress()
    {
      if (_isTouchScrollableArea)
      {
        RoomGoToNewPos( _currentTouchPos.x - _lastTouchPos.x);
        _lastTouchPos = _currentTouchPos;
      }
    }

    private void TouchEnd()
    {
      if (_isTouchScrollableArea)
      {
        float fixedSpeed = _cameraSpeedX;

        // Without a second sample there is no measured speed, so the whole drag distance becomes
        // the start speed: a drag from x 0.2 to 0.9 gives 0.7 when _maxScrollSpeed is 1.
        if (!_isSectondUpdateExists)
        {
          fixedSpeed = ClampScrollSpeed(_currentTouchPos.x - _touchStartPos.x);
        }

        // Each tweened value is applied as one more offset, so the container keeps moving in
        // shrinking steps until the value reaches 0.
        LeanTween.value(gameObject, fixedSpeed, 0, _swypeEndedTime).setEase(_swypeEndedEaseType).setOnUpdate(RoomGoToNewPos);
        CancelInvoke("UpdateCameraOffset");
      }
    }

    protected void RoomGoToNewPos(float offset)
    {
     // The clamp is on the result, not on the offset, so a step past a border stops exactly on it:
     // x 0.9 plus 0.3 with a max of 1 gives 1.
     var newPos = Mathf.Clamp(_scrollContainer.localPosition.x + offset, _scrollBorderXMin, _scrollBorderXMax);
     _scrollContainer.localPosition = new Vector3(newPos, _scrollContainer.localPosition.y, _scrollContainer.localPosition.z);
    }
      
    private float ClampScrollSpeed(float speed)
    {
      return  Mathf.Clamp(speed, -_maxScrollSpeed, _maxScrollSpeed);
    }
      
    public void SetPlatformControllKoef(float koef)
    {
      _platformControllKoef = koef;
    }

    /// <summary>
    /// Unlike RoomGoToNewPos, this places the container without the border clamp.
    /// </summary>
    public void SetPosition(float x)
    {
      _scrollContainer.localPosition = new Vector3(x, _scrollContainer.localPosition.y, _scrollContainer.localPosition.z);
    }

    public void MoveToPosition(float x, float time, bool onCompleteState)
    {
      LeanTween.moveLocalX(_scrollContainer.gameObject, x, time).setOnComplete(() => { IsScroollActive = onCompleteState; });
    }
  }
}
