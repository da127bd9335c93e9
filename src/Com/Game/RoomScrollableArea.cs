/*
 * Wraps the tk2d scrollable area that pans the quest room. On enable it registers as the static
 * Instance, marks scrolling active and, once per object, adjusts the content length by how much
 * narrower the camera's screen extents are than 20.48 units. Static helpers map a world x to the
 * area's 0–1 Value, either at once or through a linear tween that disables scrolling during the
 * move. RoomGoToNewPos moves the scroll container directly, within borders whose minimum is
 * shifted by the same width difference.
 */
using UnityEngine;

namespace Com.Game
{
	public class RoomScrollableArea : MonoBehaviour
    {
		#region Private Consts

		private const float DefaultScreenExtentsWidth = 20.48f;

	    #endregion

		#region Private Models

		[SerializeField]
		private tk2dCamera _mainCamera;
		[SerializeField]
		private tk2dUIScrollableArea _scrollableArea;
	    [SerializeField]
	    public Transform ScrollContainer;

		#endregion

		#region SerializeFields

		[SerializeField]
		private float _scrollBorderXMin = -1;
		[SerializeField]
		private float _scrollBorderXMax = 1;
        [SerializeField]
        private float _itemBorderMoveDelta = 0.5f;

        #endregion

        #region Public Properties

        private static bool _isActive;

		public static bool IsActive
		{
			get { return _isActive; }
			// The setter also enables or disables the tk2d component, so it needs a live Instance.
			set
			{
				_isActive = value;
				Instance._scrollableArea.enabled = value;
			}
		}

	    private static float _scrollableAreaLength
	    {
		    get { return Instance._scrollableArea.ContentLength; }
	    }

	    private float ScrollBorderXMin
	    {
		    // With the default -1 and a screen width of 17.78, the border is -1 - (20.48 - 17.78)
		    // = -3.7.
		    get { return _scrollBorderXMin - (DefaultScreenExtentsWidth - _mainCamera.ScreenExtents.width); }
	    }

	    #endregion

		#region Private Fields

		public static RoomScrollableArea Instance;

		private bool _isContentLengthCorrected;

        #endregion

        #region MonoBehavior

        private void OnEnable()
		{
			_isActive = true;
			Instance = this;
			if (!_isContentLengthCorrected)
			{
				// The flag stops the adjustment from stacking on re-enable. A width of 17.78 adds
				// 2.7, and a screen wider than 20.48 shortens the content.
				_scrollableArea.ContentLength += DefaultScreenExtentsWidth - _mainCamera.ScreenExtents.width;
				_isContentLengthCorrected = true;
			}
		}

	    private void Start()
	    {
		  
	    }

	    private void Update()
	    {
		   
	    }

	    private void OnDestroy()
		{
			Instance = null;
		}
        #endregion
        #region PublicMethods

	    public static void WorldSetPosition(float posX)
	    {
			// Converts to a fraction of the content length. With posX 20 and length 40, Value
			// becomes 0.5; anything outside the length clamps to 0 or 1.
			Instance._scrollableArea.Value = Mathf.Clamp(posX / _scrollableAreaLength, 0, 1);
	    }

	    public static void WorldSetPosition(float posX, float time, bool onCompleteState = true)
	    {
			// Scrolling stays off during the tween and is set to onCompleteState when it ends.
			IsActive = false;

		    posX = Mathf.Clamp(posX, 0, _scrollableAreaLength);
			LeanTween.value(Instance.gameObject, Instance._scrollableArea.Value, Mathf.Clamp(posX / _scrollableAreaLength, 0, 1), time).setEase(LeanTweenType.linear)
				.setOnUpdate(newPos =>
			    {
				    Instance._scrollableArea.Value = newPos;
			    })
				.setOnComplete(() => IsActive = onCompleteState);
	    }

		public void RoomGoToNewPos(float offset)
		{
			var x = Mathf.Clamp(ScrollContainer.localPosition.x + offset, ScrollBorderXMin, _scrollBorderXMax);
			ScrollContainer.localPosition = new Vector3(x, ScrollContainer.localPosition.y, ScrollContainer.localPosition.z);

		}

        public void MoveFromItemBorder(float direction)
        {
            // Moves the room opposite to direction. With direction 1 and the default delta, the
            // offset is -0.5.
            RoomGoToNewPos(-direction * _itemBorderMoveDelta);
        }

        #endregion
    }
}
