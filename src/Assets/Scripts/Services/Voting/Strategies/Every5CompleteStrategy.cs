/*
 * Counts qualifying level completions and calls Vote on the fifth one. A completion qualifies only
 * when Progress equals 1 and the current level is one of three game levels. Choosing Later resets
 * the count.
 */
using Com.GameWFF;

namespace Com.Services.Voting.Strategies
{
    public class Every5CompleteStrategy : CompleteLevelStrategy
    {
        private int _currentCompleteCnt;

        private int _completeCount = 5;

        protected override void VotingLaterBehavior()
        {
                // Resetting means another five qualifying completions are needed before the dialog
                // shows again.
                _currentCompleteCnt = 0;
        }

        protected override void OnCompleteStepHandler()
        {
            if (SceneManager<WorkForAlmevexGameController>.Instance.Progress == 1 && IsAllowableLevel())
            {
                // With _completeCount at 5, completions one to four raise the counter from 0 to 4.
                // The fifth finds 4 >= 4 and votes. The counter is not cleared here after voting.
                if (_currentCompleteCnt >= _completeCount - 1)
                    Vote();
                else
                    _currentCompleteCnt++;
            }
        }

        private bool IsAllowableLevel()
        {
            var levelId = LevelsDictionary.CurrentLevel;
            return levelId == LevelId.GameLevel1WFF || levelId == LevelId.GameLevel2WFF || levelId == LevelId.GameLevel3WFF;
        }
    }
}
