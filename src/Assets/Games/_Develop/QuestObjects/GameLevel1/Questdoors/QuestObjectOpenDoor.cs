/*
 * Tapping the door waits a frame, slides the door to local X -6.5 over 1 s with LeanTween and sets
 * the door add-object to condition 2.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectOpenDoor : TapQuestObject
    {
        [SerializeField] private GameObject _door;
        [SerializeField] private AbstractAddObject _doorAddObject;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            LeanTween.moveLocalX(_door, -6.5f, 1f);
            _doorAddObject.SetCondition(2);
        }
    }
}
