/*
 * Shows a level-specific win object, plays the win sounds and closes itself after four seconds.
 * When destroyed, it records progress, then either shows the rate popup or goes straight to the
 * comics.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

namespace Com.Game
{
    public class GameWinPopupManager : PopupScreenWindow
    {
        [SerializeField] private Transform _itemWp;

        [SerializeField] private Collider _closeButtonCollider;

        private bool _isClosed;

        private Dictionary<LevelId, string> _itemDictionary = new Dictionary<LevelId, string>
        {
            { LevelId.GameLevel1, "Game/GameLevel1/winObj" },
            { LevelId.GameLevel2, "Game/GameLevel2/winObj" },
            { LevelId.GameLevel3, "Game/GameLevel3/winObj" }
        };

        private void Start()
        {
            string key;

            // Scenes missing from the map get no win object; otherwise the prefab is loaded from
            // Resources and placed at the origin of _itemWp.
            if (_itemDictionary.TryGetValue(LevelsDictionary.GetLevelIdByName(Application.loadedLevelName), out key))
            {
                var item = Instantiate(Resources.Load(key)) as GameObject;
                item.transform.parent = _itemWp;
                item.transform.localPosition = Vector3.zero;
            }

            if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ru")
                SoundItemManager.PlaySound("DefaultTydysh");

            // After 1.3 s the close button becomes usable along with the second sound, and after 4
            // s the popup hides itself.
            Invoke("PlaySecondSound", 1.3f);
            Invoke("ClosePopup", 4f);
        }

        private void PlaySecondSound()
        {
            _closeButtonCollider.enabled = true;
            SoundItemManager.PlaySound("DefaultQuestComplete");
        }

        private void ClosePopup()
        {
            PopupManager.Instance.HidePopup();
        }

        protected override void OnDestroy()
        {
            // Pending Invoke calls are cancelled so they cannot fire on a destroyed popup.
            CancelInvoke();

            if (Application.loadedLevelName == "GameLevel1")
                RateController.Instance.GameLevel1Passed.Value = true;

            if (RateController.Instance.IsReadyToVote)
            {
                RateController.Instance.IsShowedAfterGameLevelPassed.Value = true;
                PopupManager.Instance.ShowPopup(PopupId.CommonRate);
                // Loading the comics waits until the voting popup is destroyed.
                PopupVoting.SetDestroyAction(() => BaseQuestManager.Instance.LoadComics(PopupId.CommonWffDone));
            }
            else
                BaseQuestManager.Instance.LoadComics(PopupId.CommonWffDone);

            base.OnDestroy();
        }
    }
}
