/*
 * Using the scheme calls the drawer's Action only if the drawer is in the unlocked state. After
 * 0.2 s it sets the scheme add-object to condition 1 and calls SetAlpha(1, 0.2f) on the listed
 * sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Com.Game.Level1
{
    public class QuestObjectScheme : UsePanelPartQuestObject
    {
   		[SerializeField] private List<tk2dSprite> _spritesToShow;
        [SerializeField] private AbstractAddObject _schemeAddObject;
        
        [SerializeField] private ContainerAnimObject _drawer;
         
        protected override IEnumerator ExitState()
        {
            // Any other drawer state leaves the drawer untouched, so the call happens at most once
            // per exit.
            if (_drawer.CurrentState == ContainerAnimObject.ContainerState.unlocked)
            {
                _drawer.Action();
            }
            yield return new WaitForSeconds(0.2f);
            _schemeAddObject.SetCondition(1);
            _spritesToShow.ForEach(obj => obj.SetAlpha(1f, 0.2f));
        }
    }
}
