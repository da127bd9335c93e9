/*
 * Snaps the object to _startScale, then tweens it to _endScale and back forever, taking
 * _pulseTiming seconds each way.
 */
using UnityEngine;

namespace Com.GUISystem.Animations
{
    public class PulseAnimation : MonoBehaviour
    {
        [SerializeField]
        private Vector3 _startScale;

        [SerializeField]
        private Vector3 _endScale;

        [SerializeField]
        private float _pulseTiming;

        public void Start()
        {
            gameObject.transform.localScale = _startScale;
   
            LeanTween.scale(gameObject, _endScale, _pulseTiming).setLoopPingPong();
        }
    }
}
