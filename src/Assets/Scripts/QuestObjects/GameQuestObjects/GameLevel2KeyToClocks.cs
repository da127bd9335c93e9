/*
 * In ExitState fades the key in, then after 0.2 s spins it through -360 degrees five times at 0.3
 * s per turn, and fades it out once the turns end.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2KeyToClocks : UsePanelPartQuestObject
    {
        [SerializeField]
        private Transform _key;
        [SerializeField]
        private tk2dSprite _keySprite;

        private float _time = 0.3f;
        private int _count = 5;

        protected override IEnumerator ExitState()
        {
            _keySprite.ShowFromAlpha();
            yield return new WaitForSeconds(0.2f);
            LeanTween.value(_key.gameObject, 0, -360, _time).setLoopCount(_count).setOnUpdate((float angle) =>
            {
                _key.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
            });
            // Waits _time * _count = 0.3 * 5 = 1.5 s, the length of all loops, before hiding the
            // key.
            yield return new WaitForSeconds(_time * _count);
            _keySprite.HideToAlpha();
        }
    }
}
