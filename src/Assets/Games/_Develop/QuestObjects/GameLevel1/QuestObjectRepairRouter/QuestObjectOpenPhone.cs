/*
 * One component serves two phone-opening steps, selected by _isSecond. The second instance sets
 * the phone add-object to condition 2 and the phone button's State to 2, so its next tap shows the
 * State3 popup. The first instance runs the same antenna check as LoadComplete, one frame into
 * EnterState.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game.Level1
{
    public class QuestObjectOpenPhone : TapQuestObject
    {
        [SerializeField] private bool _isSecond;
        [SerializeField] private QuestObjectMobilePhoneState _phoneButton;
        [SerializeField] private AbstractAddObject _mobilePhoneAddObject;
        
        [SerializeField] private AbstractQuestObject _routerAntenQO;
        [SerializeField] private GameObject _routerSparks;
        
        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0f);
            
            if (_isSecond) {
                _mobilePhoneAddObject.SetCondition(2);
                _phoneButton.State = 2;
            } else {
                LoadComplete();	
            }
        }

        protected override void LoadComplete()
        {
            // The second instance does nothing here. For the first, an antenna that is not yet
            // Complete turns on the router sparks; otherwise this step marks itself Complete.
            if (!_isSecond) {
                if (_routerAntenQO.State != QuestObjectState.Complete) {
                    _routerSparks.SetActive(true);
                } else {
                    State = QuestObjectState.Complete;
                }
            }
        }
    }
}
