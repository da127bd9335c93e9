/*
 * Tapping logs a settings tap_vote_button event, then starts voting through the VotingManager
 * singleton.
 */
using Com.Services.Statistics;

namespace Com.Services.Voting
{
    public class VotingButton : AbstractButton
    {
        protected override void ButtonAction()
        {
            SingletonMonoBehaviour<StatisticController>.Instance.LogEvent("Settings", "tap_vote_button", string.Empty, 0);
            SingletonMonoBehaviour<VotingManager>.Instance.Vote();
        }
    }
}
