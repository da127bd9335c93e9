/*
 * Placing the battery opens a mechanism. ExitState fades the battery in. After 0.5 s LeanTween
 * rotates the two covers to +75 and -75 degrees on Z over 1 s. One second later it raises the
 * statuette to local Y 4.1 over 2 s. LoadComplete writes these end poses directly for restored
 * progress.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game.Level1
{
    public class QuestObjectPlacedBattery : UsePanelPartQuestObject
    {
        [SerializeField] private GameObject _leftCover;
        [SerializeField] private GameObject _rigthCover;
        [SerializeField] private GameObject _statuette;
        [SerializeField] private tk2dSprite _battery;
        
        protected override IEnumerator ExitState()
        {
            _battery.SetAlpha(1f, 0.2f);
            yield return new WaitForSeconds(0.5f);
            // The covers turn by the same angle in opposite directions; LoadComplete must use the
            // same ±75 values to match.
            LeanTween.rotateZ(_leftCover, 75f, 1f);
            LeanTween.rotateZ(_rigthCover, -75f, 1f);
            yield return new WaitForSeconds(1f);
            LeanTween.moveLocalY(_statuette, 4.1f, 2f);
        }
        
        protected override void LoadComplete()
        {
            _battery.SetAlpha(1f, 0f);
            _leftCover.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 75f));
            _rigthCover.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -75f));
            // Only Y is replaced with 4.1; X and Z keep their scene values, as moveLocalY does.
            _statuette.transform.localPosition = new Vector3(_statuette.transform.localPosition.x, 4.1f, _statuette.transform.localPosition.z);
        }
    }
}
