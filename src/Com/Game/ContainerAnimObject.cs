/*
 * Toggles between locked and unlocked on each action, making its listed quest objects available
 * only while unlocked and setting the animator's IsOpened flag to match; its own state is not
 * completed by these actions.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Com.Game
{
    public class ContainerAnimObject : AbstractAnimationObject
    {
        public enum ContainerState
        {
            unlocked,
            locked
        }

        [SerializeField] private List<AbstractQuestObject> _questObjects = new List<AbstractQuestObject>();

        /// <summary>
        /// Inspector starting state, applied to the listed objects at Start.
        /// </summary>
        [SerializeField] public ContainerState CurrentState = ContainerState.locked;


        private const string IsOpenedAnimatorBool = "IsOpened";

        private void Start()
        {
            IsPraiseShow = false;
            // Applies availability without touching the animator, so the scene keeps its initial
            // pose. E.g. a locked container marks each listed object unavailable, unhooking any
            // that are Active.
            RefreshState(false);
        }

        protected override void OnAction()
        {
            switch (CurrentState)
            {
                case ContainerState.locked:
                {
                    CurrentState = ContainerState.unlocked;
                    break;
                }
                case ContainerState.unlocked:
                {
                    CurrentState = ContainerState.locked;
                    break;
                }
            }

            // Refreshed after every toggle with the animator updated.
            RefreshState(true);
        }

        private void RefreshState(bool isAnimatorUpdate)
        {
            bool state = (CurrentState == ContainerState.unlocked);
            _questObjects.ForEach(a => a.IsAvailibale = state);
            if (_animator != null && isAnimatorUpdate)
            {
                _animator.SetBool(IsOpenedAnimatorBool, state);
            }
        }
    }
}
