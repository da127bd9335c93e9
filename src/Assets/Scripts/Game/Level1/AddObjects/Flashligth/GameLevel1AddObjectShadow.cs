/*
 * Sets up the lamp, shadow, flashlight sprites and two ray objects for one of three fixed looks,
 * chosen by the inherited _condition. Condition 1 turns the lamp off, shows the shadow at 0.9
 * alpha and the flashlight sprites at full alpha, and turns on the mask ray. Condition 2 keeps the
 * lamp on, hides the shadow and flashlight sprites, and turns on the flashlight ray instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1AddObjectShadow : AbstractAddObject
    {
        [SerializeField]
        private tk2dSprite _shadow;
        [SerializeField]
        private List<tk2dSprite> _flashligth = new List<tk2dSprite>();
        [SerializeField]
        private GameObject _maskRay;
        [SerializeField]
        private GameObject _flashligthRay;
        [SerializeField]
        private Renderer _lampOn;
        [SerializeField]
        private Renderer _lampOff;

        /// <summary>
        /// Сравнить установить состояние добавочного объекта
        /// </summary>
        protected override void LoadObjectCondition()
        {
            switch (_condition)
            {
                // Every value other than 1 and 2, 0 included, comes here: lamp on, all sprites
                // hidden and both rays off.
                default:
                    _lampOn.enabled = true;
                    _lampOff.enabled = false;
                    _shadow.SetAlpha(0f, 0f);
                    _flashligth.ForEach(a => a.SetAlpha(0f, 0f));
                    _maskRay.SetActive(false);
                    _flashligthRay.SetActive(false);
                    break;
                case 1:
                    _lampOn.enabled = false;
                    _lampOff.enabled = true;
                    _shadow.SetAlpha(0.9f, 0f);
                    _flashligth.ForEach(a => a.SetAlpha(1f, 0f));
                    _maskRay.SetActive(true);
                    _flashligthRay.SetActive(false);
                    break;
                case 2:
                    _lampOn.enabled = true;
                    _lampOff.enabled = false;
                    _shadow.SetAlpha(0f, 0f);
                    _flashligth.ForEach(a => a.SetAlpha(0f, 0f));
                    _maskRay.SetActive(false);
                    _flashligthRay.SetActive(true);
                    break;
            }
        }
    }
}
