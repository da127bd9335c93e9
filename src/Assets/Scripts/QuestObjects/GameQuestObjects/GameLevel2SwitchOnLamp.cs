/*
 * ExitState switches the lamp on: it sets the aquarium's condition to 1, swaps the off object for
 * the on object, and fades out the listed sprites. It also tints the water through LerpColor
 * toward _waterColor and fades the waterline in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2SwitchOnLamp : TapQuestObject
    {
        [SerializeField]
        private GameObject _offGO;
        [SerializeField]
        private GameObject _onGO;
        [SerializeField]
        private tk2dSprite _water;
        [SerializeField]
        private Color _waterColor;
        [SerializeField]
        private tk2dSprite _waterline;
        [SerializeField]
        private AbstractAddObject _aquaruim;
        [SerializeField]
        private List<tk2dSprite> _sprites = new List<tk2dSprite>();

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            // Condition 1 here; the filter repair step sets condition 2.
            _aquaruim.SetCondition(1);
            _offGO.SetActive(false);
            _onGO.SetActive(true);
            _sprites.ForEach(a => a.HideToAlpha());
            _water.LerpColor(0.2f, _waterColor);
            _waterline.ShowFromAlpha();
        }
    }
}
