/*
 * Plugging in the charger sets the phone add-object to condition 1 and the phone button's State to
 * 1, so a tap shows the State2 popup. It then calls SetAlpha(1, 0.2f) on each listed sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Metrica;

namespace Com.Game.Level1
{
    public class QuestObjectPhoneCharging : UsePanelPartQuestObject
    {
        [SerializeField] private List<tk2dSprite> _sprites;
        [SerializeField] private QuestObjectMobilePhoneState _phoneButton;
        [SerializeField] private AbstractAddObject _mobilePhoneAddObject;

        protected override IEnumerator ExitState()
        {
            _mobilePhoneAddObject.SetCondition(1);
            _phoneButton.State = 1;
            _sprites.ForEach(obj => obj.SetAlpha(1f, 0.2f));
            yield return new WaitForSeconds(0f);
        }
    }
}
