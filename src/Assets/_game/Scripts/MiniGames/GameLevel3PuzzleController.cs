/*
 * Runs a puzzle popup in which each piece is flicked once. A touch that begins on a piece and then
 * moves more than one world unit sends that piece along the drag vector and removes it from the
 * list. When the list becomes empty, completion is reported and the popup hides half a second
 * later. Input is polled every frame through InputMethod, which returns the touch handler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PuzzleController : PopupScreenWindow
    {
        #region private consts

        private const string MiniGamePuzzleTag = "GameLevel3MiniGamePuzzle";

        #endregion

        #region Serialize fields

        [SerializeField]
        private List<GameLevel3Puzzle> _puzzles = new List<GameLevel3Puzzle>();

        #endregion

        #region private fields
        
        private Camera _camera;
        private Vector3 _currentPos;
        
        private Vector3 _startPos;
        private GameLevel3Puzzle _hittedPuzzle;
        
        #endregion
        
        #region private propetry
        
        private System.Action InputMethod
        {
            get
            {
                return TouchInput;
            }
        }
        
        #endregion (properties)
        
        #region private methods
        
        private void Start()
        {
            if (_camera == null)
                _camera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
        }
        
        private void Update()
        {
            InputMethod();
        }

        #endregion
        
        #region inputs

        private void TouchInput()
		{
			if (Input.touchCount > 0)
			{
				var worldPos = _camera.ScreenToWorldPoint(Input.GetTouch(0).position);
				// Z is pinned to the camera's depth, so the raycast in GetHittedPuzzle starts at
				// the camera plane and the drag delta has no depth component.
				_currentPos = new Vector3(worldPos.x, worldPos.y, _camera.transform.position.z);
				
				switch (Input.GetTouch(0).phase)
				{
					case TouchPhase.Began:
						TouchStart();
						break;
					case TouchPhase.Moved:
						TouchInProgress();
						break;
				}
			}
		}
		
		private void MouseInput()
		{
			var worldPos = _camera.ScreenToWorldPoint(Input.mousePosition);
			_currentPos = new Vector3(worldPos.x, worldPos.y, _camera.transform.position.z);

			if (Input.GetMouseButtonDown(0))
				TouchStart();
			if (Input.GetMouseButton(0) && _hittedPuzzle != null)
				TouchInProgress();	
		}
		
		private void TouchStart()
		{
			_startPos = _currentPos;
			// This is null if the touch did not start on a collider with a GameLevel3Puzzle, and
			// later moves are then ignored until the next touch begins.
			_hittedPuzzle = GetHittedPuzzle(_startPos);
		}
		
		private void TouchInProgress()
		{
			if (_hittedPuzzle != null)
			{
				var delta = _currentPos - _startPos;
				var distance = Mathf.Sqrt(delta.x * delta.x + delta.y * delta.y +delta.z * delta.z);
				// A drag of (0.8, 0.7, 0) gives about 1.06 and starts the move; a drag of (0.6,
				// 0.6, 0) gives about 0.85 and keeps waiting.
				if (distance > 1f)
				{
					StartPuzzleMove(delta);
				}
			}
		}

        #endregion

        private GameLevel3Puzzle GetHittedPuzzle(Vector3 castPos)
        {
            GameLevel3Puzzle result = null;
            RaycastHit hit;
            if (Physics.Raycast(castPos, Vector3.forward, out hit))
            {
                result = hit.transform.GetComponent<GameLevel3Puzzle>();
            }
            return result;
        }
		
		private void StartPuzzleMove(Vector3 direction)
		{
			_hittedPuzzle.StartMove(direction);
			_puzzles.Remove(_hittedPuzzle);
			// Clearing the piece here means one touch can move it only once.
			_hittedPuzzle = null;
			if (_puzzles.Count == 0)
				Invoke("StartComleteMiniGame", 0.5f);
		}
		
		private void StartComleteMiniGame()
		{
			PopupManager.Instance.OnPopupMiniGameComplete(PopupId.GameLevel3Puzzle);
			PopupManager.Instance.HidePopup();
		}
    }
}
