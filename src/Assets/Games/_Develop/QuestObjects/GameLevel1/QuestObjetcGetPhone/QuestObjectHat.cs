/*
 * Ringing phone under the hat. EnterState plays the vibration sound and moves the world to 45.
 * After 1 s it starts an iTween Z shake on the hat with LoopType.loop, so the shake repeats until
 * stopped. ExitState stops the sound and the tweens, shows the State1 phone popup, then holds 5 s.
 * LoadActive starts the sound and shake immediately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Metrica.Level1;
using Com.Game.Module.Ui.Popup;

namespace Com.Game.Level1
{
    public class QuestObjectHat : PickUpObject
    {
        [SerializeField] private GameObject _hat;

        protected override IEnumerator EnterState()
        {
            SoundItemManager.PlaySound("GameLevel1.MobilePhoneVibro");
            BaseQuestManager.WorldSetPosition(45f, 2f, true);
            yield return new WaitForSeconds(1f);
            // Shakes up to 2 degrees on Z per 1 s cycle and repeats until iTween.Stop is called in
            // ExitState.
            iTween.ShakeRotation(_hat, iTween.Hash(
                "z", 2f,
                "time", 1f,
                "looptype", iTween.LoopType.loop
            ));
        }

        protected override IEnumerator ExitState()
        {
            SoundItemManager.StopSound(SoundItemManager.SoundKeyType.key, "GameLevel1.MobilePhoneVibro");
            // Required because the looping shake never ends by itself; Stop clears every iTween on
            // the hat.
            iTween.Stop(_hat);
            PopupManager.Instance.ShowPopup(PopupId.GameLevel1MobilePhoneState1);
            yield return new WaitForSeconds(5f);
        }

        protected override void LoadActive()
        {
            SoundItemManager.PlaySound("GameLevel1.MobilePhoneVibro");
            BaseQuestManager.WorldSetPosition(45f);
            iTween.ShakeRotation(_hat, iTween.Hash(
                "z", 2f,
                "time", 1f,
                "looptype", iTween.LoopType.loop
            ));
        }
    }
}
