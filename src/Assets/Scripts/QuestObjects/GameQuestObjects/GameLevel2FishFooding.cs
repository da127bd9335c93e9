/*
 * In ExitState fades out the piranha sprites, waits 0.2 seconds, then reparents each piranha under
 * its waypoint with zero local position and unit scale, and fades the sprites back in so they
 * reappear at the new place. LoadComplete applies the same reparenting and reset without any
 * fades.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2FishFooding : UsePanelPartQuestObject
    {
        [SerializeField]
        private Transform _piranha1;
        [SerializeField]
        private Transform _piranha1Wp;
        [SerializeField]
        private Transform _piranha2;
        [SerializeField]
        private Transform _piranha2Wp;
        [SerializeField]
        private System.Collections.Generic.List<tk2dSprite> _piranhasSprites = new System.Collections.Generic.List<tk2dSprite>();

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _piranhasSprites.ForEach(a => a.HideToAlpha());
            // The jump below happens only after this 0.2 s wait, while the sprites are fading out.
            yield return new WaitForSeconds(0.2f);
            
            _piranha1.parent = _piranha1Wp;
            // Resetting local position and scale after reparenting snaps each piranha onto its
            // waypoint at the waypoint's scale.
            _piranha1.localPosition = Vector3.zero;
            _piranha1.localScale = Vector3.one;
            _piranha2.parent = _piranha2Wp;
            _piranha2.localPosition = Vector3.zero;
            _piranha2.localScale = Vector3.one;
            _piranhasSprites.ForEach(a => a.ShowFromAlpha());
        }

        protected override void LoadComplete()
        {
            _piranha1.parent = _piranha1Wp;
            _piranha1.localPosition = Vector3.zero;
            _piranha1.localScale = Vector3.one;
            _piranha2.parent = _piranha2Wp;
            _piranha2.localPosition = Vector3.zero;
            _piranha2.localScale = Vector3.one;
        }
    }
}
