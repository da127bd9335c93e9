/*
 * Drives a draggable metal-detector tool. Starting or ending a drag raises the static
 * OnDragMetalDetector event with true or false and scales the tool to 1.5 or back to 1 over 0.2
 * seconds. During the drag, each update sweeps for bolt scene objects and maps the nearest one's
 * planar distance to one of three zones. The zone sets an animator flag, the animator speed and
 * the beep pitch. Ending the drag clears the flag and stops the sound, so nothing keeps beeping
 * after release.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Com.Game.Level3
{
    public class MetalDetectorInstrument : PanelPartInstrument
    {
        #region private consts

        /// <summary>
        /// CheckBolts casts a number to this enum, so the values must stay 1 to 3 in this order.
        /// The nearest distance band gives 1 (zone3) and the farthest gives 3 (zone1); none (0)
        /// means no bolt was found.
        /// </summary>
        private enum Zone
        {
            none,
            zone1 = 3,
            zone2 = 2,
            zone3 = 1
        }
        
        private const string BoltDetectedAnimatorBool = "BoltDetected";

        #endregion

        #region Serialize fields
        
        [SerializeField]
        private float _metalDetactorRadius = 3f;
        
        [SerializeField]
        private AudioSource _audioSource;

        #endregion

        #region event's
        
        public static event Action<bool> OnDragMetalDetector;

        #endregion

        #region private fields

        private GameObject _instanceGO;
        /// <summary>
        /// Records whether the AudioSource was started here, so repeated drag updates only change
        /// the pitch and do not restart the clip every frame.
        /// </summary>
        private bool _isSoundPlayed;

        #endregion


        #region override

        protected override void OnAwake()
        {
            base.OnAwake();
            _instanceGO = gameObject;
        }

        protected override void OnStartDrag()
        {
            if (OnDragMetalDetector != null)
                OnDragMetalDetector(true);
            LeanTween.scale(_instanceGO, new Vector3(1.5f, 1.5f, 1f), 0.2f);
        }

        protected override void OnEndDrag()
        {
            if (OnDragMetalDetector != null)
                OnDragMetalDetector(false);
            LeanTween.scale(_instanceGO, new Vector3(1f, 1f, 1f), 0.2f);
            _animator.SetBool(BoltDetectedAnimatorBool, false);
            StopSound();
        }
        
        protected override void OnGameDragUpdate()
        {
            base.OnGameDragUpdate();

            switch (CheckBolts())
            {
                case Zone.none :
                    _animator.SetBool(BoltDetectedAnimatorBool, false);
                    StopSound();
                    break;
                
                case Zone.zone1 :
                    _animator.SetBool(BoltDetectedAnimatorBool, true);
                    _animator.speed = 1f;
                    PlaySound(1f);
                    break;
                
                case Zone.zone2 :
                    _animator.SetBool(BoltDetectedAnimatorBool, true);
                    _animator.speed = 3f;
                    PlaySound(1.5f);
                    break;
                
                // This is the closest band and has the highest pitch; the animator speed is not
                // set here and keeps its last assigned value.
                case Zone.zone3 :
                    _animator.SetBool(BoltDetectedAnimatorBool, true);
                    PlaySound(3f);
                    break;
            }
        }
        
        #endregion

        #region sound

        private void PlaySound(float pitchValue)
        {
            _audioSource.pitch = pitchValue;
            if (!_isSoundPlayed)
            {
                _isSoundPlayed = true;
                _audioSource.Play();
            }
        }

        private void StopSound()
        {
            if (_isSoundPlayed)
            {
                _isSoundPlayed = false;
                _audioSource.Stop();
            }
        }

        #endregion

        #region check for bolts
        
        /// <summary>
        /// Проверить, попали ли мы в зону дейсвия какого либо болта
        /// </summary>
        /// <returns> если даже в самый ближний возвратить всегда третью зону</returns>
        private Zone CheckBolts()
        {
            var target = _checkTargetPoint.position;
            // Because both capsule ends are equal, this is a sphere sweep with the detector
            // radius. It starts at z = -200 and reaches 1000 units along the check point's forward
            // axis, and only hits carrying a GameLevel3BoltSceneObject are kept.
            target = new Vector3(target.x, target.y, -200f);
            var bolts = Physics.CapsuleCastAll(target, target, _metalDetactorRadius, _checkTargetPoint.forward, 1000f).Where(a => a.transform.GetComponent<GameLevel3BoltSceneObject>() != null).ToList();
            if (bolts.Count > 0)
            {
                float minDistance = GetDistanceToBolt(bolts[0].transform);
                for (int i = 1; i < bolts.Count; i++)
                {
                    var currentDistance = GetDistanceToBolt(bolts[i].transform);
                    if (minDistance > currentDistance)
                        minDistance = currentDistance;
                }

                // With radius 3, a nearest bolt at 0.5 gives floor(0.5) = 0, which is clamped to 1
                // (zone3). A bolt at 2.5 gives 2 (zone2), and one at 3.4 gives 3 (zone1). The
                // clamp also covers hits whose planar distance is larger than the radius.
                return (Zone)Mathf.Clamp(Mathf.FloorToInt(minDistance * 3 / _metalDetactorRadius), 1, 3);
            }
            return Zone.none;
        }
        
        /// <summary>
        /// Расчет дистанции до болта
        /// </summary>
        private float GetDistanceToBolt(Transform bolt)
        {
            // используем полную теорему пифагора чтобы просто вычислить расстояние между двумя точками в 2Д 
            var x = Mathf.Pow(bolt.position.x - _checkTargetPoint.position.x , 2);
            var y = Mathf.Pow(bolt.position.y - _checkTargetPoint.position.y , 2);
            // Only x and y are used, so the depth of the sweep does not change which zone is
            // chosen.
            return Mathf.Sqrt(x + y);
        }

        #endregion
    }
}
