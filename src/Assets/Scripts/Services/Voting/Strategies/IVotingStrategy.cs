/*
 * What VotingManager needs from a strategy: vote and completion events, its successor's id, and
 * Dispose.
 */
using System;

namespace Com.Services.Voting.Strategies
{
    public interface IVotingStrategy
    {
        event Action OnVote;
        event Action OnCompleteStrategy;

        VotingManager.StategyID NextStrategyID { get; }

        void Dispose();
    }
}
