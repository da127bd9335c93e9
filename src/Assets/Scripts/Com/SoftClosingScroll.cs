/*
 * Pages a dragged object sideways and snaps it to a page slot after release. While IsScrollActive
 * is set, Update polls the first touch: Began records a grab point, Moved drags the object inside
 * [-_scrollLenght, 0], and Ended decides whether to move one page and tweens to id * _offset.
 * _currentID holds the page index; it is derived from the start position and set on every
 * MoveToPos.
 */
using System;
using UnityEngine;

namespace Com
{
  public class SoftClosingScroll : MonoBehaviour 
  {
    public bool IsScrollActive = true;
    [SerializeField] private int _elemsCount = 1;
    [SerializeField] private float _smoothScrollTime = 0.2f;

    protected int _currentID = 0;
    protected bool _isScrolling = false;

    [SerializeField] protected tk2dCamera _camera;
    [SerializeField] protected GameObject _scrollableObject;
    [SerializeField] protected float _offset = 0f;
    [SerializeField] private float _scrollLenght = 0f;

    [SerializeField] private LeanTweenType _moveModel;

    private float _deltaPos = 0;
    private Vector3 _startTouchPos = Vector3.zero;
    private Vector3 _currentTouchPos;
    private float _touchLenght = 0;
    private float _timeOnTapBegin = 0;
    private float _timeOnTapEnd = 0;

    private Action InputMethod { get { return TouchInput; } }

    protected virtual void Start()
    {
      UnitStartPos();
    }

    protected virtual void UnitStartPos()
    {
      // Abs keeps the index non-negative whatever the sign of _offset: x -4 with an _offset of -2
      // or of 2 gives 2 either way.
      _currentID = Mathf.Abs(Mathf.RoundToInt((_scrollableObject.transform.localPosition.x) / _offset));
    }

    protected virtual void Update() 
    {
      if (IsScrollActive)
      {
        InputMethod();
      }
    }

    private void TouchInput() 
    {
      if (Input.touchCount > 0)
      {
        // Only the first touch is read, and only while its fingerId is 0; Stationary and Canceled
        // phases reach no handler.
        if (Input.GetTouch(0).fingerId == 0)
        {
          var touch = Input.GetTouch(0);
          _currentTouchPos = _camera.GetComponent<Camera>().ScreenToWorldPoint(touch.position);

          switch (touch.phase)
          {
            case TouchPhase.Began:
              OnScrollStart();
              break;
            case TouchPhase.Moved:
              OnScroll();
              break;
            case TouchPhase.Ended:
              OnScrollEnd();
              break;
          }
        }
      }
    }

    private void MouseInput() 
    {

      _currentTouchPos = _camera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);

      if (Input.GetMouseButtonDown(0))
        OnScrollStart();

      if (Input.GetMouseButton(0))
        OnScroll();

      if (Input.GetMouseButtonUp(0))           
        OnScrollEnd();
    }

    private void OnScrollStart() 
    {
      _startTouchPos = _currentTouchPos;
      // Stores the gap between finger and object, so the object follows the finger without jumping
      // to it.
      _deltaPos =_startTouchPos.x - _scrollableObject.transform.localPosition.x;
      _timeOnTapBegin = Time.time;
    }

    private void OnScroll() 
    {
      // Once past 0.1 units this runs on every Moved event, so OnStartScroll is called repeatedly,
      // not once.
      if(Mathf.Abs(_startTouchPos.x - _currentTouchPos.x) > 0.1f)
      {
        OnStartScroll();
        _isScrolling = true;
      }

      _scrollableObject.transform.localPosition = new Vector3(Mathf.Clamp( _currentTouchPos.x - _deltaPos, -_scrollLenght, 0f), _scrollableObject.transform.localPosition.y, _scrollableObject.transform.localPosition.z);

      if(_currentTouchPos.x - _deltaPos> 0 || _currentTouchPos.x - _deltaPos < _scrollLenght)
      {
        // Rebases the grab gap on the clamped position, so later finger motion counts from where
        // the object stopped.
        _deltaPos =_currentTouchPos.x - _scrollableObject.transform.localPosition.x;
      }
    }

    private void OnScrollEnd() 
    {
      OnEndScroll();

      _isScrolling = false;
      _deltaPos = 0;
      _timeOnTapEnd = Time.time;
      _touchLenght = Mathf.Abs(_currentTouchPos.x - _startTouchPos.x);
      SmoothScrollOnOffset(_currentTouchPos.x - _startTouchPos.x < 0f ? -1 : 1, false);
    }

    public void SmoothScrollOnOffset(int direction, bool isForcedScroll)
    {
      int id = _currentID;

      // Moves one page when the swipe is faster than 15 units per second, longer than half the
      // camera's ScreenExtents width, or forced. For example, index 2 with a left drag of 3 units
      // in 0.1 s gives 30 per second; direction is -1, so the index becomes 3, clamped to
      // _elemsCount - 1.
      if((_touchLenght / (_timeOnTapEnd - _timeOnTapBegin) > 15f )
        || (_touchLenght > _camera.ScreenExtents.width / 2f) || isForcedScroll)
      {
        id =  Mathf.Clamp(_currentID - direction, 0, _elemsCount - 1);
      }

      MoveToPos(id);
    }

    public void MoveToPos(int id, Action callback = null)
    {
      // The index is set before the tween starts and is not range-checked here, so callers must
      // pass a valid page.
      _currentID = id;

      LeanTween.moveLocalX(_scrollableObject, id * _offset, _smoothScrollTime)
        .setOnComplete(() => 
        {
          if (callback != null)
            callback();
        })
        .setEase(_moveModel);
    }

    protected virtual void OnStartScroll() 
    {
    }

    protected virtual void OnEndScroll() 
    {
    }
  }
}
