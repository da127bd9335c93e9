/*
 * Applying the scheme to the door lock. ExitState fires the lock Animator's Open trigger, hides
 * the listed sprites and sets the door and scheme add-objects to conditions 1 and 2. It also marks
 * the door animation object Complete. After 0.5 s the door slides to local X -0.59 and the lock
 * key sprites hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectUseScheme : TapQuestObject
    {
        [SerializeField] private Animator _doorLocker;
        [SerializeField] private List<tk2dSprite> _lockerKeySprites;
        [SerializeField] private GameObject _door;
        [SerializeField] private List<tk2dSprite> _spritesToHide;
        [SerializeField] private AbstractQuestObject _doorsAnim;
        [SerializeField] private AbstractAddObject _doorAddObject;
        [SerializeField] private AbstractAddObject _schemeAddObject;
		
        protected override IEnumerator ExitState()
        {
        	// LeanTween.cancel clears any tween still running on each sprite's GameObject before
        	// HideToAlpha is applied to it.
        	_spritesToHide.ForEach(a => LeanTween.cancel(a.gameObject));
            _doorLocker.SetTrigger("Open");
   			_spritesToHide.ForEach(a => a.HideToAlpha(0.1f));
            _doorAddObject.SetCondition(1);
            // Scheme condition 2 follows the 1 set by QuestObjectScheme; the door add-object gets
            // 1 here, while QuestObjectOpenDoor sets it to 2.
            _schemeAddObject.SetCondition(2);
            _doorsAnim.State = QuestObjectState.Complete;
            yield return new WaitForSeconds(0.5f);
            LeanTween.moveLocalX(_door, -0.59f, 1f);
            _lockerKeySprites.ForEach(a => a.HideToAlpha(0.1f));
        }
    }
}
