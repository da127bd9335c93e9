/*
 * Plays the inherited item animation and, alongside it, turns this object's collider off for 11
 * seconds and then back on.
 */
using UnityEngine;
using System.Collections;

namespace Com.GameWFF
{
    public class WFF1BallSystem : BrokenWFFItem
    {
        protected override void StartAnimation()
        {
            base.StartAnimation();
            StartCoroutine(SwitchCollider());
        }

        private IEnumerator SwitchCollider()
        {
            GetComponent<Collider>().enabled = false;
            yield return new WaitForSeconds(11f);
            GetComponent<Collider>().enabled = true;
        }
    }
}
