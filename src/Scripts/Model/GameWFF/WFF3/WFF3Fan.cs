/*
 * Each start call toggles a fan whose blades and lamp ring spin in coroutine loops that restart
 * themselves, with renderers showing the on or off state. The broken state turns the lamp buttons'
 * colliders off; finishing repair turns them back on and toggles each WFF3FanLamp once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Com.GameWFF
{
    public class WFF3Fan : BrokenWFFItem
    {
        [SerializeField] private GameObject _blades;
        [SerializeField] private GameObject _lamps;
        [SerializeField] private MeshRenderer _lampOn;
        [SerializeField] private MeshRenderer _btnOn;
        [SerializeField] private MeshRenderer _btnOff;

        [SerializeField] private List<Collider> _lampButtonColliders = new List<Collider>();


        private bool _isPlaying;

        [SerializeField] private List<WFF3FanLamp> _lampButtons = new List<WFF3FanLamp>();

        protected override void StartAnimation()
        {
            if(!_isPlaying)
            {
                _isPlaying = true;
                _btnOn.enabled = true;
                _btnOff.enabled = false;
                _lampOn.enabled = true;
                LeanTween.cancel(_blades);
                LeanTween.cancel(_lamps);

                // Started by name; the off branch ends them, and every copy they later start of
                // themselves, through StopAllCoroutines.
                StartCoroutine("FanAnimStart");
                StartCoroutine("FanLampAnimStart");
            } else
            {
                _isPlaying = false;
                _btnOn.enabled = false;
                _btnOff.enabled = true;
                _lampOn.enabled = false;
                LeanTween.cancel(_blades);
                LeanTween.cancel(_lamps);
                // Stops every coroutine on this component; the cancelled tweens leave the blades
                // and lamps at their current angles.
                StopAllCoroutines();
            }
            
        }

        private IEnumerator FanAnimStart()
        {

            // Each pass queues a -360 degree turn lasting 0.6 s but restarts after 0.4 s, so
            // consecutive turns overlap by 0.2 s.
            LeanTween.rotateAroundLocal(_blades, Vector3.forward, -360, 0.6f);
            yield return new WaitForSeconds(0.4f);
            StartCoroutine(FanAnimStart());
        }


        private IEnumerator FanLampAnimStart()
        {
            LeanTween.rotateAroundLocal(_lamps, Vector3.forward, 360, 1f);
            yield return new WaitForSeconds(1);
            StartCoroutine(FanLampAnimStart());
        }

        protected override void LoadBrokenState()
        {
            _lampButtonColliders.ForEach(a => a.enabled = false);
        }

        protected override void OnCompleteRepair()
        {
            _lampButtonColliders.ForEach(a => a.enabled = true);
            // ClickOnButton toggles, so a lamp that is off turns on and a lamp that is on turns
            // off.
            _lampButtons.ForEach(a => a.ClickOnButton());
        }
    }
}
