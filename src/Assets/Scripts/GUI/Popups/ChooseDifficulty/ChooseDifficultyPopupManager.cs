/*
 * Runs the difficulty popup as blocks that are swapped by scale tweens. Light either finishes at
 * once or, when IsCheckDifficulty is set, moves to block 1. Normal first shows block 2 with an
 * addition question, and a correct age button continues the same way as light. Finishing raises
 * OnChooseDifficulty with the cached difficulty and hides the popup, while the No result only
 * hides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Serialization;
using SmartLocalization;
using UnityEngine;

namespace Com
{
    public class ChooseDifficultyPopupManager : PopupScreenWindow
    {
        /// <summary>
        /// When true, a light choice or a correct answer goes to block 1 instead of finishing at
        /// once.
        /// </summary>
        public static bool IsCheckDifficulty;
        
        public static GameLevelsDifficulty CurrentDifficulty;
        
        public static event Action<GameLevelsDifficulty> OnChooseDifficulty;

        [SerializeField] private tk2dTextMesh _questionLabel;
        
        [SerializeField] private List<ChooseDifficultyPopupBlock> _blocks = new List<ChooseDifficultyPopupBlock>();

        [SerializeField] private List<ChooseDifficultyAgeControlButton> _ageContolsButtons = new List<ChooseDifficultyAgeControlButton>();

        private ChooseDifficultyPopupBlock _aciveBlock;

        private ChooseDifficultyAgeControlButton _answerButton;

        /// <summary>
        /// Kept from the first choice so the event can report it after any extra steps.
        /// </summary>
        private GameLevelsDifficulty _cachedDifficulty;

        private IEnumerator Start()
        {
            _aciveBlock = _blocks[0];

            // The voice prompt waits one second and plays only for the Russian culture.
            yield return new WaitForSeconds(1f);
            
            if(LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ru")
                SoundItemManager.PlaySound("Com.ChooseDifficulty");
        }

        private void CompleteChooseDifficulty()
        {
            if (OnChooseDifficulty != null)
                OnChooseDifficulty(_cachedDifficulty);

            PopupManager.Instance.HidePopup();
        }

        public void ChooseDifficulty(GameLevelsDifficulty difficulty)
        {
            _cachedDifficulty = difficulty;

            switch (difficulty)
            {
                case GameLevelsDifficulty.ligth:
                    ChooseLigthDifficulty();
                    break;
                case GameLevelsDifficulty.normal:
                    ChooseNormalDifficulty();
                    break;
            }
        }

        private void ChooseLigthDifficulty()
        {
            if (IsCheckDifficulty)
                StartCoroutine(ShowBlock(1));
            else
                CompleteChooseDifficulty();
        }

        private void ChooseNormalDifficulty()
        {
            GetNewQestion();
            StartCoroutine(ShowBlock(2));
        }

        private IEnumerator ShowBlock(int id)
        {
            // Nothing happens when the requested block is already the active one.
            if (_aciveBlock == _blocks[id] || id >= _blocks.Count)
                yield break;

            // Old elements shrink over 0.2 s, and the wait matches that tween, so the block is
            // switched only after they vanish. The new elements then grow back to full size.
            _aciveBlock.BlockElements.ForEach(a => LeanTween.scale(a, Vector3.zero, 0.2f));

            yield return new WaitForSeconds(0.2f);

            _aciveBlock.Block.SetActive(false);
            _aciveBlock = _blocks[id];
            _aciveBlock.Block.SetActive(true);

            _aciveBlock.BlockElements.ForEach(a => LeanTween.scale(a, Vector3.one, 0.2f));
        }

        public void DialogResultYes()
        {
            CompleteChooseDifficulty();
        }

        public void DialogResultNo()
        {
            PopupManager.Instance.HidePopup();
        }

        private void GetNewQestion()
        {
            var ages = new List<int>();

            // Unity's integer Range excludes its max, so first is 0..8. For first under 8, second
            // is 1..(8 - first), so first = 3 gives an answer of 4..8.
            var first = UnityEngine.Random.Range(0, 9);
            var secound = UnityEngine.Random.Range(1, 9 - first);

            var buttons = new List< ChooseDifficultyAgeControlButton>(_ageContolsButtons);

            // Working on a copy keeps the serialized list intact while one random button takes the
            // answer.
            _answerButton = buttons.RemoveRandomItem();
            _answerButton.Label.text = (first + secound).ToString();
            ages.Add(first + secound);

            do
            {
                int randomNumber;
                // Every other button gets a 0..8 value not used by the answer or by earlier
                // buttons, so no two buttons show the same number.
                do
                {
                    randomNumber = UnityEngine.Random.Range(0, 9);
                } while (ages.FindIndex(a => a == randomNumber) >= 0);

                ages.Add(randomNumber);
                buttons.RemoveRandomItem().Label.text = randomNumber.ToString();
            } while (buttons.Count > 0);

            _questionLabel.text = string.Format(LanguageManager.Instance.GetTextValue("CommonPopups.ChooseDifficulty.AgeControl"), first.ToString(), secound.ToString());
        }

        public void CompareAnswer(ChooseDifficultyAgeControlButton button)
        {
            // A wrong pick rolls a fresh question instead of closing.
            if (_answerButton == button)
            {
                if (IsCheckDifficulty)
                    StartCoroutine(ShowBlock(1));
                else
                    CompleteChooseDifficulty();
            }
            else
                GetNewQestion();

        }

    }

    /// <summary>
    /// Pairs a block's root, which ShowBlock toggles active, with the elements it scale-tweens.
    /// </summary>
    [Serializable]
    public class ChooseDifficultyPopupBlock
    {
        public GameObject Block;

        public List<GameObject> BlockElements = new List<GameObject>();
    }
}
