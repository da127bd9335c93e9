/*
 * StartAnim runs the overridable Anim coroutine on this component. By default Anim only waits zero
 * seconds.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game
{
    public class BaseAnimatorBigObjects : MonoBehaviour
    {
        public void StartAnim()
        {
            StartCoroutine(Anim());
        }

        protected virtual IEnumerator Anim()
        {
            yield return new WaitForSeconds(0);
        }
    }
}
