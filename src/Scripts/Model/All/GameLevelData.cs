/*
 * Holds a level's fixed setup and keeps its changing progress (state, completion and a pending
 * reward flag) in PlayerPrefs, under keys made from the level id plus a suffix. Setting LevelState
 * raises OnChanged, and the first time a level is marked complete the reward flag is also set. The
 * constructor subscribes to ComicsDictionary.OnComicsShowed, so showing the start comics moves an
 * unlocked level to Continue. Replay, difficulty change and full reset all go through KillSaves,
 * which clears the saved scene data and both comics' shown flags.
 */
using UnityEngine;

using Com.Comics;


namespace Com
{
    public class GameLevelData
    {
        private const string LevelStatePostfixPrefs = "_STATE";
        private const string LevelIsCompetePostfixPrefs = "_IS_COMPLETE";
        private const string LevelIsRewardPostfixPrefs = "_IS_REWARD_PRESENTATION";

        public GameLevelId LevelId;
        public LevelId Level;

        public ComicsData StartLevelComics;
        public ComicsData EndLevelComics;

        public GameLevelState DefaultState;

        public int PriceToUnlock;


        private string LevelsStatePrefs
        {
            get
            {
                // For a LevelId that prints as Forest, the key is Forest_STATE, so levels whose
                // ids print the same would share saved data.
                return string.Format("{0}{1}", LevelId.ToString(), LevelStatePostfixPrefs);
            }
        }


        public GameLevelState LevelState
        {
            get
            {
                // Until a value has been saved, the state falls back to DefaultState.
                return (GameLevelState)PlayerPrefs.GetInt(LevelsStatePrefs, (int)DefaultState);
            }
            set
            {
                PlayerPrefs.SetInt(LevelsStatePrefs, (int)value);

                // Listeners are notified on every assignment, even when the stored value does not
                // change.
                if (OnChanged != null)
                {
                    OnChanged();
                }
            }
        }


        private string IsCompletePrefs
        {
            get
            {
                return string.Format("{0}{1}", LevelId.ToString(), LevelIsCompetePostfixPrefs);
            }
        }


        public bool IsComplete
        {
            get
            {
                return PlayerPrefs.GetInt(IsCompletePrefs, 0) != 0;
            }
            set
            {
                // Only a false-to-true change sets the reward flag; setting true again, or
                // clearing completion, leaves the flag as it is.
                if(!IsComplete && value)
                {
                    IsRewardPresentation = true;
                }

                PlayerPrefs.SetInt(IsCompletePrefs, value ? 1 : 0);
            }
        }


        private string IsRewardPresentationPrefs
        {
            get
            {
                return string.Format("{0}{1}", LevelId.ToString(), LevelIsRewardPostfixPrefs);
            }
        }


        public bool IsRewardPresentation
        {
            get
            {
                return PlayerPrefs.GetInt(IsRewardPresentationPrefs, 0) != 0;
            }
            set
            {
                PlayerPrefs.SetInt(IsRewardPresentationPrefs, value ? 1 : 0);
            }
        }



        public event System.Action OnChanged;


        public GameLevelData(GameLevelId levelId, 
                             LevelId level,
                             ComicsType startLevelComics,
                             ComicsType endLevelComics,
                             GameLevelState defaultState,
                             int priceToUnlock)
        {
            LevelId = levelId;
            Level = level;

            StartLevelComics = ComicsDictionary.GetComicsDataByType(startLevelComics);
            EndLevelComics = ComicsDictionary.GetComicsDataByType(endLevelComics);

            DefaultState = defaultState;
            PriceToUnlock = priceToUnlock;

            // Every instance receives every shown comics and filters them in RefreshState.
            ComicsDictionary.OnComicsShowed += RefreshState;
        }



        public void StartReplay()
        {
            // Only saves and comics flags are cleared; state and completion are kept.
            KillSaves();
        }

        public void ChangeDifficulty()
        {
            KillSaves();
            // Unlike FullReset, this sets Start even for a Locked level.
            LevelState = GameLevelState.Start;
        }

        public void FullReset()
        {
            // Locked levels are skipped entirely, so they stay locked.
            if (LevelState != GameLevelState.Locked)
            {
                KillSaves();

                LevelState = GameLevelState.Start;
                IsComplete = false;
            }
        }


        private void KillSaves()
        {
            Game.GameSceneSerializationController.ResetLevelByID(LevelId);

            // Clearing these lets both comics play again.
            StartLevelComics.IsShowed = false;
            EndLevelComics.IsShowed = false;
        }


        private void RefreshState(ComicsType comicsType)
        {
            // The Locked check keeps a locked level from opening just because its comics were
            // shown; each showing reassigns Continue and so fires OnChanged again.
            if((comicsType == StartLevelComics.Comics) && (LevelState != GameLevelState.Locked))
            {
                LevelState = GameLevelState.Continue;
            }
        }
    }
}
