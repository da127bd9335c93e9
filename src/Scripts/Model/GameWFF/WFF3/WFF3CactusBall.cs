/*
 * Sends a ball along a waypoint path on each start call, moving a spring and lighting a button for
 * the length of the run. A start call made while a run is going is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Com.GameWFF
{
    public class WFF3CactusBall : BrokenWFFItem
    {
        [SerializeField] private GameObject _ball;
        [SerializeField] private MeshRenderer _btnOn;
        [SerializeField] private GameObject _spring;

        [SerializeField] private LeanTweenType _easeType;

        private bool _isPlaying;

        [SerializeField] private List<Transform> _wpPath = new List<Transform>();

        /// <summary>
        /// Builds a new array of the waypoints' local positions on every read, so waypoint edits
        /// are used at the next launch.
        /// </summary>
        private Vector3[] _ballPath
        {
            get
            {
                List<Vector3> path = new List<Vector3>();
                _wpPath.ForEach(a => path.Add(a.localPosition));

                return path.ToArray();
            }
        }

        private Vector3[] _ballPathGlobal
        {
            get
            {
                List<Vector3> path = new List<Vector3>();
                _wpPath.ForEach(a => path.Add(a.position));

                return path.ToArray();
            }
        }


        protected override void StartAnimation()
        {
            if(!_isPlaying)
            {
                _isPlaying = true;
                StartCoroutine(BallAnimation());
            }
        }

        private IEnumerator BallAnimation()
        {
            // Timeline: the spring goes to local y 1 in 0.2 s and the ball follows the path over 5
            // s; at 0.5 s the spring moves to y 0.57 over 1 s; at 0.5 + 4.5 = 5 s the path tween
            // ends, and the guard and button light clear.
            LeanTween.moveLocalY(_spring, 1, 0.2f);
            _btnOn.enabled = true;
            LeanTween.moveLocal(_ball, _ballPath, 5f).setEase(_easeType);
            yield return new WaitForSeconds(0.5f);
            LeanTween.moveLocalY(_spring, 0.57f, 1f);
            yield return new WaitForSeconds(4.5f);
            _isPlaying = false;
            _btnOn.enabled = false;
        }

        private void OnDrawGizmos()
        {
        }
    }
}
