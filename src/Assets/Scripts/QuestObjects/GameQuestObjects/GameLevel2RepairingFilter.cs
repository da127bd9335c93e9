/*
 * Smoke is turned on by EnterState or LoadActive and off again in ExitState. ExitState also tints
 * the water through LerpColor toward _waterColor, sets the aquarium's condition to 2 and turns on
 * bubble emission; LoadComplete restores only the bubbles.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2RepairingFilter : UsePanelPartQuestObject
    {
        [SerializeField]
        private GameObject _smoke;
        [SerializeField]
        private tk2dSprite _water;
        [SerializeField]
        private Color _waterColor;
        [SerializeField]
        private AbstractAddObject _aquaruim;
        [SerializeField]
        private ParticleSystem _bublesParticles;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0);
            _smoke.SetActive(true);
        }

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _smoke.SetActive(false);
            _water.LerpColor(0.2f, _waterColor);
            // The lamp switch sets condition 1 on an aquarium; this step sets 2.
            _aquaruim.SetCondition(2);
            _bublesParticles.enableEmission = true;
        }

        protected override void LoadActive()
        {
            _smoke.SetActive(true);
        }

        protected override void LoadComplete()
        {
            _bublesParticles.enableEmission = true;
        }
    }
}
