/*
 * Restores the phone's look from the inherited _condition. Conditions 1 and 2 copy the value into
 * the phone state object and show every sprite. Any other value only hides the sprites.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1AddObjectMobilePhone : AbstractAddObject
    {
        [SerializeField]
        private QuestObjectMobilePhoneState _phoneState;
        [SerializeField]
        private List<tk2dSprite> _sprites = new List<tk2dSprite>();

        protected override void LoadObjectCondition()
        {
            switch (_condition)
            {
                // _phoneState.State is not written here, so it keeps its earlier value.
                default:
                    _sprites.ForEach(a => a.SetAlpha(0f, 0f));
                    break;
                case 1:
                    _phoneState.State = 1;
                    _sprites.ForEach(a => a.SetAlpha(1f, 0f));
                    break;
                case 2:
                    _phoneState.State = 2;
                    _sprites.ForEach(a => a.SetAlpha(1f, 0f));
                    break;
            }
        }
    }
}
