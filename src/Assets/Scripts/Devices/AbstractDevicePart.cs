/*
 * Base for device parts that form a directed graph. A part becomes connected once it is unlocked
 * and any incoming part is connected. It then recolors its outgoing wires and passes the check on
 * to its outgoing parts. Every enabled part listens to one static unlock event, so a part unlocked
 * anywhere can make all the others refresh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Assertions;
using UnityEngine;
using System;

namespace Com.Device
{
    public abstract class AbstractDevicePart : AbstractButton
    {
        [SerializeField]
        protected List<AbstractDevicePart> _incomingParts = new List<AbstractDevicePart>();

        [SerializeField]
        protected List<AbstractDevicePart> _outgoingParts = new List<AbstractDevicePart>();

        [SerializeField]
        protected List<tk2dBaseSprite> _outgoingWires = new List<tk2dBaseSprite>();

        protected bool _isConnected;

        /// <summary>
        /// Base parts never count as unlocked and ignore writes, so subclasses must supply the real
        /// state.
        /// </summary>
        public virtual bool IsUnlocked { get { return false; } set { } }

        public static event Action<AbstractDevicePart> OnPartUnlocked;

        protected override void OnEnable()
        {
            base.OnEnable();
            OnPartUnlocked += RefreshState;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            OnPartUnlocked -= RefreshState;
        }


        protected virtual void RefreshState(AbstractDevicePart unlockedPart)
        {
        }

        public void CheckConnection()
        {
            // A part that lists itself as its own incoming part stops here, without checking or
            // propagating.
            if (_incomingParts.Find(a => a == this) != null) return;
            if (!_isConnected)
            {
                // Connection is sticky, because nothing here clears it once it is true. A part
                // with no incoming parts never becomes connected by this check.
                _isConnected = _incomingParts.Any(a => a._isConnected) && IsUnlocked;
                if (_isConnected)
                {
                    SetConnectionState();
                    StartItemAnimation();
                }
            }
            // This runs even when the part is already connected, so the check always reaches the
            // downstream parts.
            StartCheckConnection();
        }
  
        protected void StartCheckConnection()
        {
            _outgoingParts.ForEach(a => a.CheckConnection());
        }

        protected void PartUnlockedEvent()
        {
            if (OnPartUnlocked != null)
            {
                OnPartUnlocked(this);
            }
        }

        protected virtual void SetConnectionState()
        {
            _outgoingWires.ForEach(a => a.LerpColor(0.5f, Color.white));
        }

        protected virtual void StartItemAnimation()
        {
            
        }
    }
}
