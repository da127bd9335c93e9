/*
 * Holds one voting strategy at a time. Its OnVote opens ServicesIds.VotingURL, and its
 * OnCompleteStrategy swaps in the strategy it names next. That next id is saved in PlayerPrefs, so
 * OnAwake resumes it after a restart; with nothing saved, it starts with CompleteLevelStrategy.
 */
using Com.Services.Voting.Strategies;
using UnityEngine;

namespace Com.Services.Voting
{
    public class VotingManager : SingletonMonoBehaviour<VotingManager>
    {
        public enum StategyID
        {
            none,
            every5Count
        }

        private const string StrategyPrefs = "VotingManager.StrategyID";

        private IVotingStrategy _strategy;

        protected override void OnAwake()
        {
            int strategyId = PlayerPrefs.GetInt(StrategyPrefs, -1);
            // -1 means nothing is saved. A saved none makes CreateStrategy return null, which
            // leaves no strategy from then on.
            SetStrategy(strategyId < 0 ? new CompleteLevelStrategy() : CreateStrategy((StategyID)strategyId));
        }

        protected override void OnReleaseResource()
        {
            SetStrategy(null);
        }

        public void Vote()
        {
            Application.OpenURL(ServicesIds.VotingURL);
        }

        private IVotingStrategy CreateStrategy(StategyID strategyId)
        {
            switch (strategyId)
            {
                case StategyID.every5Count:
                    return new Every5CompleteStrategy();
                default:
                    return null;
            }
        }

        private void SetStrategy(IVotingStrategy strategy)
        {
            // Unsubscribing before Dispose stops the outgoing strategy from calling Vote or
            // CompleteStrategy again.
            if (_strategy != null)
            {
                _strategy.OnVote -= Vote;
                _strategy.OnCompleteStrategy -= CompleteStrategy;
                _strategy.Dispose();
            }

            _strategy = strategy;

            if (_strategy != null)
            {
                _strategy.OnVote += Vote;
                _strategy.OnCompleteStrategy += CompleteStrategy;
            }
        }

        private void CompleteStrategy()
        {
            StategyID nextId = _strategy.NextStrategyID;
            PlayerPrefs.SetInt(StrategyPrefs, (int)nextId);
            SetStrategy(CreateStrategy(nextId));
        }
    }
}
