/*
 * Animates a tear-off calendar. Each animation run moves the first sheet along the waypoints, then
 * snaps it back and advances both day numbers, which persist in PlayerPrefs between sessions.
 * Start shows the stored numbers unchanged. They are incremented only when a move completes.
 * _isAnimate stops a new tween from starting while one is running.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Anims
{
    public class GameLevel1CalendarAnim : AnimationSceneObject
    {
        private const string Sheet1PrefsName = "LEVEL1_CALENDAR_SHEET1";
        private const string Sheet2PrefsName = "LEVEL1_CALENDAR_SHEET2";

        [SerializeField]
        private GameObject _sheet1;
        [SerializeField]
        private tk2dTextMesh _sheet1Label;
        [SerializeField]
        private tk2dTextMesh _sheet2Label;
        [SerializeField]
        private List<Transform> _sheetWayPoints = new List<Transform>();

        private bool _isAnimate;

        /// <summary>
        /// Rebuilt on every read from the waypoints' local positions, in list order.
        /// </summary>
        private Vector3[] _path
        {
            get
            {
                List<Vector3> path = new List<Vector3>();
                _sheetWayPoints.ForEach(a => path.Add(a.localPosition));
                return path.ToArray();
            }
        }

        private static int _calendarSheet1
        {
            get
            {
                return PlayerPrefs.GetInt(Sheet1PrefsName, 1);
            }
            set
            {
                // Values above 30 wrap to 1, so day 30 incremented becomes 1, not 31.
                PlayerPrefs.SetInt(Sheet1PrefsName, value > 30 ? 1 : value);
            }
        }
        private static int _calendarSheet2
        {
            get
            {
                return PlayerPrefs.GetInt(Sheet2PrefsName, 2);
            }
            set
            {
                // Same wrap as sheet 1. With the defaults 1 and 2, sheet 2 reaches 31 first: at
                // 29/30 an increment gives 30/1, and the next gives 1/2.
                PlayerPrefs.SetInt(Sheet2PrefsName, value > 30 ? 1 : value);
            }
        }

        private void Start()
        {
            RefreshLabels(false);
        }

        protected override void StartAnimation()
        {
            if (!_isAnimate)
            {
                _isAnimate = true;
                LeanTween.moveLocal(_sheet1, _path, 1.5f).setOnComplete(ResetAnim);
            }
        }


        private void ResetAnim()
        {
            _isAnimate = false;
            // Puts the sheet back at its parent's origin so the next run starts from the same
            // place.
            _sheet1.transform.localPosition = Vector3.zero;
            RefreshLabels(true);
        }

        private void RefreshLabels(bool isInc)
        {
            if (isInc)
            {
                _calendarSheet1++;
                _calendarSheet2++;
            }
            
            _sheet1Label.text = _calendarSheet1.ToString();
            _sheet2Label.text = _calendarSheet2.ToString();
        }
    }
}
