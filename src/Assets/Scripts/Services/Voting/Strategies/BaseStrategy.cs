/*
 * Shows a localized three-button rating dialog and turns each button press into a matching event:
 * Rate raises OnVote, Later raises OnLater and Never raises OnNever. Derived strategies name the
 * strategy that follows them through NextStrategyID and signal that they are finished through
 * RaiseOnCompleteStrategy. Vote does nothing here, so a derived class must override it to act.
 */
using SmartLocalization;
using System;
using System.Collections.Generic;

namespace Com.Services.Voting.Strategies
{
    public abstract class BaseStrategy : IDisposable, IVotingStrategy
    {
        public event Action OnVote;
        public event Action OnLater;
        public event Action OnNever;
        public event Action OnCompleteStrategy;

        public abstract VotingManager.StategyID NextStrategyID { get; }

        public virtual void Vote()
        {
        }

        public abstract void Dispose();

        /// <summary>
        /// Each call builds a new dialog and looks the texts up at that moment, so they follow the
        /// currently loaded language. The buttons appear in the order Rate, Later, Never.
        /// </summary>
        protected MobileSystemDialog GetDialog()
        {
            return new MobileSystemDialog(
                LanguageManager.Instance.GetTextValue("Dialog.Voting.Title"),
                LanguageManager.Instance.GetTextValue("Dialog.Voting.Body"),
                new List<MobileSystemDialogButton>()
                { 
                    new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Dialog.Voting.Rate"), VotingNow),
                    new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Dialog.Voting.Later"), VotingLater),
                    new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Dialog.Voting.Never"), VotingNever)
                });
        }

        /// <summary>
        /// Overrides that call the base method keep OnVote raised. The null check skips the call
        /// when nothing has subscribed.
        /// </summary>
        protected virtual void VotingNow()
        {
            if (OnVote != null)
                OnVote();
        }

        protected virtual void VotingLater()
        {
            if (OnLater != null)
                OnLater();
        }

        protected virtual void VotingNever()
        {
            if (OnNever != null)
                OnNever();
        }

        /// <summary>
        /// C# lets only the declaring class invoke a field-like event, so derived strategies need
        /// this protected wrapper to raise OnCompleteStrategy.
        /// </summary>
        protected void RaiseOnCompleteStrategy()
        {
            if (OnCompleteStrategy != null)
                OnCompleteStrategy();
        }
    }
}
