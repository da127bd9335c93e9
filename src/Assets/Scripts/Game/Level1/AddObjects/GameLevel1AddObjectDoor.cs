/*
 * Puts the door into one of three layouts from the inherited _condition: the door's local x
 * offset, the locker animator state and the alpha of the key sprites. Conditions 1 and 2 both open
 * the locker and hide the keys. They differ only in door x (-0.59 versus -6.5).
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Game.Level1
{
    public class GameLevel1AddObjectDoor : AbstractAddObject
    {
        [SerializeField]
        private Transform _door;
        [SerializeField]
        private Animator _locker;
        [SerializeField]
		private List<tk2dSprite> _lockerKeySprites;

        protected override void LoadObjectCondition()
        {
            switch (_condition)
            {
                default:
                    _door.localPosition = new Vector3(-0.11f, 0f, 0f);
                    // A CrossFade of 0 seconds jumps straight to the named state, so a restored
                    // door shows no transition.
                    _locker.CrossFade("Idle", 0f);
                    _lockerKeySprites.ForEach(a => a.SetAlpha(1f, 0f));
                    break;
                case 1:
                    _door.localPosition = new Vector3(-0.59f, 0f, 0f);
                    _locker.CrossFade("Opened", 0f);
                    _lockerKeySprites.ForEach(a => a.SetAlpha(0f, 0f));
                    break;
                case 2:
                    _door.localPosition = new Vector3(-6.5f, 0f, 0f);
                    _locker.CrossFade("Opened", 0f);
                    _lockerKeySprites.ForEach(a => a.SetAlpha(0f, 0f));
                    break;
            }
        }
    }
}
