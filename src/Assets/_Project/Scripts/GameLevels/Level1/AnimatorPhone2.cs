/*
 * Does no animation. It waits seven seconds and then closes the current popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class AnimatorPhone2 : BaseAnimatorBigObjects
    {
        protected override IEnumerator Anim()
        {
            yield return new WaitForSeconds(7f);
            PopupManager.Instance.HidePopup();
        }
    }
}
