/*
 * Runs a horizontal, wrapping drum for a combination lock. A press starts tracking the pointer.
 * Update moves the container by a clamped amount each frame and recycles elements that pass one
 * end to the other end. On release the container tweens to the nearest multiple of the spacing,
 * while a tap with no drag steps it one spacing left instead. Both tweens raise the static
 * OnScrollEnd event, and list entry 1 is the value read as the selection.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1LockerDrumScroll : AbstractButton
    {
        [SerializeField]
        private Transform _scrollContainer;
        [SerializeField]
        private float _elemsOffset = 1.5f;
        [SerializeField]
        private List<GameLevel1LockerDrumElement> _elems = new List<GameLevel1LockerDrumElement>();

        private Camera _camera;
        private bool _isPressed;
        private float _startTouchPosX;
        private float _currentTouchPosX;
        private float _prevTouchPosX;

        private int _savedOffset;

        /// <summary>
        /// A press counts as a drag only when the pointer has moved more than 0.05 world units
        /// horizontally from the press point.
        /// </summary>
        private bool _isScrolled
        {
            get
            {
                return Mathf.Abs(_currentTouchPosX - _startTouchPosX) > 0.05f;
            }
        }

        public static event System.Action OnScrollEnd;

        /// <summary>
        /// After Start's layout and after each recycle, index 1 is the element sitting at the
        /// container's centre slot.
        /// </summary>
        public string GetNumber()
        {
            return _elems[1].GetValue();
        }

        private void Start()
        {
            _camera = GameObject.FindGameObjectWithTag("GamePopupsCamera").GetComponent<Camera>();

            int idx = -1;
            _elems.ForEach(a =>
            {
                // idx starts at -1, so with spacing 1.5 the elements sit at x = -1.5, 0, 1.5, 3
                // and so on.
                a.transform.localPosition = new Vector3(idx++ * _elemsOffset, a.transform.localPosition.y, a.transform.localPosition.z);
            });
        }

        protected override void ButtonPressed()
        {
            // Stops any running snap tween so the drag continues from the current position.
            LeanTween.cancel(_scrollContainer.gameObject);
            _isPressed = true;
            _startTouchPosX = _camera.ScreenToWorldPoint(Input.mousePosition).x; 
            _prevTouchPosX = _startTouchPosX;

        }

        protected override void ButtonAction()
        {
            if (!_isScrolled)
            {
                // Snaps to the nearest step and then one spacing further left. For example, x 1.4
                // gives round(0.93) = 1, then 1.5 - 1.5 = 0.
                LeanTween.moveLocalX(_scrollContainer.gameObject, _elemsOffset * Mathf.Round(_scrollContainer.localPosition.x / _elemsOffset) - _elemsOffset, .3f).setOnComplete(EndScroll);
            }
        }

        protected override void EndDragEvent()
        {
            _isPressed = false;

            if (_isScrolled)
            {
                LeanTween.moveLocalX(_scrollContainer.gameObject, _elemsOffset * Mathf.Round(_scrollContainer.localPosition.x / _elemsOffset), .3f).setOnComplete(EndScroll);
            }
        }

        private void EndScroll()
        {
            if (OnScrollEnd != null)
            {
                OnScrollEnd();
            }
        }

        private void Update()
        {
            if (_isPressed)
            {
                _currentTouchPosX = _camera.ScreenToWorldPoint(Input.mousePosition).x;
                MoveContainer();
                _prevTouchPosX = _currentTouchPosX;
            }

            MoveElements();
        }

        private void MoveContainer()
        {
            // Clamping to 0.3 per frame means that, with spacing 1.5, the rounded offset changes
            // by at most one per frame.
            var delta = Mathf.Clamp(_currentTouchPosX - _prevTouchPosX, -0.3f, 0.3f);

            _scrollContainer.position = new Vector3(_scrollContainer.position.x + delta, _scrollContainer.position.y, _scrollContainer.position.z);
        }

        private void MoveElements()
        {
            // Counts whole steps from the origin. For example, local x 2.0 with spacing 1.5 gives
            // round(1.33) = 1.
            var offset = (int)Mathf.Round(_scrollContainer.localPosition.x / _elemsOffset);
            if (offset != _savedOffset)
            {
                // The container moved right, so the last element goes one slot left of the first.
                // With offset 1 that is (-1-1)*1.5 = -3, and the element becomes entry 0.
                if (offset > _savedOffset)
                {
                    var elem = _elems[_elems.Count - 1];
                    elem.transform.localPosition = new Vector3((-1 - offset) * _elemsOffset, elem.transform.localPosition.y, elem.transform.localPosition.z);
                    _elems.Remove(elem);
                    _elems.Insert(0, elem);
                }
                else
                {
                    // The container moved left, so the first element goes to the far right slot.
                    // With 4 elements and offset -1 that is (4-2+1)*1.5 = 4.5.
                    var elem = _elems[0];
                    elem.transform.localPosition = new Vector3((_elems.Count - 2 - offset) * _elemsOffset, elem.transform.localPosition.y, elem.transform.localPosition.z);
                    _elems.Remove(elem);
                    _elems.Add(elem);
                }
            }

            _savedOffset = offset;
        }
    }
}
