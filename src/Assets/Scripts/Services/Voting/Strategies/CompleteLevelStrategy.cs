/*
 * A voting strategy that calls Vote when a completed step brings progress to 1 on level
 * GameLevel2WFF, then picks the next strategy ID from the player's answer and raises completion.
 * The sealed answer handlers run the base logic before a virtual behaviour hook that subclasses
 * can override.
 */
using System;
using Com.GameWFF;
using SmartLocalization;

namespace Com.Services.Voting.Strategies
{
    public class CompleteLevelStrategy : BaseStrategy
    {
        protected VotingManager.StategyID _nextID;

        private LevelId _callVoteLevel = LevelId.GameLevel2WFF;

        /// <summary>
        /// Subscribes to a static event, so Dispose must be called or the handler keeps this
        /// instance referenced.
        /// </summary>
        public CompleteLevelStrategy()
        {
            BrokenWFFItem.OnCompleteStep += OnCompleteStepHandler;
        }

        public override sealed VotingManager.StategyID NextStrategyID
        {
            get { return _nextID; }
        }

        protected virtual void OnCompleteStepHandler()
        {
            if (SceneManager<WorkForAlmevexGameController>.Instance.Progress == 1 && LevelsDictionary.CurrentLevel == _callVoteLevel)
                Vote();
        }

        public override sealed void Dispose()
        {
            BrokenWFFItem.OnCompleteStep -= OnCompleteStepHandler;
        }

        protected override sealed void VotingNever()
        {
            base.VotingNever();

            VotingNeverBehavior();
        }

        protected virtual void VotingNeverBehavior()
        {
            // _nextID is set before RaiseOnCompleteStrategy so listeners reading NextStrategyID
            // see the new value.
            _nextID = VotingManager.StategyID.none;
            RaiseOnCompleteStrategy();
        }

        protected override sealed void VotingLater()
        {
            base.VotingLater();

            VotingLaterBehavior();
        }

        protected virtual void VotingLaterBehavior()
        {
            // A later answer moves to the every5Count strategy; never and now both end with none.
            _nextID = VotingManager.StategyID.every5Count;
            RaiseOnCompleteStrategy();
        }

        protected override sealed void VotingNow()
        {
            base.VotingNow();

            VotingNowBehavior();
        }

        protected virtual void VotingNowBehavior()
        {
            _nextID = VotingManager.StategyID.none;
            RaiseOnCompleteStrategy();
        }
    }
}
